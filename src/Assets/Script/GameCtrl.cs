using System.Collections.Generic;
using UnityEngine;

namespace SpinJump
{
    /// <summary>
    /// 游戏控制
    /// </summary>
    public class GameCtrl : MonoBehaviour
    {
        public static GameCtrl instance;

        //游戏事件
        public static System.Action GameStartEvent = delegate { };
        public static System.Action GameOverEvent = delegate { };
        public static System.Action GameReviveEvent = delegate { };
        public static System.Action GameRestartEvent = delegate { };

        /// <summary>
        /// 已生成的楼层数
        /// </summary>
        public static int FloorCount;

        /// <summary>
        /// 场上的楼层
        /// </summary>
        public static List<Board> BoardList = new List<Board>();

        /// <summary>
        /// 当前所在楼层
        /// </summary>
        public static Board CurrentBoard;

        /// <summary>
        /// 是否还可以复活
        /// </summary>
        public static bool Bo_revive = true;

        /// <summary>
        /// 外圈圆柱
        /// </summary>
        public Transform Cylinder;

        /// <summary>
        /// 普通楼层材质
        /// </summary>
        public Material NormalBoardM;

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// 生成楼层
        /// </summary>
        public void CreatBoard()
        {
        }

        /// <summary>
        /// 游戏初始化
        /// </summary>
        public void GameInit()
        {
        }
    }
}

using UnityEngine;

namespace Jump
{
    /// <summary>
    /// 游戏控制
    /// </summary>
    public class GameCtrl : MonoBehaviour
    {
        public static GameCtrl instance;

        //游戏事件
        public static System.Action GameRestartEvent = delegate { };
        public static System.Action JumpEvent = delegate { };

        /// <summary>
        /// 分数
        /// </summary>
        public static int Score;

        /// <summary>
        /// 是否显示诗句
        /// </summary>
        public static bool Bo_ShowPoetry;

        /// <summary>
        /// 游戏是否开始
        /// </summary>
        public static bool Bo_GameStart;

        /// <summary>
        /// 下一个台阶的方向(1或-1)
        /// </summary>
        public static int Direction = 1;

        /// <summary>
        /// 玩家所在台阶
        /// </summary>
        public static Step CurrentStep;

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// 玩家死亡
        /// </summary>
        public void PlayerDie()
        {
            Bo_GameStart = false;
        }
    }
}

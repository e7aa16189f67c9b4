using UnityEngine;

namespace KnifeHit
{
    /// <summary>
    /// 游戏控制
    /// </summary>
    public class GameCtrl : MonoBehaviour
    {
        public static GameCtrl instance;

        /// <summary>
        /// 剩余飞刀数
        /// </summary>
        public static int KnifeCount;

        /// <summary>
        /// 游戏是否开始
        /// </summary>
        public static bool Bo_GameStart;

        /// <summary>
        /// 是否Boss关
        /// </summary>
        public static bool Bo_Boss;

        /// <summary>
        /// Boss编号
        /// </summary>
        public static int BossID;

        /// <summary>
        /// 圆盘高度
        /// </summary>
        public static float _CircleHeight;

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// 复活
        /// </summary>
        public void Resurrect()
        {
            GameManager.Bo_ResurrectChance = false;
        }
    }
}

/*
 * Holds KnifeHit data. Gold and KnifeID read and write PlayerPrefs on every access, so they last
 * across sessions, while CurrentLv and Bo_ResurrectChance are plain statics that reset when the
 * app exits.
 */
using UnityEngine;

namespace KnifeHit
{
    /// <summary>
    /// 游戏数据
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// Every Awake writes 0 to KnifeKnifeHit0, overwriting any value stored earlier under that
        /// key.
        /// </summary>
        void Awake()
        {
            //默认的飞刀已拥有
            PlayerPrefs.SetInt("KnifeKnifeHit0", 0);
        }

        /// <summary>
        /// 金币(番茄)
        /// </summary>
        public static int Gold
        {
            get
            {
                // Gives 0 when the key has never been saved.
                return PlayerPrefs.GetInt("GoldKnifeHit", 0);
            }
            set
            {
                PlayerPrefs.SetInt("GoldKnifeHit", value);
            }
        }

        /// <summary>
        /// 当前使用的飞刀
        /// </summary>
        public static int KnifeID
        {
            get
            {
                return PlayerPrefs.GetInt("KnifeIDKnifeHit", 0);
            }
            set
            {
                PlayerPrefs.SetInt("KnifeIDKnifeHit", value);
            }
        }

        /// <summary>
        /// 当前关卡
        /// </summary>
        public static int CurrentLv;

        /// <summary>
        /// 是否还有复活机会
        /// </summary>
        public static bool Bo_ResurrectChance;

        /// <summary>
        /// 延时销毁
        /// </summary>
        public static void GMDestory(GameObject _obj, float _time)
        {
            // Destroys _obj after _time seconds through Object.Destroy.
            Destroy(_obj, _time);
        }
    }
}

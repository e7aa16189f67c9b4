/*
 * Holds SpinJump's game data, mostly in statics: Score and ADTimes live only in memory, while
 * Gold, Record, CurrentSkin and gift-code redemptions go through PlayerPrefs on every read and
 * write, so they persist between sessions. The lazily created Instance exists for SetUp, its one
 * instance method, which loads ADTimes.
 */
using UnityEngine;

namespace SpinJump
{
    /// <summary>
    /// 游戏数据
    /// </summary>
    public class GameManager
    {
        private static GameManager instance;

        public static GameManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// 当前分数
        /// </summary>
        public static int Score;

        /// <summary>
        /// 看广告次数
        /// </summary>
        public static int ADTimes;

        /// <summary>
        /// 金币
        /// </summary>
        public static int Gold
        {
            get
            {
                // An absent key reads as 0: no gold, a record of 0, and skin 0 selected.
                return PlayerPrefs.GetInt("SpinJumpGold", 0);
            }
            set
            {
                PlayerPrefs.SetInt("SpinJumpGold", value);
            }
        }

        /// <summary>
        /// 最高分
        /// </summary>
        public static int Record
        {
            get
            {
                return PlayerPrefs.GetInt("SpinJumpRecord", 0);
            }
            set
            {
                PlayerPrefs.SetInt("SpinJumpRecord", value);
            }
        }

        /// <summary>
        /// 选用的皮肤
        /// </summary>
        public static int CurrentSkin
        {
            get
            {
                return PlayerPrefs.GetInt("SpinJumpCurrentSkin", 0);
            }
            set
            {
                PlayerPrefs.SetInt("SpinJumpCurrentSkin", value);
            }
        }

        public void SetUp()
        {
            // Copies the stored ad count into the static ADTimes, 0 when nothing is stored.
            ADTimes = PlayerPrefs.GetInt("SpinJumpADTimes", 0);
        }

        /// <summary>
        /// 礼包是否已兑换
        /// </summary>
        public static bool IsGiftPackage(string key)
        {
            // Each code has its own key; only the exact stored string "true" counts as redeemed,
            // while anything else, or nothing stored, does not.
            return PlayerPrefs.GetString("SpinJumpGiftPackage" + key) == "true";
        }

        /// <summary>
        /// 记录礼包兑换
        /// </summary>
        public static void SetGiftPackage(string key, string value)
        {
            PlayerPrefs.SetString("SpinJumpGiftPackage" + key, value);
        }
    }
}

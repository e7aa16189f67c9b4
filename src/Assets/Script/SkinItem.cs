/*
 * Drives one skin entry in the shop. InitSkin keeps the SkinInfo, loads the sprite from Resources
 * by the skin's index, shows the price and calls UpdateSkin, which reads the unlock flag from
 * PlayerPrefs and shows the lock to match. ClickSkin selects an unlocked skin, or buys a locked
 * one when Gold covers the price.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SpinJump
{
    /// <summary>
    /// 商店中的皮肤项
    /// </summary>
    public class SkinItem : MonoBehaviour
    {
        /// <summary>
        /// 皮肤图片
        /// </summary>
        public Image SkinImage;
        /// <summary>
        /// 价格
        /// </summary>
        public Text PriceText;
        /// <summary>
        /// 锁
        /// </summary>
        public GameObject LockGO;

        SkinInfo skinInfo;

        /// <summary>
        /// 初始化皮肤
        /// </summary>
        public void InitSkin(SkinInfo _skinInfo)
        {
            skinInfo = _skinInfo;
            SkinImage.sprite = Resources.Load<Sprite>("SpinJumpSkins/" + skinInfo.Index);
            PriceText.text = skinInfo.Price.ToString();
            UpdateSkin();
        }

        /// <summary>
        /// 刷新皮肤解锁状态
        /// </summary>
        public void UpdateSkin()
        {
            if (skinInfo == null)
            {
                return;
            }
            // A skin is unlocked only when the stored flag is exactly 1; an absent key reads 0, so
            // skins start locked.
            skinInfo.IsLock = PlayerPrefs.GetInt("SpinJumpskin" + skinInfo.Index) != 1;
            LockGO.SetActive(skinInfo.IsLock);
        }

        /// <summary>
        /// 点击皮肤: 未解锁时金币够就买下, 已解锁就选用
        /// </summary>
        public void ClickSkin()
        {
            if (!skinInfo.IsLock)
            {
                GameManager.CurrentSkin = skinInfo.Index;
                return;
            }
            if (GameManager.Gold < skinInfo.Price)
            {
                return;
            }
            // Gold 500 and price 300 leave 200; buying unlocks but does not select, so a second
            // click selects.
            GameManager.Gold -= skinInfo.Price;
            PlayerPrefs.SetInt("SpinJumpskin" + skinInfo.Index, 1);
            UpdateSkin();
        }
    }
}

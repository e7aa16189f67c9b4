using UnityEngine;

namespace SpinJump
{
    /// <summary>
    /// 商店中的皮肤项
    /// </summary>
    public class SkinItem : MonoBehaviour
    {
        SkinInfo skinInfo;

        /// <summary>
        /// 初始化皮肤
        /// </summary>
        public void InitSkin(SkinInfo _skinInfo)
        {
            skinInfo = _skinInfo;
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
            skinInfo.IsLock = PlayerPrefs.GetInt("SpinJumpskin" + skinInfo.Index) != 1;
        }
    }
}

/*
 * Requests a banner ad as soon as the component starts. It also gives other scripts one public
 * method per ad type. ShowBanner asks the ad helper for a banner at the BANNER_DL place, and
 * ShowInsert asks it for an interstitial.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BallJump
{
    public class AdsManager : MonoBehaviour
    {
        private TomatoJoy.TJAndroid.TJMiniAd.TJDataItem iconDataItem;
        public Image icon;
        private TomatoJoy.TJAndroid.TJMiniAd.TJMain tjMain;
        private int index;

        public bool isBannerAd;
        public bool isInsertAd;
        public bool isHuAd;
        public bool isAwakeAd;
        bool hutui = false;
        public int failTimes = 0;

        void Start()
        {
            // This runs once when the component starts, so a banner is requested whenever the
            // scene holding it loads.
            ShowBanner();
        }

        void Update()
        {
        }

        //显示Banner
        public void ShowBanner()
        {
            // Only the place is set; every other Param option keeps its default.
            TJAds.ShowBanner(new TJAds.Param()
            {
                place = TJAds.Place.BANNER_DL
            });
        }

        //关闭Banner
        public void HideBanner()
        {
        }

        //显示插屏
        public void ShowInsert()
        {
            // A new Param with nothing set passes every option, including the place, at its
            // default.
            TJAds.ShowNormal(new TJAds.Param());
        }

        //显示原生
        public void ShowNative()
        {
        }

        //关闭原生
        public void CloseNative()
        {
        }

        //显示唤醒
        public void ShowAwake()
        {
        }

        //关闭视频Banner
        public void RemoveADS()
        {
        }

        //激励插屏广告
        public void ShowIncentInsert()
        {
        }

        //显示开屏广告
        public void ShowSplash()
        {
        }

        //激活互推
        public void ActiveHuTui()
        {
        }

        public void ShowHuTui()
        {
        }

        public void CloseHuTui()
        {
        }

    }
}

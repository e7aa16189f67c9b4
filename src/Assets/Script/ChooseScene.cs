/*
 * Drives the menu scene. On wake it stores itself in a static instance, runs setup on the SDK,
 * GameAddSet and GameManager singletons, and records skin 0 as owned; Start then touches
 * SkinConfig, so the skin list is read after that record exists. The shop panel fades in, hides
 * the reward-ad button once the ad cap is reached, and builds its skin items only the first time
 * it opens. Reward ads add gold and save the watched count, while skipped or missing ads flash a
 * notice panel. Escape quits through TJApp.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;
using TJ.DevKit;

namespace SpinJump
{

    public class ChooseScene : MonoBehaviour
    {
        public CanvasGroup HealthCG;
        /// <summary>
        /// 商店页面画布
        /// </summary>  
        public CanvasGroup ShopCG;
        /// <summary>
        /// 评分页面画布
        /// </summary>
        public CanvasGroup RateCG;

        /// <summary>
        /// 无广告播放板
        /// </summary>
        public CanvasGroup noAdCG;

        /// <summary>
        /// Parent under which ShowShop instantiates one skin item for each SkinConfig entry.
        /// </summary>
        public Transform skinParentTrans;

        public GameObject watchAdsGO;       //观看广告按钮按钮
        /// <summary>
        /// Filled once by ShowShop; GiftPackage walks it to refresh items after a redeem, so it
        /// stays empty until the shop has been opened.
        /// </summary>
        public List<GameObject> skinList = new List<GameObject>();

        /// <summary>
        /// Set after the first build, so reopening the shop reuses the existing items instead of
        /// instantiating duplicates.
        /// </summary>
        bool isCreate;
        /// <summary>
        /// Holds the last-awakened ChooseScene, which GiftPackage.ShowInfo reads.
        /// </summary>
        public static ChooseScene instance;

        void Awake()
        {
            instance = this;
            //InitAdSdk
            TJSDKBase.Instance.Setup();
            Debug.Log(TJDK.GO);
            GameAddSet.Instance.SetUp();
            GameManager.Instance.SetUp();
            //记录第一次进入手机
            if (!PlayerPrefs.HasKey("SpinJumpskin0"))
            {
                // Skin keys store 1 for owned, so seeding skin 0 gives a fresh install one
                // unlocked skin. It must happen here, before SkinConfig reads the keys in Start.
                PlayerPrefs.SetInt("SpinJumpskin0", 1);
            }
        }

        void Start()
        {
            SkinConfig.Instance.SetUp();

        }

        void Update()
        {
            //返回按钮
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                TJApp.Quit();
            }
        }
        //显示健康
        IEnumerator ShowHealthNotice()
        {
            // Runs only while GameAddSet.isFirst is true and clears it at the end, so the notice
            // shows once: visible for 1 s, fading over 0.5 s, then deactivated.
            if (GameAddSet.isFirst)
            {
                HealthCG.gameObject.SetActive(true);
                HealthCG.gameObject.transform.SetAsLastSibling();
                yield return new WaitForSeconds(1f);
                HealthCG.DOFade(0, 0.5f).SetEase(Ease.Linear);
                yield return new WaitForSeconds(0.5f);
                HealthCG.gameObject.SetActive(false);
                GameAddSet.isFirst = false;
            }

        }
        /// <summary>
        /// 进入游戏中
        /// </summary>
        public void Game1()
        {
            // The scene name must match a scene in the build settings for the load to succeed.
            Application.LoadLevel("SpinJumGameScene");
        }
        public void Game2()
        {

        }

        /// <summary>
        /// 显示banner
        /// </summary>
        IEnumerator ShowBanner()
        {
            yield return new WaitForSeconds(0.5f);
        }

        public void ShowShop()
        {
            // Killing running tweens before zeroing alpha stops an earlier fade from overwriting
            // the reset; SetUpdate(true) lets the fade run even when time scale is 0.
            ShopCG.DOKill();
            ShopCG.alpha = 0;
            ShopCG.gameObject.SetActive(true);
            ShopCG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
            // The switch only ever hides the button. With no ads it is hidden; with ads it is
            // hidden once 10 have been watched; otherwise its current state is left as it is.
            switch (GameAddSet.adsState)
            {
                case AdsState.None:
                    watchAdsGO.SetActive(false);
                    break;
                case AdsState.All:
                case AdsState.Ads:
                    if (GameManager.ADTimes >= 10)
                    {
                        watchAdsGO.SetActive(false);
                    }
                    break;

            }
            //生成皮肤
            if (isCreate)
            {
                return;
            }
            else
            {
                skinList.Clear();
                //皮肤生成
                for (int i = 0; i < SkinConfig.Instance.Infos.Count; i++)
                {

                    int index = SkinConfig.Instance.Infos[i].Index;
                    //设置皮肤价格
                    int price = SkinConfig.Instance.Infos[i].Price;
                    bool isLock;
                    // Lock state is read from the skin's key now rather than from SkinConfig's
                    // cached entry, so skins unlocked after loading show as unlocked.
                    if (PlayerPrefs.GetInt("SpinJumpskin" + index) == 1)
                    {
                        isLock = false;
                    }
                    else
                    {
                        isLock = true;
                    }

                    SkinInfo skin1 = new SkinInfo(index, price, isLock);
                    GameObject skinGo1 = Instantiate(Resources.Load("SpinJumpSkins/skin"), skinParentTrans) as GameObject;
                    skinGo1.GetComponent<SkinItem>().InitSkin(skin1);
                    skinList.Add(skinGo1);
                }
                isCreate = true;
            }
        }

        public void CloseShop()
        {
            ShopCG.gameObject.SetActive(false);
        }

        public void ShowRatePanel()
        {
            RateCG.DOKill();
            RateCG.alpha = 0;
            RateCG.gameObject.SetActive(true);
            RateCG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
        }

        public void WatchAds()
        {
            // At 10 watched ads no request is made.
            if (GameManager.ADTimes >= 10)
            {
                return;
            }
            TJAds.Param param = new TJAds.Param();
            param.cbi.Add(TJ.DevKit.EventType.发放奖励, () =>
            {
                // Each completed ad gives 10 gold and counts toward the cap of 10, which is saved.
                // For example, the tenth reward brings ADTimes to 10 and hides the button.
                GameManager.ADTimes++;
                GameManager.Gold += 10;
                if (GameManager.ADTimes >= 10)
                {
                    watchAdsGO.SetActive(false);
                }
                PlayerPrefs.SetInt("SpinJumpADTimes", GameManager.ADTimes);
            });
            param.cbi.Add(TJ.DevKit.EventType.不发奖励, () =>
            {
                StartCoroutine(ShowNoAd());
            });
            param.cbi.Add(TJ.DevKit.EventType.没有广告, () =>
            {
                StartCoroutine(ShowNoAd());
            });
            //显示广告
            TJAds.ShowReward(param);
        }

        IEnumerator ShowNoAd()
        {
            noAdCG.DOKill();
            noAdCG.alpha = 0;
            noAdCG.gameObject.SetActive(true);
            noAdCG.gameObject.transform.SetAsLastSibling();
            noAdCG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
            // A realtime wait keeps the 1.5 s display working when time scale is 0; the panel is
            // then switched off without a fade-out.
            yield return new WaitForSecondsRealtime(1.5f);
            noAdCG.gameObject.SetActive(false);
        }
    }
}

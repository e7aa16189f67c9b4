/*
 * Runs the knife shop, a horizontal ScrollRect with one page per content child. After the user
 * lets go, the first frame with zero horizontal velocity runs SRCheckPage. That method snaps to
 * the nearest page, or moves one page on a flick, and tweens the normalized scroll position there.
 * Setting CurrentPage loads that knife's sprite into the preview. Ownership is the presence of the
 * PlayerPrefs key "KnifeKnifeHit" plus the page; a purchase costs 300 gold.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using SpinJump;

namespace KnifeHit
{
    public class KnifeShopScene : SceneCtrl
    {
        /// <summary>
        /// Set in Awake; the CurrentPage setter relies on it, so the page must not be set before
        /// Awake.
        /// </summary>
        public static KnifeShopScene Instance;

        public ScrollRect SRKnifeCollection;
        public Image Pref_Points;
        public Image ShowKnifeImg;
        public GameObject Btn_BuyKnife;

        public GameObject TomatoTip;

        public Transform KnifeLight;

        int Page;
        public static int _currentpage;
        public static int CurrentPage
        {
            get
            {
                return _currentpage;
            }
            set
            {
                _currentpage = value;
                Instance.ShowKnifeImg.sprite = SpriteManager.Load("Knife/" + CurrentPage + ".png"); //name
                Instance.ShowKnifeImg.SetNativeSize();
            }
        }
        /// <summary>
        /// With Page = 5, PageOffset is 0.25 between page centres and Offset is 0.125, half of
        /// that. With a single page, the float division by zero makes both infinite.
        /// </summary>
        float Offset { get { return 1f / (2 * (Page - 1)); } }
        float PageOffset { get { return 1f / (Page - 1); } }
        List<Image> PointList = new List<Image>();

        // Use this for initialization
        void Awake()
        {
            Instance = this;
            CheckPage();
        }

        void OnEnable()
        {
            //当前选中刀 震动
            ShowKnifeImg.transform.DOKill(false);
            ShowKnifeImg.transform.DOScale(Vector3.one * 1.15f, 0.7f).ChangeStartValue(Vector3.one).SetLoops(-1, LoopType.Yoyo);
            //存储浏览刀
            CurrentPage = GameManager.KnifeID;
            // Opens the scroll view on the currently equipped knife.
            SRKnifeCollection.horizontalNormalizedPosition = CurrentPage * PageOffset;
            //购买按钮
            Btn_BuyKnife.SetActive(false);
        }
        // Update is called once per frame
        void Update()
        {
            KnifeLight.Rotate(new Vector3(0, 0, -60 * Time.deltaTime));

            // Update and SRUpdate poll the same condition; whichever sees zero velocity first
            // clears the flag, so snapping runs once per release.
            if (bo_checkSR)
            {
                if (SRKnifeCollection.velocity.x == 0)
                {
                    bo_checkSR = false;
                    SRCheckPage();
                }
            }
        }

        void CheckPage()
        {
            // The page count is taken once, from the content children present at Awake.
            Page = SRKnifeCollection.content.childCount;
            Destroy(Pref_Points.gameObject);
        }

        bool bo_checkSR;
        public void SRPointDown()
        {
            //按住
            bo_checkSR = false;
        }
        public void SREndDrag()
        {
            //松手
            bo_checkSR = true;
        }
        public void SRUpdate(Vector2 _v2)
        {
            //滑动过程
            if (bo_checkSR)
            {
                if (SRKnifeCollection.velocity.x == 0)
                {
                    bo_checkSR = false;
                    SRCheckPage();
                }
            }
        }

        //自动吸附
        public void SRCheckPage()
        {
            //临近Page 的索引
            float CurrentPosition = SRKnifeCollection.horizontalNormalizedPosition;
            float CurrentVelocity = SRKnifeCollection.velocity.x;
            SRKnifeCollection.velocity = Vector2.zero;

            // The position is counted in half-page steps, and odd counts round up, so the result
            // is the nearest page. For 5 pages, 0.3/0.125 = 2 gives page 1, and 0.4/0.125 = 3
            // rounds up to 4, giving page 2.
            int PageScaled = (int)(CurrentPosition / Offset);
            PageScaled = PageScaled % 2 != 0 ? PageScaled + 1 : PageScaled;
            int TargetPage = PageScaled / 2;

            if (TargetPage == CurrentPage)
            {
                //拨动
                if (CurrentVelocity < -5 && CurrentPosition > CurrentPage * PageOffset)
                {
                    // When rounding keeps the current page, a flick faster than 5 that already
                    // moved past the page's position steps one page in that direction.
                    TargetPage = CurrentPage + 1;
                }
                else if (CurrentVelocity > 5 && CurrentPosition < CurrentPage * PageOffset)
                {
                    TargetPage = CurrentPage - 1;
                }
            }

            // The clamp keeps a flick at either end within 0..Page-1.
            TargetPage = Mathf.Clamp(TargetPage, 0, Page - 1);

            // The page, the buy button and the equipped knife update when the tween starts; only
            // the scroll position is animated.
            DOTween.To(() => CurrentPosition, x => CurrentPosition = x, TargetPage * PageOffset, 0.2f).OnStart(() =>
            {
                CurrentPage = TargetPage;

                //按钮
                Btn_BuyKnife.SetActive(!PlayerPrefs.HasKey("KnifeKnifeHit" + CurrentPage));

                //选中
                if (PlayerPrefs.HasKey("KnifeKnifeHit" + CurrentPage))
                {
                    GameManager.KnifeID = CurrentPage;
                }
            }).OnUpdate(() =>
            {
                SRKnifeCollection.horizontalNormalizedPosition = CurrentPosition;
            });
        }

        public void Close()
        {
            SceneManager.instance.CloseScene(SceneManager.SceneName.KnifeShop);
        }

        public void BuyKnife()
        {
            // Without 300 gold, a copy of the tip is shown for one second.
            if (GameManager.Gold < 300)
            {
                //toast 钱不够
                var tip = Instantiate(TomatoTip, TomatoTip.transform.position, Quaternion.identity, TomatoTip.transform.parent);
                tip.SetActive(true);
                Destroy(tip, 1f);
            }
            else
            {
                GameManager.Gold -= 300;
                // The stored value is unused; HasKey elsewhere treats the key's existence as
                // ownership.
                PlayerPrefs.SetInt("KnifeKnifeHit" + CurrentPage, 0);
                GameManager.KnifeID = CurrentPage;
                Btn_BuyKnife.SetActive(false);
            }
        }
    }
}

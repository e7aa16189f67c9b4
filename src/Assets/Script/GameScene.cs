/*
 * Runs the in-game HUD. Drags become rotation of GameCtrl's cylinder, and on release the remaining
 * per-frame angular speed decays over 0.3 s. It listens for game start and game over. On game over
 * it shows a black mask with revive and restart buttons, chosen by the ad state, the revive flag
 * and the score. Revive pauses time while a rewarded ad plays and restores time on every outcome.
 * Restart fires the restart event before re-initialising the game.
 */
using SpinJump;
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;
using TJ.DevKit;
namespace SpinJump
{
    /// <summary>
    /// 游戏主页面
    /// </summary>
    public class GameScene : SceneCtrl
    {
        public Camera UICamera;
        public GameObject BlackMask;
        //游戏记录分数
        public GameObject RecordText;
        //评估面板
        public GameObject ratePanel;
        public GameObject ScoreText;
        /// <summary>
        /// 评论页面关闭按钮
        /// </summary>
        public Button rateCloseBtn;
        /// <summary>
        /// 评论页面确定按钮
        /// </summary>
        public Button rateOkBtn;

        /// <summary>
        /// 按钮层级
        /// </summary>
        public Transform ReviveTran;
        public Transform RestartTran;

        /// <summary>
        /// 无广告播放板
        /// </summary>
        public CanvasGroup noAdCG;

        /// <summary>
        /// 游戏开始死亡记录
        /// </summary>
        public static int DiedCount;
        float StartX; //按下去时刻的坐标
        float StartAngleY; //按下去时刻的外圈角度
        float AngleSpeed;  //离开时获得的速度
        bool fingerdown; //是否按住


        void OnEnable()
        {
            GameCtrl.GameOverEvent += GameOver;
            GameCtrl.GameStartEvent += GameStart;
        }

        void OnDisable()
        {

            GameCtrl.GameOverEvent -= GameOver;
            GameCtrl.GameStartEvent -= GameStart;
            // When ads are enabled (All or Ads), leaving the scene removes the banner.
            switch (GameAddSet.adsState)
            {
                case AdsState.All:
                case AdsState.Ads:
                    TJAds.RemoveBanner(new TJAds.Param());
                    break;

            }
        }

        void Update()
        {
            if (fingerdown == true)
            {
                if (!Sphere.Bo_alive)
                {
                    return;
                }
                //获得此刻的坐标（x）
                float OffsetX = UICamera.ScreenToWorldPoint(Input.mousePosition).x - StartX;
                //获得两个方向的角度，使其处于同一个范围，然后相减，这样就可以知道差了多少角度了。

                float CylinderAngle = GameCtrl.instance.Cylinder.eulerAngles.y;
                // Each world unit of horizontal drag turns the cylinder 68° from its yaw at press
                // time; dragging 0.5 units right subtracts 34°.
                float NowAngle = StartAngleY - OffsetX * 68;

                // C#'s % keeps the sign, so negative results are lifted into 0..360; for example
                // -30 becomes 330.
                CylinderAngle %= 360;
                CylinderAngle += CylinderAngle < 0 ? 360 : 0;

                NowAngle %= 360;
                NowAngle += NowAngle < 0 ? 360 : 0;

                // The per-frame change is kept for PointUp's coasting. Differences above 180 are
                // shifted by -360, so 350 - 10 = 340 becomes -20.
                AngleSpeed = NowAngle - CylinderAngle;
                AngleSpeed %= 360;
                AngleSpeed -= AngleSpeed > 180 ? 360 : 0;

                GameCtrl.instance.Cylinder.SetEulerAnglesY(NowAngle);
            }
        }

        void GameStart()
        {
            RecordText.SetActive(false);
            ScoreText.gameObject.SetActive(true);
        }

        /// <summary>
        /// 游戏结束执行事件
        /// </summary>
        void GameOver()
        {
            // Clearing the flag stops Update from turning the cylinder after death.
            fingerdown = false;
            ScoreText.gameObject.SetActive(false);
            ReviveTran.DOKill();
            RestartTran.DOKill();
            RestartTran.localScale = Vector3.zero;
            // The mask's button is clickable only once the revive has already been used.
            BlackMask.GetComponent<Button>().enabled = GameCtrl.Bo_revive == false;
            DiedCount++;
            switch (GameAddSet.adsState)
            {
                case AdsState.All:
                case AdsState.Ads:
                    // Revive is offered only while it is still unused and the score is at least
                    // 20; restart then appears 1 s later, leaving room to choose revive.
                    if (GameCtrl.Bo_revive && GameManager.Score >= 20)
                    {
                        ReviveTran.DOScale(Vector3.one, 0.2f).ChangeStartValue(Vector3.zero).SetEase(Ease.OutBack);
                        RestartTran.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack).SetDelay(1f);

                    }
                    else
                    {
                        ReviveTran.localScale = Vector3.zero;
                        RestartTran.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack);
                    }
                    break;
                case AdsState.None:
                    ReviveTran.localScale = Vector3.zero;
                    RestartTran.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack);
                    break;

            }
            BlackMask.SetActive(true);

        }

        /// <summary>
        /// 游戏复活
        /// </summary>
        public void Revive()
        {
            // Time is frozen while the ad is up; each callback sets timeScale back to 1.
            Time.timeScale = 0;
            switch (GameAddSet.adsState)
            {
                case AdsState.All:
                case AdsState.Ads:
                    TJAds.Param par = new TJAds.Param();
                    par.cbi.Add(TJ.DevKit.EventType.发放奖励, () =>
                    {
                        Time.timeScale = 1;
                        GameCtrl.Bo_revive = false;
                        RecordText.SetActive(false);
                        ScoreText.gameObject.SetActive(true);
                        BlackMask.SetActive(false);
                        GameCtrl.GameReviveEvent();
                    });
                    par.cbi.Add(TJ.DevKit.EventType.不发奖励, () =>
                    {
                        Time.timeScale = 1;
                        StartCoroutine(ShowNoAd());
                    });
                    par.cbi.Add(TJ.DevKit.EventType.没有广告, () =>
                    {
                        Time.timeScale = 1;
                        StartCoroutine(ShowNoAd());
                    });
                    //展示广告
                    TJAds.ShowReward(par);
                    break;
                case AdsState.None:
                    Time.timeScale = 1;
                    GameCtrl.Bo_revive = false;
                    RecordText.SetActive(false);
                    ScoreText.gameObject.SetActive(true);
                    BlackMask.SetActive(false);
                    GameCtrl.GameReviveEvent();
                    break;
            }
        }

        IEnumerator ShowNoAd()
        {
            noAdCG.DOKill();
            noAdCG.alpha = 0;
            noAdCG.gameObject.SetActive(true);
            noAdCG.gameObject.transform.SetAsLastSibling();
            // SetUpdate(true) and WaitForSecondsRealtime let the notice fade and wait
            // independently of timeScale.
            noAdCG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
            yield return new WaitForSecondsRealtime(1.5f);
            noAdCG.gameObject.SetActive(false);
        }

        /// <summary>
        /// 游戏重新开始
        /// </summary>
        public void Restart()
        {
            // The restart event goes first, so boards destroy themselves and the camera returns to
            // y 6 before GameInit builds the new round.
            GameCtrl.GameRestartEvent();
            GameCtrl.instance.GameInit();
            BlackMask.SetActive(false);
            Time.timeScale = 1;
            switch (GameAddSet.adsState)
            {
                case AdsState.All:
                case AdsState.Ads:
                    break;
                case AdsState.None:
                    break;
            }
        }

        public void ChangeScene()
        {
            Application.LoadLevel("SpinJumpChooseScene");
        }

        #region 移动行为
        public void PointDown()
        {

            fingerdown = true;
            // The press records both the cylinder's yaw and the pointer's x in UI-camera world
            // space; Update measures the drag against these.
            StartAngleY = GameCtrl.instance.Cylinder.transform.eulerAngles.y;//获取按下去时刻的外圈角度
            StartX = UICamera.ScreenToWorldPoint(Input.mousePosition).x; //获取此刻坐标
        }

        public void PointUp()
        {
            fingerdown = false;
            if (!Sphere.Bo_alive) { return; }

            // AngleSpeed tweens to 0 over 0.3 s and is added to the yaw on each update. A new
            // press sets fingerdown and stops the coasting from being applied.
            DOTween.To(() => AngleSpeed, x => AngleSpeed = x, 0f, 0.3f).OnUpdate(() =>
            {
                if (!fingerdown)
                {

                    GameCtrl.instance.Cylinder.SetEulerAnglesY(GameCtrl.instance.Cylinder.eulerAngles.y + AngleSpeed);
                }
            });

        }

        public void Drag()
        {

        }

        #endregion


        #region 评估页面
        public void RateClick()
        {
            ratePanel.SetActive(false);
            // Storing "false" makes GameAddSet.IsGame return false afterwards.
            PlayerPrefs.SetString("SpinJumpisgame", "false");
            if (PlayerPrefs.GetInt("SpinJumpRateState") == 0)
            {

            }
        }

        public void CloseRateClick()
        {
            ratePanel.SetActive(false);
        }
        #endregion


        public void CloseWatch()
        {
            // Hides the revive button by scaling it to zero.
            ReviveTran.localScale = Vector3.zero;
        }
    }
}

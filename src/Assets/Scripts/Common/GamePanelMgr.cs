/*
 * Runs the in-game end-of-run panels. It hooks tk2d button clicks and GameEvent events in OnEnable
 * and unhooks them in OnDisable. A death brings a delayed revive panel, a give-up or OverRun
 * brings the over panel, and FinishRun brings the finish view. Showing the revive or over panel
 * pauses the game with Time.timeScale 0, and closing either panel sets it back to 1. Revives come
 * from a stored count or from rewarded ads whose callbacks call WatchADOver or noAD, and leaving
 * the game goes through the CameraMove_zh scene changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
public class GamePanelMgr : MonoBehaviour
{
    public Transform revivePanel;
    public Transform overPanel;
    public Transform hintPanel;
    private bool isShowHintPanel;
    public tk2dUIItem reviveConfirmBtn;
    public tk2dUIItem reviveCloseBtn;
    public tk2dUIItem reviveWatchAdBtn;

    public tk2dUIItem overRestartBtn;
    public tk2dUIItem overShareBtn;
    public tk2dUIItem overBackAdBtn;

    public tk2dUIItem hintConfirmBtn;

    [Header("tk2d按键暂时没有使用")]
    public tk2dUIItem GoHomeBtn;
    public Transform overobj;
    public Transform finishobj;
    public Transform mask;
    public Transform gameCanvas;

    public TextMesh reviveTimesText;
    public TextMesh overProgerssText;
    public tk2dSprite endTitleText;
    public TextMesh finishTimeText;
    public TextMesh noAdText;
    public GameObject ReviveHint;
    [Header("Ugui按钮暂时没有使用")]
    public GameObject GoMenuHomeBtn;

    public static int ReviveCount = 0;
    public static int CloseADCount = 0;
    public delegate void CallBack();
    CallBack action;

    /// <summary>
    /// Copied from GlobalData in Awake; values above 900 are never decremented, so they act as
    /// unlimited.
    /// </summary>
    int reviveTimes = 0;
    static int reviveIndex = -1;
    int watchAdsTimes = 0;
    public static GamePanelMgr instance = null;

    public void GoHomeBtnClick()
    {
        Debug.Log("GoHomeBtnClick");
    }
    
    void Awake()
    {
        instance = this;
        reviveTimes = GlobalData.reviveTimes;
    }   

    void Start()
    {
        if(!isShowBanner)
        {
        }

        // Both branches hide GoMenuHomeBtn, so TJCfg.adOpen changes nothing here.
        if (TJCfg.adOpen)
        {
            GoMenuHomeBtn.SetActive(false);
        }
        else
        {
            GoMenuHomeBtn.SetActive(false);
        }
        // Sets the ad-revive allowance read by ShowRevivePanel and by the watch-ad limit: 1 in
        // adventure, 3 in endless; other modes keep the stored value.
        if (GlobalData.gameMode == GameModel.ADVENTURE)
        {
            GlobalData.watchADSTimes = 1;

        }
        else if (GlobalData.gameMode == GameModel.ENDLESS)
        {
            GlobalData.watchADSTimes = 3;
        }
    }

    public static bool isShowBanner = false;

    public static bool CanADShow = true;

    IEnumerator showBanner()
    {
        // Scaled-time wait; isShowBanner is set only when the exposure callback fires, not when
        // the request is made.
        yield return new WaitForSeconds(3.0f);
        Debug.Log("request show banner");

        TJAds.Param p = new TJAds.Param();
        p.place = TJAds.Place.OTHERS;
        p.cbi.Add(TJ.DevKit.EventType.曝光, () =>
        {
            isShowBanner = true;
        });
        TJAds.ShowBanner(p); 

    }

    void OnEnable()
    {
        GoHomeBtn.OnClickUIItem += BtnsClick;
        reviveConfirmBtn.OnClickUIItem += BtnsClick;
        reviveCloseBtn.OnClickUIItem += BtnsClick;
        reviveWatchAdBtn.OnClickUIItem += BtnsClick;

        overRestartBtn.OnClickUIItem += BtnsClick;
        overShareBtn.OnClickUIItem += BtnsClick;
        overBackAdBtn.OnClickUIItem += BtnsClick;

        hintConfirmBtn.OnClick += CloseHintPanel;

        // Each += here has a matching -= in OnDisable; without it a disabled panel would still
        // receive calls, and re-enabling would add the handler twice.
        GameEvent.Instance.HeroDie += HeroDie;
        GameEvent.Instance.Revive += Revive;
        GameEvent.Instance.FinishRun += FinishRun;
        GameEvent.Instance.OverRun += OverRun;

        GlobalData.isBafenFirst = 1;


        // Any earlier banner is removed before a new one is shown, and the flag is set at once so
        // that OnDisable removes the banner.
        TJAds.RemoveBanner(new TJAds.Param());
        TJAds.ShowBanner(new TJAds.Param() { place = TJAds.Place.OTHERS });
        isShowBanner = true;

    }
    void OnDisable()
    {
        GoHomeBtn.OnClickUIItem -= BtnsClick;
        reviveConfirmBtn.OnClickUIItem -= BtnsClick;
        reviveCloseBtn.OnClickUIItem -= BtnsClick;
        reviveWatchAdBtn.OnClickUIItem -= BtnsClick;

        overRestartBtn.OnClickUIItem -= BtnsClick;
        overShareBtn.OnClickUIItem -= BtnsClick;
        overBackAdBtn.OnClickUIItem -= BtnsClick;

        hintConfirmBtn.OnClick -= CloseHintPanel;

        GameEvent.Instance.HeroDie -= HeroDie;
        GameEvent.Instance.Revive -= Revive;
        GameEvent.Instance.FinishRun -= FinishRun;
        GameEvent.Instance.OverRun -= OverRun;

        if(isShowBanner)
            TJAds.RemoveBanner(new TJAds.Param());
        isShowBanner = false;
    }

    void HeroDie()
    {
        // Delayed 0.8 s in scaled time, which elapses because the game is not yet paused.
        StartCoroutine("WaitForShowRevivePanel");
    }

    void Revive()
    {
        HeroCtrl.instance.Revive();
    }

    void FinishRun()
    {
        ShowFinishPanel();
    }

    void OverRun()
    {
        StartCoroutine("WaitForShowOverPanel");
    }

    IEnumerator WaitForShowOverPanel()
    {
        yield return new WaitForSeconds(0.3f);
        ShowOverPanel();
    }

    void ArriveEnd()
    {

    }

    public void ShowHintPanel()
    {
		// The flag is never cleared, not even by CloseHintPanel, so the hint shows at most once
		// per panel instance.
		if(!isShowHintPanel)
		{
        	isShowHintPanel = true;
        	hintPanel.gameObject.SetActive(true);
		}

    }

    void CloseHintPanel()
    {
        hintPanel.gameObject.SetActive(false);
    }

    IEnumerator WaitForShowRevivePanel()
    {
        yield return new WaitForSeconds(0.8f);
        ShowRevivePanel();
    }

    void ShowRevivePanel()
    {
        Debug.Log("---ShowRevivePanel-----");
        Luncher.CanGameSwitch = true;
        // Pausing freezes scaled-time coroutines, such as FloorDrop's timer, until a button resets
        // the scale.
        Time.timeScale = 0;
        revivePanel.gameObject.SetActive(true);

        if (TJApp.channel == "huawei")
        {
            reviveWatchAdBtn.GetComponent<tk2dSlicedSprite>().SetSprite("btn2");
            reviveWatchAdBtn.enabled = true;
            // Above 900 a fixed label replaces the count, matching the no-decrement rule in
            // BtnsClick.
            if (reviveTimes > 900)
            {
                reviveTimesText.text = "无限";
            }
            else
            {
                reviveTimesText.text = "" + reviveTimes;
            }
        }
        else
        {
            int tempC;
            // Remaining = max(0, watchADSTimes - watchAdsTimes) + health; for example, an endless
            // allowance of 3 with one ad used and health 2 gives 4, and with 5 used it gives 0 +
            // 2.
            if (GlobalData.watchADSTimes - watchAdsTimes < 0)
            {
                tempC = 0;
            }
            else
            {
                tempC = GlobalData.watchADSTimes - watchAdsTimes;
            }
            tempC = tempC + GlobalData.health;
            reviveTimesText.text = tempC.ToString();
        }

    }

    void CloseRevivePanel()
    {
        Time.timeScale = 1;
        revivePanel.gameObject.SetActive(false);
    }

    void ShowOverPanel()
    {
        if (TJCfg.adOpen)
        {
            GoMenuHomeBtn.SetActive(false);
        }
        else
        {
            GoMenuHomeBtn.SetActive(false);
        }
        Time.timeScale = 0;
        if (GlobalData.gameMode == GameModel.ADVENTURE)
        {
            endTitleText.SetSprite("levelText_" + GlobalData.curLevel);

        }
        else if (GlobalData.gameMode == GameModel.ENDLESS)
        {
            endTitleText.SetSprite("levelText_0");
        }

        Luncher.CanGameSwitch = true;

        // For the two listed channels, TJCfg.adOpen chooses between the tk2d over panel and the
        // mask plus gameCanvas view; other channels get the mask and gameCanvas.
        if (TJApp.channel == "vivo" || TJApp.channel == "huawei")
        {
            if (TJCfg.adOpen)
            {
                overPanel.gameObject.SetActive(false);
                overobj.gameObject.SetActive(false);
                mask.gameObject.SetActive(true);
                gameCanvas.gameObject.SetActive(true);
            }
            else
            {
                overPanel.gameObject.SetActive(true);
                overobj.gameObject.SetActive(true);
                mask.gameObject.SetActive(false);
                gameCanvas.gameObject.SetActive(false);
            }
        }
        else
        {
            if (TJApp.channel == "huawei")
            {
                overPanel.gameObject.SetActive(true);
                overobj.gameObject.SetActive(true);
            }
            mask.gameObject.SetActive(true);
            gameCanvas.gameObject.SetActive(true);
        }

        finishobj.gameObject.SetActive(false);
        if (GlobalData.gameMode == GameModel.ADVENTURE)
        {
            // Adventure shows progress as a percent; endless shows distance with two decimals, so
            // 12.5 becomes 12.50.
            overProgerssText.text = TimeCtrl.instance.progress.ToString() + "%";
        }
        else if (GlobalData.gameMode == GameModel.ENDLESS)
        {
            overProgerssText.text = TimeCtrl.instance.distance.ToString("0.00");
        }

        ShowShareBtn();
        if (TJApp.channel == "huawei")
        {
            overShareBtn.gameObject.SetActive(false);

            // With the share button hidden, restart and back move to local x -1 and 1, symmetric
            // around 0.
            Util.SetLocalX(overRestartBtn.transform, -1.0f);
            Util.SetLocalX(overBackAdBtn.transform, 1.0f);

        }

    }

    void ShowShareBtn()
    {
    }

    void ShowFinishPanel()
    {
        if (TJCfg.adOpen)
        {
            GoMenuHomeBtn.SetActive(false);
        }
        else
        {
            GoMenuHomeBtn.SetActive(false);
        }
        if(GlobalData.gameMode == GameModel.ADVENTURE){
            endTitleText.SetSprite("levelText_" + (GlobalData.curLevel));
        }
        else if(GlobalData.gameMode == GameModel.ENDLESS)        
        {
            endTitleText.SetSprite("levelText_0");
        }
            Luncher.CanGameSwitch = true;
        // Reuses overPanel but swaps overobj for finishobj; unlike ShowOverPanel, it leaves
        // Time.timeScale unchanged.
        overPanel.gameObject.SetActive(true);
        overobj.gameObject.SetActive(false);
        finishobj.gameObject.SetActive(true);
        finishTimeText.text = TimeCtrl.instance.time.ToString("0.00");
        // The finish time is both displayed and uploaded as the rank score for the current level.
        MonoSingleton<GameCenterMgr>.Instance.UploadLevelRanks(GlobalData.curLevel, TimeCtrl.instance.time);
        ShowShareBtn();
        TJAds.ShowNormal(new TJAds.Param());

    }

    void CloseOverPanel()
    {
        Time.timeScale = 1;
        overPanel.gameObject.SetActive(false);
    }

    void BtnsClick(tk2dUIItem btn)
    {
        if (btn == GoHomeBtn)
        {
             Debug.Log("--GoHomeBtn--");
        }

        if (btn == reviveConfirmBtn)
        {
            if (TJApp.channel == "huawei")
            {
                // With zero revives the shop opens instead; the panel stays open and the game
                // stays paused.
                if (reviveTimes == 0)
                {
                    ShopMgr.instance.ShowPanel();
                }
                else
                {
                    if (reviveTimes < 900)
                        reviveTimes--;

                    // Raising revive runs every subscriber, including this class's Revive, which
                    // calls HeroCtrl.instance.Revive, and each enabled FloorDrop's reset, before
                    // the panel closes.
                    GameEvent.Instance.revive();
                    CloseRevivePanel();
                    Time.timeScale = 1;
                }
            }
        }
        else if (btn == reviveCloseBtn)
        {
            // Unpause before overRun, because the over panel waits 0.3 s of scaled time and would
            // never appear while timeScale is 0.
            CloseRevivePanel();
            GameEvent.Instance.overRun();
        }
        else if (btn == reviveWatchAdBtn)
        {
            // Only the first ad-revive plays a rewarded ad; a reward calls WatchADOver, while no
            // reward or no ad calls noAD and leaves the panel open.
            if (watchAdsTimes == 0)
            {
                TJAds.Param p = new TJAds.Param();
                p.cbi.Add(TJ.DevKit.EventType.发放奖励, () =>
                {
                    WatchADOver();
                });
                p.cbi.Add(TJ.DevKit.EventType.不发奖励, () =>
                {
                    noAD();
                });
                p.cbi.Add(TJ.DevKit.EventType.没有广告, () =>
                {
                    noAD();
                });

                TJAds.ShowReward(p);
            }
            else if (watchAdsTimes >= 1 && watchAdsTimes < GlobalData.watchADSTimes + GlobalData.health)
            {
                // Reached while watchAdsTimes is below watchADSTimes + health; with an allowance
                // of 1 and health 2, clicks at counts 1 and 2 revive without an ad, and clicks
                // from count 3 on do nothing.
                WatchADOver();
            }

        }
        else if (btn == overRestartBtn)
        {
            // Unpause before BackToReStart, whose 0.5 s WaitForSeconds uses scaled time.
            Time.timeScale = 1;
            MonoSingleton<CameraMove_zh>.Instance.BackToReStart();
            CloseOverPanel();
			GlobalData.watchAdM4399 = 1;
        }
		else if (btn == overShareBtn)
        {
            // The capture returns a path string, which is passed to the share call together with a
            // random line from UISceneMgr.shareStr.
            string str = CaptureTool.ShareTexture(MonoSingleton<CameraMove_zh>.Instance.mainCamera);
            TJSDKBase.Instance.Share("八分音符酱", UISceneMgr.shareStr[UnityEngine.Random.Range(0, UISceneMgr.shareStr.Length)], str, TJSDKBase.Instance.sharePath, null, null);
            Debug.Log("path:" + str);
        }
        else if (btn == overBackAdBtn)
        {
            // CloseOverPanel sets timeScale to 1 in the same frame, so the BackToUI coroutine's
            // scaled wait can elapse.
            MonoSingleton<CameraMove_zh>.Instance.BackToUI();
            CloseOverPanel();
        }
    }
    IEnumerator WaitOnclickAdd()
    {
        // Realtime wait, so it completes even while the game is paused.
        yield return new WaitForSecondsRealtime(1.2f);
        reviveWatchAdBtn.OnClickUIItem += BtnsClick;
    }

    IEnumerator WaitShowAd()
    {
        yield return new WaitForSecondsRealtime(10.0f);
    }

    IEnumerator WaitNoShowAd()
    {
        yield return new WaitForSecondsRealtime(10.0f);
        noAD();
    }

    void noAD()
    {
        // Sets the text to opaque black, then kills any running tween so a repeated call restarts
        // the sequence. AlphaTo from 1 to 1 keeps the text visible for 1 s, then HideNoAdText
        // fades it from 1 to 0.
        noAdText.color = new Color(0, 0, 0, 1);
        Util.DoTweenKill(noAdText.gameObject);
        Util.AlphaTo(noAdText.gameObject, 1, 1f, 1.0f, HideNoAdText);

    }
    void HideNoAdText()
    {
        Util.AlphaTo(noAdText.gameObject, 1, 0, 1f, null);
    }

    void WatchADOver()
    {

        // Counted before reviving, so the next watch-ad click takes the branch that needs no ad.
        watchAdsTimes += 1;
        Debug.Log("WatchADOver!!!");
        GameEvent.Instance.revive();
        CloseRevivePanel();
    }

    void OnApplicationFocus(bool focus)
    {
        // On losing focus with CanADShow set, the first time only records FirstInstall in
        // PlayerPrefs; later times return early if the hero is dead and otherwise do nothing
        // further.
        if (!focus)
        {
            if (CanADShow)
            {
                if (PlayerPrefs.GetInt("FirstInstall", 0) == 0)
                {
                    PlayerPrefs.SetInt("FirstInstall", 1);
                }
                else
                {
                    if (HeroCtrl.instance.curState == HeroBase.HeroState.die)
                    {
                        return;
                    }
                }
            }
        }
    }
    IEnumerator TimeCount()
    {
        // Twenty one-second scaled waits, about 20 s of unpaused play, before CanADShow is set.
        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForSeconds(1);
        }
        CanADShow = true;
    }

}

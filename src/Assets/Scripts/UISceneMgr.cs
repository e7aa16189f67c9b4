/*
 * Drives the title scene. Awake restores unlock flags, revive count and other saved values from
 * PlayerPrefs into GlobalData, starts the intro hint fade chain and wires the level, endless,
 * quit, share, rank and shop buttons. Level state lives in "UnLockNum1" to "UnLockNum3" (1 =
 * unlocked) plus "UnLockNum", the highest unlocked level. The static SetUnlock and SetReviveTimes
 * write these keys and, through the static instance, refresh the lock icons; ShopMgr calls them
 * after a purchase. Depending on TJApp.channel and TJCfg.adOpen, choosing a level opens an enter
 * panel with a scale tween or fades the mask and loads "GameScene".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;

public class UISceneMgr : MonoBehaviour {

	public tk2dUIItem[] levelBtns;
	public tk2dUIItem endlessBtn;
	public tk2dUIItem quitBtn;
	public tk2dUIItem shareBtn;
	public tk2dUIItem rankBtn;
	public tk2dUIItem shopBtn;
	public GameObject Mask;
	public GameObject startMask;
	/// <summary>
	/// Static, so the intro hint plays only once per app run, even when this scene is loaded again.
	/// </summary>
	private static bool isShow;
	public GameObject hintBG;
	//for 4399
	public GameObject hintBG_4399;
    public GameObject hintSprite;
    public GameObject hintTextSprite;
	public GameObject startPanel;
	public Texture2D ico;
	public static string language = string.Empty;
	private string sharePath;
	public const string SharePath = @"http://wap.game.oppomobile.com/game/index/gameId/YOUR_GAME_ID/sourceCode/2001/clickIndex/2";

	public const string WeixinKey = @"YOUR_WEIXIN_APP_ID";
	public const string WeixinSecret = @"YOUR_WEIXIN_APP_SECRET";

	public const string QqKey = @"YOUR_QQ_APP_ID";
	public const string QqSecret = @"YOUR_QQ_APP_SECRET";

	public const string SinaKey = @"YOUR_SINA_APP_KEY";
	public const string SinaSecret = @"YOUR_SINA_APP_SECRET";
    
	public tk2dSprite nameSprite;
	public tk2dSprite[] levelSprites;
	public tk2dSlicedSprite[] levelLockSprites;
	public tk2dSprite endlessSprite;
	public tk2dSlicedSprite endlessLockSprite;
	public tk2dSprite quitSprite;
	public tk2dSprite headSetSprite;
	public tk2dSprite shareSprite;
	public tk2dSprite rankSprite;
	
	/// <summary>
	/// Set in Awake; SetUnlock and ShopMgr use it to reach the live title scene.
	/// </summary>
	public static UISceneMgr instance;

	private string info = string.Empty;
	
	void Awake() {

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.runInBackground = true;
		// The mask starts fully shown here; Start fades it away, and scene changes fade it back
		// in.
		Mask.gameObject.SetActive(true);
		GamePanelMgr.ReviveCount = 0;
		instance = this;
        
		TJSDKBase.Instance.Setup();
		Debug.Log(TJ.DevKit.TJDK.GO);
		// With nothing stored, level 1 defaults to unlocked and levels 2 and 3 to locked, so a
		// first run opens only the first level.
		if (!PlayerPrefs.HasKey("UnLockNum1"))
		{
			PlayerPrefs.SetInt("UnLockNum1", 1);
		}
		if (!PlayerPrefs.HasKey("UnLockNum2"))
		{
			PlayerPrefs.SetInt("UnLockNum2", 0);
		}
		if (!PlayerPrefs.HasKey("UnLockNum3"))
		{
			PlayerPrefs.SetInt("UnLockNum3", 0);
		}
		GlobalData.unLockNum = PlayerPrefs.GetInt("UnLockNum", 1);
		GlobalData.unLockNum1 = PlayerPrefs.GetInt("UnLockNum1", 1);
		GlobalData.unLockNum2= PlayerPrefs.GetInt("UnLockNum2", 0);
		GlobalData.unLockNum3 = PlayerPrefs.GetInt("UnLockNum3", 0);
        GlobalData.health = PlayerPrefs.GetInt("HealthNum", 0);
        GlobalData.shield = PlayerPrefs.GetInt("ShieldNum", 0);
		ShowHint();
		Localization();
		WriteIcon();
		rankBtn.gameObject.SetActive(false);
		// Only on this channel is reviveTimes loaded from storage, the shop button shown and
		// sharing hidden; on other channels GlobalData.reviveTimes keeps its current value.
		if (TJApp.channel == "huawei")
		{
			shareBtn.gameObject.SetActive(false);
			GlobalData.reviveTimes = PlayerPrefs.GetInt("ReviveTimes", 1);
			shopBtn.gameObject.SetActive(true);
		}
	}

	void OnEnable() {
		quitBtn.OnClick += QuitBtnClick;
		shareBtn.OnClick += ShareBtnClick;
		rankBtn.OnClick += RankBtnClick;
		shopBtn.OnClick += ShopBtnClick;
		for (int i = 0; i < levelBtns.Length; i++)
		{
			levelBtns[i].OnClickUIItem += LevelBtnClick;
		}
		endlessBtn.OnClick += EndlessBtnClick;
        
        
		// When isBafenFirst is 1, each enable shows a normal ad and applies the same start-panel
		// rule as WaitShowStart.
		if (GlobalData.isBafenFirst == 1)
		{
			TJAds.ShowNormal( new TJAds.Param() );
			if(TJApp.channel == "vivo"||TJApp.channel == "huawei")
			{
				if (TJCfg.adOpen)
				{
					startPanel.SetActive(true);
				}
				else
				{
					startPanel.SetActive(false);
				}
			}
			else
			{
				startPanel.SetActive(true);
			}
		}
		GlobalData.watchAdM4399 = 1;
		TJAds.RemoveBanner( new TJAds.Param() );
	}
	
	void OnDisable() {
		quitBtn.OnClick -= QuitBtnClick;
		shareBtn.OnClick -= ShareBtnClick;
		rankBtn.OnClick -= RankBtnClick;
		shopBtn.OnClick -= ShopBtnClick;
		for(int i = 0; i < levelBtns.Length; i++) {
			levelBtns[i].OnClickUIItem -= LevelBtnClick;	
		}
		endlessBtn.OnClick -= EndlessBtnClick;
	}
	
	void Start () {
		// Fades the full-screen mask away to reveal the menu.
		Util.AlphaTo(Mask.gameObject, 1, 0, 1);
		for (int i = 0; i < levelBtns.Length; i++)
		{
			Debug.Log("UNlockNum" + (i + 1) + "   : " + PlayerPrefs.GetInt("UnLockNum" + (i + 1).ToString()));
			// Keys are 1-based and arrays 0-based, so levelLockSprites[0] follows "UnLockNum1".
			// The icon hides for any stored value above 0, and levelLockSprites must be at least
			// as long as levelBtns.
			if (PlayerPrefs.GetInt("UnLockNum" + (i + 1).ToString()) > 0)
			{
				levelLockSprites[i].GetComponent<Renderer>().enabled = false;
			}
			else
			{
				levelLockSprites[i].GetComponent<Renderer>().enabled = true;
			}
			levelBtns[i].enabled = true;
		}
	}
	
	
	void WriteIcon()
	{
		// ico图片保存到本地
		//jpg
		byte[] bytes = ico.EncodeToJPG();
		// Overwrites the same file in persistent data on each launch; ShareBtnClick passes this
		// path to Share as the image.
		sharePath = string.Format(@"{0}/ShareIcon{1}.jpg", Application.persistentDataPath, "9527");
		File.WriteAllBytes(sharePath, bytes);
	}
	
	void Localization()
	{
		// The name sprite changes only for the CN language on one channel; otherwise the scene's
		// own sprite stays.
		language = ZHLocalization.GetLanguageAB(Application.systemLanguage);
		if (language == "CN")
		{
			if(TJApp.channel == "huawei")
			{
				nameSprite.SetSprite(string.Format("gameName_{0}_5", language));
			}
		}
	}
	
	void ShowHint()
	{
		if (!isShow)
		{
			isShow = true;
			hintBG.SetActive(true);
			startPanel.SetActive(false);
			// When the fade-in finishes it runs HideHint, which waits 2 s and fades out; HideBG
			// then fades the background and CloseHint deactivates it. startPanel is hidden here
			// and shown again by WaitShowStart after 2.5 s, separately from this chain.
			Util.AlphaTo(hintSprite, 0, 1f, 0.5f, HideHint);
            Util.AlphaTo(hintTextSprite, 0, 1f, 0.5f);
			StartCoroutine(WaitShowStart());
		}
	}
	
	IEnumerator WaitShowStart()
	{
		yield return new WaitForSeconds(2.5f);
		// On these two channels the start panel appears only when ads are enabled; on every other
		// channel it always appears.
		if(TJApp.channel == "vivo"||TJApp.channel == "huawei")
		{
			if (TJCfg.adOpen)
			{
				startPanel.SetActive(true);
			}
			else
			{
				startPanel.SetActive(false);
			}
		}
		else
		{
			startPanel.SetActive(true);
		}
	}
	
	void HideHint()
	{
		StartCoroutine("WaitForHide");
		
	}
	
	IEnumerator WaitForHide()
	{
		yield return new WaitForSeconds(2f);
		Util.AlphaTo(hintSprite, 1, 0, 0.5f, HideBG);
        Util.AlphaTo(hintTextSprite, 1, 0, 0.5f);
	}
	
	void HideBG()
	{
		Util.AlphaTo(hintBG, 1, 0, 0.5f, CloseHint);
	}
	
	void CloseHint()
	{
		hintBG.SetActive(false);
	}

	public static void SetReviveTimes(int num)
	{
		// Re-reads the stored count, defaulting to 1, and only ever raises it. SetReviveTimes(10)
		// with a stored 3 stores 10, but with a stored int.MaxValue it changes nothing.
		GlobalData.reviveTimes = PlayerPrefs.GetInt("ReviveTimes", 1);
		if (num > GlobalData.reviveTimes)
		{
			PlayerPrefs.SetInt("ReviveTimes", num);
			GlobalData.reviveTimes = PlayerPrefs.GetInt("ReviveTimes", 1);
		}
	}

	public static void SetUnlock(int num)
	{
		// Marks level num as unlocked only if its flag is below 1, and raises "UnLockNum" to
		// max(num, old value). Example: a stored UnLockNum of 1 and SetUnlock(3) gives UnLockNum3
		// = 1 and UnLockNum = 3, while UnLockNum2 stays 0. A num outside 1 to 3 changes nothing.
		GlobalData.unLockNum = PlayerPrefs.GetInt("UnLockNum", 1);
		if (PlayerPrefs.GetInt("UnLockNum" + num.ToString()) < 1)
		{
			if (num == 1)
			{
				PlayerPrefs.SetInt("UnLockNum" + num.ToString(), 1);
				GlobalData.unLockNum1 = 1;
				PlayerPrefs.SetInt("UnLockNum", Mathf.Max(num, GlobalData.unLockNum));
			}
			if (num == 2)
			{
				PlayerPrefs.SetInt("UnLockNum" + num.ToString(), 1);
				GlobalData.unLockNum2 = 1;
				PlayerPrefs.SetInt("UnLockNum", Mathf.Max(num, GlobalData.unLockNum));
			}
			if (num == 3)
			{
				PlayerPrefs.SetInt("UnLockNum" + num.ToString(), 1);
				GlobalData.unLockNum3 = 1;
				PlayerPrefs.SetInt("UnLockNum", Mathf.Max(num, GlobalData.unLockNum));
			}
		}
		// Without a title scene instance, only the stored values change; the icons refresh the
		// next time Start runs.
		if (instance != null)
		{
			for (int i = 0; i < instance.levelBtns.Length; i++)
			{
				if (PlayerPrefs.GetInt("UnLockNum" + (i + 1).ToString()) > 0)
				{
					instance.levelLockSprites[i].GetComponent<Renderer>().enabled = false;
				}
				else
				{
					instance.levelLockSprites[i].GetComponent<Renderer>().enabled = true;
				}
				instance.levelBtns[i].enabled = true;
			}
		}
		
	}
	
	void LevelBtnClick(tk2dUIItem btn)
	{
		for (int i = 0; i < levelBtns.Length;i++ ) {
			if (btn == levelBtns[i])
			{
				// In the Windows editor, a level above both curLevel and the stored highest unlock
				// is unlocked directly, and the click returns without starting it.
				if (Application.platform == RuntimePlatform.WindowsEditor && i + 1 > GlobalData.curLevel && i + 1 > PlayerPrefs.GetInt("UnLockNum", 1))
				{ 
					SetUnlock(i + 1); 
					return; 
				}
				// On Android, a locked level above curLevel opens a rewarded ad whose reward
				// unlocks it, and the click returns without starting the level. On one channel
				// with ads off, the click just returns. Other platforms skip this check.
				if (Application.platform == RuntimePlatform.Android)
				{
					if(TJApp.channel == "vivo")
					{
						if (TJCfg.adOpen)
						{
							if (i + 1 > GlobalData.curLevel)
							{
								if (PlayerPrefs.GetInt("UnLockNum" + (i + 1).ToString()) < 1)
								{
									TJAds.Param p = new TJAds.Param();
									p.cbi.Add( TJ.DevKit.EventType.发放奖励 , ()=>{
										// The lambda captures the loop variable i, which still
										// holds this button's index because the method returns
										// right after ShowReward.
										SetUnlock(i+1);
									});
									p.cbi.Add( TJ.DevKit.EventType.不发奖励 , ()=>{
										
									});
									p.cbi.Add( TJ.DevKit.EventType.没有广告, ()=>{
						
									});
									TJAds.ShowReward(p);
									return;
								}
							}
						}
						else
						{
							if (i + 1 > GlobalData.curLevel)
							{
								if (PlayerPrefs.GetInt("UnLockNum" + (i + 1).ToString()) < 1)
								{
									return; 
								}
							}
						}	
					}
					else
					{
						if (i + 1 > GlobalData.curLevel)
						{
							if (PlayerPrefs.GetInt("UnLockNum" + (i + 1).ToString()) < 1)
							{
								TJAds.Param p = new TJAds.Param();
								p.cbi.Add( TJ.DevKit.EventType.发放奖励 , ()=>{
									SetUnlock(i+1);
								});
								p.cbi.Add( TJ.DevKit.EventType.不发奖励 , ()=>{
									
								});
								p.cbi.Add( TJ.DevKit.EventType.没有广告, ()=>{
						
								});
								TJAds.ShowReward(p);
								return; 
							}
						}
					}
				}
				// Both paths set the mode and current level and play the click sound. The panel
				// path kills any running tween, then scales selecEnterPanel from 0.6 to full size
				// over 0.4 s.
				if(TJApp.channel == "vivo"||TJApp.channel == "huawei")
				{
					if (TJCfg.adOpen)
					{
						GlobalData.gameMode = GameModel.LEVEL;
						GlobalData.curLevel = i + 1;
						GameSoundMgr.Instance.PlayBtnSound();
						startPanel.transform.Find("selecEnterPanel").gameObject.SetActive(true);
						startMask.SetActive(true);
						startPanel.transform.Find("selecEnterPanel").DOKill();
						startPanel.transform.Find("selecEnterPanel").DOKill();
						startPanel.transform.Find("selecEnterPanel").localScale = Vector3.one * 0.6f;
						startPanel.transform.Find("selecEnterPanel").DOScale( Vector3.one, 0.4f)
														.SetEase( Ease.Linear );
					}
					else
					{
						GlobalData.gameMode = GameModel.LEVEL;
						GlobalData.curLevel = i + 1;
						GameSoundMgr.Instance.PlayBtnSound();
						LoadSwitenScene();
					}	
				}
				else
				{
					GlobalData.gameMode = GameModel.LEVEL;
					GlobalData.curLevel = i + 1;
					GameSoundMgr.Instance.PlayBtnSound();
					startPanel.transform.Find("selecEnterPanel").gameObject.SetActive(true);
					startMask.SetActive(true);
					startPanel.transform.Find("selecEnterPanel").DOKill();
					startPanel.transform.Find("selecEnterPanel").DOKill();
					startPanel.transform.Find("selecEnterPanel").localScale = Vector3.one * 0.6f;

					startPanel.transform.Find("selecEnterPanel").DOScale( Vector3.one, 0.4f)
													.SetEase( Ease.Linear );
				}
				break;
			}
		}
	}

	public void LoadSwitenScene()
	{
		// SwitchScene is passed to the fade and loads "GameScene"; the start panel is hidden at
		// once.
		Util.AlphaTo(Mask.gameObject, 0, 1, 1, SwitchScene);
		startPanel.SetActive(false);
	}
	public static int tjmini = 0;
	
	public void ShowTJAP()
	{
		StartCoroutine("ShowTjap");
	}
	
	private IEnumerator ShowTjap()
	{
		yield return new WaitForSeconds( 2 );
		// tjmini becomes 1 on the first exposure event, and after that later calls show nothing.
		// Each call waits 2 s before trying.
		if( tjmini == 0 )
		{
			int id = Random.Range( 1, 10 );
			TJAds.Param p1 = new TJAds.Param();
			p1.cbi.Add( TJ.DevKit.EventType.曝光, ()=>{
				tjmini = 1;	
			});
			TJAds.ShowNormal( p1 );
		}
	}
	
	void EndlessBtnClick()
	{
		GlobalData.gameMode = GameModel.ENDLESS;
		Util.AlphaTo(Mask.gameObject, 0, 1, 1, SwitchScene);
        GameSoundMgr.Instance.PlayBtnSound();
		// Disabled so that repeated taps don't start another fade during the transition.
		endlessBtn.enabled = false;
	}
    
	void SwitchScene()
	{
		Application.LoadLevel("GameScene");
	}
	
	void QuitBtnClick()   
	{
		Debug.Log("Quit Game");
		// With ads off the app quits through TJApp. Otherwise the screen turns to portrait, any
		// GameSoundMgr found by FindObjectOfType is destroyed, and "ComposeGameMenu" loads.
		if( !TJCfg.adOpen )
		{
			TJApp.Quit();
		}
		else
		{
			Screen.orientation = ScreenOrientation.Portrait; //退出前设置屏幕为竖屏
			GameSoundMgr gscript = (GameSoundMgr)FindObjectOfType(typeof(GameSoundMgr));
			if (gscript == null){
				Debug.Log("不存在gameSoundMgr不需要销毁");
			}
			else{
				GameSoundMgr.instance.DestroyGameSoundMgr();
				Debug.Log("gameSoundMgr销毁");
			}
		    Application.LoadLevel("ComposeGameMenu");
		}
		
	}
	
	public static string[] shareStr = new string[]{"O(∩_∩)O~~不要停下来！八分音符酱！好玩，新奇，玩了根本停不下来，点击链接，快来与我一起玩耍吧！", "谁说小游戏没有大制作，超级上瘾的游戏等你来", "要不是隔壁老王来敲门，这个游戏我估计就可以通关了", "娇喘一下午，换尽所有姿势。。。累死宝宝了，这个游戏。。。"};
	void ShareBtnClick()
	{
		Debug.Log("Share Game");
		// Random.Range(int, int) excludes the upper bound, so any entry of shareStr can be picked,
		// with equal chance.
		TJSDKBase.Instance.Share("八分音符酱", shareStr[Random.Range(0, shareStr.Length)], sharePath, TJSDKBase.Instance.sharePath);
	}
	
	void RankBtnClick()
	{
		Debug.Log("Rank Game");
		MonoSingleton<GameCenterMgr>.Instance.ShowLeaderboardUI();
	}

	void ShopBtnClick()
	{
		Debug.Log("ShopBtnClick");
		// Needs ShopMgr.instance, which a ShopMgr sets in its Awake in this scene.
		ShopMgr.instance.ShowPanel();
	}


	public void EnterStore(tk2dUIItem btn)
	{
		ShopMgr.instance.ShowPanel();
	}
}

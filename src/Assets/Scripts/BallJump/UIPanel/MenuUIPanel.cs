/*
 * Runs the main menu. The up and down arrows blink while the menu is showing, and a touch that
 * misses every UI element pushes PlayUI to start play. The skin button pushes SkinUI, and the
 * settings button slides the sound and music buttons out or back in. The high score is read from
 * PlayerPrefs here, and UIManager forwards every later update to this panel, which saves it under
 * the same key.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace BallJump
{
	public class MenuUIPanel : UIPanel
	{
		UIManager uiMng;
		AudioSource gameAudio;
		public AudioSource[] allAudios;
		/// <summary>
		/// Gates the arrow blinking; it turns false when a touch starts play and true again in
		/// OnEnter and OnResume.
		/// </summary>
		public bool isMenuState = true;

		public Image[] animImages;
		Image unlockSkinImg;
		public Sprite audioMuteSprite;
		public Sprite audioCustomSprite;
		public Sprite musicSprite;
		public Sprite musicMuteSprite;

		Button skinBtn;
		Button noAdsBtn;
		Button settingBtn;
		Button audioBtn;
		Button musicBtn;

		Text hightScoreText;

		public int hightestScore;


		bool isMute = false;
		bool isMusicMute = false;
		bool isSettingDown = false;

		/// <summary>
		/// Collects frame time until 0.7 s pass, then the arrows swap.
		/// </summary>
		float timer = 0f;



		void Awake()
		{
			uiMng = UIManager._instance;
			// The main camera's source is treated as the music; every other source counts as
			// sound.
			gameAudio = Camera.main.GetComponent<AudioSource> ();
			// Holds only the sources that exist at Awake, so sources created later are not muted
			// by AudioBtnClick.
			allAudios = FindObjectsOfType<AudioSource> ();
			skinBtn = transform.Find ("SkinBtn").GetComponent<Button> ();
			noAdsBtn = transform.Find ("NoAdsBtn").GetComponent<Button> ();
			settingBtn = transform.Find ("SettingBtn").GetComponent<Button> ();
			audioBtn = transform.Find ("AudioBtn").GetComponent<Button> ();
			musicBtn = transform.Find ("MusicBtn").GetComponent<Button> ();
			hightScoreText = transform.Find ("HightestScore").GetComponentInChildren<Text> ();
			// The skin button's first child is the "something to unlock" hint image.
			unlockSkinImg = skinBtn.transform.GetChild (0).GetComponent<Image> ();

			//添加按钮方法
			skinBtn.onClick.AddListener (SkinBtnClick);
			settingBtn.onClick.AddListener (SettingBtnClick);
			audioBtn.onClick.AddListener (AudioBtnClick);
			musicBtn.onClick.AddListener (MusicBtnClick);


			//初始化最高分
			if(PlayerPrefs.HasKey("JumprHightestBallJump")) {
				hightestScore = PlayerPrefs.GetInt ("JumprHightestBallJump");
				hightScoreText.text = hightestScore.ToString ();
			} 
		}


		void Start() {
			// Asks for ball indices 0–9 and map indices 0–23. SkinUIPanel returns null for toggles
			// already unlocked, and for newly unlocked ones it saves the number and turns on the
			// skin hint.
			UnLockAllSkins (10, 24);
		}


		void UnLockAllSkins(int ballNum, int bkNum) {

			for (int i = 0; i < ballNum; i++) {
				uiMng.UnLockSkin (i);
			}
			for (int i = 0; i < bkNum; i++) {
				uiMng.UnLockMap (i);
				uiMng.UnLockMapColor (i);
			}
		}


		void Update() {

			//箭头上下浮动动画
			if (isMenuState) {
				if (timer < 0.7f) {
					timer += Time.deltaTime;
				} else {
					// OnEnter starts the arrows as one on and one off, so toggling both every 0.7
					// s makes them alternate.
					animImages [0].enabled = !animImages [0].enabled;
					animImages [1].enabled = !animImages [1].enabled;
					timer = 0f;
				}
			}


			//点击屏幕开始游戏
			if (Input.touchCount > 0) {
				// Only a touch that has just begun counts, and touches on a UI element (pointer id
				// 0) are ignored; PushPanel then pauses this panel, which hides it.
				if (Input.GetTouch (0).phase == TouchPhase.Began && !EventSystem.current.IsPointerOverGameObject (0)) {
					isMenuState = false;
					uiMng.PushPanel (UIType.PlayUI);
					GameControl._instance.adsMng.CloseHuTui ();
				}
			}
		}



		public override void OnEnter ()
		{
			isMenuState = true;
			animImages[0].enabled = true;
			animImages[1].enabled = false;
			gameObject.SetActive (true);
		}

		public override void OnPause ()
		{
			animImages[0].enabled = false;
			animImages[1].enabled = false;
			gameObject.SetActive (false);
		}

		public override void OnResume ()
		{
			gameObject.SetActive (true);
			animImages[0].enabled = true;
			animImages[1].enabled = false;
			isMenuState = true;
		}

		public override void OnExit ()
		{
			gameObject.SetActive (false);
		}


		//皮肤按钮点击，打开皮肤界面
		void SkinBtnClick() {
			uiMng.PlayUIAudio ();
			//屏蔽解锁皮肤提示
			if (unlockSkinImg.enabled) {
				unlockSkinImg.enabled = false;
			}
			uiMng.PushPanel (UIType.SkinUI);
		}

		//设置按钮点击，展开/收起其他两个按钮-声音和音乐
		void SettingBtnClick() {
			uiMng.PlayUIAudio ();
			isSettingDown = !isSettingDown;
			if (isSettingDown) {
				// Opening rotates the gear 90° and drops sound to y −317 and music to y −510 over
				// 0.3 s; closing returns both to −123, behind the gear.
				settingBtn.transform.DORotate (new Vector3 (0f, 0f, 90f), 0.3f);
				audioBtn.transform.DOLocalMoveY (-317f, 0.3f);
				musicBtn.transform.DOLocalMoveY (-510f, 0.3f);
			} else {
				settingBtn.transform.DORotate (new Vector3 (0f, 0f, 0f), 0.3f);
				audioBtn.transform.DOLocalMoveY (-123f, 0.3f);
				musicBtn.transform.DOLocalMoveY (-123f, 0.3f);
			}
		}


		//声音按钮点击，静音/关闭静音
		void AudioBtnClick() {
			uiMng.PlayUIAudio ();
			isMute = !isMute;
			if (isMute) {
				audioBtn.GetComponent<Image> ().sprite = audioMuteSprite;
				for (int i = 0; i < allAudios.Length; i++) {
					print (allAudios [i].name);
					allAudios [i].mute = true;
				}
			} else {
				audioBtn.GetComponent<Image> ().sprite = audioCustomSprite;
				for (int i = 0; i < allAudios.Length; i++) {
					// Unmuting sound leaves the camera music muted if the music toggle is off; for
					// example, with isMusicMute true only gameAudio stays muted.
					allAudios [i].mute = allAudios [i] == gameAudio && isMusicMute;
				}
			}
		}


		//音乐按钮点击 静音/关闭静音
		void MusicBtnClick() {
			uiMng.PlayUIAudio ();
			isMusicMute = !isMusicMute;
			if (isMusicMute) {
				musicBtn.GetComponent<Image> ().sprite = musicMuteSprite;
				// Only the camera source changes here; the sound flag is not consulted.
				gameAudio.mute = true;
			} else {
				musicBtn.GetComponent<Image> ().sprite = musicSprite;
				gameAudio.mute = false;
			}
		}


		//记录并更新最高分
		public void SetHightestScore(int score) {
			// No comparison is made here; PlayUIPanel.SetHightestScore calls this only for a
			// higher score.
			hightestScore = score;
			hightScoreText.text = hightestScore.ToString ();
			//保存到本地
			PlayerPrefs.SetInt ("JumprHightestBallJump", score);
		}


		//是否有泡泡球可解锁
		public void UnLockSkin(bool active) {
			// SkinUIPanel calls this with true on each new unlock, and SkinBtnClick hides the hint
			// again.
			unlockSkinImg.enabled = active;
		}
	}
}

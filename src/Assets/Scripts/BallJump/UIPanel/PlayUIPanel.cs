/*
 * Runs the in-game panel: it shows the current score and raises the saved high score through
 * UIManager. It counts launches in PlayerPrefs. Every frame it checks score thresholds and unlocks
 * the matching ball skin. An unlock opens a preview popup, plays a sound, pauses the game and
 * pauses every playing tween, and the popup's OK button resumes them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


namespace BallJump
{
	public class PlayUIPanel : UIPanel
	{
		Text scoreText;


		Button previewButton;
		public GameObject skinPreviewObj;
		Image skinImage;
		Image skinMaskMapColor;


		UIManager uiManager;

		int currentScore = 0;


		//启动次数，第10次启动时解锁一个皮肤
		int loginNum = 1;


		/// <summary>
		/// Holds the tweens paused by PauseAllTween so PreviewClick can play them again.
		/// </summary>
		List<Tween> playingTweens = new List<Tween> ();


		#region 属性

		/// <summary>
		/// Looked up lazily because Awake of this panel may run inside UIManager's own startup
		/// calls.
		/// </summary>
		public UIManager UIMng {
			get {
				if (uiManager == null) {
					uiManager = UIManager._instance;
				}
				return uiManager;
			}
		}

		#endregion


		#region 生命周期

		/// <summary>
		/// The panel is cached by UIManager, so this normally runs once per launch; a stored 9
		/// becomes 10 and is saved, and the first run stores 1.
		/// </summary>
		void Awake() {
			// The preview's child 2 is the ball or map image and child 1 is the colored backdrop
			// behind it.
			skinImage = skinPreviewObj.transform.GetChild (2).GetComponent<Image> ();
			skinMaskMapColor = skinPreviewObj.transform.GetChild (1).GetComponent<Image> ();
			//启动次数
			//从PlayerPrefs取值
			if (PlayerPrefs.HasKey ("JumprLoginNumBallJump")) {
				loginNum = PlayerPrefs.GetInt ("JumprLoginNumBallJump");
				loginNum++;
				PlayerPrefs.SetInt ("JumprLoginNumBallJump", loginNum);
			} else {
				PlayerPrefs.SetInt ("JumprLoginNumBallJump", 1);
				loginNum = 1;
			}
		}


		void Start() {

			scoreText = transform.Find ("ScoreText").GetComponent<Text> ();
			previewButton = transform.Find ("SkinPreview/OK").GetComponent<Button> ();
			previewButton.onClick.AddListener (PreviewClick);
		}



		void UnLockAllSkins() {
			
			for (int i = 0; i < 20; i++) {
				UIMng.UnLockSkin (i);
			}
			for (int i = 0; i < 24; i++) {
				UIMng.UnLockMap (i);
				UIMng.UnLockMapColor (i);
			}
		}


		void Update() {
			// Each reached threshold unlocks its ball index once; after that IsUnLock returns
			// true. A score of 45 unlocks 10 and 11, in the same frame if both are still locked,
			// and the second fills the popup last. Index 16 is handled in OnEnter instead.
			if (currentScore >= 20 && !UIMng.IsUnLock (1, 10)) {
				UnLockSkin (10);
			}
			if (currentScore >= 40 && !UIMng.IsUnLock (1, 11)) {
				UnLockSkin (11);
			}
			if (currentScore >= 80 && !UIMng.IsUnLock (1, 12)) {
				UnLockSkin (12);
			}
			if (currentScore >= 110 && !UIMng.IsUnLock (1, 13)) {
				UnLockSkin (13);
			}
			if (currentScore >= 200 && !UIMng.IsUnLock (1, 14)) {
				UnLockSkin (14);
			}
			if (currentScore >= 250 && !UIMng.IsUnLock (1, 15)) {
				UnLockSkin (15);
			}
			if (currentScore >= 300 && !UIMng.IsUnLock (1, 17)) {
				UnLockSkin (17);
			}
			if (currentScore >= 400 && !UIMng.IsUnLock (1, 18)) {
				UnLockSkin (18);
			}
			if (currentScore >= 500 && !UIMng.IsUnLock (1, 19)) {
				UnLockSkin (19);
			}
		}


		public override void OnEnter ()
		{
			gameObject.SetActive (true);
			// Compares for equality, so the launch skin is offered only when the count is exactly
			// 10.
			if (loginNum == 10 && !UIMng.IsUnLock(1, 16)) {
				UnLockSkin (16);
			}
		}

		public override void OnPause ()
		{
			gameObject.SetActive (false);
		}

		public override void OnResume ()
		{
			base.OnResume ();
		}

		public override void OnExit ()
		{
			gameObject.SetActive (false);
		}


		#endregion


		#region 方法

		//得分
		public void GetScore(int score) {
			// The score text stays hidden until the first score arrives.
			if (!scoreText.enabled) {
				scoreText.enabled = true;
			}
			currentScore = score;

			scoreText.text = score.ToString ();
			SetHightestScore (score);
		}


		//更新最高分
		public void SetHightestScore(int score) {
			// Only raises the high score; the menu panel then saves it to PlayerPrefs.
			if(UIMng.GetHightestScore() < score) {
				UIMng.SetHightestScore (score);
			}
		}


		void PreviewClick() {
			UIMng.PlayUIAudio ();
			UIMng.SetGameResume ();
			skinPreviewObj.SetActive (false);
			// The popup's own scale tween was created after the pause, so only the tweens paused
			// earlier are replayed.
			RestartAllTween ();
		}


		//解锁皮肤时切换皮肤资源
		void UnLockSkin(int index) {
			UIMng.PlayAudio ("AudioClip/se_game_gotskin");
			// Pausing comes before the DOScale below, so the popup's grow tween is not in the
			// paused list and still plays.
			PauseAllTween ();

			skinPreviewObj.transform.localScale = Vector3.zero;
			skinPreviewObj.SetActive (true);
			UIMng.SetGamePause ();
			skinPreviewObj.transform.GetChild (5).GetComponent<Text> ().text = "Congratulations\nNew Ball released";
			// A ball preview uses a black backdrop and a white tint so the sprite shows in its own
			// colors.
			skinMaskMapColor.color = Color.black;
			skinImage.sprite = UIMng.UnLockSkin(index);
			//图片原始状态会变成白色
			skinImage.color = Color.white;
			skinImage.SetNativeSize ();
			skinPreviewObj.transform.DOScale (1f, 0.3f);
		}

		//解锁地图时切换地图背景图，分色底，资源
		void UnLockMap(int index) {
			UIMng.PlayAudio ("AudioClip/se_game_gotskin");
			PauseAllTween ();

			skinPreviewObj.transform.localScale = Vector3.zero;
			skinPreviewObj.SetActive (true);
			UIMng.SetGamePause ();
			skinPreviewObj.transform.GetChild (5).GetComponent<Text> ().text = "Congratulations\nNew Map released";
			skinImage.sprite = UIMng.UnLockMap (index);
			Color[] colors = UIMng.UnLockMapColor (index);
			// colors[0] is the toggle's child 0 color, used for the backdrop, and colors[1] is
			// child 2's color, used to tint the map image.
			skinMaskMapColor.color = colors [0];
			skinImage.color = colors [1];
			skinImage.SetNativeSize ();
			skinPreviewObj.transform.DOScale (1f, 0.3f);
		}


		//暂停所有tween动画
		void PauseAllTween() {
			// When no tween is playing, the earlier list is kept, and RestartAllTween replays that
			// list.
			if (DOTween.TotalPlayingTweens () > 0) {
				playingTweens = DOTween.PlayingTweens ();
				foreach (Tween tween in playingTweens) {
					tween.Pause ();
				}
			}
		}

		//继续动画
		void RestartAllTween() {
			foreach (Tween tween in playingTweens) {
				tween.Play ();
			}
		}


		#endregion
	}
}

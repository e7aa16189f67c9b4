/*
 * Runs the panel stack for the game's UI and is reached by every panel through the static
 * _instance. PushPanel builds each panel once from a Resources prefab and caches it by UIType,
 * then pauses the panel on top of the stack before entering the new one. PopPanel exits the top
 * panel and resumes the one beneath it. The other public methods pass score queries to the cached
 * MenuUIPanel, skin unlock queries to the cached SkinUIPanel, and audio and pause requests to the
 * GameControl on the same GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BallJump
{
	public class UIManager : MonoBehaviour
	{
		//静态变量，单例
		public static UIManager _instance;

		GameControl gameControl;

		public Transform canvas;
		//界面游戏物体集合，查找缓存
		Dictionary<UIType, GameObject> uiGameObjectsDir;
		//界面栈，管理界面切换，压栈显示界面，出栈隐藏界面
		public Stack<UIPanel> panelStack;

		SkinUIPanel skinPanel;
		MenuUIPanel menuPanel;


		#region 生命周期

		void Awake() {
			// Panels read _instance in their own Awake, so it must be assigned before PushPanel
			// instantiates any of them.
			_instance = this;
            TJSDKBase.Instance.Setup();
		}
			

		void Start() {
			//提前加载皮肤，读取文件信息(能够找到皮肤位置)，在游戏开始之前就把所有需要的界面初始化
			PushPanel (UIType.SkinUI);
			// Pushing and then popping SkinUI makes SkinUIPanel's Awake load the saved unlock file
			// and enable the saved toggles, and leaves the panel cached but hidden so skin queries
			// work before the menu shows it.
			PopPanel ();
			//显示地图
			PushPanel(UIType.BgUI);
			// The audio and pause forwarders below depend on this assignment and fail with a null
			// reference if they run before Start.
			gameControl = GetComponent<GameControl> ();
		}

		#endregion


		//规则：
		//1，每次压栈都把前一个界面暂停
		public void PushPanel(UIType uiType) {
			// Both collections are created lazily because PushPanel can run before anything else
			// touches them.
			if (uiGameObjectsDir == null) {
				uiGameObjectsDir = new Dictionary<UIType, GameObject> ();
			}
			if (panelStack == null) {
				panelStack = new Stack<UIPanel> ();
			}
			GameObject uiObj = null;
			UIPanel currentPanel = null;
			//查找缓存里面是否已经有这个UIPanel
			if (uiGameObjectsDir.TryGetValue(uiType, out uiObj)) {
				// A cached panel is pushed again without any check for whether it is already on
				// the stack, so pushing the same type twice stacks it twice.
				currentPanel = uiObj.GetComponent<UIPanel> ();
				//栈不为空，隐藏栈顶界面
				if (panelStack.Count > 0) {
					UIPanel previousPanel = panelStack.Peek ();
					previousPanel.OnPause ();
				}
				//将当前界面压栈显示
				panelStack.Push(currentPanel);
				currentPanel.OnEnter ();
				//缓存里没有这个UIPanel，需要实例化
			} else {
				//实例化之前查看栈里是否还有UIPanel，有则暂停
				if (panelStack.Count > 0) {
					UIPanel previousPanel = panelStack.Peek ();
					previousPanel.OnPause ();
				}
				//创建UIPanel
				string name = System.Enum.GetName (typeof(UIType), uiType);
				// The prefab path comes from the enum name, so UIType.PlayUI loads
				// "BallJump/UI/PlayUI"; every UIType needs a prefab with that exact name.
				GameObject panel = Instantiate(Resources.Load<GameObject> ("BallJump/UI/" + name));
				uiGameObjectsDir.Add (uiType, panel);
				// Passing false keeps the prefab's local layout values, so the panel sits under
				// the canvas as it was authored.
				panel.transform.SetParent (canvas, false);
				currentPanel = panel.GetComponent<UIPanel> ();
				currentPanel.OnEnter ();
				panelStack.Push (currentPanel);
			}
		}

		public void PopPanel() {
			// Popping an empty stack does nothing, and popping the last panel resumes nothing.
			if (panelStack.Count > 0) {
				UIPanel topPanel = panelStack.Pop ();
				topPanel.OnExit ();
				if (panelStack.Count > 0) {
					UIPanel nextPanel = panelStack.Peek ();
					nextPanel.OnResume ();
				}
			}
		}


		//方便调用， 存在则返回UIPanel脚本，不存在-null
		public UIPanel GetPanel(UIType type) {
			// Returns null while nothing is cached, and the dictionary only exists once PushPanel
			// has run.
			if (uiGameObjectsDir.Count > 0 && uiGameObjectsDir.GetValue (type)) {
				return uiGameObjectsDir.GetValue (type).GetComponent<UIPanel> ();
			}
			return null;
		}



		//获取最高分
		public int GetHightestScore() {
			// The menu panel is looked up on first use and then kept, so MenuUI must already have
			// been created through PushPanel.
			if (menuPanel == null) {
				menuPanel = GetPanel (UIType.MenuUI) as MenuUIPanel;
			}
			return menuPanel.hightestScore;
		}

		//更新最高分
		public void SetHightestScore(int score) {
			if (menuPanel == null) {
				menuPanel = GetPanel (UIType.MenuUI) as MenuUIPanel;
			}
			menuPanel.SetHightestScore(score);
		}


		//解锁泡泡球时 更新 MenuUIPanel 皮肤按钮提示
		public void UnLockMenuSkinBtn(bool active) {
			if (menuPanel == null) {
				menuPanel = GetPanel (UIType.MenuUI) as MenuUIPanel;
			}
			menuPanel.UnLockSkin (active);
		}


		//解锁皮肤, 返回对应解锁资源
		public Sprite UnLockSkin(int index) {
			if (skinPanel == null) {
				skinPanel = GetPanel (UIType.SkinUI) as SkinUIPanel;
			}
			return skinPanel.UnLockSkin (index);
		}
		public Sprite UnLockMap(int index) {
			if (skinPanel == null) {
				skinPanel = GetPanel (UIType.SkinUI) as SkinUIPanel;
			}
			return skinPanel.UnLockMap (index);
		}
		public Color[] UnLockMapColor(int index) {
			if (skinPanel == null) {
				skinPanel = GetPanel (UIType.SkinUI) as SkinUIPanel;
			}
			return skinPanel.UnLockMapColor (index);
		}

		//index : toggle index
		//type : 1 photoToggle, 2: 底色 toggle
		public bool IsUnLock(int type, int index) {
			// Looks the panel up on every call instead of using skinPanel; PlayUIPanel calls this
			// every frame.
			SkinUIPanel skinUIPanel = GetPanel (UIType.SkinUI) as SkinUIPanel;
			return skinUIPanel.IsUnLock (type, index);
		}


		#region 游戏设置

		public void StopBgm() {
			gameControl.StopBgm ();
		}

		public void PauseBgm() {
			gameControl.PauseBgm ();
		}

		public void PlayBgm() {
			gameControl.PlayBgm ();
		}

		//按钮点声音
		public void PlayUIAudio() {
			gameControl.PlayUIAudio ();
		}

		//播放指定音效
		public void PlayAudio(string clipname) {
			gameControl.PlayAudioByName (clipname);
		}

		//游戏暂停
		public void SetGamePause() {
			gameControl.GamePause ();
		}
		//游戏继续
		public void SetGameResume() {
			gameControl.GameResume ();
		}

		#endregion


		#region 废弃

		void InitUIDic() {
			Debug.Log ("1");
			if (uiGameObjectsDir == null) {
				Debug.Log ("2");
				uiGameObjectsDir = new Dictionary<UIType, GameObject> ();
				uiGameObjectsDir.Add (UIType.BgUI, Instantiate(Resources.Load<GameObject> ("BallJump/UI/BgUI")));
				Debug.Log ("3");
			}

			if (uiGameObjectsDir != null) {
				Debug.Log ("4");
				GameObject obj = uiGameObjectsDir.GetValue (UIType.BgUI);
				obj.transform.SetParent (canvas, false);
				Debug.Log ("5");
			}
		}

		#endregion
	}
}

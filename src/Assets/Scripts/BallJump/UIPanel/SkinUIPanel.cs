using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

namespace BallJump
{
	public class SkinUIPanel : UIPanel
	{
		UIManager uiMng;
		GameControl gameControl;

		public Sprite transparentSprite;
		public Sprite selectedSprite;

		Button skinBtn;
		Button backGroundBtn;
		Button backBtn;

		public GameObject ballSkinWindow;
		public GameObject backgroundWindow;

		public Transform skinParent;
		public Transform backgroundParent;

		#region 属性
		GameControl GameCtrl {
			get {
				if (gameControl == null) {
					gameControl = GameControl._instance;
				}
				return gameControl;
			}
		}
		#endregion

		#region 生命周期

		void Awake() {
			uiMng = UIManager._instance;
			skinBtn = transform.Find ("BallTypeBtn").GetComponent<Button> ();
			backGroundBtn = transform.Find ("BackGroundBtn").GetComponent<Button> ();
			backBtn = transform.Find ("BackBtn").GetComponent<Button> ();

			//添加按钮方法
			skinBtn.onClick.AddListener (SkinBtnClick);
			backGroundBtn.onClick.AddListener (BackGroundBtnClick);
			backBtn.onClick.AddListener (BackBtnClick);

			ReadLoadSkinFile ();
		}


		public override void OnEnter ()
		{
			gameObject.SetActive (true);
			SkinBtnClick ();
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
		void SkinBtnClick() {
			//设置按钮
			skinBtn.GetComponent<Image> ().sprite = selectedSprite;
			backGroundBtn.GetComponent<Image> ().sprite = transparentSprite;
			//窗口
			if (!ballSkinWindow.activeInHierarchy) {
				ballSkinWindow.SetActive (true);
				backgroundWindow.SetActive (false);
			}
		}

		void BackGroundBtnClick() {
			uiMng.PlayUIAudio ();

			backGroundBtn.GetComponent<Image> ().sprite = selectedSprite;
			skinBtn.GetComponent<Image> ().sprite = transparentSprite;
			if (!backgroundWindow.activeInHierarchy) {
				backgroundWindow.SetActive (true);
				ballSkinWindow.SetActive (false);
			}
		}

		void BackBtnClick() {
			uiMng.PlayUIAudio ();

			uiMng.PopPanel ();
		}


		//设置球皮肤
		public void SetBallSkin(Toggle toggle) {
			uiMng.PlayUIAudio ();
			if (toggle.isOn) {
				Sprite ballSprite = toggle.transform.GetChild (2).GetComponent<Image> ().sprite;
				GameCtrl.SetBallSkin (ballSprite);
			}
		}


		//设置地图皮肤
		public void SetMapSkin(Toggle toggle) {
			uiMng.PlayUIAudio ();
			if (toggle.isOn) {
				Color32 maskMapColor = toggle.transform.GetChild (2).GetComponent<Image> ().color;
				Color32 bkMapColor = toggle.transform.GetChild (0).GetComponent<Image> ().color;
				GameCtrl.SetMapColor (maskMapColor, bkMapColor);
			}
		}


		//解锁皮肤
		public Sprite UnLockSkin(int index) {
			Toggle toggle = skinParent.GetChild (index).GetComponent<Toggle>();
			if (!toggle.interactable) {
				if (!inputDate.unlockSkinBall.Contains (index + 1)) {
					uiMng.UnLockMenuSkinBtn (true);
					inputDate.unlockSkinBall.Add (index + 1);
					WriteSkinInfo ();
				}
				toggle.interactable = true;
				toggle.transform.GetChild (1).GetComponent<Image> ().enabled = true;
				return toggle.transform.GetChild (2).GetComponent<Image> ().sprite;
			}
			return null;
		}


		//解锁地图
		public Sprite UnLockMap(int index) {
			Toggle toggle = backgroundParent.GetChild (index).GetComponent<Toggle>();
			if (!toggle.interactable) {
				if (!inputDate.unlockSkinMap.Contains (index + 1)) {
					uiMng.UnLockMenuSkinBtn (true);
					inputDate.unlockSkinMap.Add (index + 1);
					WriteSkinInfo ();
				}
				toggle.interactable = true;
				toggle.transform.GetChild (1).GetComponent<Image> ().enabled = true;
				return toggle.transform.GetChild (2).GetComponent<Image> ().sprite;
			}
			return null;
		}

		//get map color
		public Color[] UnLockMapColor(int index) {
			Color[] colors = new Color[2];
			Toggle toggle = backgroundParent.GetChild (index).GetComponent<Toggle>();
			colors[0] = toggle.transform.GetChild(0).GetComponent<Image> ().color;
			colors [1] = toggle.transform.GetChild(2).GetComponent<Image> ().color;
			return colors;
		}

		//index : toggle index
		//type : 1 photoToggle, 2: 底色 toggle
		public bool IsUnLock(int type, int index) {
			switch (type) {
			case 1:
				return skinParent.GetChild(index).GetComponent<Toggle> ().interactable;
			case 2:
				return backgroundParent.GetChild (index).GetComponent<Toggle> ().interactable;
			default:
				return false;
			}

		}

		#endregion

		//序列化InputData类
		private InputData _inputDate = new InputData();

		//序列化，完成对应的get,set方法
		private InputData inputDate
		{
			get { return _inputDate; }
			set { _inputDate = value; }
		}

		string path;

		void ReadLoadSkinFile() {
			#if UNITY_EDITOR
			path = Application.persistentDataPath+"/SkinInfo.Json";
			#else
			path = Application.persistentDataPath+"/SkinInfo.Json";
			#endif
			CreateInitFile();
		}
		//读取文件中的信息
		private InputData LoadFromFile()
		{
			if (!File.Exists(path))
			{
				return null;
			}
			StreamReader sr = new StreamReader(path);

			if (sr == null)
			{
				return null;
			}
			string json = sr.ReadToEnd();
			if (json.Length > 0)
			{
				return JsonUtility.FromJson<InputData>(json);
			}
			return null;
		}
		void CreateInitFile()
		{
			if (!File.Exists(path))
			{
				Debug.Log("没文件" + path);
				int[] inputArray1 = {1,2,3,4};
				int[] inputArray2 = {1,2,3,4,5};

				inputDate.unlockSkinBall.AddRange(inputArray1);
				inputDate.unlockSkinMap.AddRange(inputArray2);

				string json = JsonUtility.ToJson(inputDate, true);

				#if UNITY_EDITOR
				File.WriteAllText(path, json, System.Text.Encoding.UTF8);
				#else
				File.WriteAllText(path, json, System.Text.Encoding.UTF8);
				#endif
			}
			else
			{
				StreamReader sr = new StreamReader(path);

				if (sr == null)
				{
					return;
				}
				string json = sr.ReadToEnd();
				if (json.Length > 0)
				{
					inputDate = JsonUtility.FromJson<InputData>(json);
				}

				foreach (var item in inputDate.unlockSkinBall)
				{
					UnLockSkin(item - 1);
				}

				foreach (var item in inputDate.unlockSkinMap)
				{
					UnLockMap(item - 1);
				}
				sr.Close();
			}
		}
		void WriteSkinInfo()
		{
			string json = JsonUtility.ToJson(inputDate, true);
			#if UNITY_EDITOR
			File.WriteAllText(path, json, System.Text.Encoding.UTF8);
			#else
			File.WriteAllText(path, json, System.Text.Encoding.UTF8);
			#endif
		}
		//程序结束
		private void OnApplicationQuit()
		{
			string json = JsonUtility.ToJson(inputDate, true);
			#if UNITY_EDITOR
			File.WriteAllText(path, json, System.Text.Encoding.UTF8);
			#else
			File.WriteAllText(path, json, System.Text.Encoding.UTF8);
			#endif
		}
	}
}

/*
 * Menu screen that launches the other games. While it exists it shows the push icon panel and
 * channel promo, and it hides them when destroyed. While enabled it forces portrait and hides
 * MaskPanel, and when disabled it shows MaskPanel again. The Escape key quits.
 */
using UnityEngine;

public class ComposeGameMenu : MonoBehaviour
{
	void Start ()
	{
        PushIconPanel.Instance.PushIconShow();
        ChannelPromoFatherControl.mInstance.ShowChannelPromoFather();
	}
    void OnDestroy()
    {
        PushIconPanel.Instance.PushIconClose();
        ChannelPromoFatherControl.mInstance.HideChannelPromoFather();
    }

    public GameObject MaskPanel;

    void OnEnable()
    {
        Screen.orientation = ScreenOrientation.Portrait;
        HideMaskPanel();
    }

    void OnDisable()
    {
        ShowMaskPanel();
    }
	
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape also matches the Android back button, so pressing back on this screen exits
            // the app.
            TJApp.Quit();
        }
	}

    void ShowMaskPanel()
    {
        MaskPanel.SetActive(true);
    }

    void HideMaskPanel()
    {
        MaskPanel.SetActive(false);
    }

    public void EnterEightNoteGameBtn()
    {
        Debug.Log("进入八分音符游戏");
        // This game is the only one that switches to landscape before its scene loads.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        // Scenes are loaded by name, so each name must match a scene included in the build.
        Application.LoadLevel("UIScene");
    }

    public void EnterSixCornerGameBtn()
    {
        Debug.Log("进入球球跳");
        Screen.orientation = ScreenOrientation.Portrait;
        Application.LoadLevel("BallJumpScene");
    }

    public void EnterBallVsCubeGameBtn()
    {
        Debug.Log("进入球球大战方块游戏");
        // This handler sets portrait and logs but loads no scene.
        Screen.orientation = ScreenOrientation.Portrait;
    }

    public void EnterSpinJumpGameBtn()
    {
        Debug.Log("进入旋转跳跃游戏");
        Screen.orientation = ScreenOrientation.Portrait;
        Application.LoadLevel("SpinJumpChooseScene");
    }

    public void EnterKnifeGameBtn()
    {
        Debug.Log("进入飞刀射击游戏");
        Screen.orientation = ScreenOrientation.Portrait;
        Application.LoadLevel("KnifeHitGameScene");
    }

    public void EnterJumpGameBtn()
    {
        Debug.Log("进入跳一跳游戏");
        Screen.orientation = ScreenOrientation.Portrait;
        Application.LoadLevel("JumpGame");
    }

    public void QuitGame()
    {
        TJApp.Quit();
    }
}

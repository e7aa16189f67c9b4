/*
 * Drives the in-game overlay. It picks language-specific sprites on wake and listens to the back
 * button and game events only while enabled. Start begins background music. Pressing back disables
 * the button, plays a click, fades out the music and calls CameraMove_zh.Instance.BackToUI. A
 * finished run raises the saved unlock progress.
 */
using UnityEngine;

public class GameUICtrl : MonoBehaviour
{
    public tk2dUIItem backBtn;

    static int dieNum = 0;

    public tk2dSprite backSprite;

    public tk2dSprite timeSprite;


    private void Awake()
    {
        Localization();
    }

    void Localization() 
    {
        // Sprite names are a prefix plus the current language value, so each language needs its
        // own Back_ and Time_ or Distance_ sprite.
        backSprite.SetSprite(string.Format("Back_{0}",UISceneMgr.language));

        if (GlobalData.gameMode == GameModel.TIME)
        {
            timeSprite.SetSprite(string.Format("Time_{0}",UISceneMgr.language));
        }
        else if (GlobalData.gameMode == GameModel.ENDLESS)
        {
            timeSprite.SetSprite(string.Format("Distance_{0}",UISceneMgr.language));
        }
    }

    private void OnEnable()
    {
        // These subscriptions are removed in OnDisable, so a disabled overlay stops reacting.
        backBtn.OnClick += BackBtnClick;
        Singleton<GameEvent>.Instance.HeroDie += HeroDie;
        Singleton<GameEvent>.Instance.FinishRun += FinishRun;
    }

    private void OnDisable () 
    {
        backBtn.OnClick -= BackBtnClick;
        Singleton<GameEvent>.Instance.HeroDie -= HeroDie;
        Singleton<GameEvent>.Instance.FinishRun -= FinishRun;
    }

    private void Start () 
    {

        GameSoundMgr.Instance.PlayBGSound();
        // The hero's CharacterController ignores Physics.gravity and applies its own gravity
        // field; this value affects only physics bodies.
        Physics.gravity = new Vector3(0, -2f, 0);
    }

    void BackBtnClick()
    {
        this.backBtn.enabled = false;
        GameSoundMgr.Instance.PlayBtnSound();
        GameSoundMgr.Instance.StopBGSound();
        CameraMove_zh.Instance.BackToUI();
    }

    void HeroDie()
    {
        dieNum++;
        if (dieNum % 2 == 0)
        {
        }
    }

    void FinishRun()
    {
        Debug.Log("UISceneMgr.curLevel1:" + GlobalData.curLevel);
        Debug.Log("UISceneMgr.curLevel2:" + PlayerPrefs.GetInt("UnLockNum", 1));

        // UnLockNum defaults to 1 and this code only raises it. Finishing level 3 while it holds 3
        // stores 4, and replaying level 1 afterwards leaves 4.
        if (GlobalData.curLevel >= PlayerPrefs.GetInt("UnLockNum", 1))
        {
            PlayerPrefs.SetInt("UnLockNum", GlobalData.curLevel + 1);
        }

        Debug.Log("UISceneMgr.curLevel3:" + PlayerPrefs.GetInt("UnLockNum", 1));
        // Finishing level 1 or 2 also sets the UnLockNum2 or UnLockNum3 key to 1; other levels set
        // nothing here.
        switch (GlobalData.curLevel)
        {
            case 1:
                PlayerPrefs.SetInt("UnLockNum2", 1);
                break;
            case 2:
                PlayerPrefs.SetInt("UnLockNum3", 1);
                break;
            case 3:
                break;
            default:
                break;
        }

    }

   
}

/*
 * Panel shown before a run that offers one extra shield or health in return for watching a
 * rewarded ad. currentSelec is 1 for shield and 2 for health. When enabled, it refreshes both
 * counters and the selection highlight. Every path through the enter and skip buttons ends by
 * calling UISceneMgr.instance.LoadSwitenScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartPanel : MonoBehaviour
{
    public GameObject selecEnterPanel;
    public Button healthBtn;
    public Button shieldBtn;
    public GameObject healthInfo;
    public GameObject shieldInfo;
    /// <summary>
    /// Index 0 marks the selected button and index 1 marks the other one.
    /// </summary>
    public Sprite[] Sprites = new Sprite[2];
    public int currentSelec = 1;
    public Sprite health1;
    public Sprite health2;
    public Sprite shield1;
    public Sprite shield2;
    public Text healthText;
    public Text shieldText;
    public Image healthImage;
    public Image shieldImage;

    public Transform mask;
    void OnEnable()
    {
        // A positive count uses the second sprite and shows that count. Zero or a negative count
        // shows the first sprite and "X0".
        if (GlobalData.health>0)
        {
            healthImage.sprite = health2;
            healthText.text = "X" + GlobalData.health.ToString();
        }
        else
        {
            healthImage.sprite = health1;
            healthText.text = "X" + 0.ToString();
        }

        if (GlobalData.shield>0)
        {
            shieldImage.sprite = shield2;
            shieldText.text = "X" + GlobalData.shield.ToString();
        }
        else
        {
            shieldImage.sprite = shield1;
            shieldText.text = "X" + 0.ToString();

        }

        Debug.Log("GlobalData.health : "+ GlobalData.health);
        Debug.Log("GlobalData.shield : "+ GlobalData.shield);

        ShowInfo();
    }

    void OnDisable()
    {
        mask.gameObject.SetActive(true);
    }
    

    public void CancelClick()
    {
        selecEnterPanel.SetActive(false);
    }

    public void HealthBtnClick()
    {
        currentSelec = 2;
        ShowInfo();
    }

    public void ShieldBtnClick()
    {
        currentSelec = 1;
        ShowInfo();
    }

    void ShowInfo()
    {
        // Values other than 1 or 2 leave the buttons and info panels as they are.
        if (currentSelec==1)
        {
            healthBtn.GetComponent<Image>().sprite = Sprites[1];
            shieldBtn.GetComponent<Image>().sprite = Sprites[0];
            healthInfo.SetActive(false);
            shieldInfo.SetActive(true);
        }
        else if (currentSelec==2)
        {
            healthBtn.GetComponent<Image>().sprite = Sprites[0];
            shieldBtn.GetComponent<Image>().sprite = Sprites[1];
            healthInfo.SetActive(true);
            shieldInfo.SetActive(false);
        }
    }

    public void EnterBtnClick()
    {
        // In the Windows editor, the reward is given right away without showing an ad, and the
        // method returns before the ad code.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (currentSelec == 1)
            {
                GlobalData.shield++;
                
                // The new count is stored in PlayerPrefs under ShieldNum or HealthNum, so it
                // persists between sessions.
                PlayerPrefs.SetInt("ShieldNum", GlobalData.shield);
               
                UISceneMgr.instance.LoadSwitenScene();
            }
            else if (currentSelec == 2)
            {
                GlobalData.health++;

                PlayerPrefs.SetInt("HealthNum",GlobalData.health);

                UISceneMgr.instance.LoadSwitenScene();
            }
            return;
        }
        TJAds.Param p = new TJAds.Param();
        // Only this callback gives the reward. It increments and saves the chosen item, then loads
        // the scene.
        p.cbi.Add(TJ.DevKit.EventType.发放奖励, () =>
        {
            if (currentSelec == 1)
            {
                GlobalData.shield++;

                PlayerPrefs.SetInt("ShieldNum", GlobalData.shield);

                UISceneMgr.instance.LoadSwitenScene();
            }
            else if (currentSelec == 2)
            {
                GlobalData.health++;

                PlayerPrefs.SetInt("HealthNum",GlobalData.health);

                UISceneMgr.instance.LoadSwitenScene();
            }
        });
        
        // The other two outcomes load the scene without changing any counts.
        p.cbi.Add(TJ.DevKit.EventType.不发奖励, () =>
        {
            UISceneMgr.instance.LoadSwitenScene();
        });
        p.cbi.Add(TJ.DevKit.EventType.没有广告, () =>
        {
            UISceneMgr.instance.LoadSwitenScene();
        });
        
        TJAds.ShowReward(p);
    }
    public void TiaoGuoBtnClick()
    {
        // Skipping resets the selection to shield and loads the scene without giving any reward.
        currentSelec = 1;
        
        UISceneMgr.instance.LoadSwitenScene();
    }
}

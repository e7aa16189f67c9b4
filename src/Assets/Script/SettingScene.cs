/*
 * Runs the settings panel with two toggles. Screen shake is stored in PlayerPrefs and is on by
 * default. Sound sets AudioManager's sound and music switches together. After each toggle,
 * CheckBtn redraws both controls from the current values.
 */
using UnityEngine;
using UnityEngine.UI;
using SpinJump;

namespace KnifeHit
{
    public class SettingScene : SceneCtrl
    {
        public Sprite SpOff;

        public Image ScreenShakeImg;
        public Image SoundImg;

        public GameObject[] ScreenShakeObj;
        public GameObject[] SoundObj;

        public static bool Bo_ScreenShake
        {
            get
            {
                // A missing key reads as 1, so screen shake starts enabled.
                return PlayerPrefs.GetInt("ScreenShakeKnifeHit", 1) == 1;
            }
            set
            {
                PlayerPrefs.SetInt("ScreenShakeKnifeHit", value ? 1 : 0);
            }
        }
        public static bool Bo_Sound
        {
            get
            {
                return AudioManager.SoundSwitch;
            }
            set
            {
                // One toggle drives both switches, while the getter reads only SoundSwitch.
                AudioManager.SoundSwitch = value;
                AudioManager.MusicSwitch = value;
            }
        }

        void OnEnable()
        {
            CheckBtn();
        }

        void CheckBtn()
        {
            // All four state objects are hidden first; then index 0 (on) or index 1 (off) is shown
            // for each setting.
            ScreenShakeObj[0].SetActive(false);
            ScreenShakeObj[1].SetActive(false);
            SoundObj[0].SetActive(false);
            SoundObj[1].SetActive(false);

            // A null overrideSprite falls back to the Image's own sprite; SpOff replaces it while
            // the setting is off.
            ScreenShakeImg.overrideSprite = Bo_ScreenShake ? null : SpOff;
            SoundImg.overrideSprite = Bo_Sound ? null : SpOff;

            (Bo_ScreenShake ? ScreenShakeObj[0] : ScreenShakeObj[1]).SetActive(true);
            (Bo_Sound ? SoundObj[0] : SoundObj[1]).SetActive(true);
        }

        public void ScreenShakeSwitch()
        {
            Bo_ScreenShake = !Bo_ScreenShake;
            CheckBtn();
        }

        public void SoundSwitch()
        {
            Bo_Sound = !Bo_Sound;
            CheckBtn();
        }

        public void Close()
        {
            SceneManager.instance.CloseScene(SceneManager.SceneName.Setting);
        }
    }
}

/*
 * Handles a redeem-code panel. The entered text must contain one of four fixed five-letter
 * prefixes plus a number from 1 to 9999. A valid code grants 10 gold, unlocks the matching skin
 * key in PlayerPrefs, and records the redemption through GameManager so a second attempt is
 * refused. It then shows a reward panel and refreshes the shop's skin items. Status messages
 * appear in the prompt text and revert to the default instruction after 3 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace SpinJump {
    public class GiftPackage : MonoBehaviour {
        /// <summary>
        /// 提示文字说明
        /// </summary>
        public Text promptText;

        public InputField inputField;

        public Text infoText;

        /// <summary>
        /// 礼包信息说明
        /// </summary>
        public GameObject infoPanel;
        /// <summary>
        /// 兑换码以A开头为雪花，以B开头为精灵球，以C开头为皮球，以D开头为糖果
        /// </summary>
        string[] infos = { "AHLQQ", "BHLQQ", "CHLQQ", "DHLQQ" };

        void Awake() {
            promptText.text = "请在下方输入兑换码";
            // Nine characters fit a five-letter prefix plus at most four digits, matching the
            // 1–9999 check.
            inputField.characterLimit = 9;
        }

        void OnEnable() {
            promptText.text = "请在下方输入兑换码";
        }

        void OnDisable() {
            // Clearing on disable makes the panel open empty each time.
            inputField.text = string.Empty;
        }

        public void CheckPassword() {
            string inputInfo = inputField.text;
            bool isTrue = false;
            for (int i = 0; i < infos.Length; i++) {
                // Contains, not StartsWith, so the prefix may sit anywhere in the input.
                if (inputInfo.Contains(infos[i])) {
                    isTrue = true;
                }
            }

            if (!isTrue) {
                StartCoroutine(PromitText("兑换码错误！"));
                return;
            }

            string headInfo = string.Empty, laterInfo = string.Empty;
            // If several prefixes match, the last one in the array wins. The text left after
            // removing it is what must parse as a number.
            for (int i = 0; i < infos.Length; i++) {
                if (inputInfo.Contains(infos[i])) {
                    // Example: for "BHLQQ42" the match at index 1 gives headInfo "2" and laterInfo
                    // "42", which parses to 42 and selects the second case.
                    headInfo = (i + 1).ToString();
                    laterInfo = inputInfo.Replace(infos[i], string.Empty);
                }
            }

            int number;
            try {
                // An empty or non-numeric remainder, such as a bare prefix, throws here and is
                // reported as a wrong code.
                number = int.Parse(laterInfo);
            } catch (System.Exception e) {
                StartCoroutine(PromitText("兑换码错误！"));
                Debug.Log("兑换码数字错误" + e);
                return;
            }

            // Numbers outside 1–9999 end the method without any message.
            if (number >= 1 && number <= 9999) {
                // The record key is the case label plus this fixed 1, e.g. "11" for the first
                // prefix. So each prefix redeems once, whatever number follows it.
                int serise = 1;
                switch (headInfo) {
                case "1": //雪花
                    if (!GameManager.IsGiftPackage(headInfo + serise.ToString())) {
                        GameManager.Gold += 10;
                        PlayerPrefs.SetInt("SpinJumpskin8", 1);
                        GameManager.SetGiftPackage(headInfo + serise.ToString(), "true");
                        StartCoroutine(PromitText("恭喜，兑换成功"));
                        ShowInfo("恭喜获得\n10金币\n雪花皮肤");
                    } else {
                        StartCoroutine(PromitText("你已经兑换过了！"));
                        return;
                    }
                    break;
                case "2": //精灵球
                    if (!GameManager.IsGiftPackage(headInfo + serise.ToString())) {
                        GameManager.Gold += 10;
                        PlayerPrefs.SetInt("SpinJumpskin15", 1);
                        GameManager.SetGiftPackage(headInfo + serise.ToString(), "true");
                        StartCoroutine(PromitText("恭喜，兑换成功"));
                        ShowInfo("恭喜获得\n10金币\n精灵球皮肤");
                    } else {
                        StartCoroutine(PromitText("你已经兑换过了！"));
                        return;
                    }
                    break;
                case "3": //皮球
                    if (!GameManager.IsGiftPackage(headInfo + serise.ToString())) {
                        GameManager.Gold += 10;
                        PlayerPrefs.SetInt("SpinJumpskin2", 1);
                        GameManager.SetGiftPackage(headInfo + serise.ToString(), "true");
                        StartCoroutine(PromitText("恭喜，兑换成功"));
                        ShowInfo("恭喜获得\n10金币\n皮球皮肤");
                    } else {
                        StartCoroutine(PromitText("你已经兑换过了！"));
                        return;
                    }
                    break;
                case "4": //糖果
                    if (!GameManager.IsGiftPackage(headInfo + serise.ToString())) {
                        GameManager.Gold += 10;
                        PlayerPrefs.SetInt("SpinJumpskin3", 1);
                        GameManager.SetGiftPackage(headInfo + serise.ToString(), "true");
                        StartCoroutine(PromitText("恭喜，兑换成功"));
                        ShowInfo("恭喜获得\n10金币\n黄糖果皮肤");
                    } else {
                        StartCoroutine(PromitText("你已经兑换过了！"));
                        return;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// 关闭兑换页面
        /// </summary>
        public void CancelClick() {
            this.gameObject.SetActive(false);
        }

        IEnumerator PromitText(string str) {
            promptText.text = str;
            // Uses scaled time, so while time scale is 0 the message stays up. Overlapping calls
            // each restore the default text after their own 3 s.
            yield return new WaitForSeconds(3);
            promptText.text = "请在下方输入兑换码";
        }

        /// <summary>
        /// 展示信息
        /// </summary>
        private void ShowInfo(string str) {
            infoPanel.SetActive(true);
            // Refreshing the existing shop items shows a newly unlocked skin as owned without
            // rebuilding the list. If the shop was never opened the list is empty and nothing is
            // refreshed.
            if (ChooseScene.instance.skinList.Count > 0) {
                for (int i = 0; i < ChooseScene.instance.skinList.Count; i++) {
                    ChooseScene.instance.skinList[i].GetComponent<SkinItem>().UpdateSkin();
                }
            }
            infoText.text = str;
        }

        //确定按钮
        public void IncentOk() {
            infoPanel.SetActive(false);
        }

    }
}

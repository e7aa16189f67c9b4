/*
 * Drives the end-of-run screen, which has two panels. If a resurrection chance is available, the
 * resurrect panel animates in and runs a six-second countdown that falls through to the finish
 * panel. Otherwise, the finish panel opens at once with a normal ad. Opening the finish panel
 * slides its top and bottom parts into place and closes the Game scene shortly after. A rewarded
 * ad can resurrect the player, which stops the countdown, closes this scene and hands control back
 * to GameCtrl.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using SpinJump;

namespace KnifeHit
{
    public class FinishScene : SceneCtrl
    {
        public CanvasGroup ResurrectCG;
        public CanvasGroup FinishCG;

        public Transform ContinueTran;
        public Transform ScoreTran;
        public Transform BtnNoResurrect;
        public Transform BtnContinue;
        public Transform LightTran1;
        public Transform LightTran2;
        public GameObject LvPoints;
        GameObject LsLvPoints;
        public Image TimeCircle;

        public Transform TopTran;
        public Transform Bottom;
        public Transform BtnRestart;

        // Use this for initialization
        void OnEnable()
        {
            Debug.Log("FinishScene OnEnable");

            ResurrectCG.gameObject.SetActive(false);
            FinishCG.gameObject.SetActive(false);

            // Both panels start hidden at zero alpha, so a reused scene does not keep alphas left
            // by earlier fades.
            ResurrectCG.alpha = 0;
            FinishCG.alpha = 0;

            if (GameManager.Bo_ResurrectChance)
            {
                ResurrectCG.gameObject.SetActive(true);

                ResurrectCG.alpha = 1;

                // A fresh copy of LvPoints is made under the resurrect panel on each enable, and
                // OnDisable destroys it so copies do not pile up.
                LsLvPoints = Instantiate(LvPoints, LvPoints.transform.position, Quaternion.identity, ResurrectCG.transform);
                ResurrectAnim();
            }
            else
            {
                FinishCG.gameObject.SetActive(true);

                FinishCG.alpha = 1;
                StartCoroutine(IE_OpenFinish());
                TJAds.ShowNormal(new TJAds.Param());
            }
        }

        void OnDisable()
        {
            if (LsLvPoints != null)
            {
                Destroy(LsLvPoints);
            }
        }
        // Update is called once per frame
        void Update()
        {
            // The two light sprites turn at 60°/s in opposite directions.
            LightTran1.Rotate(new Vector3(0, 0, -60 * Time.deltaTime));
            LightTran2.Rotate(new Vector3(0, 0, 60 * Time.deltaTime));
        }

        void ChangeToFinish()
        {
            FinishCG.gameObject.SetActive(true);
            // The finish panel is activated before its fade starts so the fade-in is visible; the
            // resurrect panel is deactivated only after its own fade ends.
            ResurrectCG.DOFade(0, 0.2f).OnComplete(()=> { ResurrectCG.gameObject.SetActive(false); });
            FinishCG.DOFade(1, 0.2f);
            StartCoroutine(IE_OpenFinish());
            TJAds.ShowNormal(new TJAds.Param());
        }
        void ResurrectAnim()
        {
            BtnNoResurrect.localScale = Vector3.zero;
            ContinueTran.localScale = Vector3.zero;
            BtnContinue.localScale = Vector3.zero;
            ScoreTran.localScale = Vector3.zero;
            TimeCircle.fillAmount = 1;
            TimeCircle.transform.localScale = Vector3.zero;

            // The elements pop in staggered: score and timer first, then the continue text and
            // button, and the "no" button only after 2 s.
            ScoreTran.transform.DOScale(Vector3.one * 0.01f, 0.3f).SetEase(Ease.OutBack);
            TimeCircle.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
            ContinueTran.DOScale(Vector3.one * 0.01f, 0.3f).SetDelay(0.1f).SetEase(Ease.OutBack);
            BtnContinue.DOScale(Vector3.one, 0.3f).SetDelay(0.3f).SetEase(Ease.OutBack);
            BtnNoResurrect.DOScale(Vector3.one * 0.01f, 0.3f).SetDelay(2).SetEase(Ease.OutBack);

            // The countdown and the circle fill both last 6 s, so the circle is empty when
            // ChangeToFinish runs.
            StartCoroutine(IE_ReadTime(6));
            TimeCircle.DOFillAmount(0, 6).SetEase(Ease.Linear);

        }

        IEnumerator IE_ReadTime(int _s)
        {
            // With _s = 6, the loop waits one second six times and pulses the continue button
            // after each wait.
            while (_s > 0)
            {
                _s--;
                yield return new WaitForSeconds(1F);
                BtnContinue.DOScale(Vector3.one * 1.1f, 0.5f).SetEase(Ease.InCubic).SetLoops(2, LoopType.Yoyo);
            }
            ChangeToFinish();
        }

        //打开结算界面
        IEnumerator IE_OpenFinish()
        {
            // Top and bottom start 6.4 units above and below their rest positions, and the restart
            // button starts at zero scale.
            DateSetting.SetLocalPositionY(TopTran, +6.4f);
            DateSetting.SetLocalPositionY(Bottom, -6.4f);

            BtnRestart.localScale = Vector3.zero;

            TopTran.DOLocalMoveY(0, 0.4f).SetEase(Ease.OutBack);
            Bottom.DOLocalMoveY(0, 0.4f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                BtnRestart.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
            });

            // The Game scene closes 0.2 s in, halfway through the 0.4 s slide.
            yield return new WaitForSeconds(0.2F);
            SceneManager.instance.CloseScene(SceneManager.SceneName.Game);
        }

        public void Restart()
        {
            SceneManager.instance.ChangeTo(SceneManager.SceneName.Game);
        }

        public void Resurrect()
        {
            Debug.Log("---复活---");

            TJAds.Param param = new TJAds.Param();
            // StopAllCoroutines halts IE_ReadTime, so a later ChangeToFinish cannot fire after the
            // player has been resurrected.
            param.cbi.Add(TJ.DevKit.EventType.发放奖励, () =>
            {
                StopAllCoroutines();
                SceneManager.instance.CloseScene(SceneManager.SceneName.Finish);
                GameCtrl.instance.Resurrect();
            });
            param.cbi.Add(TJ.DevKit.EventType.不发奖励, () =>
            {
                // With no reward, only a toast appears; the countdown keeps running.
                TJSDKBase.Instance.ShowToast("暂无广告，请稍后尝试");
            });
            param.extraAd = false;
            TJAds.ShowReward(param);
        }

        public void NoResurrect()
        {
            // Once the finish panel is active, further presses do nothing, which avoids a second
            // transition and a second ad.
            if (FinishCG.gameObject.activeSelf)
            {
                return;
            }

            StopAllCoroutines();
            ChangeToFinish();
        }

        public void Home()
        {
            SceneManager.instance.ChangeTo(SceneManager.SceneName.Title);
        }

    }

}

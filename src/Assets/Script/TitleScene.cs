/*
 * Runs the title screen: a knife bobs up and down, and buttons switch to the Game scene or open
 * the Setting and KnifeShop overlays.
 */
using DG.Tweening;
using UnityEngine;
using SpinJump;

namespace KnifeHit
{
    public class TitleScene : SceneCtrl
    {
        public Transform KnifeTran;

        void OnEnable()
        {
            KnifeTran.DOKill(false);
            // DOKill first, so re-enabling does not stack tweens. The knife then moves between y
            // -3.7 and -3.4 every 1.5 s, forever.
            KnifeTran.DOMove(new Vector3(0, -3.4f, 0), 1.5f).SetEase(Ease.InOutQuad).ChangeStartValue(new Vector3(0, -3.7f, 0)).SetLoops(-1, LoopType.Yoyo);
        }

        public void ChangeToGame()
        {
            SceneManager.instance.ChangeTo(SceneManager.SceneName.Game);
        }

        public void OpenSetting()
        {
            SceneManager.instance.OpenScene(SceneManager.SceneName.Setting);
        }
        public void OpenKnifeShop()
        {
            SceneManager.instance.OpenScene(SceneManager.SceneName.KnifeShop);
        }
    }
}

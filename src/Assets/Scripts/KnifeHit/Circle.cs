/*
 * Drives the circular target of the knife game and holds lists of the knives and tomatoes on it.
 * Overlap checks compare each item's local Z angle with the negated Z rotation of the circle and
 * take the shortest arc in degrees. CheckHitTomato explodes tomatoes that are close. CheckHitPos
 * and CheckTomatoPos report whether the current angle is clear. BeHit plays a recoil, and
 * LvSuccess hides the circle and releases what it holds.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using SpinJump;

namespace KnifeHit
{
    public class Circle : MonoBehaviour
    {
        public SpriteRenderer CircleImg;
        public List<Knife> KnifeList = new List<Knife>();
        public List<Tomato> TomatoList = new List<Tomato>();

        void OnEnable()
        {
            if (GameCtrl.Bo_Boss)
            {
                // For a boss, the sprite is replaced by the one keyed by BossID, for example
                // "Boss/3.png" for id 3.
                CircleImg.sprite = SpriteManager.Load(string.Format("Boss/{0}.png", GameCtrl.BossID));
            }
        }

        public void BeHit()
        {
            // The circle jumps up 0.12 and slides back over 0.1 seconds, while the shader's _Range
            // falls from 0.3 to 0 over 0.2 seconds.
            transform.SetLocalPositionY(GameCtrl._CircleHeight + 0.12f);
            transform.DOLocalMoveY(GameCtrl._CircleHeight, 0.1f).SetEase(Ease.Linear);
            float _value = 0.3f;
            DOTween.To(() => { return _value; }, (x) => { _value = x; }, 0, 0.2f).OnUpdate(() =>
            {
                CircleImg.material.SetFloat("_Range", _value);
            });
        }

        public void CheckHitTomato()
        {
            foreach (Tomato tomato in TomatoList)
            {
                if (!tomato.gameObject.activeSelf)
                    continue;

                // Both angles are truncated to whole degrees and wrapped into 0..359. diff is the
                // shortest arc, so 350 against 10 gives 340, folded to 20. Only active tomatoes
                // under 15 degrees explode.
                int angle = (int)tomato.transform.localEulerAngles.z;
                int circleAngle = (int)-transform.localEulerAngles.z;
                if (angle < 0)
                    angle += 360;
                if (circleAngle < 0)
                    circleAngle += 360;
                int diff = Mathf.Abs(circleAngle - angle);
                if (diff > 180)
                    diff = 360 - diff;
                if (diff < 15)
                {
                    tomato.Explode();
                }
            }
        }

        /// <summary>
        /// Returns false as soon as any knife is within _limit degrees, inclusive. With no knives
        /// it returns true.
        /// </summary>
        public bool CheckHitPos(int _limit = 10)
        {
            foreach (Knife knife in KnifeList)
            {
                int angle = (int)knife.transform.localEulerAngles.z;
                int circleAngle = (int)-transform.localEulerAngles.z;
                if (angle < 0)
                    angle += 360;
                if (circleAngle < 0)
                    circleAngle += 360;
                int diff = Mathf.Abs(circleAngle - angle);
                if (diff > 180)
                    diff = 360 - diff;
                if (diff <= _limit)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// This check is stricter: knives must be more than 15 degrees away and tomatoes more than
        /// 20, and inactive tomatoes count too.
        /// </summary>
        public bool CheckTomatoPos()
        {
            if (!CheckHitPos(15))
                return false;
            foreach (Tomato tomato in TomatoList)
            {
                int angle = (int)tomato.transform.localEulerAngles.z;
                int circleAngle = (int)-transform.localEulerAngles.z;
                if (angle < 0)
                    angle += 360;
                if (circleAngle < 0)
                    circleAngle += 360;
                int diff = Mathf.Abs(circleAngle - angle);
                if (diff > 180)
                    diff = 360 - diff;
                if (diff <= 20)
                {
                    return false;
                }
            }

            return true;
        }

        public void LvSuccess()
        {
            CircleImg.enabled = false;
            // Sound 2 plays for a boss and 1 otherwise.
            AudioManager.PlaySound(GameCtrl.Bo_Boss ? 2 : 1);
            foreach (Knife knife in KnifeList)
            {
                knife.LvSuccess();
            }
            foreach (Tomato tomato in TomatoList)
            {
                if (!tomato.gameObject.activeSelf)
                    continue;
                tomato.Drop();
            }
        }
    }
}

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
                CircleImg.sprite = SpriteManager.Load(string.Format("Boss/{0}.png", GameCtrl.BossID));
            }
        }

        public void BeHit()
        {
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
            foreach (Tomato img in TomatoList)
            {
                if (!img.gameObject.activeSelf)
                    continue;

                int angle = (int)img.transform.localEulerAngles.z;
                int angle1 = (int)-transform.localEulerAngles.z;
                if (angle < 0)
                    angle += 360;
                if (angle1 < 0)
                    angle1 += 360;
                int num = Mathf.Abs(angle1 - angle);
                if (num > 180)
                    num = 360 - num;
                if (num < 15)
                {
                    img.Explode();
                }
            }
        }

        public bool CheckHitPos(int _limit = 10)
        {
            foreach (Knife tf in KnifeList)
            {
                int angle = (int)tf.transform.localEulerAngles.z;
                int angle1 = (int)-transform.localEulerAngles.z;
                if (angle < 0)
                    angle += 360;
                if (angle1 < 0)
                    angle1 += 360;
                int num = Mathf.Abs(angle1 - angle);
                if (num > 180)
                    num = 360 - num;
                if (num <= _limit)
                {
                    return false;
                }
            }

            return true;
        }

        public bool CheckTomatoPos()
        {
            if (!CheckHitPos(15))
                return false;
            foreach (Tomato tf in TomatoList)
            {
                int angle = (int)tf.transform.localEulerAngles.z;
                int angle1 = (int)-transform.localEulerAngles.z;
                if (angle < 0)
                    angle += 360;
                if (angle1 < 0)
                    angle1 += 360;
                int num = Mathf.Abs(angle1 - angle);
                if (num > 180)
                    num = 360 - num;
                if (num <= 20)
                {
                    return false;
                }
            }

            return true;
        }

        public void LvSuccess()
        {
            CircleImg.enabled = false;
            AudioManager.PlaySound(GameCtrl.Bo_Boss ? 2 : 1);
            foreach (Knife tf in KnifeList)
            {
                tf.LvSuccess();
            }
            foreach (Tomato tf in TomatoList)
            {
                if (!tf.gameObject.activeSelf)
                    continue;
                tf.Drop();
            }
        }
    }
}

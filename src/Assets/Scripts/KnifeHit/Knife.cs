/*
 * A knife moves only after Throw, at 40 units a second along its own up axis. When its local
 * height reaches the circle's lower edge it reports once to GameCtrl.KnifeArrive. Drop and
 * LvSuccess hand it to 2D physics to fall and spin, then destroy it 1.5 seconds later.
 */
using UnityEngine;

namespace KnifeHit
{
    /// <summary>
    /// 飞刀
    /// </summary>
    public class Knife : MonoBehaviour
    {
        bool Bo_Fly;

        //飞向圆盘
        public void Throw()
        {
            Bo_Fly = true;
        }

        void Update()
        {
            if (!Bo_Fly)
                return;

            transform.Translate(0, 40 * Time.deltaTime, 0);
            // Example: a circle at height 3 stops the knife at 1.5. Bo_Fly is cleared first so the
            // knife reports only once.
            if (transform.localPosition.y >= GameCtrl._CircleHeight - GameCtrl.CircleRadius)
            {
                Bo_Fly = false;
                GameCtrl.instance.KnifeArrive(this);
            }
        }

        //撞到飞刀,弹开掉落
        public void Drop()
        {
            var rb = gameObject.AddComponent<Rigidbody2D>();
            rb.gravityScale = 5;
            rb.velocity = new Vector2(Random.Range(-2f, 2f), -5f);
            rb.angularVelocity = 720f;

            Destroy(gameObject, 1.5f);
        }

        //过关掉落
        public void LvSuccess()
        {
            // Unparented so it falls freely instead of turning with the circle.
            transform.parent = null;
            var rb = GetComponent<Rigidbody2D>();
            if (rb == null)
            {
                rb = gameObject.AddComponent<Rigidbody2D>();
            }
            rb.gravityScale = 5;
            rb.velocity = new Vector2(Random.Range(-4f, 4f), Random.Range(10f, 15f));
            rb.angularVelocity = 720f;

            Destroy(gameObject, 1.5f);
        }
    }
}

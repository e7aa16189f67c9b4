using UnityEngine;

namespace KnifeHit
{
    /// <summary>
    /// 飞刀
    /// </summary>
    public class Knife : MonoBehaviour
    {
        //过关掉落
        public void LvSuccess()
        {
            transform.parent = null;
            var __rb = GetComponent<Rigidbody2D>();
            if (__rb == null)
            {
                __rb = gameObject.AddComponent<Rigidbody2D>();
            }
            __rb.gravityScale = 5;
            __rb.velocity = new Vector2(Random.Range(-4f, 4f), Random.Range(10f, 15f));
            __rb.angularVelocity = 720f;

            Destroy(gameObject, 1.5f);
        }
    }
}

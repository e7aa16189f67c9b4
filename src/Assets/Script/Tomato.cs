/*
 * Runs a tomato target. Explode awards one gold, fades a burst sprite and launches two halves,
 * then hides the tomato. Drop gives the tomato its own physics, throws it and destroys it after
 * 1.5 s.
 */
using DG.Tweening;
using UnityEngine;

namespace KnifeHit
{
    public class Tomato : MonoBehaviour
    {	
        public SpriteRenderer SRExplode;
        public Rigidbody2D RbPieces1;
        public Rigidbody2D RbPieces2;

        //爆炸
        public void Explode()
        {
            AudioManager.PlaySound(3);
            GameManager.Gold++;
            // Detaching keeps the burst visible after the tomato deactivates at the end of
            // Explode.
            SRExplode.transform.parent = null;
            SRExplode.gameObject.SetActive(true);
            SRExplode.DOFade(0f, 0.1f);

            // The two halves fly up at 10–15 while moving in opposite horizontal directions and
            // spinning opposite ways.
            RbPieces1.velocity = new Vector2(Random.Range(-3f, -1f), Random.Range(10f, 15f));
            RbPieces1.angularVelocity = 720f;
            RbPieces2.velocity = new Vector2(Random.Range(1f, 3f), Random.Range(10f, 15f));
            RbPieces2.angularVelocity = -720f;

            GameManager.GMDestory(SRExplode.gameObject,1f);

            gameObject.SetActive(false);
        }

        //掉落
        public void Drop()
        {
            transform.parent = null;
            var rb = gameObject.AddComponent<Rigidbody2D>();
            rb.gravityScale = 5;
            rb.velocity = new Vector2(Random.Range(-4f, 4f), Random.Range(10f, 15f));
            rb.angularVelocity = 720f;

            Destroy(gameObject, 1.5f);
        }
    }

}

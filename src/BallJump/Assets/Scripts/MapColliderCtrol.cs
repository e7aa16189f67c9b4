/*
 * Makes a floor's collider one-way: while it is a trigger the ball passes through from below, and
 * it turns solid once the ball is clearly above. Start makes floor 0 solid and the rest triggers,
 * which relies on MapInfo.index being set after Instantiate and before Start. SetColliderType
 * rechecks this every frame.
 */
using UnityEngine;

namespace BallJump
{
    public class MapColliderCtrol : MonoBehaviour
    {
        Collider2D mapCollider;
        public MapInfo mapInfo;
        Transform player;
        Ball ball;
        bool isCollision = false;
        void Start()
        {
            player = GameControl._instance.ball.transform;
            ball = player.GetComponent<Ball>();
            mapCollider = transform.GetComponent<Collider2D>();
            if (mapInfo.index != 0)
            {
                mapCollider.isTrigger = true;
            }
            else
            {
                mapCollider.isTrigger = false;
            }
            SetColliderType();
        }

        void Update()
        {
            SetColliderType();
        }

        void SetColliderType()
        {
            if (!mapCollider.isTrigger)
            {
                // The two thresholds differ: a solid floor becomes a trigger when it is above the
                // ball or within 0.45, and a trigger becomes solid only at 0.54 or more above it.
                // E.g. with a floor at 1.8, a ball at 2.1 (0.3 away) makes it a trigger, and it
                // turns solid again once the ball reaches 2.34.
                if (transform.position.y - player.position.y > 0 || Mathf.Abs(transform.position.y - player.position.y) < 0.45f)
                {
                    mapCollider.isTrigger = true;
                }
            }
            else
            {
                if (player.position.y >= transform.position.y + 0.54f)
                {
                    mapCollider.isTrigger = false;
                }
            }
        }
        private void OnCollisionEnter2D(Collision2D collision)
        {
            if (collision.collider.name.Contains("Player"))
            {
                if (transform.position.y - player.position.y > 0)
                {
                    mapCollider.isTrigger = true;
                }
            }
        }
        private void OnCollisionExit2D(Collision2D collision)
        {
            if (collision.collider.name.Contains("Player"))
            {
                isCollision = false;
            }
        }
        private void OnTriggerExit2D(Collider2D collision)
        {
            // Leaving the trigger more than 0.55 above the floor also makes the floor's Wall
            // colliders solid; any other exit keeps it a trigger.
            if (collision.tag.Contains("Player"))
            {
                if (collision.transform.position.y > transform.position.y + 0.55f)
                {
                    mapCollider.isTrigger = false;
                    mapInfo.SetWallCollision(false);
                }
                else
                {
                    mapCollider.isTrigger = true;
                }
            }
            else
            {
                mapCollider.isTrigger = true;
            }
        }
    }
}

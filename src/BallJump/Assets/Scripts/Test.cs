/*
 * Prototype ball controller. Space raises the jump count and eases the body up to jumpNum * 2.4
 * with its collider off, so it passes through floors. Otherwise, until it lands, it adds extra
 * downward speed each step. The horizontal axis sets the x velocity on every physics step.
 */
using UnityEngine;

namespace BallJump
{
    public class Test : MonoBehaviour
    {
        Rigidbody2D rig;
        public float jumpForce;
        float horizontal = 0;
        public float moveSpeed;
        float move = 0;

        public float currentY;
        public float trans;


        public int jumpNum = 1;
        public bool isJump;
        public bool isground;
        void Start()
        {
            rig = GetComponent<Rigidbody2D>();
            // These assignments override the Inspector values.
            jumpForce = 300;
            moveSpeed = 5.5f;
        }
        private void FixedUpdate()
        {
            if (isJump)
            {
                // Moves 15% of the remaining gap each step and ends within 0.1 of the target. E.g.
                // from 0.9 toward 4.8, the first step reaches 1.485.
                trans = Mathf.Lerp(trans, currentY, 0.15f);
                transform.position = new Vector3(transform.position.x,trans);
                if(currentY - trans < 0.1f)
                {
                    isJump = false;
                    GetComponent<Collider2D>().enabled = true;
                }
            }
            else
            {
                if (!isground)
                {
                    rig.velocity -= Vector2.up * 0.07f;
                }
            }
            horizontal = Input.GetAxis("Horizontal");
            move = horizontal * moveSpeed;
            rig.velocity = new Vector2(move,rig.velocity.y);
        }
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                GetComponent<Collider2D>().enabled = false;
                isJump = true;
                isground = false;
                trans = transform.position.y;
                jumpNum++;
                print(jumpNum);
                currentY = jumpNum * 2.4f;
                print(currentY);
            }
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            // Counts as grounded only when the body is not moving upward, and then stops its
            // vertical motion.
            if(rig.velocity.y <= 0)
            {
                isground = true;
                rig.velocity = new Vector2(rig.velocity.x,0);
            }
        }
    }
}

/*
 * Drives the player ball. In FixedUpdate it rolls sideways at moveSpeed, bounces off walls, eases
 * upward during a jump and adds extra fall speed while airborne. In Update, a new touch starts a
 * jump to the next floor. Floors are 1.8 units apart, and a jump targets 1.5 above the next floor
 * line. During a jump the collider becomes a trigger, so the ball passes up through platforms.
 * Collisions decide landings and set canJump again. Touching an object whose name contains "Add"
 * starts a scripted 20-floor boost driven by DOTween tweens. Leaving the camera's bounds ends the
 * game through GameControl.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BallJump
{

    //球控制
    public class Ball : MonoBehaviour
    {
        public float rotateSpeed = 20;
        public float moveSpeed = 2;
        public float jumpheight = 10;

        private Rigidbody2D ballRigidbody;
        private Collider2D ballCollider;
        private GameControl gameControl;

        private Transform mainCamera;

        public Color cameraEffect;
        public bool canJump = true;
        public ParticleSystem psLeft, psRight;
        private TrailRenderer trail;


        /// <summary>
        /// This is the accumulated Z angle in degrees. It is written to the transform each physics
        /// step instead of letting the body rotate on its own.
        /// </summary>
        private float rot;


        public float deltaY;

        public bool isJump;
        private bool isAddSpeed;

        /// <summary>
        /// The floor band the ball is on, computed as y / 1.8 truncated while grounded. A jump adds
        /// 1 and a boost adds 20.
        /// </summary>
        public int ballFloor;
        public bool isGround;
        /// <summary>
        /// The number of trail copies left for the current jump; each jump resets it to 5.
        /// </summary>
        public int trailNum = 5;
        private RaycastHit2D hit2D, hit2DDown;
        public LayerMask rayLayer;
        private float timer;

        /// <summary>
        /// The eased y value used during a jump. It is reset to the real position whenever a jump
        /// begins.
        /// </summary>
        private float currentY;
        /// <summary>
        /// Jumps since the last landing. It starts at -1 so the first jump passes 0 to the jump
        /// sound, and it resets to -1 on landing and on game over.
        /// </summary>
        public int continueNum = -1;


        public int colliderTotal;
        public int overNum ;
        //默认高度
        private float TargetY = 3.3f;

        private void Start()
        {
            ballRigidbody = GetComponent<Rigidbody2D>();
            ballCollider = GetComponent<Collider2D>();

            mainCamera = Camera.main.transform;

            gameControl = GameControl._instance;

            rot = transform.eulerAngles.z;

            currentY = transform.position.y;
        }

        private void FixedUpdate()
        {
            // This check runs before the early return, so leaving the camera bounds ends the game
            // even during a boost.
            JudgeGameOver();

            // During a boost the tween moves the ball, so steering and jump easing stop here.
            if (isAddSpeed || gameControl.isPause || gameControl.isGameOver)
            {
                return;
            }

            //绕Z轴旋转
            rot += rotateSpeed * Time.deltaTime;


            //控制移动的速度
            ballRigidbody.velocity = new Vector2(moveSpeed, ballRigidbody.velocity.y);

            transform.eulerAngles = Vector3.forward * rot;


            // The ray is 0.7 long and follows the sign of moveSpeed, so it only looks ahead in the
            // direction of travel.
            hit2D = Physics2D.Raycast(transform.position, Vector3.right * moveSpeed, 0.7f, rayLayer);

            if (hit2D.collider != null)
            {
                // Hits closer than 0.4 horizontally are ignored, so only hits between 0.4 and 0.7
                // away count. For example, a wall 0.5 ahead flips the direction.
                if (Mathf.Abs(hit2D.point.x - transform.position.x) > .4f)
                {
                    if (hit2D.collider.name.Contains("Wall"))
                    {
                        //碰撞到墙壁，反弹
                        if (moveSpeed > 0)
                        {
                            // The burst plays on the side being hit, at the hit point, before the
                            // sign flips.
                            psRight.transform.position = hit2D.point;
                            psRight.Play();
                        }
                        else
                        {
                            psLeft.transform.position = hit2D.point;
                            psLeft.Play();
                        }

                        // Flipping both values keeps the spin direction matched to the roll
                        // direction.
                        moveSpeed *= -1;
                        rotateSpeed *= -1;
                    }


                    if (hit2D.collider.name.Contains("Auto"))
                    {
                        //碰撞到悬挂，小球掉落
                        hit2D.collider.gameObject.SetActive(false);
                    }
                }
            }

            if (isJump)
            {
                // Each step closes 15% of the remaining gap. For example, moving from 0 toward
                // 3.3, the first step lands at 0.495. The easing never quite arrives, which is why
                // the 0.08 threshold below ends the jump.
                currentY = Mathf.Lerp(currentY, TargetY, 0.15f);

                timer += Time.fixedDeltaTime;
                // Inside FixedUpdate, Time.deltaTime equals Time.fixedDeltaTime, so this condition
                // holds on every step.
                if (timer >= Time.deltaTime)
                {
                   
                    // The position is set directly, bypassing the rigidbody, and z stays pinned at
                    // -0.5.
                    transform.position =
                        new Vector3(transform.position.x, currentY, -0.5f);
                    timer = 0;
                }

                // Within 0.08 of the target, or past it, the jump ends. The collider turns solid
                // again so the ball can land on the platform it passed through.
                if (TargetY - transform.position.y < 0.08f)
                {
                    isJump = false;

                    ballCollider.isTrigger = false;
                }
            }
            else
            {
                if (!isGround)
                {
                    // This removes 1 from vertical velocity each physics step, on top of normal
                    // gravity, so falls are faster.
                    ballRigidbody.velocity -= Vector2.up * 1;
                }
            }
        }


        private void Update()
        {
            //选项界面
            if (gameControl.isPause)
            {
                return;
            }

            if (isAddSpeed || !canJump || gameControl.isGameOver)
            {
                return;
            }

            if (isGround)
            {
                // Example: y = 4.0 gives 4.0 / 1.8 = 2.22, which truncates to floor 2.
                ballFloor = (int) (transform.position.y / 1.8f);
            }

           


            if (Input.touchCount>0)
            {
                if (Input.GetTouch(0).phase==TouchPhase.Began)
                {
                    
                    // Pointer id 0 is the first touch, so a tap on UI does not make the ball jump.
                    if (!EventSystem.current.IsPointerOverGameObject(0))
                    {
                        print("andriod");
                        currentY = transform.position.y;
                        
                        ballFloor += 1;
                        
                        // As a trigger, the ball passes up through the platform above. FixedUpdate
                        // clears this once the target height is reached.
                        ballCollider.isTrigger = true;

                        isJump = true;

                        isGround = false;
                        continueNum++;
                        gameControl.PlayJumpAudio(continueNum);
                        trailNum = 5;
                        // The target for floor n is n * 1.8 + 1.5. For example, jumping from floor
                        // 2 to floor 3 aims at y = 6.9.
                        TargetY = ballFloor * 1.8f + 1.5f;
                       
                        StartCoroutine(CreateTrailObject());

                        gameControl.ChangeFloor();

                        gameControl.GetScore();

                        // Further jumps are blocked until a landing, or leaving a trigger from
                        // above, sets canJump again.
                        canJump = false;
                    }
                }
               
            }
        }



        private void OnCollisionEnter2D(Collision2D collision)
        {
            
            // Contact counts as ground only when the ball is not moving up. Vertical speed is
            // zeroed so the ball rests on the surface.
            if (ballRigidbody.velocity.y <= 0)
            {
                isGround = true;
                ballRigidbody.velocity = new Vector2(ballRigidbody.velocity.x, 0);
            }

            // Walls are bounced off by the raycast in FixedUpdate, so they never reset the jump
            // state.
            if (collision.collider.name.Contains("Wall"))
            {
                return;
            }
            
            // A collider whose centre is above the ball, or within 0.45 of its height, becomes a
            // trigger so the ball passes through it. Any other contact is a landing and resets the
            // jump chain.
            if (collision.transform.position.y - transform.position.y > 0f|| Mathf.Abs(collision.transform.position.y - transform.position.y)<.45f)
            {
                collision.transform.GetComponent<Collider2D>().isTrigger = true;
                
                isGround = false;
            }
            else
            {
                continueNum = -1;
                canJump = true;
                isJump = false;
                deltaY = 0;
            }
        }

        private void OnCollisionExit2D(Collision2D collision)
        {
            isGround = false;
            
            // A platform whose name contains "Auto" is hidden once the ball leaves it, so it can
            // be stood on only once.
            if (collision.transform.name.Contains("Auto"))
            {
                //碰撞到悬挂，小球掉落
                collision.transform.gameObject.SetActive(false);
            }
        }


        private void OnTriggerEnter2D(Collider2D collision)
        {
            // Any trigger whose name contains "Add" starts the boost.
            if (collision.transform.name.Contains("Add"))
            {
                gameControl.PlayAudioByName("AudioClip/se_game_boostget");
                
                isAddSpeed = true;

                isJump = false;

                deltaY = 0;

                AddSpeedAnim(collision.gameObject);
            }
        }

        private void OnTriggerExit2D(Collider2D collision)
        {
            // Leaving a trigger while above it means the ball has passed up through it, so jumping
            // is enabled again.
            if (transform.position.y > collision.transform.position.y)
            {
                canJump = true;
            }

            isGround = false;
        }


        //加速特效
        private void AddSpeedAnim(GameObject effectObj)
        {
            // The velocity before the boost is saved here and restored at the end, so the ball
            // keeps rolling the same way.
            Vector2 speed = ballRigidbody.velocity;

            ballRigidbody.velocity = Vector2.zero;
            ballRigidbody.gravityScale = 0;

            // This is read before the pickup is hidden. The MapInfo gives the camera path and ball
            // path for this segment.
            MapInfo mapInfo = effectObj.GetComponentInParent<MapInfo>();

            effectObj.SetActive(false);

            // With the collider disabled, no collision or trigger events fire during the tween.
            ballCollider.enabled = false;

            gameControl.AddSpeedScreenAnim(cameraEffect);

            GameObject[] effects = gameControl.CreateEffect(transform);


            // Both effects run together. Effect 1 pulses to scale 2 and back, while effect 0 grows
            // to 10 and back over 1 s. Then the 20-floor change and a 2 s move to ballPath[18]
            // run. When the move ends, physics, the collider, the pickup and the scene colour are
            // restored.
            effects[1].transform.DOScale(2f, 0.5f).OnComplete(() => { effects[1].transform.DOScale(1f, 0.5f); });
            effects[0].transform.DOScale(10f, 0.5f).OnComplete(() =>
            {
                effects[0].transform.DOScale(1f, 0.5f).OnComplete(() =>
                {
                    gameControl.PlayAudioByName("AudioClip/se_game_boost");

                    // This starts AddSpeedEffect's rising copies while the ball is moved upward.
                    effects[0].GetComponent<AddSpeedEffect>().isCreate = true;

                    ballFloor += 20;

                    gameControl.ChangeFloor(20, mapInfo.cameraPath);

                    gameControl.CreateAddSpeedFloorEnd();

                    gameControl.GetScore();

                    // ballPath must contain at least 19 entries for this index.
                    transform.DOMove(mapInfo.ballPath[18], 2f).OnComplete(
                        () =>
                        {
                            
                            gameControl.PlayAudioByName("AudioClip/se_game_boostend");
                            deltaY = 0;
                            
                            ballCollider.enabled = true;

                            ballCollider.isTrigger = false;

                            isAddSpeed = false;

                            effectObj.SetActive(true);
                            gameControl.AddSpeedScreenAnim(gameControl.sceneColors[1]);


                            // Destroying effects[0] runs its AddSpeedEffect.OnDestroy, which also
                            // destroys its "Effects" parent and the copies.
                            Destroy(effects[0]);
                            Destroy(effects[1]);


                            ballRigidbody.velocity = speed;
                            ballRigidbody.gravityScale = 1f;
                        });
                });
            });
        }

        private void CreateTrail()
        {
            GameObject trailObj = new GameObject("Trail");

            trailObj.transform.position = transform.position;
            
            trailObj.AddComponent<SpriteRenderer>().sprite = GetComponent<SpriteRenderer>().sprite;
            // A bare sprite copy at the ball's position shrinks to nothing over 0.3 s and is then
            // destroyed.
            trailObj.transform.DOScale(0, 0.3f).OnComplete(() => { DestroyImmediate(trailObj); });
        }

        private IEnumerator CreateTrailObject()
        {
            // This makes at most 5 copies, 0.02 s apart, and stops early once the jump ends.
            while (trailNum > 0 && isJump)
            {
                CreateTrail();
                yield return new WaitForSeconds(0.02f);
                trailNum--;
            }
        }

        private void JudgeGameOver()
        {
            // The game ends when the ball is more than 7.36 units from the camera horizontally or
            // more than 12.8 units vertically.
            if (transform.position.x - this.mainCamera.position.x > 7.36f)
            {
                GameOver();
            }
            else if (this.transform.position.x - this.mainCamera.position.x < -7.36f)
            {
                GameOver();
            }

            else if (transform.position.y - this.mainCamera.position.y > 12.8f)
            {
                GameOver();
            }
            else if (this.transform.position.y - this.mainCamera.position.y < -12.8f)
            {
                GameOver();
            }
        }


        private void GameOver()
        {
            // The flag stops repeat calls, since JudgeGameOver runs on every physics step.
            if (!gameControl.isGameOver)
            {
                gameControl.isGameOver = true;

                isJump = false;

                isGround = false;

                ballFloor = 0;
                continueNum = -1;
                TargetY = 3.0939999f;
                ballCollider.isTrigger = false;
                ballCollider.enabled = false;

                ballRigidbody.velocity = new Vector2(ballRigidbody.velocity.x, 0);

                // Turning off simulation and deactivating the object halt physics and Update until
                // the ball is reactivated with start values.
                ballRigidbody.simulated = false;
                transform.position = new Vector3(0, 0.9f, -0.5f);
                gameObject.SetActive(false);

                gameControl.failNum++;

                canJump = false;

                deltaY = 0;
                
                gameControl.GameOver();
            }
        }
    }
}

/*
 * Bounces the ball down through the board levels and ends the game on a danger piece. Update
 * notices the ball falling half a unit below GameCtrl.CurrentBoard, recycles that board, moves
 * CurrentBoard on to BoardList[0] and raises Combo. A landing from above breaks the board once
 * Combo reaches BreakCombo, ends the game on a Danger-tagged piece, or else bounces the ball at
 * JumpSpeed. Bo_alive and Combo are static and so shared by every Sphere.
 */
using UnityEngine;

namespace SpinJump
{
    /// <summary>
    /// 弹跳的小球
    /// </summary>
    public class Sphere : MonoBehaviour
    {
        /// <summary>
        /// 是否存活
        /// </summary>
        public static bool Bo_alive = true;

        /// <summary>
        /// 连击数,每通过一层加的分数
        /// </summary>
        public static int Combo = 1;

        /// <summary>
        /// 弹起速度
        /// </summary>
        public float JumpSpeed = 5;

        /// <summary>
        /// 连击数到此时落下击碎楼层
        /// </summary>
        public int BreakCombo = 3;

        Rigidbody rb;
        Vector3 StartPos;

        void Awake()
        {
            rb = GetComponent<Rigidbody>();
            StartPos = transform.position;
        }

        void Start()
        {
            //穿上选用的皮肤
            GetComponent<MeshRenderer>().material.mainTexture = Resources.Load<Texture2D>("SpinJumpSkins/" + GameManager.CurrentSkin);
        }

        void OnEnable()
        {
            // The ball is subscribed only while enabled, so a disabled or destroyed ball no longer
            // receives restart or revive.
            GameCtrl.GameRestartEvent += GameRestart;
            GameCtrl.GameReviveEvent += GameRevive;
        }

        void OnDisable()
        {
            GameCtrl.GameRestartEvent -= GameRestart;
            GameCtrl.GameReviveEvent -= GameRevive;
        }

        void GameRestart()
        {
            transform.position = StartPos;
            rb.velocity = Vector3.zero;
        }

        void GameRevive()
        {
            Bo_alive = true;
            DateSetting.SetVelocityY(rb, JumpSpeed);
        }

        void Update()
        {
            if (!Bo_alive)
            {
                return;
            }
            //穿过当前楼层
            if (transform.position.y < GameCtrl.CurrentBoard.transform.position.y - 0.5f)
            {
                GameCtrl.CurrentBoard.Recovery();
                GameCtrl.CurrentBoard = GameCtrl.BoardList[0];
                Combo++;
            }
        }

        void OnCollisionEnter(Collision collision)
        {
            //只处理从上面落下
            if (!Bo_alive || transform.position.y < collision.transform.position.y)
            {
                return;
            }
            //连续穿过多层,击碎楼层
            if (Combo >= BreakCombo)
            {
                // Combo goes back to 1 on every landing from above, so with BreakCombo 3 a ball
                // that fell through two boards (Combo 1 to 3) breaks the board it hits, before any
                // Danger check.
                GameCtrl.CurrentBoard.Break();
                GameCtrl.CurrentBoard = GameCtrl.BoardList[0];
                Combo = 1;
                return;
            }
            Combo = 1;
            if (collision.gameObject.CompareTag("Danger"))
            {
                Bo_alive = false;
                rb.velocity = Vector3.zero;
                GameCtrl.GameOverEvent();
                return;
            }
            DateSetting.SetVelocityY(rb, JumpSpeed);
            AudioManager.PlaySound(1);
        }
    }
}

/*
 * Runs the knife-throwing levels. OnEnable starts a run at level 1, and StartLv builds a circle
 * with tomatoes and already-stuck knives at random free spots, then hands out a knife. Update
 * spins the circle and throws the waiting knife on a click. The flying Knife reports back through
 * KnifeArrive, which either ends the round on a clash or sticks the knife. When no knives are
 * left, the next level starts after a second. Levels cycle through five, the fifth being a boss,
 * and Resurrect resumes a lost level once.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace KnifeHit
{
    /// <summary>
    /// 游戏控制
    /// </summary>
    public class GameCtrl : MonoBehaviour
    {
        public static GameCtrl instance;

        /// <summary>
        /// 剩余飞刀数
        /// </summary>
        public static int KnifeCount;

        /// <summary>
        /// 游戏是否开始
        /// </summary>
        public static bool Bo_GameStart;

        /// <summary>
        /// 是否Boss关
        /// </summary>
        public static bool Bo_Boss;

        /// <summary>
        /// Boss编号
        /// </summary>
        public static int BossID;

        /// <summary>
        /// 圆盘高度
        /// </summary>
        public static float _CircleHeight;

        /// <summary>
        /// 圆盘半径,飞刀插入的位置
        /// </summary>
        public const float CircleRadius = 1.5f;

        /// <summary>
        /// Boss数目
        /// </summary>
        const int BossNum = 5;

        Circle CurrentCircle;
        /// <summary>
        /// The knife waiting to be thrown. It is cleared when thrown so a second click does
        /// nothing, and a new one is made only after the flying knife arrives.
        /// </summary>
        Knife CurrentKnife;
        float RotateSpeed;

        void Awake()
        {
            instance = this;
        }

        //打开游戏界面,新开一局
        void OnEnable()
        {
            // A fresh run: level 1, one revive chance, the first boss.
            GameManager.CurrentLv = 1;
            GameManager.Bo_ResurrectChance = true;
            BossID = 0;
            StartLv();
        }

        void Update()
        {
            if (CurrentCircle != null)
            {
                CurrentCircle.transform.Rotate(0, 0, RotateSpeed * Time.deltaTime);
            }

            //点击飞刀
            if (Bo_GameStart && CurrentKnife != null && Input.GetMouseButtonDown(0))
            {
                CurrentKnife.Throw();
                CurrentKnife = null;
            }
        }

        //开始一关
        void StartLv()
        {
            // Destroying the old circle also removes what is parented to it. The unthrown knife
            // hangs under this object, so it is destroyed separately.
            if (CurrentCircle != null)
            {
                Destroy(CurrentCircle.gameObject);
            }
            if (CurrentKnife != null)
            {
                Destroy(CurrentKnife.gameObject);
            }

            Bo_GameStart = false;
            Bo_Boss = GameManager.CurrentLv == 5;
            // Example: level 3 gives 7 knives at 160 degrees per second; level 5, the boss, gives
            // 10 knives at 200.
            KnifeCount = Bo_Boss ? 10 : 4 + GameManager.CurrentLv;
            RotateSpeed = Bo_Boss ? 200 : 100 + 20 * GameManager.CurrentLv;

            CurrentCircle = PrefabManager.New("Circle").GetComponent<Circle>();
            CurrentCircle.transform.SetParent(transform, false);
            // Stored statically so Knife can tell when it reaches the circle's lower edge.
            _CircleHeight = CurrentCircle.transform.localPosition.y;

            //番茄
            for (int i = Random.Range(0, 3); i > 0; i--)
            {
                // The integer Random.Range excludes its top value, so 0 to 2 tomatoes are tried;
                // one is skipped when FindPlace finds no spot.
                if (FindPlace())
                {
                    var tomato = PrefabManager.New("Tomato").GetComponent<Tomato>();
                    PutOnCircle(tomato.transform);
                    CurrentCircle.TomatoList.Add(tomato);
                }
            }
            //已插的飞刀
            for (int i = Random.Range(0, GameManager.CurrentLv); i > 0; i--)
            {
                // From 0 to CurrentLv - 1 pre-stuck knives are tried, so level 1 never has any.
                if (FindPlace())
                {
                    StickKnife(NewKnife());
                }
            }
            // FindPlace left the circle at a random angle. Resetting it starts every level at the
            // same angle, and the placed items turn along with it.
            CurrentCircle.transform.localEulerAngles = Vector3.zero;

            GameScene.instance.CheckKnifeUI();
            GameScene.instance.CheckLvPoints();
            // Set before the first knife is made so clicks are accepted at once.
            Bo_GameStart = true;
            CurrentKnife = NewKnife();
        }

        //随机转动圆盘,找一个离飞刀和番茄都远的空位
        bool FindPlace()
        {
            // Tries up to 20 random angles. False means none passed CheckTomatoPos, and the caller
            // skips that item.
            for (int i = 0; i < 20; i++)
            {
                CurrentCircle.transform.localEulerAngles = new Vector3(0, 0, Random.Range(0, 360));
                if (CurrentCircle.CheckTomatoPos())
                    return true;
            }
            return false;
        }

        //放到圆盘正下方,跟着圆盘转
        void PutOnCircle(Transform _tran)
        {
            _tran.SetParent(CurrentCircle.transform, false);
            // Cancelling the circle's current angle and then rotating (0, -CircleRadius, 0) by
            // that same rotation puts the item on the rim, directly below the centre, pointing
            // inward. Example: at 90 degrees the item gets -90 locally and sits at local (-1.5,
            // 0), which the circle's turn brings to (0, -1.5).
            _tran.localRotation = Quaternion.Euler(0, 0, -CurrentCircle.transform.localEulerAngles.z);
            _tran.localPosition = _tran.localRotation * new Vector3(0, -CircleRadius, 0);
        }

        void StickKnife(Knife _knife)
        {
            PutOnCircle(_knife.transform);
            CurrentCircle.KnifeList.Add(_knife);
        }

        //当前使用的飞刀
        Knife NewKnife()
        {
            var knife = PrefabManager.New("Knife").GetComponent<Knife>();
            knife.transform.SetParent(transform, false);
            // The sprite follows the chosen skin in GameManager.KnifeID.
            knife.GetComponent<SpriteRenderer>().sprite = SpriteManager.Load("Knife/" + GameManager.KnifeID + ".png");
            return knife;
        }

        /// <summary>
        /// 飞刀到达圆盘
        /// </summary>
        public void KnifeArrive(Knife _knife)
        {
            // Ignores arrivals once the round has stopped, as during the game-over delay.
            if (!Bo_GameStart)
            {
                return;
            }
            ScreenShake();

            // A failed check is a clash. The knife drops, no knife is counted, and the Finish
            // scene opens after one second.
            if (!CurrentCircle.CheckHitPos())
            {
                //撞到飞刀,失败
                Bo_GameStart = false;
                AudioManager.PlaySound(4);
                _knife.Drop();
                StartCoroutine(IE_GameOver());
                return;
            }

            AudioManager.PlaySound(0);
            StickKnife(_knife);
            CurrentCircle.BeHit();
            CurrentCircle.CheckHitTomato();
            // Counted only on a successful hit, with the knife UI refreshed right after.
            KnifeCount--;
            GameScene.instance.CheckKnifeUI();

            // After the last knife sticks no new knife is made, so clicks do nothing during the
            // level-end delay.
            if (KnifeCount > 0)
            {
                CurrentKnife = NewKnife();
            }
            else
            {
                StartCoroutine(IE_LvSuccess());
            }
        }

        //震屏
        void ScreenShake()
        {
            if (!SettingScene.Bo_ScreenShake)
            {
                return;
            }
            var cam = Camera.main.transform;
            // Completing any running shake first snaps the camera back, so each new shake starts
            // from the rest position rather than from an offset.
            cam.DOKill(true);
            var pos = cam.position;
            cam.position = pos + new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), 0);
            cam.DOMove(pos, 0.1f);
        }

        IEnumerator IE_LvSuccess()
        {
            Bo_GameStart = false;
            CurrentCircle.LvSuccess();
            yield return new WaitForSeconds(1f);

            //五关一轮,第五关是Boss
            if (Bo_Boss)
            {
                // BossID cycles 0 to 4 from round to round.
                BossID = (BossID + 1) % BossNum;
            }
            // Levels run 1 to 5 and wrap: 3 % 5 + 1 = 4, 5 % 5 + 1 = 1.
            GameManager.CurrentLv = GameManager.CurrentLv % 5 + 1;
            StartLv();
        }

        IEnumerator IE_GameOver()
        {
            yield return new WaitForSeconds(1f);
            SceneManager.instance.OpenScene(SceneManager.SceneName.Finish);
        }

        /// <summary>
        /// 复活
        /// </summary>
        public void Resurrect()
        {
            // Uses up the single revive chance. The circle, the stuck knives and KnifeCount stay
            // as they were; only a new knife is made.
            GameManager.Bo_ResurrectChance = false;
            Bo_GameStart = true;
            CurrentKnife = NewKnife();
        }
    }
}

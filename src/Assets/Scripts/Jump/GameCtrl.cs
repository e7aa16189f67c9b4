/*
 * Runs one round of a jump game. Pressing and releasing the mouse button sets the jump length,
 * Jump flies the player in an arc toward NextStep for 0.5 seconds, and Land checks the landing
 * point against the step footprints. Landing on NextStep scores, fires JumpEvent, spawns the
 * following step and moves the camera; landing back on the step just left keeps that step;
 * anything else calls PlayerDie. GameRestart fires GameRestartEvent before GameInit builds a fresh
 * round from the origin.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Jump
{
    /// <summary>
    /// 游戏控制
    /// </summary>
    public class GameCtrl : MonoBehaviour
    {
        public static GameCtrl instance;

        //游戏事件
        public static System.Action GameRestartEvent = delegate { };
        /// <summary>
        /// Invoked after each landing on the next step; the empty delegate lets it be called when
        /// nothing has subscribed.
        /// </summary>
        public static System.Action JumpEvent = delegate { };

        /// <summary>
        /// 分数
        /// </summary>
        public static int Score;

        /// <summary>
        /// 是否显示诗句
        /// </summary>
        public static bool Bo_ShowPoetry;

        /// <summary>
        /// 游戏是否开始
        /// </summary>
        public static bool Bo_GameStart;

        /// <summary>
        /// 下一个台阶的方向(1或-1)
        /// </summary>
        public static int Direction = 1;

        /// <summary>
        /// 玩家所在台阶
        /// </summary>
        public static Step CurrentStep;

        public Step StepPrefab;
        public Transform Player;
        public Transform CameraTran;
        public Text Text_Score;
        public GameObject GameOverPanel;

        /// <summary>
        /// 按住一秒跳出的距离
        /// </summary>
        public float JumpSpeed = 5;
        /// <summary>
        /// The gap from the current step's centre to the next one is drawn from this range with
        /// Random.Range.
        /// </summary>
        public float MinDistance = 2.5f;
        public float MaxDistance = 4.5f;

        Step NextStep;
        /// <summary>
        /// Taken once in Start from the scene layout; the camera is later kept at a step's position
        /// plus this offset.
        /// </summary>
        Vector3 CameraOffset;
        float PressTime;
        bool Bo_Press;
        /// <summary>
        /// True while a jump tween runs, so Update ignores input during the flight.
        /// </summary>
        bool Bo_Jump;

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            CameraOffset = CameraTran.position - Player.position;
            GameInit();
        }

        void Update()
        {
            if (!Bo_GameStart || Bo_Jump)
                return;
            if (Input.GetMouseButtonDown(0))
            {
                Bo_Press = true;
                PressTime = Time.time;
            }
            // Bo_Press counts a release only if its press was accepted, so a press made mid-jump
            // and released after landing does nothing.
            if (Input.GetMouseButtonUp(0) && Bo_Press)
            {
                Bo_Press = false;
                // Holding for 0.6 s with JumpSpeed 5 gives a 3-unit jump.
                Jump(Time.time - PressTime);
            }
        }

        /// <summary>
        /// 开始一局: 起点台阶和下一个台阶
        /// </summary>
        void GameInit()
        {
            Score = 0;
            Text_Score.text = "0";
            GameOverPanel.SetActive(false);
            Bo_Press = false;
            Player.position = Vector3.zero;
            CameraTran.position = CameraOffset;
            CurrentStep = CreatStep(Vector3.zero);
            CreatNextStep();
            Bo_GameStart = true;
        }

        Step CreatStep(Vector3 _pos)
        {
            Step _step = Instantiate(StepPrefab, _pos, Quaternion.identity);
            // The step takes the static Direction at the moment it is created; CreatNextStep rolls
            // Direction before calling this.
            _step.Direction = Direction;
            return _step;
        }

        void CreatNextStep()
        {
            // 1 places the next step along +x, -1 along +z.
            Direction = Random.Range(0, 2) == 0 ? 1 : -1;
            Vector3 _dir = Direction == 1 ? Vector3.right : Vector3.forward;
            NextStep = CreatStep(CurrentStep.transform.position + _dir * Random.Range(MinDistance, MaxDistance));
            Debug.Log("下一个台阶: 距离 " + Vector3.Distance(Player.position, NextStep.transform.position).ToString("0.00") + (NextStep.Bo_Explode ? " 红色" : ""));
        }

        /// <summary>
        /// 朝下一个台阶跳, 按得越久跳得越远
        /// </summary>
        void Jump(float _time)
        {
            Bo_Jump = true;
            Step _from = CurrentStep;
            // CurrentStep stays null for the whole flight, until Land assigns it or the player
            // dies.
            CurrentStep = null;
            Vector3 _start = Player.position;
            Vector3 _dir = NextStep.transform.position - _start;
            _dir.y = 0;
            // Only the heading aims at NextStep; the distance comes from press time alone, so a
            // jump can fall short or overshoot.
            Vector3 _end = _start + _dir.normalized * _time * JumpSpeed;
            float _value = 0;
            DOTween.To(() => { return _value; }, (x) => { _value = x; }, 1, 0.5f).OnUpdate(() =>
            {
                // The height term peaks at 2 units when _value is 0.5 and is back to 0 at the end,
                // so the player lands at the start height.
                Player.position = Vector3.Lerp(_start, _end, _value) + Vector3.up * Mathf.Sin(_value * Mathf.PI) * 2;
            }).OnComplete(() =>
            {
                Bo_Jump = false;
                Land(_from, _end);
            });
        }

        void Land(Step _from, Vector3 _pos)
        {
            // NextStep is checked first, then the step just left, which covers a jump too short to
            // leave it.
            if (OnStep(NextStep, _pos))
            {
                CurrentStep = NextStep;
                Score++;
                Text_Score.text = Score.ToString();
                JumpEvent();
                CurrentStep.ReadTime();
                CreatNextStep();
                CameraTran.DOMove(CurrentStep.transform.position + CameraOffset, 0.5f);
            }
            else if (OnStep(_from, _pos))
                CurrentStep = _from;
            else
                PlayerDie();
        }

        /// <summary>
        /// 落点是否在台阶上
        /// </summary>
        bool OnStep(Step _step, Vector3 _pos)
        {
            if (_step == null || !_step.Cube.gameObject.activeSelf)
                return false;
            Vector3 _offset = _pos - _step.Cube.position;
            Vector3 _size = _step.Cube.lossyScale;
            // lossyScale is taken as the full footprint. With an x scale of 2, an x offset up to 1
            // is accepted, edge included. Height is not checked.
            return Mathf.Abs(_offset.x) <= _size.x / 2 && Mathf.Abs(_offset.z) <= _size.z / 2;
        }

        /// <summary>
        /// 玩家死亡
        /// </summary>
        public void PlayerDie()
        {
            Bo_GameStart = false;
            GameOverPanel.SetActive(true);
            Debug.Log("游戏结束, 得分 " + Score);
        }

        /// <summary>
        /// 重新开始
        /// </summary>
        public void GameRestart()
        {
            // Listeners run before GameInit resets the score, the player and the steps.
            GameRestartEvent();
            GameInit();
        }
    }
}

/*
 * Sets up and tracks one round. On Start, GameInit resets the shared score, combo and revive flags
 * and turns the cylinder back to zero. It then stacks StartBoardCount boards downward under the
 * cylinder and makes the top one current. The static fields and events are shared with other
 * scripts. While this component is enabled it answers GameReviveEvent by making the current board
 * normal, and GameOverEvent by raising the record to the score.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpinJump
{
    /// <summary>
    /// 游戏控制
    /// </summary>
    public class GameCtrl : MonoBehaviour
    {
        public static GameCtrl instance;

        //游戏事件
        public static System.Action GameStartEvent = delegate { };
        /// <summary>
        /// Each event starts as an empty delegate, so raising it never meets null even when nothing
        /// has subscribed.
        /// </summary>
        public static System.Action GameOverEvent = delegate { };
        public static System.Action GameReviveEvent = delegate { };
        public static System.Action GameRestartEvent = delegate { };

        /// <summary>
        /// 已生成的楼层数
        /// </summary>
        public static int FloorCount;

        /// <summary>
        /// 场上的楼层
        /// </summary>
        public static List<Board> BoardList = new List<Board>();

        /// <summary>
        /// 当前所在楼层
        /// </summary>
        public static Board CurrentBoard;

        /// <summary>
        /// 是否还可以复活
        /// </summary>
        public static bool Bo_revive = true;

        /// <summary>
        /// 外圈圆柱
        /// </summary>
        public Transform Cylinder;

        /// <summary>
        /// 普通楼层材质
        /// </summary>
        public Material NormalBoardM;

        /// <summary>
        /// 楼层预制体
        /// </summary>
        public GameObject BoardPrefab;

        /// <summary>
        /// 开局楼层数
        /// </summary>
        public int StartBoardCount = 6;

        /// <summary>
        /// 第一层的高度和层间距
        /// </summary>
        public float FirstBoardY = 2.5f;
        public float BoardSpace = 3;

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            // Subscribed only while enabled and removed again in OnDisable, so a disabled or
            // destroyed controller leaves no handler on the static events.
            GameReviveEvent += GameRevive;
            GameOverEvent += GameOver;
        }

        void OnDisable()
        {
            GameReviveEvent -= GameRevive;
            GameOverEvent -= GameOver;
        }

        void Start()
        {
            GameInit();
        }

        //复活: 当前楼层的危险块变安全
        void GameRevive()
        {
            // Depends on GameInit having set CurrentBoard first.
            CurrentBoard.ChangeToNormal();
        }

        //结束: 刷新最高分
        void GameOver()
        {
            if (GameManager.Score > GameManager.Record)
            {
                GameManager.Record = GameManager.Score;
            }
        }

        /// <summary>
        /// 生成楼层
        /// </summary>
        public void CreatBoard()
        {
            // Counting before placing makes the first board FloorCount 1 at exactly FirstBoardY.
            // With the defaults the boards land at 2.5, -0.5, -3.5 and so on, each BoardSpace
            // lower.
            FloorCount++;
            GameObject go = Instantiate(BoardPrefab, Cylinder);
            DateSetting.SetLocalPositionY(go.transform, FirstBoardY - (FloorCount - 1) * BoardSpace);
            BoardList.Add(go.GetComponent<Board>());
        }

        /// <summary>
        /// 游戏初始化
        /// </summary>
        public void GameInit()
        {
            GameManager.Score = 0;
            FloorCount = 0;
            // FloorCount and the list must be reset before the loop below, because CreatBoard
            // derives each height from FloorCount.
            BoardList.Clear();
            Bo_revive = true;
            Sphere.Bo_alive = true;
            Sphere.Combo = 1;
            DateSetting.SetEulerAnglesY(Cylinder, 0);
            for (int i = 0; i < StartBoardCount; i++)
            {
                CreatBoard();
            }
            // The first created board is the top one. A StartBoardCount of zero would leave the
            // list empty and make this index throw.
            CurrentBoard = BoardList[0];
        }
    }
}

/*
 * Builds and runs the climbing level. Awake registers the single instance and reads the camera,
 * ball, colours and effects, and Start stacks twelve floors under mapParent. As the ball rises,
 * ChangeFloor advances currentFloor and calls CreatePlayMap so that twelve floors stay above it.
 * CreatePlayMap picks a prefab through SaftCreateMap, drifts it sideways by mapType and may chain
 * twenty speed-up floors. Each new floor reads the one below by child index, so creation order and
 * hadMapNum must match the children of mapParent. GameOver resets counters and, after a camera
 * tween, rebuilds or restores the floors.
 */
using DG.Tweening;
using UnityEngine;

namespace BallJump
{
    public class GameControl : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake. MapInfo and MapColliderCtrol read it in their Start, so this Awake must
        /// run first.
        /// </summary>
        public static GameControl _instance;
        public GameObject addSpeedEffect;
        public GameObject addSpeedEffecChild;
        public GameObject TipsText;
        public Transform[] maps;
        public Transform[] leftMaps;
        public Transform[] rightMaps;
        public Transform[] midleMaps;
        public Transform[] bothMaps;
        public Transform[] noneMaps;
        public Transform mapParent;
        public GameObject ball;
        public Ball ballScript;
        private AudioManager audioManager;
        public AdsManager adsMng;
        private UIManager uiManager;
        /// <summary>
        /// Count of floors created under mapParent; it starts at 12 to match CreateInitMap. After
        /// each increment the newest floor is child hadMapNum - 1 and sits at y = (hadMapNum - 1) *
        /// mapDelta.
        /// </summary>
        private int hadMapNum = 12;
        /// <summary>
        /// Vertical spacing between floors. With 1.8, the twelve starting floors span y = 0 to
        /// 19.8.
        /// </summary>
        public float mapDelta = 1.8f;
        //创建地图数量
        public int initMapNum = 12;
        //地图滑动的索引
        public int currentFloor = 0;
        //镜头起始位置
        public Vector3 cameraOffset;
        //当前镜头位置
        public Vector3 currentPos = Vector3.zero;
        //累计死亡次数
        public int failNum = 0;
        //地图生成的开始索引
        public int mapTypeIndex = 0;
        //可转向的地图数量
        public int canTurnDirNum = 0;
        //可转向的最大次数
        public int canTurenDirMax = 3;
        //最后一个可转弯的方向地图类型
        public MapCloneType lastMapType = MapCloneType.none;
        //临时变量
        int otherTypeNum = 0;
        //获取Image主相机
        Transform cameraTrans;
        Camera mainCamera;
        //各个粒子效果
        ParticleSystem[] effects = new ParticleSystem[2];
        //当前场景色与背景色
        public Color32[] sceneColors = new Color32[2];
        //创建的UI效果
        GameObject[] Imgeffects = new GameObject[2];
        //加速地图的球和镜头路径
        public Vector3[] addSpeedPath = new Vector3[20];
        public Vector3[] addSpeedPathCamera = new Vector3[20];
        //是否死亡
        public bool isGameOver = false;
        /// <summary>
        /// Set by GamePause and cleared by GameResume, together with the ball's physics.
        /// </summary>
        public bool isPause = false;
        #region 球皮肤
        public Sprite ballSprite;
        #endregion

        #region 地图皮肤
        public Material mapMat;
        public MapType mapType;
        #endregion

        #region 高度变量
        /// <summary>
        /// Highest y the ball has reached. Update moves the camera only when the ball goes above
        /// it, and InitPlayerPos and GameOver set it again from the ball.
        /// </summary>
        public float ballHightY;
        /// <summary>
        /// Vertical gap between ball and camera taken in Awake. It is kept while the camera follows
        /// the ball upward.
        /// </summary>
        private float ballCameraOffsetY;
        #endregion
        public UIManager UIMng
        {
            get
            {
                if (uiManager == null)
                {
                    uiManager = UIManager._instance;
                }
                return uiManager;
            }
        }
        /// <summary>
        /// Captures the starting camera position as both cameraOffset and currentPos, and the
        /// material and background colours as sceneColors. Later code offsets from these values.
        /// </summary>
        private void Awake()
        {
            _instance = this;
            cameraTrans = Camera.main.transform;
            mainCamera = cameraTrans.GetComponent<Camera>();
            audioManager = GetComponent<AudioManager>();
            adsMng = GetComponent<AdsManager>();
            ballScript = ball.GetComponent<Ball>();
            effects[0] = ballScript.psLeft;
            effects[1] = ballScript.psRight;
            sceneColors[0] = mapMat.color;
            sceneColors[1] = mainCamera.backgroundColor;
            cameraOffset = cameraTrans.position;
            currentPos = cameraOffset;
            ballHightY = ball.transform.position.y;
            ballCameraOffsetY = ballHightY - mainCamera.transform.position.y;
            // The platform back button quits the app.
            Input.backButtonLeavesApp = true;
        }
        void Start()
        {
            CreateInitMap();
        }

        void Update()
        {
            // The camera follows only upward: when the ball falls, the stored height is unchanged
            // and the camera stays. Each frame it moves 30% of the way toward the ball's height
            // minus ballCameraOffsetY, at the current floor's x and a fixed z of -1.01.
            if (ball.transform.position.y > ballHightY)
            {
                ballHightY = ball.transform.position.y;
                mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, new Vector3(currentPos.x, (ball.transform.position.y - ballCameraOffsetY),-1.01f),0.3f);
            }
        }
        /// <summary>
        /// 创建初始地图
        /// </summary>
        void CreateInitMap()
        {
            // canCreateFlotNum counts picks that repeat the last prefab or use prefab 1. At 3 the
            // next pick is forced (after 1 it gives 0, after 2 it gives 3, after 3 it gives 2, and
            // after 0 mapIndex stays 0), and the count restarts.
            int canCreateFlotNum = 0;
            int lastCreateType = 0;
            for (int i = 0; i < 12; i++)
            {
                // Floor 0 is always maps[0]. Its MapInfo index of 0 is what makes it the only
                // solid floor at start.
                if (i == 0)
                {
                    GameObject mapcopy = Instantiate(maps[i].gameObject, mapParent, false);
                    mapcopy.GetComponent<MapInfo>().index = i;
                    mapcopy.transform.position = new Vector3(0, i * mapDelta, 0);
                }
                else
                {
                    int mapIndex = 0;
                    if (canCreateFlotNum >= 3)
                    {
                        if (lastCreateType == 1)
                        {
                            mapIndex = 0;
                        }
                        else if (lastCreateType == 2)
                        {
                            mapIndex = 3;
                        }
                        else if (lastCreateType == 3)
                        {
                            mapIndex = 2;
                        }
                        canCreateFlotNum = 0;
                    }
                    else
                    {
                        // Random.Range with ints excludes the upper bound, so this picks maps[0]
                        // to maps[3].
                        mapIndex = Random.Range(0, 4);
                    }
                    // This also runs after a forced pick. E.g. picks 2, 2, 2, 2 raise the count to
                    // 3, so the next floor is forced to 3 and the count stays at 0.
                    if (lastCreateType == mapIndex || mapIndex == 1)
                    {
                        canCreateFlotNum++;
                    }
                    lastCreateType = mapIndex;
                    GameObject mapcopy = Instantiate(maps[mapIndex].gameObject, mapParent, false);
                    mapcopy.GetComponent<MapInfo>().index = i;
                    mapcopy.transform.position = new Vector3(0, i * mapDelta, 0);
                }
            }
            // Particle start colours follow the shared map material, so the ball's effects match
            // the floors.
            effects[0].startColor = mapMat.color;
            effects[1].startColor = mapMat.color;
        }

        public void InitPlayerPos()
        {
            // Fixed start spot, 0.9 above floor 0 and at z -0.5. The speed-up paths use the same
            // offset from each floor.
            ball.transform.position = new Vector3(0, 0.9f, -0.5f);
            ballHightY = ball.transform.position.y;
            ball.SetActive(true);
        }

        /// <summary>
        /// 镜头移动调用
        /// </summary>
        void TranslateCamera()
        {
            cameraTrans.DOMove(cameraOffset + currentPos, 0.2F);
        }

        /// <summary>
        /// Follows the path points in straight segments over 2 seconds, in full 3D.
        /// </summary>
        void TranslateCamera(int score,Vector3[] path)
        {
            cameraTrans.DOPath(path, 2f, PathType.Linear, PathMode.Full3D, 10);
        }
        /// <summary>
        /// 效果镜头过渡颜色
        /// </summary>
        /// <param name="targetColor"></param>
        public void AddSpeedScreenAnim(Color32 targetColor)
        {
            // Only the camera background changes; sceneColors and the map material keep their
            // values.
            mainCamera.DOColor(targetColor, 0.3f);
        }
        /// <summary>
        /// 换层调用
        /// </summary>
        public void ChangeFloor()
        {
            
            // Height of the ball above floor currentFloor; once it is positive, the next floor
            // becomes current. E.g. currentFloor 2, mapDelta 1.8, ball y 4.0 gives 4.0 - 3.6 = 0.4
            // > 0, so currentFloor becomes 3. At most one floor is passed per call.
            float y = ball.transform.position.y - mapDelta * currentFloor;
            if (y>0)
            {
                currentFloor++;
                currentPos = mapParent.GetChild(currentFloor).position;
                // Keeps twelve floors above the current one. E.g. hadMapNum 12 and currentFloor 1
                // give 11 < 12, so one floor is added.
                if (hadMapNum - currentFloor < 12)
                {
                    CreatePlayMap();
                }
            }
        }
        /// <summary>
        /// 通过加速跳转楼层重载方法
        /// </summary>
        /// <param name="deltaNum"></param>
        public void ChangeFloor(int deltaNum,Vector3[] cameraPath)
        {
            // Skips deltaNum floors without adding new ones. Child currentFloor must already
            // exist, so deltaNum cannot go past the built floors.
            currentFloor += deltaNum;
            currentPos = mapParent.GetChild(currentFloor).position;
            TranslateCamera(deltaNum, cameraPath);
        }
        /// <summary>
        /// 创建下一个地图
        /// </summary>
        void CreatePlayMap()
        {
            // otherTypeNum counts floors since the last re-roll. On the call after it passes 20,
            // mapTypeIndex is drawn from 0 to 10: 0-5 go straight (6 of 11), 6-8 drift left and
            // 9-10 drift right. mapTypeIndex starts at 0, so early floors go straight.
            if (otherTypeNum > 20)
            {
                mapTypeIndex = UnityEngine.Random.Range(0, 11);
                otherTypeNum = 0;
            }
            if (mapTypeIndex <= 5)
            {
                mapType = MapType.Custom;
            }
            else if (mapTypeIndex <= 8)
            {
                mapType = MapType.Left;
            }
            else
            {
                mapType = MapType.Right;
            }
            hadMapNum += 1;
            int mapIndex;
            // hadMapNum has just been raised. Floors up to count 20 use prefabs 0 to 3 and later
            // ones use 5 to 39, so maps needs at least 40 entries.
            if (hadMapNum <= 20)
            {
                mapIndex = Random.Range(0, 4);
            }
            else
            {
                mapIndex = Random.Range(5, 40);
            }
            GameObject mapCopy= null;
            // SaftCreateMap may replace this prefab with a forced turn or a labelled floor, and it
            // updates the direction counters.
            SaftCreateMap(mapIndex, out mapCopy);
            switch (mapType)
            {
                case MapType.Custom:
                    // Child hadMapNum - 2 is the floor just below; the new floor keeps its x, one
                    // mapDelta higher. E.g. with hadMapNum 13 the new floor sits at y = 12 * 1.8 =
                    // 21.6, above child 11.
                    Vector3 lastPos = mapParent.GetChild(hadMapNum - 2).position;
                    mapCopy.transform.position = new Vector3(lastPos.x, (hadMapNum - 1) * mapDelta, 0);
                    break;
                case MapType.Left:
                    var v3Pos = mapParent.GetChild(hadMapNum - 2).position;
                    // Steps 0.4 left per floor while x is above -4. From x = 0 this stops after
                    // about ten floors, near -4.
                    if (v3Pos.x > -4)
                    {
                        mapCopy.transform.position = new Vector3(v3Pos.x - 0.4f, (hadMapNum - 1) * mapDelta, 0);
                    }
                    else
                    {
                        mapCopy.transform.position = new Vector3(v3Pos.x, (hadMapNum - 1) * mapDelta, 0);
                    }
                    break;
                case MapType.Right:
                    var rPos = mapParent.GetChild(hadMapNum - 2).position;
                    // Mirrors the left case, with the drift stopping near x = 4.
                    if (rPos.x < 4)
                    {
                        mapCopy.transform.position = new Vector3(rPos.x + 0.4f, (hadMapNum - 1) * mapDelta, 0);
                    }
                    else
                    {
                        mapCopy.transform.position = new Vector3(rPos.x, (hadMapNum - 1) * mapDelta, 0);
                    }
                    break;
                default:
                    break;
            }
            // Labels every tenth floor from 20 on.
            CreateTipsTest(mapCopy.transform);
            if(mapCopy.transform.childCount > 0)
            {
                Transform child = mapCopy.transform.GetChild(0);
                // A prefab whose first child's name contains Add starts a speed-up stretch. That
                // stretch builds twenty floors at once and raises hadMapNum by 20.
                if(child.name.Contains("Add"))
                {
                    CreateAddSpeedFloor(mapCopy.GetComponent<MapInfo>());
                }
            }
            otherTypeNum++;
        }
        /// <summary>
        /// 创建第20层以后的地图
        /// </summary>
        /// <param name="index"></param>
        void SaftCreateMap(int index,out GameObject mapCopy)
        {
            // After canTurenDirMax floors without a change of direction, a turn is forced. After
            // left it picks from rightMaps[0..11], after right from leftMaps[0..8], and after both
            // from bothMaps[0..5]. In every other case a labelled floor uses noneMaps[0..7] and
            // any other floor uses maps[index].
            if (canTurnDirNum >= canTurenDirMax)
            {
                canTurnDirNum = 0;
                if (lastMapType == MapCloneType.left)
                {
                    int mapIndex = Random.Range(0, 12);
                    mapCopy = Instantiate(rightMaps[mapIndex].gameObject, mapParent, false);
                }
                else if (lastMapType == MapCloneType.right)
                {
                    int mapIndex = Random.Range(0, 9);
                    mapCopy = Instantiate(leftMaps[mapIndex].gameObject, mapParent, false);
                }
                else if (lastMapType == MapCloneType.both)
                {
                    int mapIndex = Random.Range(0, 6);
                    mapCopy = Instantiate(bothMaps[mapIndex].gameObject, mapParent, false);
                }
                else
                {
                    if (GetSureTextPos())
                    {
                        int mapIndex = Random.Range(0, 8);
                        mapCopy = Instantiate(noneMaps[mapIndex].gameObject, mapParent, false);
                    }
                    else
                    {
                        mapCopy = Instantiate(maps[index].gameObject, mapParent, false);
                    }
                }
            }
            else
            {
                if (GetSureTextPos())
                {
                    int mapIndex = Random.Range(0, 8);
                    mapCopy = Instantiate(noneMaps[mapIndex].gameObject, mapParent, false);
                }
                else
                {
                    mapCopy = Instantiate(maps[index].gameObject, mapParent, false);
                }
            }
            // The new floor is the last child, so its MapInfo.index takes the current hadMapNum.
            MapInfo info = mapCopy.GetComponent<MapInfo>();
            info.index = hadMapNum;
            // Same direction, middle and none extend the run; a new direction resets it and
            // becomes lastMapType. E.g. with a limit of 3, a left floor sets the count to 0, then
            // middle, none and left raise it to 3, so the next floor comes from rightMaps.
            if (info.mapCloneType == lastMapType || info.mapCloneType == MapCloneType.middle|| info.mapCloneType == MapCloneType.none)
            {
                canTurnDirNum++;
            }
            else
            {
                canTurnDirNum = 0;
                lastMapType = info.mapCloneType;
            }
            // A both floor always resets the run, even when it repeats the last type, so forced
            // picks after it come from bothMaps.
            if (info.mapCloneType == MapCloneType.both)
            {
                canTurnDirNum = 0;
                lastMapType = info.mapCloneType;
            }
            // The allowed run grows with height: 3 up to 40 floors, 4 above 40 and 5 above 80.
            // Only the full rebuild in GameOver sets it back to 3.
            if (hadMapNum > 80)
            {
                canTurenDirMax = 5;
            }
            else if (hadMapNum > 40)
            {
                canTurenDirMax = 4;
            }
        }
        void CreateAddSpeedFloor(MapInfo info)
        {
            // There are 19 path points for 20 floors: the first new floor is skipped, so point k
            // belongs to new floor k + 1.
            info.ballPath = new Vector3[19];
            info.cameraPath = new Vector3[19];
            // Every floor uses the current mapType drift; mapTypeIndex is not re-rolled here.
            for (int i = 0; i < 20; i++)
            {
                hadMapNum += 1;
                int mapIndex = Random.Range(0,4);
                // The twentieth floor asks for maps[0], unless SaftCreateMap forces a turn or a
                // labelled floor.
                if(i == 19)
                {
                    mapIndex = 0;
                }
                GameObject mapCopy= null;
                SaftCreateMap(mapIndex, out mapCopy);
                switch (mapType)
                {
                    case MapType.Custom:
                        Vector3 lastPos = mapParent.GetChild(hadMapNum - 2).position;
                        mapCopy.transform.position = new Vector3(lastPos.x, (hadMapNum - 1) * mapDelta, 0);
                        break;
                    case MapType.Left:
                        var v3Pos = mapParent.GetChild(hadMapNum - 2).position;
                        if (v3Pos.x > -4)
                        {
                            mapCopy.transform.position = new Vector3(v3Pos.x - 0.4f, (hadMapNum - 1) * mapDelta, 0);
                        }
                        else
                        {
                            mapCopy.transform.position = new Vector3(v3Pos.x, (hadMapNum - 1) * mapDelta, 0);
                        }
                        break;
                    case MapType.Right:
                        var rPos = mapParent.GetChild(hadMapNum - 2).position;
                        if (rPos.x < 4)
                        {
                            mapCopy.transform.position = new Vector3(rPos.x + 0.4f, (hadMapNum - 1) * mapDelta, 0);
                        }
                        else
                        {
                            mapCopy.transform.position = new Vector3(rPos.x, (hadMapNum - 1) * mapDelta, 0);
                        }
                        break;
                    default:
                        break;
                }
                CreateTipsTest(mapCopy.transform);
                //加速路径计算
                if (i > 0)
                {
                    // The ball point is 0.9 up and at z -0.5 from the floor, the same offset
                    // InitPlayerPos uses on floor 0. The camera point is the floor position plus
                    // the starting camera position.
                    info.ballPath[i - 1] = mapCopy.transform.position + Vector3.up * 0.9f + Vector3.forward * -0.5f;
                    info.cameraPath[i - 1] = mapCopy.transform.position + cameraOffset;
                }
            }
        }
        public void CreateAddSpeedFloorEnd()
        {
            // Appends twelve floors straight above the last one, with the same run-breaking picks
            // as CreateInitMap. It bypasses SaftCreateMap, so the turn counters do not change.
            int canCreateFlotNum = 0;
            int lastCreateType = 0;
            for (int i = 0; i < 12; i++)
            {

                hadMapNum += 1;
                int mapIndex = 0;
                if (canCreateFlotNum >= 3)
                {
                    if (lastCreateType == 1)
                    {
                        mapIndex = 0;
                    }
                    else if (lastCreateType == 2)
                    {
                        mapIndex = 3;
                    }
                    else if (lastCreateType == 3)
                    {
                        mapIndex = 2;
                    }
                    canCreateFlotNum = 0;
                }
                else
                {
                    mapIndex = Random.Range(0, 4);
                }
                if (lastCreateType == mapIndex || mapIndex == 1)
                {
                    canCreateFlotNum++;
                }
                lastCreateType = mapIndex;
                GameObject mapCopy = Instantiate(maps[mapIndex].gameObject, mapParent, false);
                mapCopy.GetComponent<MapInfo>().index = hadMapNum;
                // Child hadMapNum - 2 is the floor just below, and its x is kept.
                Vector3 mapPos = mapParent.GetChild(hadMapNum - 2).position;
                mapCopy.transform.position = new Vector3(mapPos.x, (hadMapNum - 1) * mapDelta, 0);
                CreateTipsTest(mapCopy.transform);
            }
        }
        /// <summary>
        /// 创建特殊位置文字
        /// </summary>
        /// <param name="parentTran"></param>
        void CreateTipsTest(Transform parentTran)
        {
            // hadMapNum - 1 is the number of the floor just created. E.g. hadMapNum 31 puts the
            // text 30 at 0.9 above floor 30; floors below 20 get no label.
            if (hadMapNum - 1 >= 20 && (hadMapNum - 1) % 10 == 0)
            {
                GameObject obj = Instantiate(TipsText, parentTran);
                obj.transform.position = parentTran.position + Vector3.up * 0.9f;
                obj.GetComponent<TextMesh>().text = (hadMapNum - 1).ToString();
            }
        }
        private bool GetSureTextPos()
        {
            // Same test as CreateTipsTest, checked before the floor is built so that labelled
            // floors come from noneMaps.
            if (hadMapNum - 1 >= 20)
            {
                if ((hadMapNum - 1) % 10 == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 地图上获取金币
        /// </summary>
        public void GetScore()
        {
            // Passes the current floor number to the play panel's GetScore.
            var playPanel = (PlayUIPanel)UIMng.GetPanel(UIType.PlayUI);
            if (playPanel != null)
            {
                playPanel.GetScore(currentFloor);
            }
        }

        public void GameOver()
        {
            // Every second game over calls adsMng.ShowInsert and resets the count.
            adsMng.failTimes += 1;
            if (adsMng.failTimes >= 2)
            {
                adsMng.failTimes = 0;
                adsMng.ShowInsert();
            }
            // Resetting currentFloor and currentPos sends the camera back to its starting position
            // over 1 second. The map reset runs when that tween completes.
            currentFloor = 0;
            currentPos = Vector3.zero;
            cameraTrans.DOMove(cameraOffset + currentPos, 1f).OnComplete(() => {
                // After more than two failures the level is rebuilt through ClearMaps and
                // CreateInitMap, with hadMapNum and the turn limit back at their start values.
                // Destroy takes effect at the end of the frame, so the old floors remain children
                // until then. Otherwise every floor's colliders are reset in place.
                if (failNum > 2)
                {
                    failNum = 0;
                    ClearMaps();
                    CreateInitMap();
                    hadMapNum = 12;
                    canTurenDirMax = 3;
                }
                else
                {
                    MapBroadCastMessage();
                }
                UIMng.PopPanel();
                // Restores the ball's jump state and physics, and bases the camera-follow height
                // on the ball's present y.
                ballScript.canJump = true;
                ballScript.overNum = 0;
                ballScript.isGround = true;
                ballScript.ballFloor = 0;
                ball.GetComponent<Collider2D>().enabled = true;
                ball.GetComponent<Rigidbody2D>().simulated = true;
                ballHightY = ball.transform.position.y;
                ball.SetActive(true);
                isGameOver = false;
            });
            // These reset at once, before the tween ends, so the next re-roll comes on the 22nd
            // CreatePlayMap call.
            mapTypeIndex = 0;
            otherTypeNum = 0;
        }
        //地图碰撞组件状态恢复
        void MapBroadCastMessage()
        {
            // Calls InitCollision on every MapInfo under mapParent, which makes floor 0 solid
            // again, makes the rest triggers and reactivates their cached children.
            mapParent.BroadcastMessage("InitCollision");
        }
        /// <summary>
        /// 清空地图
        /// </summary>
        void ClearMaps()
        {
            // GetComponentsInChildren returns mapParent itself first, so index 0 is skipped and
            // only the floors and their children are destroyed.
            Transform[] childs = mapParent.GetComponentsInChildren<Transform>();
            for (int i = 0; i < childs.Length; i++)
            {
                if (i != 0)
                {
                    Destroy(childs[i].gameObject);
                }
            }
        }
        /// <summary>
        /// 设置地图颜色
        /// </summary>
        public void SetMapColor(Color32 mapColor, Color32 backgroundColor)
        {
            // mapMat is shared, so every floor using it changes colour at once; sceneColors keeps
            // the new pair.
            sceneColors[0] = mapColor;
            sceneColors[1] = backgroundColor;
            mapMat.color = mapColor;
            effects[0].startColor = mapColor;
            effects[1].startColor = mapColor;
            mainCamera.backgroundColor = backgroundColor;
        }
        public void SetBallSkin(Sprite sprite)
        {
            ball.GetComponent<SpriteRenderer>().sprite = sprite;
        }
        /// <summary>
        /// 停止背景音乐
        /// </summary>
        public void StopBgm()
        {
            audioManager.StopBgm();
        }
        /// <summary>
        /// 暂停背景音乐
        /// </summary>
        public void PauseBgm()
        {
            audioManager.PauseBgm();
        }
        /// <summary>
        /// 播放背景音乐
        /// </summary>
        public void PlayBgm()
        {
            audioManager.PlayBgm();
        }
        public void PlayUIAudio()
        {
            audioManager.PlayUIAudio();
        }
        public void PlayJumpAudio(int jumpIndex)
        {
            audioManager.PlayJumpAudio(jumpIndex);
        }
        public void PlayAudioByName(string clipName)
        {
            audioManager.PlayAudio(clipName);
        }
        /// <summary>
        /// 创建UI粒子效果
        /// </summary>
        /// <returns></returns>
        public GameObject[] CreateEffect(Transform parentTran)
        {
            // Both objects go into the shared Imgeffects array, which is returned as it is, so the
            // next call overwrites what a caller holds.
            Imgeffects[0] = Instantiate(addSpeedEffect, parentTran, false);
            Imgeffects[1] = Instantiate(addSpeedEffecChild, parentTran,false);
            return Imgeffects;
        }
        /// <summary>
        /// 暂停
        /// </summary>
        public void GamePause()
        {
            isPause = true;
            // With simulation off, the ball's body stops moving until GameResume turns it back on.
            ball.GetComponent<Rigidbody2D>().simulated = false;
        }
        /// <summary>
        /// 取消暂停
        /// </summary>
        public void GameResume()
        {
            isPause = false;
            ball.GetComponent<Rigidbody2D>().simulated = true;
        }
    }
}

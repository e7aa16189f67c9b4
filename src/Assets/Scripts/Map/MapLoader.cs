/*
 * Builds the play map under a root object named Map, using the game mode chosen in GlobalData.
 * Level mode loads one level prefab, sets TimeCtrl's progress target, and registers its revive
 * points. Endless mode loads chunk prefabs from Resources and places each chunk at the previous
 * chunk's End marker. It records every End position and passes each chunk's revive points to
 * ReviveMgr. ReviveMgr.instance, TimeCtrl.instance and, for level mode, an object tagged Finish
 * must already exist when Start runs.
 */
using UnityEngine;
using System.Collections.Generic;
public class MapLoader : MonoBehaviour {

    private List<string> ChunkList;
    private const int endlessInitChunkNum = 3;
    private const int endlessChunkNum = 7;

    private string MapPath = "GameMap";
    public static MapLoader instance;
    Vector3 CreatePos = Vector3.zero;
    GameObject tempChunkObj;
    Transform MapContent;
    Vector3 endlessPreChunkEndPos = Vector3.zero;
    /// <summary>
    /// Holds the chunk indices in the order they were created, so the last entries are the most
    /// recent chunks.
    /// </summary>
    List<int> endlessChunkList = new List<int>();//当前的虚拟场景索引列表

    List<Transform> endlessTrans = new List<Transform>();//虚拟地图中录点列表



    /// <summary>
    /// This is the world x of the newest chunk's End marker, which is where the next chunk will be
    /// placed.
    /// </summary>
    public float mapEndPos {
        get {
            return endlessPreChunkEndPos.x;
        }
    }

    void Awake() {
        instance = this;
        GameObject mapGameObj = new GameObject();
        mapGameObj.name = "Map";
        MapContent = mapGameObj.transform;
    }

    void Start() {
        LoadMap();
    }

    private void LoadMap() {
        Debug.Log("UISceneMgr.gameMode:" + GlobalData.gameMode);
        if (GlobalData.gameMode == GameModel.LEVEL) {
            CreateLevelMap();
        } else if (GlobalData.gameMode == GameModel.ENDLESS) {
            CreateEndlessMap();
        }
    }

    void CreateLevelMap() {
        Debug.Log("endlessChunkList:" + endlessChunkList.Count);

        if (endlessChunkList.Count == 0) {
            // Loads the prefab from GameMap/Level/Level_N, where N is GlobalData.curLevel. The
            // prefab needs a child named RevivePoints.
            tempChunkObj = (GameObject)Instantiate(Resources.Load(string.Format("{0}/Level/Level_{1}", MapPath,GlobalData.curLevel)), CreatePos, Quaternion.identity);
            tempChunkObj.transform.parent = MapContent;
            // The progress target sits half a unit before the finish object. For example, a finish
            // at x 120 gives a totalProgress of 119.5.
            TimeCtrl.instance.totalProgress = GameObject.FindGameObjectWithTag("Finish").transform.position.x - 0.5f;

            //添加复活点
            ReviveMgr.instance.AddLevelRevivePoints(tempChunkObj.transform.Find("RevivePoints"));
        }



    }

    /// <summary>
    /// 动态创建无尽地图
    /// </summary>
    public void CreateEndlessMap() {
        //每次游戏创建几个场景
        if (endlessChunkList.Count == 0) {
            // The starting chunks are all different from each other. The first one is always index
            // 0, because the list is empty when the while test first runs.
            for (int i = 0; i < endlessInitChunkNum; i++) {
                int index = 0;
                //随机创建与上个场景不同的场景
                while (endlessChunkList.Contains(index)) {
                    // Draws from 0 to 6, since Random.Range with int bounds excludes the upper
                    // bound.
                    index = UnityEngine.Random.Range(0, endlessChunkNum);
                }

                //添加创建的场景
                endlessChunkList.Add(index);

                //创建的场景是第一个，那应该是位置归0
                if (endlessChunkList.Count == 0) {
                    CreateEndlessChunk(index, true);
                }
                else {
                    CreateEndlessChunk(index, false);
                }
            }
        }
        else {
            //随机创建与后两个的场景不同的场景
            int index = UnityEngine.Random.Range(0, endlessChunkNum);
            // A chunk may repeat, but not right after itself or the chunk before that. This needs
            // at least two earlier entries, and the initial batch of three provides them.
            while (index == endlessChunkList[endlessChunkList.Count - 1] || index == endlessChunkList[endlessChunkList.Count - 2]) {
                index = UnityEngine.Random.Range(0, endlessChunkNum);

            }

            //添加创建的场景
            endlessChunkList.Add(index);
            CreateEndlessChunk(index);
        }
    }

    void CreateEndlessChunk(int index, bool isFirst = false) {
        tempChunkObj = (GameObject)Instantiate(Resources.Load(string.Format("{0}/Endless/Chunk_{1}", MapPath, index)), CreatePos, Quaternion.identity);
        tempChunkObj.transform.parent = MapContent;



        // Only the very first chunk starts at x -2.5. Every later chunk starts exactly at the
        // stored End position.
        if (endlessPreChunkEndPos == Vector3.zero) {
            tempChunkObj.transform.position = Vector3.left * 2.5f;
        }
        else {
            tempChunkObj.transform.position = endlessPreChunkEndPos;
        }

        // Each chunk prefab must have children named End and RevivePoints. For example, if this
        // chunk's End lands at x 17.5, the next chunk is placed at 17.5.
        endlessPreChunkEndPos = tempChunkObj.transform.Find("End").position;

        endlessTrans.Add(tempChunkObj.transform.Find("End"));

        //添加复活点
        ReviveMgr.instance.AddEndlessRevivePoints(tempChunkObj.transform.Find("RevivePoints"));
    }








}

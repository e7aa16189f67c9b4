/*
 * Holds one floor's data and resets its colliders. GameControl sets index when the floor is made,
 * mapCloneType drives its turn counting, and ballPath and cameraPath hold a speed-up stretch.
 * Start caches the child transforms and colliders and then calls InitCollision, which GameControl
 * broadcasts again after a game over.
 */
using UnityEngine;

namespace BallJump
{
    public class MapInfo : MonoBehaviour
    {
        public int index;
        public MapCloneType mapCloneType = MapCloneType.none;
        Transform[] allObjs;
        public Collider2D[] allColliders;
        public Vector3[] ballPath;
        public Vector3[] cameraPath;
        Transform player;
        GameControl gamectrl;
        GameControl gameCtrl
        {
            get
            {
                if (gamectrl == null)
                {
                    gamectrl = GameControl._instance;
                }
                return gamectrl;
            }
        }
        void Start()
        {
            player = GameControl._instance.ball.transform;
            // GetComponentsInChildren skips inactive objects by default, so only objects active at
            // this point are cached and can later be reactivated by Init.
            allObjs = transform.GetComponentsInChildren<Transform>();
            allColliders = transform.GetComponentsInChildren<Collider2D>();
            InitCollision();
        }
        void Init()
        {
            if (allObjs != null)
            {
                for (int i = 0; i < allObjs.Length; i++)
                {
                    if (!allObjs[i].gameObject.activeInHierarchy)
                    {
                        allObjs[i].gameObject.SetActive(true);
                    }
                }
            }
        }
        public void InitCollision()
        {
            // On floor 0 every collider is solid except those whose names contain Add, which stay
            // triggers. On any other floor all colliders are triggers until MapColliderCtrol
            // changes them.
            if (index != 0)
            {
                for (int i = 0; i < allColliders.Length; i++)
                {
                    allColliders[i].isTrigger = true;
                }
            }
            else
            {
                for (int i = 0; i < allColliders.Length; i++)
                {
                    if(allColliders[i].name.Contains("Add"))
                    {
                        allColliders[i].isTrigger = true;
                    }
                    else
                    {
                        allColliders[i].isTrigger = false;
                    }
                }
            }

            Init();
        }
        /// <summary>
        /// 设置墙体是否触发状态
        /// </summary>
        public void SetWallCollision(bool active)
        {
            for (int i = 0; i < allColliders.Length; i++)
            {
                // false makes the walls solid, and true lets the ball pass through them.
                if (allColliders[i].name.Contains("Wall"))
                {
                    allColliders[i].isTrigger = active;
                }
            }
        }
    }
}

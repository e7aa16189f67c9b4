/*
 * Each board is a ring of child pieces. When enabled, it may enlarge one danger-tagged piece once
 * the score passes 50. It then copies GameCtrl.FloorCount, turns to a random yaw (the first floor
 * always uses -180), and subscribes to the restart event. Recovery and Break both detach the board
 * and push every child piece outward with a new Rigidbody. They then add Sphere.Combo to the
 * score, drop the board from GameCtrl.BoardList and ask GameCtrl for a replacement. Break also
 * tints the pieces orange. ChangeToNormal turns danger pieces into normal ones.
 */
using UnityEngine;

namespace SpinJump
{
    public class Board : MonoBehaviour
    {
        public int FloorNum;

        Transform[] TranArray;

        void OnEnable()
        {
            // GetComponentsInChildren includes the board's own transform, which is why the loops
            // below skip `transform`.
            TranArray = GetComponentsInChildren<Transform>();
            //加裂口
            if (GameManager.Score > 50)
            {
                // Lerp clamps its factor to 0..1. A score of 150 gives (150-50)/200 = 0.5 and so
                // 30%; any score of 250 or more stays at 50%.
                float breakProb = Mathf.Lerp(10, 50, (GameManager.Score - 50) / 200f);
                if (Random.Range(0, 100) < breakProb)
                {
                    // The pick can be any cached transform, the root included; it is only changed
                    // when it carries the Danger tag.
                    Transform OneTran = TranArray[Random.Range(0, TranArray.Length)];
                    if (OneTran.CompareTag("Danger"))
                    {
                        DateSetting.SetLocalScaleY(OneTran, 6);
                        DateSetting.SetLocalPositionY(OneTran, 1.3f);
                    }
                }
            }
            //定义楼层
            FloorNum = GameCtrl.FloorCount;
            //随机角度
            DateSetting.SetEulerAnglesY(transform, FloorNum == 1 ? -180 : Random.Range(0, 360));
            //监听
            GameCtrl.GameRestartEvent += GameRestart;
        }

        void OnDisable()
        {
            // Unsubscribing keeps the static event from calling into a disabled or destroyed
            // board.
            GameCtrl.GameRestartEvent -= GameRestart;
        }

        void GameRestart()
        {
            Destroy(gameObject);
        }

        //通过
        public void Recovery()
        {
            // Detaching lets the pieces fly free of the moving parent; the one-second delay leaves
            // the burst visible before the object is removed.
            transform.parent = null;
            Destroy(gameObject, 1);
            AudioManager.PlaySound(0);

            foreach (Transform onetran in TranArray)
            {
                if (onetran != transform)
                {
                    // Every child piece is expected to carry a MeshCollider, so the ball stops
                    // colliding with the passed ring.
                    onetran.GetComponent<MeshCollider>().enabled = false;
                }

                if (onetran != transform)
                {
                    Rigidbody rb = onetran.gameObject.AddComponent<Rigidbody>();
                    // The push direction comes from the piece's world yaw plus a per-name offset.
                    // For yaw 0 and a piece named "30…", the offset is -45°, giving a force of
                    // about (8.5, -5, 8.5).
                    float angle = (onetran.eulerAngles.y + AngleOffset(onetran.gameObject.name)) * Mathf.Deg2Rad;
                    rb.AddForce(new Vector3(Mathf.Cos(-angle) * 12, -5, Mathf.Sin(-angle) * 12), ForceMode.Impulse);
                    rb.angularVelocity = new Vector3(Random.Range(-1.0f, 1), Random.Range(-1f, 1), Random.Range(-1f, 1));
                }
            }

            // Passing a board while the score is still 0 fires the game-start event exactly at the
            // first pass.
            if (GameManager.Score == 0)
            {
                GameCtrl.GameStartEvent();
            }

            GameManager.Score += Sphere.Combo;
            // The board leaves the list before CreatBoard runs, so the list keeps the same number
            // of live boards.
            GameCtrl.BoardList.Remove(this);
            GameCtrl.instance.CreatBoard();
        }

        //角度偏移量
        float AngleOffset(string _name)
        {
            // Only the first two characters of the name are parsed, and they must be digits or
            // int.Parse throws. "18…" maps to -150; unlisted numbers map to 0.
            int pieceId = int.Parse(_name.Remove(2));
            switch (pieceId)
            {
                case 10:
                    return -160;
                case 18:
                    return -150;
                case 30:
                    return -45;
                case 50:
                    return 55;
                case 40:
                    return 100;
                default:
                    return 0;
            }
        }

        //破碎
        public void Break()
        {
            transform.parent = null;
            Destroy(gameObject, 1);
            AudioManager.PlaySound(0);

            foreach (Transform onetran in TranArray)
            {
                if (onetran != transform)
                {
                    onetran.GetComponent<MeshCollider>().enabled = false;
                    // Reading .material gives each renderer its own instance, so the orange tint
                    // affects only this piece.
                    onetran.GetComponent<MeshRenderer>().material.SetColor("_Color", new Color32(255, 90, 0, 255));
                }

                if (onetran != transform)
                {
                    Rigidbody rb = onetran.gameObject.AddComponent<Rigidbody>();
                    float angle = (onetran.eulerAngles.y + AngleOffset(onetran.gameObject.name)) * Mathf.Deg2Rad;
                    rb.AddForce(new Vector3(Mathf.Cos(-angle) * 12, -5, Mathf.Sin(-angle) * 12), ForceMode.Impulse);
                    rb.angularVelocity = new Vector3(Random.Range(-1.0f, 1), Random.Range(-1f, 1), Random.Range(-1f, 1));
                }
            }

            if (GameManager.Score == 0)
            {
                GameCtrl.GameStartEvent();
            }

            GameManager.Score += Sphere.Combo;
            GameCtrl.BoardList.Remove(this);
            GameCtrl.instance.CreatBoard();
        }

        //危险变成安全
        public void ChangeToNormal()
        {
            foreach (Transform onetran in TranArray)
            {
                // Only Danger-tagged pieces are retagged and get GameCtrl's normal material.
                if (onetran.CompareTag("Danger"))
                {
                    onetran.tag = "Untagged";
                    onetran.GetComponent<MeshRenderer>().material = GameCtrl.instance.NormalBoardM;
                }
            }
        }
    }
}

/*
 * Spawns a group of three monster copies the first time the player enters this trigger. They are
 * parented to birthPos at local x offsets 0, 1.4 and 2.8. It listens to the global Revive event
 * for as long as it is enabled, and on revive it moves any copy that still exists back to its
 * offset.
 */
using UnityEngine;

public class MonsterFat_1 : MonoBehaviour {

    const int num = 3;

	public MonsterMoveBase monsterPre;

    public Transform birthPos;

    /// <summary>
    /// Makes sure the group is spawned only once, even if the player enters the trigger again.
    /// </summary>
    bool hasCreate;

    float durationTime=2.0f;

    float[] pos ={0, 1.4f,2.8f};

    GameObject[] monsterTmps = new GameObject[num];


    void OnEnable() {
        // Subscribing here and unsubscribing in OnDisable keeps a disabled spawner from receiving
        // revive calls.
        Singleton<GameEvent>.Instance.Revive += Revive;
    }

    void OnDisable() {
        Singleton<GameEvent>.Instance.Revive -= Revive;
    }

    /// <summary>
    /// 复活后调整位置
    /// </summary>
    void Revive() {
        for (int i = 0; i < num; i++) {
            if (monsterTmps[i] != null) {
                monsterTmps[i].transform.localPosition = Vector3.right * pos[i];
            }
        }
    }

    void CreateMonster() {
        for (int i = 0; i < num; i++) {
            // Each copy is created at the origin and then placed by its local offset after it is
            // parented.
            monsterTmps[i] = (GameObject)Instantiate(monsterPre.gameObject, Vector3.zero, Quaternion.identity);
            Debug.Log(monsterTmps[i]);
            Debug.Log(birthPos);
            monsterTmps[i].transform.SetParent(birthPos);
            monsterTmps[i].transform.localPosition = Vector3.right * pos[i];
        }
    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.CompareTag("Player")) {
            if (!hasCreate) {
                hasCreate = true;


                CreateMonster();
            }
        }
    }
}

/*
 * A monster with a tk2d sprite that flickers between two frames. Its X speed is fixed at 0.7, and
 * it returns to its start when the hero revives far from it. Awake prepares the sprite before
 * Start begins the animation loop.
 */
using UnityEngine;
using System.Collections;

public class Monster_1: MonsterMoveBase
{

    tk2dSprite monsterSprite;

    Vector3 InitPos;


    string monsterStr_0 = "monster_0";
    string monsterStr_1 = "monster_1";
    void Awake() {
        InitSprite();
    }

    void InitSprite() {
        // Needs a child named Sprite that has a tk2dSprite.
        monsterSprite = transform.Find("Sprite").GetComponent<tk2dSprite>();
        monsterSprite.scale = new Vector3(6.8f, 6.8f, 1);
        monsterSprite.transform.localPosition = Vector3.zero;

        monsterSprite.SetSprite(monsterStr_0);


    }


    /// <summary>
    /// This method hides the base Start, so it calls base.Start explicitly. Setting moveSpeed first
    /// lets the base code give it its sign.
    /// </summary>
    protected new void Start() {
        InitPos = transform.position;
        moveSpeed = 0.7f;
        base.Start();
        StartCoroutine("ShowAni");



        if (transform.Find("Trigger")) {

            // Resizes the collider of the child named Trigger, but only when that child exists.
            transform.Find("Trigger").GetComponent<BoxCollider>().size = new Vector3(0.4f, 0.65f, 1);
        }
    }

    void OnEnable() {
        Singleton<GameEvent>.Instance.Revive += Revive;
    }

    void OnDisable() {
        Singleton<GameEvent>.Instance.Revive -= Revive;
    }

    protected virtual void Revive() {
        Debug.Log("monster revive!!!");
        // Monsters within 2 units of the hero on x keep their position.
        if (Mathf.Abs(transform.position.x - hero.position.x) > 2) {
            transform.position = InitPos;

            if (GetComponent<Rigidbody>()) {
                GetComponent<Rigidbody>().velocity = Vector3.zero;
            }

        }

    }

    /// <summary>
    /// Each cycle pauses for 0 to 0.2 seconds and then shows four 0.08-second frames, so one cycle
    /// lasts 0.32 to 0.52 seconds.
    /// </summary>
    IEnumerator ShowAni() {
        while (true) {
            yield return new WaitForSeconds(Random.Range(0f, 0.2f));
            monsterSprite.SetSprite(monsterStr_0);
            yield return new WaitForSeconds(0.08f);
            monsterSprite.SetSprite(monsterStr_1);
            yield return new WaitForSeconds(0.08f);
            monsterSprite.SetSprite(monsterStr_0);
            yield return new WaitForSeconds(0.08f);
            monsterSprite.SetSprite(monsterStr_1);
            yield return new WaitForSeconds(0.08f);
        }
    }

}

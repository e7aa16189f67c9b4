/*
 * Base movement for obstacles and monsters. Start turns the inspector direction into signed X and
 * Y speeds. Update activates the monster only while the hero's x is within actDistanceWithHero of
 * its own x. While active, CheckMove moves it each frame until it has gone moveDictanceLimit away
 * from where it started. The leftRight, upDown and the two diagonal two-way types turn around at
 * half that limit, so they keep oscillating. When the object becomes active, the isAct setter
 * calls the virtual StartMove once, which lets subclasses react.
 */
using UnityEngine;
using System.Collections;

public class MonsterMoveBase : MonoBehaviour
{

    protected Transform hero;

    protected BoxCollider triggerBox;

    [Header("相对于自身或世界运动 :")]
    public Space space;

    [Header("X轴移动速度 :")]
    [Range(0, 50)]
    public float moveSpeed = 2;

    [Header("Y轴移动速度 :")]
    [Range(0, 50)]
    public float moveSpeedY = 1;

    [Header("旋转速度(仅单类运动可用) :")]
    [Range(-100, 100)]
    public int rotateSpeed = 5;

    [Header("与英雄相距该距离开始移动 :")]
    public float actDistanceWithHero = 10;

    protected float stopDistanceWithHero = 1000;

    [Header("障碍移动方向 :")]
    public MoveDirection moveDirction = MoveDirection.right;

    [Header("移动距离上限 (斜向以X轴为准) :")]
    [Range(0, 50)]
    public float moveDictanceLimit = 3;

    protected Vector3 initPos;


    bool isLimit;

    bool _isAct = false;
    /// <summary>
    /// Only a change from false to true calls StartMove, and it is called before the flag is set.
    /// Setting the same value again does nothing.
    /// </summary>
    protected bool isAct {
        get { return _isAct; }
        set {
            if (_isAct != value) {
                if (!_isAct) {
                    StartMove();
                }
                _isAct = value;
            }

        }
    }

    protected virtual void StartMove() {
        return;
    }

    protected void Start() {

        gameObject.layer = 8;

        // HeroCtrl.instance must already exist when this Start runs.
        hero = HeroCtrl.instance.transform;

        if (hero == null) {
            hero = transform;
        }

        if (GetComponent<BoxCollider>()) {
            triggerBox = GetComponent<BoxCollider>();
        }

        initPos = transform.position;
        // The inspector values are treated as magnitudes. The direction alone decides the signs
        // below.
        moveSpeed = Mathf.Abs(moveSpeed);
        moveSpeedY = Mathf.Abs(moveSpeedY);
        // Every leftward direction, including leftRight, starts by moving toward negative x.
        if (moveDirction == MoveDirection.leftRight || moveDirction == MoveDirection.left || moveDirction == MoveDirection.leftDown || moveDirction == MoveDirection.leftUp) {
            moveSpeed = -Mathf.Abs(moveSpeed);
        }

        // Downward directions start with a negative Y speed. leftUp_RightDown starts moving down.
        if (moveDirction == MoveDirection.down || moveDirction == MoveDirection.leftDown || moveDirction == MoveDirection.rightDown || moveDirction == MoveDirection.leftUp_RightDown) {
            moveSpeedY = -Mathf.Abs(moveSpeedY);
        }
    }
    void Update() {
        // Objects that have dropped below y -2 stop all checks, so a monster that has fallen stops
        // moving and does not change its active state.
        if (transform.position.y < -2) {
            return;
        }

        // Both tests are strict and use only x. For example, with a distance of 10 and the monster
        // at x 50, it moves while the hero is between 40 and 60.
        if (hero.position.x > (transform.position.x - actDistanceWithHero)) {

            if (hero.position.x < (transform.position.x + actDistanceWithHero)) {
                CheckMove();
                isAct = true;
            } else {
                isAct = false;
            }

        } else {
            isAct = false;
        }




    }

    void CheckMove() {
        // A zero X speed stops every movement type, including vertical movement and rotation.
        if (moveSpeed == 0) {
            return;
        }


        if (!isLimit) {
            // The two-way diagonals measure only the x offset. Every other type uses straight-line
            // distance from initPos.
            if ((moveDirction == MoveDirection.leftDown_RightUp || moveDirction == MoveDirection.leftUp_RightDown ? Mathf.Abs(transform.position.x - initPos.x) : Vector3.Distance(transform.position, initPos)) >= moveDictanceLimit) {

                if (Vector3.Distance(transform.position, initPos) > moveDictanceLimit) {
                    // Pulls an object that went past the limit back onto the circle of that radius
                    // around initPos. After that, isLimit keeps it still for good.
                    transform.position = Vector3.Normalize(transform.position - initPos) * moveDictanceLimit + initPos;
                }

                isLimit = true;
                return;
            }
        }
        else {
            return;
        }




        if (moveDirction == MoveDirection.rotate) {
            // Each unit of rotateSpeed gives 20 degrees per second. For example, 5 turns it 100
            // degrees per second.
            transform.Rotate(Util.Vector3Back * 20 * rotateSpeed * Time.deltaTime, space);
        }

        if (moveDirction == MoveDirection.left || moveDirction == MoveDirection.right || moveDirction == MoveDirection.leftRight) {
            if (moveDirction == MoveDirection.leftRight) {
                // With a limit of 3, the object turns right once x drops below initPos minus 1.5,
                // and turns left once x goes above initPos plus 1.5. It never gets far enough from
                // the start to reach the full limit.
                if (transform.position.x + moveDictanceLimit / 2 < initPos.x) {
                    moveSpeed = Mathf.Abs(moveSpeed);
                    CheckSprite();
                }
                if (transform.position.x - moveDictanceLimit / 2 > initPos.x) {
                    moveSpeed = -Mathf.Abs(moveSpeed);
                    CheckSprite();
                }
            }
            // The movement uses the chosen Space, so in Self space the object's current rotation
            // decides the direction.
            transform.Translate(Util.Vector3Right * moveSpeed * Time.deltaTime, space);

        }
        if (moveDirction == MoveDirection.up || moveDirction == MoveDirection.down || moveDirction == MoveDirection.upDown) {
            if (moveDirction == MoveDirection.upDown) {
                if (transform.position.y + moveDictanceLimit / 2 < initPos.y) {
                    moveSpeedY = Mathf.Abs(moveSpeedY);
                    CheckSprite();
                }
                if (transform.position.y - moveDictanceLimit / 2 > initPos.y) {
                    moveSpeedY = -Mathf.Abs(moveSpeedY);
                    CheckSprite();
                }
            }
            transform.Translate(Util.Vector3Up * moveSpeedY * Time.deltaTime, space);

        }
        if (moveDirction == MoveDirection.leftDown || moveDirction == MoveDirection.leftUp || moveDirction == MoveDirection.rightDown || moveDirction == MoveDirection.rightUp || moveDirction == MoveDirection.leftDown_RightUp || moveDirction == MoveDirection.leftUp_RightDown) {
            if (moveDirction == MoveDirection.leftDown || moveDirction == MoveDirection.leftUp) {
                // leftDown is caught by this first branch, so its downward Y speed comes only from
                // Start. The next branch changes only rightDown.
                moveSpeed = -Mathf.Abs(moveSpeed);
            } else if (moveDirction == MoveDirection.leftDown || moveDirction == MoveDirection.rightDown) {
                moveSpeedY = -Mathf.Abs(moveSpeedY);

            } else if (moveDirction == MoveDirection.leftDown_RightUp || moveDirction == MoveDirection.leftUp_RightDown) {
                // Both axes reverse together at the x bounds. leftDown_RightUp climbs while it
                // moves right, and leftUp_RightDown descends while it moves right.
                if (transform.position.x + moveDictanceLimit / 2 < initPos.x) {
                    moveSpeed = Mathf.Abs(moveSpeed);
                    if (moveDirction == MoveDirection.leftDown_RightUp) {
                        moveSpeedY = Mathf.Abs(moveSpeedY);
                    } else if (moveDirction == MoveDirection.leftUp_RightDown) {
                        moveSpeedY = -Mathf.Abs(moveSpeedY);

                    }
                    CheckSprite();
                }
                if (transform.position.x - moveDictanceLimit / 2 > initPos.x) {
                    moveSpeed = -Mathf.Abs(moveSpeed);
                    if (moveDirction == MoveDirection.leftDown_RightUp) {
                        moveSpeedY = -Mathf.Abs(moveSpeedY);
                    } else if (moveDirction == MoveDirection.leftUp_RightDown) {
                        moveSpeedY = Mathf.Abs(moveSpeedY);

                    }
                    CheckSprite();
                }
            }
            transform.Translate(Util.Vector3Right * moveSpeed * Time.deltaTime, space);
            transform.Translate(Util.Vector3Up * moveSpeedY * Time.deltaTime, space);
        }
    }

    void CheckSprite() {
    }

    void OnTriggerEnter(Collider collider) {
        if (moveDirction == MoveDirection.rotate) {
            return;
        }
    }

    IEnumerator WaitForChange() {
        // Turns off the trigger box for a single frame. It needs a BoxCollider, or triggerBox
        // stays null.
        triggerBox.enabled = false;
        yield return 1;
        triggerBox.enabled = true;
    }
}

/*
 * Moves a platform back and forth while the hero is within 100 units on x, using the inspector's
 * direction, speeds and limit. Start fixes the signs of moveSpeed and moveSpeedY from the
 * direction. On each active frame, CheckMove flips those signs when the position leaves a band of
 * half the limit around the start point, then translates in the chosen Space. Horizontal and
 * vertical modes both step with moveSpeed; only the diagonal modes also use moveSpeedY.
 */
using UnityEngine;  
using UnityEngine.UI;  


// 往返移动功能  
public class FloorMove : MonoBehaviour  
{  
    protected bool isAct = false;  
    protected Transform hero;


    protected Vector3 initPos;
    [Header("X轴移动速度 :")]
    [Range(0, 50)]
    public float moveSpeed = 2;

    [Header("Y轴移动速度 :")]
    [Range(0, 50)]
    public float moveSpeedY = 2;
    
    private float actDistanceWithHero = 100;
    private float stopDistanceWithHero = 100;
    [Header("障碍移动方向 :")]
    public MoveDirection moveDirction = MoveDirection.right;

    [Header("相对于自身或世界运动 :")]
    public Space space = Space.Self;

    [Header("移动距离上限 (斜向以X轴为准) :")]
    [Range(0, 50)]
    public float moveDictanceLimit = 3;
  
    protected void Start()  
    {  
        hero = HeroCtrl.instance.transform;  
        // Falls back to the platform's own transform, which keeps every x distance at 0 so the
        // platform is always active.
        if (hero == null) hero = transform;
        initPos = transform.position;
        // The speed is made positive first so the direction alone decides its sign; left, down and
        // leftRight start moving negative.
        moveSpeed = Mathf.Abs(moveSpeed);

        if (moveDirction == MoveDirection.leftRight || moveDirction == MoveDirection.left || moveDirction == MoveDirection.down)
            moveSpeed = -Mathf.Abs(moveSpeed);

        if (moveDirction == MoveDirection.leftUp_RightDown)
            moveSpeedY = -Mathf.Abs(moveSpeedY);
    }  
  
    void Update()  
    {  
        // Active band: with the platform at x 50, a hero x strictly between -50 and 150 moves it.
        if (hero.position.x > transform.position.x - actDistanceWithHero && hero.position.x < transform.position.x + actDistanceWithHero)  

        {
            CheckMove();
            isAct = true;
        }  
        else  
        {  
            isAct = false;  
        }  
    }


    void CheckMove(){
        if (moveDirction == MoveDirection.left
            || moveDirction == MoveDirection.right
            || moveDirction == MoveDirection.leftRight
            )
        {
            if (moveDirction == MoveDirection.leftRight)
            {
                // Bounce: with a limit of 3 and a start x of 10, the platform turns right below
                // 8.5 and left above 11.5, and keeps its current sign in between.
                if (transform.position.x + moveDictanceLimit / 2 < initPos.x)
                    moveSpeed = Mathf.Abs(moveSpeed);
                if (transform.position.x - moveDictanceLimit / 2 > initPos.x)
                    moveSpeed = -Mathf.Abs(moveSpeed);
            }
                transform.Translate(Vector3.right * moveSpeed * Time.deltaTime, space);
        }

        if (moveDirction == MoveDirection.up
            || moveDirction == MoveDirection.down
            || moveDirction == MoveDirection.upDown
            )
        {
            if(moveDirction == MoveDirection.upDown)
            {
                // Same band on y, but the vertical step reuses moveSpeed.
                if (transform.position.y + moveDictanceLimit / 2 < initPos.y)
                    moveSpeed = Mathf.Abs(moveSpeed);
                if (transform.position.y - moveDictanceLimit / 2 > initPos.y)
                    moveSpeed = -Mathf.Abs(moveSpeed);
            }
                transform.Translate(Vector3.up * moveSpeed * Time.deltaTime, space);
        }

        if(moveDirction == MoveDirection.leftDown_RightUp
            || moveDirction == MoveDirection.leftUp_RightDown)
        {
            // Only the x bounds decide the turn and y follows: leftDown_RightUp rises while moving
            // right, and leftUp_RightDown falls while moving right.
            if (transform.position.x + moveDictanceLimit / 2 < initPos.x)
            {
                moveSpeed = Mathf.Abs(moveSpeed);

                if (moveDirction == MoveDirection.leftDown_RightUp)
                    moveSpeedY = Mathf.Abs(moveSpeedY);
                else if (moveDirction == MoveDirection.leftUp_RightDown)
                    moveSpeedY = -Mathf.Abs(moveSpeedY);
            }

            if (transform.position.x - moveDictanceLimit / 2 > initPos.x)
            {
                moveSpeed = -Mathf.Abs(moveSpeed);

                if (moveDirction == MoveDirection.leftDown_RightUp)
                    moveSpeedY = -Mathf.Abs(moveSpeedY);
                else if (moveDirction == MoveDirection.leftUp_RightDown)
                    moveSpeedY = Mathf.Abs(moveSpeedY);
            }
                transform.Translate(Vector3.right * moveSpeed * Time.deltaTime, space);
                transform.Translate(Vector3.up * moveSpeedY * Time.deltaTime, space);
        }
    }

}  

/*
 * Moves the hero by microphone loudness: each frame the volume is compared with thresholds that
 * shift with a scrollbar setting. Moderate sound speeds the hero up toward a cap, and louder sound
 * makes it jump. GameEvent handlers switch the hero between standing, running, finished, over and
 * dead, and each state change swaps foot and eye sprites. Touching tagged triggers finishes the
 * run, kills the hero, spends a saved shield against monsters, or parents the hero to a moving
 * floor. Shield and death animations are coroutines started by name, so they can be stopped by the
 * same string.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class HeroCtrl : HeroBase
{
    /// <summary>
    /// True when the volume is above 1 or the hero is out of play; MovingListener treats a long
    /// stretch with it false as inactivity.
    /// </summary>
    bool IsMove = false;
    /// <summary>
    /// Set once inactivity is detected; nothing here resets it, so the idle check fires once per
    /// hero.
    /// </summary>
    bool IsAdShow = false;

    /// <summary>
    /// Velocity in units per second, scaled by deltaTime in Move. x is forward speed and y is
    /// vertical speed pulled down by gravity.
    /// </summary>
    public Vector3 moveDirection = Vector3.zero;

    private bool isJumpEnable = true;

    private CharacterController heroCtrller;

    /// <summary>
    /// isFinish and isOver make Update skip input and make JumpClick refuse jumps.
    /// </summary>
    bool isFinish = false;

    bool isArriveEnd = false;

    bool isOver = false;

    int guideStep = 0;

    public static HeroCtrl instance;

    /// <summary>
    /// When true, deaths only move the hero back to safePos.
    /// </summary>
    private bool isTest = false;

    /// <summary>
    /// Set on entering a movefloor trigger, when the hero is parented to the floor's parent so it
    /// rides along; enterPos keeps the local position at entry.
    /// </summary>
    bool isInMoveFoor = false;
    Transform moveFloor;
    Vector3 enterPos;

    /// <summary>
    /// True while a shield absorbs monster hits; it is set when a shield is spent and cleared by
    /// the shield coroutines.
    /// </summary>
    private bool isShield = false;

    bool isReversed = false;

    /// <summary>
    /// Sprite names in the tk2d collection for the body, the eyes and two frames per foot.
    /// </summary>
    string bodyStr = "body";
    string eye_openStr = "eye_open";
    string eye_closeStr = "eye_close";
    string leftFootStr0 = "left_0";
    string leftFootStr1 = "left_1";

    string rightFootStr0 = "right_0";
    string rightFootStr1 = "right_1";

    /// <summary>
    /// eyes[0]/eyes[1] and feet[0] (left frames)/feet[1] (right frames) are indexed directly, so
    /// both arrays need at least two entries.
    /// </summary>
    public tk2dSprite[] eyes;
    public tk2dSprite[] feet;
    public tk2dSprite body;

    public GameObject shieldTop;
    public GameObject shieldCenter;

    /// <summary>
    /// ShieldTimerAni shows these from index 7 down to 0, one per second, so all eight slots must
    /// be filled.
    /// </summary>
    public Sprite[] timerSprites = new Sprite[8];
    /// <summary>
    /// The shield icon's own sprite, captured in Awake so ShieldTimerAni can restore it after the
    /// countdown.
    /// </summary>
    Sprite normal;

    /// <summary>
    /// Cooldown after a shield is spent. Update counts shieldCD up and clears the flag at 9.7 s,
    /// and a monster touched meanwhile kills the hero instead of spending another shield.
    /// </summary>
    bool isShieldCD = false;
    float shieldCD = 0;

    bool isTouchDiePoint = false;

    /// <summary>
    /// Base loudness thresholds; the properties below add an offset that depends on the sensitivity
    /// scrollbar.
    /// </summary>
    const float _moveMinStep = 5.0f;
    const float _moveMaxStep = 50.0f;
    const float _jumpMinStep = 15.0f;
    const float _jumpMaxStep = 100.0f;

    /// <summary>
    /// Forward-speed target: 0.9 plus the fraction of the way from moveMinStep to moveMaxStep times
    /// 2.5 inside the band, and 2.5 above it.
    /// </summary>
    float moveSpeedInit = 0.9f;
    float moveSpeedLimit = 2.5f;

    float jumpSpeedDowmLimit = -2.8f;

    /// <summary>
    /// SmoothDamp time for the x velocity, so speed eases toward its target over roughly 0.07 s
    /// instead of jumping.
    /// </summary>
    float speed = 0.07f;



    /// <summary>
    /// Read fresh from MicroPhoneInput on every access; the loudness scale is defined there.
    /// </summary>
    public float volume
    {
        get { return MicroPhoneInput.getInstance().Volume; }
    }

    /// <summary>
    /// Thresholds shift with the scrollbar value lingmin. At 0.5 they equal the base constants;
    /// lower values raise them and higher values lower them. With lingmin 0.2, move min is 5 +
    /// 0.3*3 = 5.9, move max is 50 + 3 = 53 and jump min is 15 + 1.8 = 16.8; jump max stays 100.
    /// </summary>
    float moveMinStep
    {
        get
        {
            return ( 0.5f - lingmin) * 3 + _moveMinStep;
        }
    }

    float moveMaxStep
    {
        get
        {
            return (0.5f - lingmin) * 10 + _moveMaxStep;
        }
    }

    float jumpMinStep
    {
        get
        {
            return (0.5f - lingmin) * 6 + _jumpMinStep;
        }
    }

    float jumpMaxStep
    {
        get
        {
            return _jumpMaxStep;
        }
    }

    public float GetMoveMinStep()
    {
        return moveMinStep;
    }

    float _lingmin = 0;
    public tk2dUIScrollbar bar;
    /// <summary>
    /// Caches the last scrollbar value; when the bar changes, the new value is saved under the
    /// lingmin key so Start can restore it.
    /// </summary>
    float lingmin
    {
        get
        {
            if(_lingmin != bar.Value)
            {
                _lingmin = bar.Value;
                // This read of lingmin re-enters the getter, which now finds the cache equal and
                // does not save again.
                PlayerPrefs.SetFloat("lingmin", lingmin);
            }
            return bar.Value;
        }
    }

    /// <summary>
    /// Registers the static instance, caches the CharacterController, sets the idle sprites, starts
    /// the idle watcher and remembers the shield icon's sprite.
    /// </summary>
    void Awake()
    {
        instance = this;

        heroCtrller = GetComponent<CharacterController>();

        InitSprite();

        StartCoroutine(MovingListener());

        normal = shieldTop.GetComponent<SpriteRenderer>().sprite;

    }

    /// <summary>
    /// Inactivity watcher. Each second it checks IsMove; if the hero is still, it waits through
    /// sixteen more one-second steps (i = 0 to 15) and sets IsAdShow, about 17 quiet seconds in
    /// all. Any movement ends the count and returns to the outer loop.
    /// </summary>
    IEnumerator MovingListener()
    {
        while(true)
        {
            yield return new WaitForSeconds(1);
            if(!IsMove)
            {

                for (int i = 0; i <= 20; i++)
                {
                    if (IsMove)
                        break;
                    if (IsAdShow)
                        break;
                    yield return new WaitForSeconds(1);
                    if (IsMove)
                        break;
                    if(i == 15)
                    {
                        Debug.Log("long time no operate");
                        IsAdShow = true;
                        break;
                    }
                }


            }
        }
    }

    Vector3 tmp;

    /// <summary>
    /// Resets body, eyes and feet to idle frames; when saved shields remain it starts the shield
    /// intro.
    /// </summary>
    void InitSprite()
    {
        body.SetSprite(bodyStr);
        eyes[0].SetSprite(eye_openStr);
        eyes[1].SetSprite(eye_openStr);

        feet[0].SetSprite(leftFootStr0);
        feet[1].SetSprite(rightFootStr0);

        // For this one channel value the intro also requires TJCfg.adOpen.
        if (TJApp.channel == "vivo")
        {
            if (TJCfg.adOpen && GlobalData.shield > 0)
            {
                StartCoroutine("ShieldAni");
            }
        }
        else
        {
            if (GlobalData.shield > 0)
            {
                StartCoroutine("ShieldAni");
            }
        }
    }


    /// <summary>
    /// The same six handlers are removed in OnDisable, so a disabled hero ignores game events.
    /// </summary>
    void OnEnable()
    {

        Singleton<GameEvent>.Instance.ReadyRun += ReadyRun;
        Singleton<GameEvent>.Instance.StartRun += StartRun;
        Singleton<GameEvent>.Instance.HeroDie += HeroDie;
        Singleton<GameEvent>.Instance.FinishRun += FinishRun;
        Singleton<GameEvent>.Instance.OverRun += OverRun;
        Singleton<GameEvent>.Instance.ArriveEnd += ArriveEnd;

    }
    private void OnDisable()
    {
        Singleton<GameEvent>.Instance.ReadyRun -= ReadyRun;
        Singleton<GameEvent>.Instance.StartRun -= StartRun;
        Singleton<GameEvent>.Instance.HeroDie -= HeroDie;
        Singleton<GameEvent>.Instance.FinishRun -= FinishRun;
        Singleton<GameEvent>.Instance.OverRun -= OverRun;
        Singleton<GameEvent>.Instance.ArriveEnd -= ArriveEnd;
    }

    void ReadyRun()
    {
        CurState = HeroState.stand;
    }

    /// <summary>
    /// Seeds velocity: forward at moveSpeedX and downward at the fall cap moveSpeedY, so the hero
    /// settles onto the ground at once.
    /// </summary>
    void StartRun()
    {
        CurState = HeroState.run;
        moveDirection.x = moveSpeedX;
        moveDirection.y = moveSpeedY;
    }

    void HeroDie()
    {
        CurState = HeroState.die;
    }

    /// <summary>
    /// Freezes the feet, shows smiling eyes and plays the finish clip. It reads
    /// GameSoundMgr.instance directly, so the sound manager must already exist through Instance.
    /// </summary>
    void FinishRun()
    {
        Debug.Log("finish");
        isFinish = true;
        StopWalk();
        SmileEye();
        GameSoundMgr.instance.PlayFinishSound();
    }

    IEnumerator HideHero()
    {
        yield return new WaitForSeconds(3);
        gameObject.SetActive(false);
    }

    void OverRun()
    {
        isOver = true;
    }

    void ArriveEnd()
    {
        isArriveEnd = true;
    }

    // Use this for initialization
    void Start()
    {
        // Restores saved sensitivity (0.5 when none is stored) before any threshold is read, then
        // sets stand and raises startRun through GameEvent.
        bar.Value = PlayerPrefs.GetFloat("lingmin", 0.5f);

        CurState = HeroState.stand;

        Singleton<GameEvent>.Instance.startRun();
    }

    // Update is called once per frame
    void Update()
    {

        // The cooldown counts game time, while the shield animations wait in real time.
        if (isShieldCD)
        {
            shieldCD += Time.deltaTime;
            if (shieldCD >= 9.7f)
            {
                shieldCD = 0;
                isShieldCD = false;
            }
        }

        // Once finished, over or dead, input is ignored; IsMove is forced true so the idle watcher
        // does not count this time.
        if (isFinish || isOver || CurState == HeroState.die)
        {
            IsMove = true;
            return;
        }

        // A loudness of 1 or less counts as silence for the idle watcher.
        if (volume <= 1)
        {
            IsMove = false;
        }else
        {
            IsMove = true;
        }

            // Horizontal speed eases toward a target chosen by loudness band. Below moveMinStep
            // the target is 0; between the thresholds it grows linearly; above them it is 2.5. At
            // lingmin 0.5 and volume 27.5, the fraction is (27.5 - 5) / 45 = 0.5 and the target is
            // 0.9 + 0.5*2.5 = 2.15.
            if (volume < moveMinStep)
        {
            moveDirection = Vector3.SmoothDamp(moveDirection, new Vector3(0, moveDirection.y, moveDirection.z), ref tmp, speed);
        }
        else if (volume > moveMinStep && volume < moveMaxStep)
        {
            moveDirection = Vector3.SmoothDamp(moveDirection, new Vector3(moveSpeedInit + (volume - moveMinStep) / (moveMaxStep - moveMinStep) * moveSpeedLimit, moveDirection.y, moveDirection.z), ref tmp, speed);
        }
        else
        {
            moveDirection = Vector3.SmoothDamp(moveDirection, new Vector3(moveSpeedLimit, moveDirection.y, moveDirection.z), ref tmp, speed);
        }

        // Jump speed grows with how far the volume exceeds jumpMinStep. At lingmin 0.5 and volume
        // 57.5, the fraction is 42.5/85 = 0.5 and the speed is 1 + 0.5*(3 - 1) = 2. The same
        // formula continues above jumpMaxStep, so volume 185 gives 5.
        if (volume < jumpMinStep)
        {
           
        }
        else if (volume > jumpMinStep && volume < jumpMaxStep)
        {
                JumpClick(moveMinSpeedY + ((volume - jumpMinStep) / (jumpMaxStep - jumpMinStep)) * (moveMaxSpeedY - moveMinSpeedY));
         }
        else
        {
                JumpClick(moveMinSpeedY + ((volume - jumpMinStep) / (jumpMaxStep - jumpMinStep)) * (moveMaxSpeedY - moveMinSpeedY));
        }

        // State is derived from ground contact and velocity each frame. Because the setter ignores
        // repeats, animations restart only on real changes.
        if (heroCtrller.isGrounded)
        {
            if (moveDirection.x <= 0.05f)
            {
                CurState = HeroState.stand;
            }
            else
            {
                CurState = HeroState.run;
            }

        }
        else
        {
            if (moveDirection.y > 0)
            {
                CurState = HeroState.jump;
            }
            else
            {
                CurState = HeroState.drop;
            }
        }

        // Standing zeroes forward speed but still applies gravity and Move, so the controller
        // stays pressed down and isGrounded keeps updating.
        if (CurState == HeroState.stand)
        {
            if (moveDirection.x != 0)
            {
                moveDirection.x = 0;
            }

            if (moveDirection.y > moveSpeedY)
            {
                moveDirection.y -= gravity * Time.deltaTime;
            }

            heroCtrller.Move(moveDirection * Time.deltaTime);

            if (isInMoveFoor)
            {
            }
        }
        else if (CurState != HeroState.die)
        {
            // Gravity lowers y until it reaches moveSpeedY. With gravity 2.5, going from 2 to -6
            // takes (2 + 6) / 2.5 = 3.2 s.
            if (moveDirection.y > moveSpeedY)
            {
                moveDirection.y -= gravity * Time.deltaTime;
            }

            heroCtrller.Move(moveDirection * Time.deltaTime);

            if (CurState == HeroState.run && isInMoveFoor)
            {
            }
        }

    }

    /// <summary>
    /// Every state change made through HeroBase's setter arrives here and becomes sprite changes.
    /// </summary>
    protected override void ChangeState(HeroState state)
    {
        ChangeAni(state);
    }

    /// <summary>
    /// Stand freezes the feet with eyes open; run walks with eyes open; jump and drop walk with
    /// eyes closed; die walks with rotated open eyes.
    /// </summary>
    void ChangeAni(HeroState state)
    {
        if (state == HeroState.stand)
        {
            StopWalk();
            openEye();
        }
        else if (state == HeroState.run)
        {
            StartWalk();
            openEye();
        }
        else if (state == HeroState.jump)
        {
            StartWalk();
            CloseEye();
        }
        else if (state == HeroState.drop)
        {
            StartWalk();
            CloseEye();
        }
        else if (state == HeroState.die)
        {
            StartWalk();
            DieEye();
        }
    }


    /// <summary>
    /// Stopping by name first keeps a single walk loop running; a string-based StopCoroutine only
    /// stops coroutines started with the same string.
    /// </summary>
    void StartWalk()
    {
        StopCoroutine("walk");
        StartCoroutine("walk");
    }

    void StopWalk()
    {
        StopCoroutine("walk");
        feet[0].SetSprite(leftFootStr0);
        feet[1].SetSprite(rightFootStr0);
    }

    /// <summary>
    /// Alternates the two foot frames every 0.1 s until it is stopped by name.
    /// </summary>
    IEnumerator walk()
    {
        float offset = 0.1f;
        while (true)
        {
            feet[0].SetSprite(leftFootStr0);

            feet[1].SetSprite(rightFootStr1);

            yield return new WaitForSeconds(offset);

            feet[0].SetSprite(leftFootStr1);

            feet[1].SetSprite(rightFootStr0);

            yield return new WaitForSeconds(offset);
        }

    }

    void openEye()
    {
            eyes[0].transform.localEulerAngles = Vector3.zero;
            eyes[1].transform.localEulerAngles = Vector3.zero;

            eyes[0].SetSprite(eye_openStr);
            eyes[1].SetSprite(eye_openStr);
        
    }


    void CloseEye()
    {

        eyes[0].transform.localEulerAngles = Vector3.zero;
        eyes[1].transform.localEulerAngles = Vector3.zero;

        {
            eyes[0].SetSprite(eye_closeStr);
            eyes[1].SetSprite(eye_closeStr);
        }
    }

    /// <summary>
    /// Smiling and dead eyes turn the two eye sprites 90 degrees in opposite directions around z;
    /// openEye and CloseEye reset this rotation.
    /// </summary>
    void SmileEye()
    {
        eyes[0].SetSprite(eye_closeStr);
        eyes[1].SetSprite(eye_closeStr);

        eyes[0].transform.localEulerAngles = Vector3.forward * 90;
        eyes[1].transform.localEulerAngles = Vector3.back * 90;
    }

    void DieEye()
    {
        eyes[0].SetSprite(eye_openStr);
        eyes[1].SetSprite(eye_openStr);

        eyes[0].transform.localEulerAngles = Vector3.forward * 90;
        eyes[1].transform.localEulerAngles = Vector3.back * 90;
    }

    /// <summary>
    /// Gives an upward speed of 3 while alive; gravity in Update then brings it back down.
    /// </summary>
    public void HeadTouckUp()
    {
        if (CurState != HeroState.die)
        {
            moveDirection.y = 3.0f;
        }
    }

    public void TouchFloor()
    {
        if (CurState != HeroState.die)
        {
        }
    }

    /// <summary>
    /// Brings the hero back. It stops the death blink, moves to the point ReviveMgr picks from the
    /// current position, lets the camera check that point, re-enables the controller and collider,
    /// and stands still. If any step throws, the renderers are still switched on and the error is
    /// logged, but the remaining steps are skipped.
    /// </summary>
    public void Revive()
    {

        try
        {

            StopCoroutine("DieAni");
            StartCoroutine("ShowBody");

            body.GetComponent<Renderer>().enabled = true;
            eyes[0].GetComponent<Renderer>().enabled = true;
            eyes[1].GetComponent<Renderer>().enabled = true;
            feet[0].GetComponent<Renderer>().enabled = true;
            feet[1].GetComponent<Renderer>().enabled = true;


            transform.position = ReviveMgr.instance.GetRevivePoints(transform.position);

            CameraMove_zh.Instance.CheckReviveMgr(transform.position);

            heroCtrller.enabled = true;
            // Leaving die does not update safePos, because the setter stores it only when leaving
            // run or stand.
            CurState = HeroState.stand;
            moveDirection.x = 0;
            moveDirection.y = 0;

            if (heroCtrller.GetComponent<BoxCollider>())
            {
                heroCtrller.GetComponent<BoxCollider>().enabled = true;
            }
        }
        catch (System.Exception e)
        {
            body.GetComponent<Renderer>().enabled = true;
            eyes[0].GetComponent<Renderer>().enabled = true;
            eyes[1].GetComponent<Renderer>().enabled = true;
            feet[0].GetComponent<Renderer>().enabled = true;
            feet[1].GetComponent<Renderer>().enabled = true;

            Debug.Log("~~~~~~~~~~~~~~~~~~error:" + e.Message);
        }

    }

    IEnumerator ShowBody()
    {
        for (int i = 0; i < 10; i++)
        {
            body.GetComponent<Renderer>().enabled = true;
            eyes[0].GetComponent<Renderer>().enabled = true;
            eyes[1].GetComponent<Renderer>().enabled = true;
            feet[0].GetComponent<Renderer>().enabled = true;
            feet[1].GetComponent<Renderer>().enabled = true;
            // Yielding 1 waits a frame, so the five renderers are forced on for ten successive
            // frames.
            yield return 1;
        }
    }

    /// <summary>
    /// Only a live, running, unfinished hero can jump. Switching to jump at once means another jump
    /// waits until Update finds the hero grounded and running again.
    /// </summary>
    void JumpClick(float speed)
    {
        if (CurState != HeroState.die && !isFinish && !isOver)
        {
            if (isJumpEnable)
            {
                if (CurState == HeroState.run)
                {
                    CurState = HeroState.jump;
                    moveDirection.y = speed;

                    GameSoundMgr.Instance.PlayJumpSound();
                }
            }
        }
    }

    /// <summary>
    /// Dispatches on the touched trigger's tag: Finish ends the run, die kills, monster spends a
    /// shield or kills, and movefloor parents the hero to the platform.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~" + other.gameObject.tag);
        if (other.gameObject.CompareTag("Finish"))
        {
           
            Singleton<GameEvent>.Instance.finishRun();
        }
        else if (other.gameObject.CompareTag("die"))
        {
            HeroDieEvent();

        }
        else if (other.gameObject.CompareTag("monster"))
        {
            // While a shield is active, the monster's collider becomes a trigger so it no longer
            // blocks the hero, and nothing else happens.
            if (isShield == true)
            {
                other.isTrigger = true;
                return;
            }
            // Both channel branches reduce to one rule: a monster is absorbed only when
            // TJCfg.adOpen is set, a saved shield remains and no cooldown runs; otherwise the hero
            // dies.
            if (TJApp.channel == "vivo")
            {
                if (TJCfg.adOpen)
                {
                    if (GlobalData.shield > 0 && !isShieldCD && TJCfg.adOpen)
                    {
                        Debug.Log("护盾数大于0");
                        if (isShield == false)
                        {
                            // Spending a shield blocks further hits, starts the 9.7 s cooldown,
                            // decrements and saves the ShieldNum count, refreshes the panel number
                            // and plays the shield effect.
                            isShield = true;
                            isShieldCD = true;

                            GlobalData.shield--;
                            PlayerPrefs.SetInt("ShieldNum", GlobalData.shield);

                            GamePanel.instance.ShowNum();

                            Debug.Log("护盾效果");

                            StartCoroutine("ShieldNoIconAni");
                        }

                    }
                    else
                    {
                        HeroDieEvent();
                    }

                }
                else
                {
                    HeroDieEvent();
                }
            }
            else
            {
                if (GlobalData.shield > 0 && !isShieldCD && TJCfg.adOpen)
                {
                    Debug.Log("护盾数大于0");
                    if (isShield == false)
                    {
                        // Same shield spend as in the channel branch above.
                        isShield = true;
                        isShieldCD = true;

                        GlobalData.shield--;
                        PlayerPrefs.SetInt("ShieldNum", GlobalData.shield);

                        GamePanel.instance.ShowNum();

                        Debug.Log("护盾效果");

                        StartCoroutine("ShieldNoIconAni");
                    }

                }
                else
                {
                    HeroDieEvent();
                }
            }


        }
        else if (other.gameObject.CompareTag("movefloor"))
        {
            Debug.Log("??????????????????movefloor");
            // OnTriggerExit undoes this parenting and clears the floor reference.
            isInMoveFoor = true;
            moveFloor = other.gameObject.transform.parent;
            heroCtrller.transform.SetParent(moveFloor);
            enterPos = heroCtrller.transform.localPosition;

        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("movefloor"))
        {
            isInMoveFoor = false;
            moveFloor = null;
            heroCtrller.transform.SetParent(null);
        }
    }

    /// <summary>
    /// In test mode the hero only returns to the checkpoint. Otherwise it raises the death event,
    /// disables the controller and its collider so the body stops colliding, and starts the blink;
    /// Revive re-enables both.
    /// </summary>
    void HeroDieEvent()
    {
        if (isTest)
        {
            transform.position = safePos;
        }
        else
        {
            Singleton<GameEvent>.Instance.heroDie();
            heroCtrller.enabled = false;

            if (heroCtrller.GetComponent<BoxCollider>())
            {
                heroCtrller.GetComponent<BoxCollider>().enabled = false;
            }

            StartCoroutine("DieAni");
        }
    }

    

    /// <summary>
    /// Spends a shield like the monster branch but starts no cooldown, and it disables the enemy's
    /// box collider instead of making it a trigger.
    /// </summary>
    void HeroShieldEvent(GameObject ene)
    {
        isShield = true;

        GlobalData.shield--;
        PlayerPrefs.SetInt("ShieldNum", GlobalData.shield);

        GamePanel.instance.ShowNum();

        Debug.Log("护盾效果");

        if (ene.GetComponent<BoxCollider>())
        {
            ene.GetComponent<BoxCollider>().enabled = false;
        }

        StartCoroutine("ShieldNoIconAni");
    }

    /// <summary>
    /// Intro for a hero starting with saved shields. After 0.2 s the centre shield fades in three
    /// times, the top icon appears, and isShield is cleared a second later. Real-time waits keep
    /// this running when the time scale is 0.
    /// </summary>
    IEnumerator ShieldAni()
    {
        yield return new WaitForSecondsRealtime(0.2f);

        shieldCenter.SetActive(true);

        shieldCenter.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0);
        // Three loops of a 0.5 s fade take 1.5 s, matching the wait below.
        shieldCenter.GetComponent<SpriteRenderer>().material.DOFade(1, 0.5f).SetLoops(3);

        Debug.Log("护盾动画");

        yield return new WaitForSecondsRealtime(1.5f);

        shieldCenter.SetActive(false);

        shieldTop.SetActive(true);

        yield return new WaitForSecondsRealtime(1.0f);
        isShield = false;

        yield return new WaitForSecondsRealtime(1.0f);

    }

    /// <summary>
    /// Plays the same fade when a shield is spent, clears isShield after 1.7 s so monsters count
    /// again, and starts the countdown if the cooldown is still running.
    /// </summary>
    IEnumerator ShieldNoIconAni()
    {
        //给个临时的护盾图标 

        yield return new WaitForSecondsRealtime(0.2f);

        shieldCenter.SetActive(true);

        shieldCenter.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0);
        shieldCenter.GetComponent<SpriteRenderer>().material.DOFade(1, 0.5f).SetLoops(3);


        yield return new WaitForSecondsRealtime(1.5f);

        shieldCenter.SetActive(false);

        isShield = false;
        if (isShieldCD)
        {
            StartCoroutine("ShieldTimerAni");
        }
    }

    /// <summary>
    /// Shrinks the top icon and steps it through the eight timer sprites, one per real second. The
    /// 1.7 s effect plus 8 s of countdown matches the 9.7 s cooldown at normal game speed.
    /// Afterwards it restores the icon, then hides it when no shields remain or flashes the centre
    /// shield when some do.
    /// </summary>
    IEnumerator ShieldTimerAni()
    {
        shieldTop.transform.localScale = Vector3.one * 0.1f;

        shieldTop.GetComponent<SpriteRenderer>().sprite = timerSprites[7];

        yield return new WaitForSecondsRealtime(1);
        shieldTop.GetComponent<SpriteRenderer>().sprite = timerSprites[6];

        yield return new WaitForSecondsRealtime(1);
        shieldTop.GetComponent<SpriteRenderer>().sprite = timerSprites[5];

        yield return new WaitForSecondsRealtime(1);
        shieldTop.GetComponent<SpriteRenderer>().sprite = timerSprites[4];

        yield return new WaitForSecondsRealtime(1);
        shieldTop.GetComponent<SpriteRenderer>().sprite = timerSprites[3];

        yield return new WaitForSecondsRealtime(1);
        shieldTop.GetComponent<SpriteRenderer>().sprite = timerSprites[2];

        yield return new WaitForSecondsRealtime(1);
        shieldTop.GetComponent<SpriteRenderer>().sprite = timerSprites[1];

        yield return new WaitForSecondsRealtime(1);
        shieldTop.GetComponent<SpriteRenderer>().sprite = timerSprites[0];

        yield return new WaitForSecondsRealtime(1);

        shieldTop.transform.localScale = Vector3.one * 0.18f;
        shieldTop.GetComponent<SpriteRenderer>().sprite = normal;

        if (GlobalData.shield <= 0)
        {
            shieldTop.gameObject.SetActive(false);
        }
        else
        {
            shieldCenter.SetActive(true);

            shieldCenter.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0);
            shieldCenter.GetComponent<SpriteRenderer>().material.DOFade(1, 0.5f).SetLoops(3);

            yield return new WaitForSecondsRealtime(1.5f);

            shieldCenter.SetActive(false);
        }



    }


    /// <summary>
    /// Waits a frame, shows dead eyes, then after 0.3 s plays the death clip and blinks the hero. i
    /// = 0 to 4 gives hidden, shown, hidden, shown, hidden at 0.1 s steps, so the hero ends
    /// invisible until Revive.
    /// </summary>
    IEnumerator DieAni()
    {
        yield return 1;

        DieEye();

        yield return new WaitForSeconds(0.3f);

        GameSoundMgr.instance.PlayDieSound();

        bool show = false;

        for (int i = 0; i < 5; i++)
        {
            show = (i % 2 == 1) ? true : false;

            body.GetComponent<Renderer>().enabled = show;
            eyes[0].GetComponent<Renderer>().enabled = show;
            eyes[1].GetComponent<Renderer>().enabled = show;
            feet[0].GetComponent<Renderer>().enabled = show;
            feet[1].GetComponent<Renderer>().enabled = show;

            yield return new WaitForSeconds(0.1f);
        }

    }
}

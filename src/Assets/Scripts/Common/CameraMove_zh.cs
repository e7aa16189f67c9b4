/*
 * Drives a side-scrolling camera. Update snaps its x to the followed character only while the
 * character is ahead, so the camera never moves back left. In endless mode it also asks MapLoader
 * for more map as the view nears the map end. Trigger colliders with level tags set zone flags,
 * the centre height and the arrival point that IsEnd reports. BackToUI and BackToReStart wait,
 * fade Mask in and then load a scene by name, while Start fades the same Mask out when the scene
 * opens.
 */
using UnityEngine;
using System.Collections;

public class CameraMove_zh : MonoSingleton<CameraMove_zh>
{

    public tk2dCamera mainCamera;       //摄像机
    public Transform character;          //角色
    public Vector3 UpDownloadOffset = new Vector3(0f, 1.5f, 0f);      //上升偏移量
    public Vector3 CameraOffset = new Vector3(3.5f, 0f, -10f);          //相机跟随偏移量
    public Vector3 CenterOffset = new Vector3(0f, 0f, 0f);          //相机坡度上面的中点大概对准的坐标
    private Vector3 cameraVelocity = Vector3.zero;            //摄像机移动速度
    private float CameraSpeed_X = 0.1f;                       //摄像机跟随时的惯性 值越大摄像机越稳(滞后)
    private float CameraSpeed_Y = 0.5f;                       //摄像机跟随时的惯性 值越大摄像机越稳(滞后)
    private float CameraSpeed_ArriveEnd = 0.5f;               //摄像机跟随时的惯性 值越大摄像机越稳(滞后)
    private float FarZoomFactor = 0.75f;// orthoSize
    private float CloseZoomFactor = 0.9f;//orthoSize
    private float FinishZoomFactor = 1.4f;// orthoSize
    private float FarZoomFactorSpeed = 0.04f;
    private float CloseZoomFactorSpeed = 0.02f;

    private bool IsFar;     //是否在远处的区域

    //速度驱动
    private bool IsReadyState;
    public bool IsStart;

    //动态效果
    Vector3 cameraDelta = Vector3.zero;

    //结尾部分
    bool IsFinish;
    private Vector3 CameraTargetPos = Vector3.zero;
    bool IsArrive;
    Vector3 CameraStopPos;


    //抖动特效
    float shakeDecay;
    float shakeIntensity;
    Vector3 startShakePosition;
    bool isShaking = false;

    //镜头增减特效
    Vector3 LastCameraPos;
    Vector3 CameraTargetPosX;
    Vector3 CameraTargetPosXY;

    //容错报错
    public int GetStarsNumForKill = 10;

    public GameObject Mask;
    void Awake()
    {
        base.Awake();
        CameraTargetPosXY.z = -10f;

    }

    void Start()
    {

        IsReadyState = false;
        IsStart = true;
        IsArrive = false;
        // Fades Mask from 1 to 0 over 1 second, the reverse of the 0-to-1 fade that runs before a
        // scene load.
        Util.AlphaTo(Mask.gameObject , 1f, 0f, 1f,null);
    }

    // Update is called once per frame

    void Update()
    {

        if (IsReadyState)
        {
            // Drifts right at 0.8 units per second while the ready flag is set; this still runs on
            // frames where the check below ends Update early.
            transform.Translate(Vector3.right * 0.8f * Time.deltaTime);
        }
        // Follow is forward only: with the character at x 4 and the camera at x 5, the frame ends
        // here and the camera holds until the character passes it.
        if(character.position.x < transform.position.x)
        {
            return;
        }
        // y is kept and z is pinned at -10, so only x tracks the character.
        transform.position = new Vector3(character.position.x,transform.position.y,-10.0f);
        if (GlobalData.gameMode == GameModel.ENDLESS)
        {
            // Checked every frame: with the camera at x 95 and mapEndPos 100, 105 > 100, so
            // another endless section is requested on each frame where the sum still exceeds
            // mapEndPos.
            if (transform.position.x + 10f > MapLoader.instance.mapEndPos)
            {
                MapLoader.instance.CreateEndlessMap();
            }
        }



    }

    public void ShakeCamera(float iShakeIntensity, float iShakeDecay)
    {
        // The rest position is captured only when no shake is running, so overlapping shakes all
        // return to the first pre-shake spot when StopShake runs.
        if (!isShaking)
        {
            startShakePosition = transform.position;
        }
        shakeIntensity = iShakeIntensity;
        shakeDecay = iShakeDecay;
        isShaking = true;
    }

    public Transform GetCharacter()
    {
        return character;
    }

    public void SetCharacter(Transform trans)
    {
        character = trans;
    }

    public void StopShake()
    {
        isShaking = false;
        transform.position = startShakePosition;
        shakeIntensity = 0f;
        shakeDecay = 1f;
    }

    private void ReadyRun()
    {
        IsReadyState = true;
    }

    private void StartRun()
    {
    }

    void OnTriggerEnter(Collider collider)
    {
        if(collider.CompareTag("Far"))
        {
            IsFar = true;
        }else if(collider.CompareTag("Close"))
        {
            IsFar = false;
        }else if(collider.CompareTag("Center"))
        {
            // Only the trigger's y is kept; the offset's x and z become 0.
            CenterOffset = new Vector3(0f,collider.transform.position.y,0f);
        }else if(collider.CompareTag("Start"))
        {

        }else if(collider.CompareTag("Finish"))
        {
            if(!IsFinish)
            IsFinish = true;
        }else if(collider.CompareTag("FinishJump"))
        {
            IsArrive = true;
            // Stop point is 2.5 units right of the trigger, keeping the camera's current y and z.
            CameraStopPos = new Vector3(collider.transform.position.x + 2.5f,transform.position.y,transform.position.z);
        }
    }

    public void BackToUI()
    {
        StartCoroutine(WaitForBack());
    }

    IEnumerator WaitForBack()
    {
        // WaitForSeconds counts scaled time, so the fade and scene load happen only if
        // Time.timeScale is above 0; GamePanelMgr sets it to 1 around these calls.
        yield return new WaitForSeconds(0.5f);
        GameSoundMgr.Instance.StopBGSound();
        Util.AlphaTo(Mask.gameObject , 0f, 1f, 0.5f, Back);
       
    }

    public void BackToReStart()
    {
        StartCoroutine(WaitForRestart());
    }

    IEnumerator WaitForRestart()
    {
       yield return new WaitForSeconds(0.5f);
       GameSoundMgr.Instance.StopBGSound();
       Util.AlphaTo(Mask.gameObject , 0f, 1f, 0.5f, Restart);
    }

    void Restart()
    {
        Application.LoadLevel("GameScene");
    }

    void Back()
    {
        Application.LoadLevel("UIScene");
    }

    public bool IsEnd()
    {
        return IsArrive;
    }

    public void ForceToEnd()
    {
        IsFinish = true;
        // Places the camera 1 unit right of and 1.5 units above the character; a character at (20,
        // 2) gives (21, 3.5, -10).
        CameraTargetPos = new Vector3(character.position.x + 1f, character.position.y + 1.5f, -10f);
        transform.position = CameraTargetPos;
        CenterOffset = Vector3.up * transform.position.y;
    }

    public void CheckReviveMgr(Vector3 revivePos){
		// Revive points left of x 10 send the camera to x 0, for example 7.3 gives 0 and 25 gives
		// 25; only x changes.
		if(revivePos.x < 10f)
		{
			Util.SetX(transform,0f);
		}else{
			Util.SetX(transform,revivePos.x);
		}
	}


}

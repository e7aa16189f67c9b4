/*
 * Shows the run's counter. In level mode it shows elapsed time, and in endless mode it shows the
 * hero's x distance. It stops counting once the global FinishRun or OverRun event fires. It also
 * reports progress as a percentage of totalProgress, which MapLoader sets.
 */
using UnityEngine;

public class TimeCtrl : MonoBehaviour {

    public static TimeCtrl instance;
    public TextMesh timeText;
    public float time;
    bool isFinish;
    public float totalProgress;

    public float progress {
        get {
            // For example, a hero at x 45 with a totalProgress of 90 gives 50. Any value over 100
            // is capped, and any other value is cut down to a whole number.
            float result = HeroCtrl.instance.transform.position.x / totalProgress * 100;
            if (result > 100)
                return 100;
            return (int)result;
        }
    }

    public float distance {
        get {
            float result = HeroCtrl.instance.transform.position.x;
            // A position behind the origin counts as zero distance.
            if (result < 0)
                return 0;
            return result;
        }
    }

    void Awake() {
        instance = this;
    }

    void OnEnable() {
        Singleton<GameEvent>.Instance.FinishRun += FinishRun;
        Singleton<GameEvent>.Instance.OverRun += OverRun;
    }
    void OnDisable() {
        Singleton<GameEvent>.Instance.FinishRun -= FinishRun;
        Singleton<GameEvent>.Instance.OverRun -= OverRun;
    }

    void Update() {
        if (isFinish) {
            return;
        }
        if (GlobalData.gameMode == GameModel.LEVEL) {
            time += Time.deltaTime;
            // Shows three decimals, so 12.3456 seconds appears as ": 12.346".
            timeText.text = ": " + time.ToString("0.000");
        } else if (GlobalData.gameMode == GameModel.ENDLESS) {
            timeText.text = ": " + distance.ToString("0.00");
        }
    }

    void OverRun() {
        isFinish = true;
    }

    void FinishRun() {
        isFinish = true;
    }

}

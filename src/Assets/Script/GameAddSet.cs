/*
 * Holds static ad settings behind a lazily created singleton that survives scene loads. IsGame
 * reads a PlayerPrefs flag that GameScene.RateClick sets to "false".
 */
using System.Collections;
using UnityEngine;

namespace SpinJump
{
    public class GameAddSet : MonoBehaviour
    {
        public static GameAddSet instance;
        public static AdsState adsState;
        public static int tjmini;


        public static GameAddSet Instance
        {
            get
            {
                // The first access creates a new GameObject with this component; later accesses
                // return the same instance.
                if (instance == null)
                {
                    GameObject myNewGameObject = new GameObject("GameAddSet");
                    myNewGameObject.AddComponent<GameAddSet>();
                    instance = myNewGameObject.GetComponent<GameAddSet>();
                    // DontDestroyOnLoad keeps the created object and its coroutines alive across
                    // scene changes.
                    DontDestroyOnLoad(myNewGameObject);
                }
                return instance;
            }
        }

        public void DestroyBallSpinGameAddSet()
        {
            Destroy(gameObject);
            Debug.Log("销毁BallSpinGameAddSetScript");
        }

        public void SetUp()
        {
        }

        void Awake()
        {
        }

        // Use this for initialization
        void Start()
        {
        }

        public void SetInit()
        {
            switch (adsState)
            {
                case AdsState.All:
                    break;
                case AdsState.None:
                    break;
            }
        }

        static public bool isFirst = true;

        public void ShowInster()
        {
            // The coroutine is started by name because StopCoroutine(string) only stops coroutines
            // that were started by name.
            StartCoroutine("ShowInsterIE");
        }
        public void StopShowInster()
        {
            StopCoroutine("ShowInsterIE");
        }

        private IEnumerator ShowInsterIE()
        {
            yield return new WaitForSeconds(3f);
        }

        static public bool IsGame()
        {
            // Only the exact stored value "true" counts as true.
            return PlayerPrefs.GetString("SpinJumpisgame").Equals("true");
        }
    }
}

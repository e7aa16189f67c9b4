/*
 * Shows a timed background panel. OnEnter uses GameControl to put the ball back at its start,
 * shows the panel and starts a timer. Update pushes the menu panel once that timer passes time.
 * OnPause starts the music and hides the panel, and OnExit only hides it.
 */
using UnityEngine;
using UnityEngine.UI;
namespace BallJump
{
    public class BgUIPanel : UIPanel
    {
        float timer = 0;
        float time = 1;
        bool isStart = false;
        private UIManager uiMng;
        GameControl gamecontrol;
        public GameControl gameControl
        {
            get
            {
                if (gamecontrol == null)
                {
                    gamecontrol = GameControl._instance;
                }
                return gamecontrol;
            }
        }
        void Start()
        {
            uiMng = UIManager._instance;
        }

        void Update()
        {
            if (isStart)
            {
                timer += Time.deltaTime;
                // With time = 1 this fires on the first frame after more than one second. isStart
                // is cleared first, so the menu is pushed only once per OnEnter.
                if (timer > time)
                {
                    isStart = false;
                    uiMng.PushPanel(UIType.MenuUI);
                }
            }
        }
        public override void OnEnter()
        {
            gameControl.InitPlayerPos();
            gameObject.SetActive(true);
            timer = 0;
            isStart = true;
        }

        public override void OnPause()   
        {
            uiMng.PlayBgm();
            gameObject.SetActive(false);
        }
        public override void OnResume()
        {
            base.OnResume();
        }

        public override void OnExit()
        {
            gameObject.SetActive(false);
        }
    }
}

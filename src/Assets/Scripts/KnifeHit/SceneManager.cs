/*
 * Switches UI panels inside one Unity scene. Scenes holds one SceneCtrl per SceneName, indexed by
 * the enum's integer value, and ChangeTo closes every other panel before opening the target.
 */
using SpinJump;
using UnityEngine;

namespace KnifeHit
{
    /// <summary>
    /// 界面管理,在同一个场景中切换各界面
    /// </summary>
    public class SceneManager : MonoBehaviour
    {
        public static SceneManager instance;

        /// <summary>
        /// Values 0 to 4 index Scenes, so the array order in the inspector must match this order.
        /// </summary>
        public enum SceneName
        {
            Title,
            Game,
            Finish,
            Setting,
            KnifeShop,
        }

        /// <summary>
        /// 各界面,按SceneName的顺序
        /// </summary>
        public SceneCtrl[] Scenes;

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// 切换界面:关闭其它界面,打开目标界面
        /// </summary>
        public void ChangeTo(SceneName _name)
        {
            for (int i = 0; i < Scenes.Length; i++)
            {
                if (i != (int)_name)
                {
                    Scenes[i].CloseScene();
                }
            }
            // Opening comes after all the closes, so the target ends open.
            OpenScene(_name);
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public void OpenScene(SceneName _name)
        {
            // An enum value past the end of Scenes throws IndexOutOfRangeException.
            Scenes[(int)_name].OpenScene();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public void CloseScene(SceneName _name)
        {
            Scenes[(int)_name].CloseScene();
        }
    }
}

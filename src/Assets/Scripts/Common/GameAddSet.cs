/*
 * On first access, Instance creates a new GameObject carrying this component, keeps it across
 * scene loads and returns that same component on later calls; SetInit does nothing.
 */
using UnityEngine;

namespace EightNote
{
    public class GameAddSet : MonoBehaviour
    {
        private static GameAddSet instance = null;
        public static int tjmini = 0;

        public static GameAddSet Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject();
                    go.AddComponent<GameAddSet>();
                    instance = go.GetComponent<GameAddSet>();
                    GameObject.DontDestroyOnLoad(go);
                }
                return instance;
            }
        }

        public void SetInit()
        {

        }


    }

}

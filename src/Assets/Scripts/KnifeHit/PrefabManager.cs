/*
 * Holds a static table from key to prefab, filled from two parallel inspector arrays in Awake, so
 * other scripts can look up prefabs by name.
 */
using UnityEngine;
using System.Collections;

namespace KnifeHit
{
    public class PrefabManager : MonoBehaviour
    {
        public static PrefabManager Instance;
        static Hashtable Prefabs = new Hashtable();

        public const string FileName = "PrefabList";
        public const string Filter = "prefab";
        public GameObject[] prefabs;
        public string[] keys;

        void Awake()
        {
            Instance = this;
            Init();
        }

        public void Init()
        {
            for (int i = 0; i < prefabs.Length; i++)
            {
                // keys[i] names prefabs[i]. keys must be at least as long as prefabs, and a
                // repeated key keeps the later prefab.
                Prefabs[keys[i]] = prefabs[i];
            }
        }

        public static GameObject[] GetAll()
        {
            GameObject[] all = new GameObject[Prefabs.Count];
            int index = 0;
            foreach (GameObject prefab in Prefabs.Values)
            {
                all[index++] = (prefab);
            }

            return all;
        }

        public static GameObject Load(string key)
        {
            // A missing key yields null, because a Hashtable returns null for absent keys.
            return ((GameObject)Prefabs[(key)]);
        }

        public static GameObject New(string key)
        {
            // Callers pass the key without ".prefab"; it is added here.
            return Instantiate(Load(key + ".prefab"));
        }
    }
}

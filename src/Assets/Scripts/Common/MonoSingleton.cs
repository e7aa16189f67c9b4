/*
 * Keeps one component of type T reachable through the static Instance. Instance first searches the
 * scene, and if nothing is found it builds a GameObject named after T that survives scene loads.
 * Awake lets the newest object take over and destroy an older one, and OnDestroy clears the
 * reference only when its own object is the registered one.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : Component {
    private static T instance;

    protected void Awake() {
        if (instance != null && instance.gameObject != gameObject) {
            Destroy(instance.gameObject);
            // The older object's OnDestroy runs later and finds this new instance registered, so
            // it leaves the reference in place.
            instance = GetComponent<T>();
        } else if (instance == null) {
            instance = GetComponent<T>();
        }
    }

    public static void DestroyInstance() {
        if (instance != null) {
            Destroy(instance.gameObject);
        }
        instance = null;
    }

    public static T Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType(typeof(T)) as T;
                if (instance == null) {      
                    GameObject go = new GameObject(typeof(T).Name);
                    // The result is not assigned here. When T derives from this class,
                    // AddComponent runs its Awake right away, and that Awake fills instance.
                    go.AddComponent<T>();
                    DontDestroyOnLoad(go);
                }
            }
            return instance;
        }
    }

    public void Setup() { }

    public static bool IsValidate {
        get { return instance != null; }
    }

    public void OnDestroy() {
        if (instance != null && instance.gameObject == this.gameObject) {
            instance = null;
        }
    }
}

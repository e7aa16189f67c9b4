/*
 * Creates one shared T the first time Instance is read. After DestroyInstance, the next read
 * builds a fresh T.
 */
using UnityEngine;

public class Singleton<T> where T : class, new()
{
    private static T instance;

    protected Singleton()
    {
    }

    public static void DestroyInstance()
    {
        instance = null;
    }

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }

    public static bool IsValidate()
    {
        return instance != null;
    }
}

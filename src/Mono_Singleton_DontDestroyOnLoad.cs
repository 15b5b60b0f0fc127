using UnityEngine;

/// <summary>
/// 场景单例：the scene's object of T; where the scene has none, a new GameObject with T
/// </summary>
public class Mono_Singleton_DontDestroyOnLoad<T> : MonoBehaviour where T : Mono_Singleton_DontDestroyOnLoad<T>, new()
{
    private static T instance;

    public static T _instance
    {
        get
        {
            // A destroyed object counts as none.
            if (instance == null)
            {
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }

    protected virtual void Awake()
    {
        instance = (T)this;
    }
}

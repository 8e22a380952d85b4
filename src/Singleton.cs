/*
 * Base for MonoBehaviour singletons whose Instance finds an existing component in the scene, or
 * else creates a GameObject carrying one, and caches it.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    /// <summary>
    /// 单件模式的单例属性实现，并且自动挂接至场景，使用懒汉模式
    /// </summary>
    public static T Instance
    {
        get
        {
            // This == uses Unity's object comparison, so a destroyed instance counts as null and
            // causes a fresh lookup.
            if (instance == null)
            {
                instance = FindObjectOfType<T>() ?? new GameObject($"Singleton of {typeof(T)}", typeof(T)).GetComponent<T>();
            }
            return instance;
        }
    }

    protected Singleton() { }

    private static T instance;
}

/*
 * Three singleton bases. Singleton<T> creates T on first access. BaseInstance<T> also calls
 * InitInstance once after creating it and requires subclasses to supply CleanUpData.
 * BaseMonoInstance<T> registers the component in Awake; when none is registered, it finds one in
 * the scene or creates a GameObject carrying it. BaseConfigInit.BaseInstance derives from the
 * global class without adding members, so both names share one static instance per T.
 */
using UnityEngine;

/// <summary>
/// 普通单例
/// </summary>
public class Singleton<T> where T : new()
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null) _instance = new T();
            return _instance;
        }
    }
}

/// <summary>
/// 数据单例: 首次访问时创建并初始化
/// </summary>
public abstract class BaseInstance<T> where T : BaseInstance<T>, new()
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
                // InitInstance runs right after construction and only once, since later reads find
                // _instance set.
                _instance.InitInstance();
            }
            return _instance;
        }
    }

    protected virtual void InitInstance() { }

    public abstract void CleanUpData();
}

/// <summary>
/// 场景中的MonoBehaviour单例: Awake时登记自身,场景中没有时查找或创建
/// </summary>
public class BaseMonoInstance<T> : MonoBehaviour where T : BaseMonoInstance<T>
{
    public static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
            return instance;
        }
    }

    protected virtual void Awake()
    {
        // Each Awake overwrites the registered instance, so the most recently awakened T becomes
        // Instance.
        instance = (T)this;
    }
}

namespace BaseConfigInit
{
    /// <summary>
    /// 配置单例的另一个名字: 与全局 BaseInstance 共用同一个实例
    /// </summary>
    public abstract class BaseInstance<T> : global::BaseInstance<T> where T : global::BaseInstance<T>, new()
    {
    }
}

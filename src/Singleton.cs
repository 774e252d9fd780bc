/*
 * Creates one T with new() the first time Instance is read and returns that same object
 * afterwards.
 */
using UnityEngine;

/// <summary>
/// 支持继承的单利模式
/// </summary>
/// <typeparam name="T"></typeparam>
public class Singleton<T> : ISingleton where T : ISingleton, new()
{
    static private T _instance;

    static public T Instance
    {
        get
        {
            if (_instance == null)
                _instance = new T();
            return _instance;
        }
    }
}

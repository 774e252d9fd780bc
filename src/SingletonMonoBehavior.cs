/*
 * Gives each MonoBehaviour type T a single instance: Instance returns a T found in the scene or
 * creates a GameObject named after T, and Awake removes other copies.
 */
using UnityEngine;

/// <summary>
/// Mono单例
/// </summary>
public class SingletonMonoBehavior<T> : MonoBehaviour where T : MonoBehaviour
{
    static private T _Instance;

    static public T Instance
    {
        get
        {
            if (_Instance == null)
            {

                _Instance = GameObject.FindObjectOfType<T>();
                if (_Instance == null)
                {
                    _Instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return _Instance;
        }
    }

    protected virtual void Awake()
    {
        if (this != Instance)
        {
            var go = this.gameObject;
            // Both the component and its whole GameObject are destroyed, so other components on
            // that object go with it.
            Destroy(this);
            Destroy(go);
            Debug.LogWarning("has instance destory " + typeof(T).Name);
        }
    }
}

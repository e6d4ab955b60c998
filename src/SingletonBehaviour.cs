/*
 * Generic base class that publishes the first instance of T to wake through the static Instance
 * property; later instances do not replace it.
 */
using UnityEngine;

public class SingletonBehaviour<T> : MonoBehaviour where T : SingletonBehaviour<T>
{
    public static T Instance { get; private set; }

    public virtual void Awake()
    {
        //防止多个实例
        if (Instance == null)
            Instance = this as T;
    }
}

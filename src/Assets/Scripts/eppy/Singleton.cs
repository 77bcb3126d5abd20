/*
 * Keeps a static reference to the last T to run Awake, which OnDestroy clears only while it still
 * points here.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T instance { get; protected set; }

    protected virtual void Awake()
    {
        instance = this as T;
    }

    protected virtual void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }
}

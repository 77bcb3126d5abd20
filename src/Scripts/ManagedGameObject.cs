/*
 * Base type for pooled objects. The GameObject's active state serves as the in-use flag that
 * ObjectPool checks, and subclasses supply the initialize, recycle and disable hooks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public abstract class ManagedGameObject : MonoBehaviour
{
    public IEnumerator destroyHandle { get; set; }
    
    public bool ActiveSelf
    {
        get
        {
            return gameObject.activeSelf;
        }

        set
        {
            gameObject.SetActive(value);
        }
    }
    
    public abstract void OnInitialize();
    public abstract void OnRecycled(ManagedGameObject prefab);
    public abstract void OnDisabled();
}

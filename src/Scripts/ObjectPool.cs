/*
 * Keeps a list of registered pooled objects and treats any inactive one as free for reuse. Nothing
 * is created here: callers register objects, release one by deactivating it through
 * DisableManagedObject, and ask FindNotUsing for a free one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ObjectPool
{
    public List<ManagedGameObject> managedPool { get; private set; }
    
    public ObjectPool(int capacity = 16)
    {
        managedPool = new List<ManagedGameObject>(capacity);
    }

    public int GetCount()
    {
        return managedPool.Count;
    }

    public void DisableManagedObject(ManagedGameObject o)
    {
        o.ActiveSelf = false;
    }
    
    public void RegistManagedObject(ManagedGameObject o)
    {
        managedPool.Add(o);
        // In debug builds the suffix marks registered objects by name.
        if(Debug.isDebugBuild)
            o.name = o.name +"_managed";
    }
    
    public void RemoveManagedObject(ManagedGameObject o)
    {
        managedPool.Remove(o);
    }

    public void Clear()
    {
        managedPool.Clear();
    }

    public bool FindNotUsing(out ManagedGameObject find)
    {
        find = managedPool.Find(e => e.ActiveSelf == false);
        // Relies on Unity's object-to-bool conversion. It returns false when Find returned null
        // because every object is active, and also when the found object has been destroyed.
        return find;
    }

    public ManagedGameObject[] ToArray()
    {
        return managedPool.ToArray();
    }

    public ManagedGameObject ElementAt(int index)
    {
        // Returns null instead of throwing when the index is at or past the end of the list.
        if (managedPool != null && managedPool.Count > index)
        {
            return managedPool.ElementAt(index);
        }

        return null;
    }
}

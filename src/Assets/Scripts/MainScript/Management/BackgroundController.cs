/*
 * A pooled background sprite object that caches its own Transform and SpriteRenderer; its pool
 * lifecycle hooks do nothing.
 */
using UnityEngine;

public class BackgroundController : ManagedGameObject
{
    public SpriteRenderer renderer { get; private set; }
    public Transform transform { get; private set; }
    /// <summary>
    /// These properties are filled here, and the background spawner reads renderer right after
    /// instantiating this object.
    /// </summary>
    void Awake()
    {
        transform = GetComponent<Transform>();
        renderer = GetComponent<SpriteRenderer>();
    }
    public override void OnInitialize()
    {
        
    }

    public override void OnDisabled()
    {
      
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
    
    }
}

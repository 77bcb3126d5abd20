/*
 * A marker component for a board row, which BoardSystem finds among its children; its pool hooks
 * are empty.
 */
using UnityEngine;

public class RowController : ManagedGameObject
{
    public override void OnDisabled()
    {
        
    }

    public override void OnInitialize()
    {
        
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
        
    }
}

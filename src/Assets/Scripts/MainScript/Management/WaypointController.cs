/*
 * A marker component for a board cell, which BoardSystem collects per row; its pool hooks are
 * empty.
 */
using UnityEngine;

public class WaypointController : ManagedGameObject
{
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

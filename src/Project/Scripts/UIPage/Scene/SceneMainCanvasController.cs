/*
 * Caches the object's Canvas on setup and on each reuse from the pool, so SetSortingLayerName can
 * move it to another sorting layer; call that only after one of them has run.
 */
using UnityEngine;

public class SceneMainCanvasController : ManagedGameObject
{
    private Canvas m_canvas;

    public override void OnInitialize()
    {
        m_canvas = GetComponent<Canvas>();
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
        m_canvas = GetComponent<Canvas>();
    }

    public override void OnDisabled() { }

    public void SetSortingLayerName(string layerName)
    {
        m_canvas.sortingLayerName = layerName;
    }

}

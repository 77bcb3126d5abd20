/*
 * Abstract pooled wrapper for a ParticleSystem that Awake finds on the same object. OnInitialize
 * moves every renderer in the hierarchy onto m_layerName and shifts its order. Play starts the
 * effect and hands it to ObjectPoolManager.Destroy along with the main duration. OnDisabled stops
 * the system and clears its particles.
 */
using UnityEngine;

public abstract class ManagedParticleSystem : ManagedGameObject
{
    public ParticleSystem m_mainParticleSystem;
    public string m_layerName;
    public int m_sortingOrder;

    private void Awake()
    {
        m_mainParticleSystem = GetComponent<ParticleSystem>();
    }

    public override void OnInitialize()
    {
        var renderers = m_mainParticleSystem.GetComponentsInChildren<ParticleSystemRenderer>();

        foreach (var renderer in renderers)
        {
            renderer.sortingLayerName = m_layerName;
            // The offset is added, not assigned: a renderer at order 2 with m_sortingOrder 5 ends
            // up at 7.
            renderer.sortingOrder += m_sortingOrder;
        }
        
    }
    public override void OnDisabled()
    {
        m_mainParticleSystem.Stop();
        m_mainParticleSystem.Clear();
    }
    public override void OnRecycled(ManagedGameObject prefab)
    {
    }


    public void Play()
    {
        m_mainParticleSystem.Play();
        ObjectPoolManager.Destroy(this, m_mainParticleSystem.main.duration);
    }
}

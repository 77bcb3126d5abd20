/*
 * Pooled visual effect base. On first creation or on reuse it gathers every child renderer, moves
 * each into the configured sorting layer and raises its sorting order by m_sortingLayerOrder, then
 * marks itself active and asks ObjectPoolManager to return it to the pool after m_duration. When
 * the pool disables it, the layer goes back to "Default" and the same offset is subtracted. The
 * offset is applied once per use, so it cancels out across reuse cycles. It also has helpers that
 * pause or resume every child particle system.
 */
using UnityEngine;

public abstract class ManagedFXGameObject : ManagedGameObject
{
    public float m_duration;
    public string m_sortingLayerName;
    public int m_sortingLayerOrder;
    Renderer[] m_renderers;

    public override void OnInitialize()
    {
        Initialize(this);
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
        Initialize(this);
    }
    public override void OnDisabled()
    {
        foreach (var renderer in m_renderers ?? new Renderer[0])
        {
            renderer.sortingLayerName = "Default";
            // Undoes the += from Initialize. For example, base order 2 with offset 5 shows at 7
            // while live and returns to 2 here. Without this the order would climb by 5 on every
            // reuse.
            renderer.sortingOrder -= m_sortingLayerOrder;
        }
        // Clearing the array makes SetSortingLayer a no-op while pooled. The ?? above covers a
        // disable that arrives before any Initialize.
        m_renderers = null;
    }


    void Initialize(ManagedFXGameObject fx)
    {
        m_renderers = fx.GetComponentsInChildren<Renderer>();
        if (m_renderers != null && m_renderers.Length > 0)
        {
            foreach (var renderer in m_renderers)
            {
                renderer.sortingLayerName = fx.m_sortingLayerName;
                renderer.sortingOrder += fx.m_sortingLayerOrder;
            }
        }

        ActiveSelf = true;
        // Destroy(this, time) stops any timer still pending, so a reused effect starts a fresh
        // countdown rather than inheriting the old one.
        ObjectPoolManager.Destroy(this, m_duration);
    }


    /// <summary>
    /// 렌더링 레이어를 변경한다.
    /// </summary>
    public void SetSortingLayer(string name)
    {
        // Storing the name means the next Initialize on reuse applies it too. Sorting order is
        // left untouched.
        m_sortingLayerName = name;

        if (m_renderers != null && m_renderers.Length > 0)
        {
            foreach (var renderer in m_renderers)
            {
                renderer.sortingLayerName = m_sortingLayerName;
            }
        }
    }

    /// <summary>
    /// 자기 자신이 플레이 되고 있는 모든 파티클 재생을 멈춘다
    /// </summary>
    public void PauseFx()
    {
        var particles = GetComponentsInChildren<ParticleSystem>();
        if (particles != null)
        {
            for (int i = 0; i < particles.Length; i++)
            {
                if (particles[i] != null)
                    particles[i].Pause();
            }
        }
    }
    /// <summary>
    /// 자기 자신의 모든 파티클을 재생한다
    /// </summary>
    public void PlayFx()
    {
        var particles = GetComponentsInChildren<ParticleSystem>();

        if (particles != null)
        {
            for (int i = 0; i < particles.Length; i++)
            {
                if (particles[i] != null)
                    particles[i].Play();
            }
        }
    }

}

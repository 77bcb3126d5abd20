/*
 * Scales the owner by sizeFactor while the component is active and restores the previous scale on
 * DisMantle.
 */
using UnityEngine;

public class ZombieSize : IZombieComponent
{
    private ZombieController m_owner;
    public int sizeFactor { set; get; }
    private Vector3 m_originalScale;

    public EZombieComponentType id
    {
        get
        {
            return EZombieComponentType.SIZE;
        }
    }

    public ZombieSize(ZombieController owner, int sizeFactor)
    {
        m_owner = owner;
        this.sizeFactor = sizeFactor;
    }

    public void Operation()
    {
        // Scale is captured at Operation time. For example, scale (1, 1, 1) with factor 2 becomes
        // (2, 2, 2), and DisMantle puts back (1, 1, 1).
        m_originalScale = m_owner.transform.localScale;
        m_owner.transform.localScale *= sizeFactor;
    }

    public void DisMantle()
    {
        m_owner.transform.localScale = m_originalScale;
    }
}

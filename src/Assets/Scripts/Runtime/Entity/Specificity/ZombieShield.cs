/*
 * Gives the owner a shield. Operation spawns a pooled shield object at the owner's position as its
 * child, and DisMantle detaches it and hands it back to the pool. The prefab is looked up once, in
 * the constructor.
 */
using UnityEngine;

public class ZombieShield : ZombieSpecificityBase
{
    private ShieldController m_prefabShieldController;
    private ShieldController m_shieldController;

    public ZombieShield(ZombieController owner) : base(owner)
    {
        m_prefabShieldController = ResourceManager.GetPrefabInScene<ShieldController>();
    }

    public override void Operation()
    {
        m_shieldController = ObjectPoolManager.Instantiate<ShieldController>(m_prefabShieldController, m_owner.transform.position, m_owner.transform);

        if (m_shieldController)
        {
            m_shieldController.transform.SetParent(m_owner.transform);
        }
    }

    public override void DisMantle()
    {
        if (!Util.IsNull(m_shieldController))
        {
            // The shield is detached first so the pooled instance no longer sits under the
            // zombie's transform once it is returned.
            m_shieldController.transform.SetParent(null);
            ObjectPoolManager.Destroy(m_shieldController);

            m_shieldController = null;
        }
    }
}

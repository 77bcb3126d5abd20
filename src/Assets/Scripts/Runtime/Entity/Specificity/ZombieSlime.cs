/*
 * Makes the owner cycle between a normal form and a slime form. The slime child object's collider
 * is enabled only while the zombie is fully slime. The cycle holds look state 0 for normalFormTime
 * and plays transition 1 for the duration it reports. It then holds state 2 for slimeFormTime and
 * plays transition 3. DisMantle stops the loop and returns the slime object to the pool.
 */
using System.Collections;
using UnityEngine;

public class ZombieSlime : ZombieSpecificityBase
{
    private Coroutine m_coroutineTransformStatus;
    private ZombieLookStatusTransform m_transformStatusLook;

    private WaitForSeconds m_slimeFormWFS;
    private WaitForSeconds m_normalFormWFS;

    private SlimeController m_prefabSlimeController;
    private SlimeController m_slimeController;

    public ZombieSlime(ZombieController owner, float slimeFormTime, float normalFormTime) : base(owner)
    {
        // The fixed-length waits are cached. Transition waits are created per cycle because their
        // length comes from TransformState.
        m_slimeFormWFS = new WaitForSeconds(slimeFormTime);
        m_normalFormWFS = new WaitForSeconds(normalFormTime);

        m_prefabSlimeController = ResourceManager.GetPrefabInScene<SlimeController>();
    }

    public override void Operation()
    {
        m_slimeController = ObjectPoolManager.Instantiate<SlimeController>(m_prefabSlimeController, m_owner.transform.position, m_owner.transform);

        if (m_slimeController)
        {
            m_slimeController.transform.SetParent(m_owner.transform);
        }

        // Any earlier loop is stopped so that a repeated Operation never runs two cycles at once.
        if (m_coroutineTransformStatus != null)
        {
            m_owner.StopCoroutine(m_coroutineTransformStatus);
            m_coroutineTransformStatus = null;
        }
        // The owner's look component must be a ZombieLookStatusTransform. Otherwise this is null
        // and the first InfiniteMaintainState call fails.
        m_transformStatusLook = (m_owner.GetZombieComponent<ZombieLookBase>() as ZombieLookStatusTransform);
        m_coroutineTransformStatus = m_owner.StartCoroutine(TransformStatus());
        // StartCoroutine runs the loop only up to its first wait, which does not touch the
        // collider. That leaves the collider off for the opening normal form.
        m_slimeController.collider.enabled = false;

    }

    public override void DisMantle()
    {
        if (m_coroutineTransformStatus != null)
        {
            m_owner.StopCoroutine(m_coroutineTransformStatus);
            m_coroutineTransformStatus = null;
        }

        if (!Util.IsNull(m_slimeController))
        {
            m_slimeController.transform.SetParent(null);
            ObjectPoolManager.Destroy(m_slimeController);

            m_slimeController = null;
        }
    }

    private IEnumerator TransformStatus()
    {
        while (true)
        {
            m_transformStatusLook.InfiniteMaintainState(0);

			yield return m_normalFormWFS;

            // TransformState starts the transition and returns how long it lasts, so the loop
            // waits exactly that long.
            float _predictTime = m_transformStatusLook.TransformState(1);

            yield return new WaitForSeconds(_predictTime);

            // The collider switches on only after the transition into slime form has finished.
            m_slimeController.collider.enabled = true;
            m_transformStatusLook.InfiniteMaintainState(2);

            yield return m_slimeFormWFS;

            _predictTime = m_transformStatusLook.TransformState(3);

            yield return new WaitForSeconds(_predictTime);

            m_slimeController.collider.enabled = false;
        }
    }
}

/*
 * Gives a zombie a repeating freeze cycle. Operation spawns a pooled FreezeController parented to
 * the owner and starts a coroutine on the owner that alternates the look component between held
 * states and timed transitions. The controller's collider is enabled only from the end of the
 * state 1 transition to the end of the state 3 transition. DisMantle stops the coroutine, then
 * unparents and destroys the controller.
 */
using System.Collections;

using UnityEngine;

public class ZombieFreeze : ZombieSpecificityBase
{
	private Coroutine m_coroutineTransformStatus;
	private ZombieLookStatusTransform m_transformStatusLook;

	private WaitForSeconds m_freezeFormWFS;
	private WaitForSeconds m_normalFormWFS;

	private FreezeController m_prefabFreezeController;
	private FreezeController m_freezeController;

	public ZombieFreeze(
		ZombieController owner
		, float freezeFormTime
		, float normalFormTime
	) : base(owner)
	{
		// Cached because the same waits are yielded on every cycle.
		m_freezeFormWFS = new WaitForSeconds(freezeFormTime);
		m_normalFormWFS = new WaitForSeconds(normalFormTime);

		m_prefabFreezeController = ResourceManager.GetPrefabInScene<FreezeController>();
	}

	public override void Operation()
	{
		m_freezeController = ObjectPoolManager.Instantiate<FreezeController>(m_prefabFreezeController, m_owner.transform.position, m_owner.transform);

		if(m_freezeController)
		{
			m_freezeController.transform.SetParent(m_owner.transform);
		}

		// Stops any earlier cycle so repeated Operation calls leave only one coroutine running.
		if(m_coroutineTransformStatus != null)
		{
			m_owner.StopCoroutine(m_coroutineTransformStatus);
			m_coroutineTransformStatus = null;
		}

		// The coroutine needs a ZombieLookStatusTransform; the as-cast gives null for any other
		// look.
		m_transformStatusLook = m_owner.GetZombieComponent<ZombieLookBase>() as ZombieLookStatusTransform;
		m_coroutineTransformStatus = m_owner.StartCoroutine(TransformStatus());

		// Off at start because the cycle begins in state 0.
		m_freezeController.collider.enabled = false;
	}

	public override void DisMantle()
	{
		if(!Util.IsNull(m_coroutineTransformStatus))
		{
			m_owner.StopCoroutine(m_coroutineTransformStatus);
			m_coroutineTransformStatus = null;
		}

		if(!Util.IsNull(m_freezeController))
		{
			// Detached first so the pooled controller stops following the owner.
			m_freezeController.transform.SetParent(null);
			ObjectPoolManager.Destroy<FreezeController>(m_freezeController);
			m_freezeController = null;
		}
	}
		
	private IEnumerator TransformStatus()
	{
		while (true)
		{
			m_transformStatusLook.InfiniteMaintainState(0);
			yield return m_normalFormWFS;
				
			//상값 예측 시간
			var _predictTime = m_transformStatusLook.TransformState(1);
			yield return new WaitForSeconds (_predictTime);
			m_freezeController.collider.enabled = true;

			m_transformStatusLook.InfiniteMaintainState(2);
			yield return m_freezeFormWFS;

			_predictTime = m_transformStatusLook.TransformState(3);
			yield return new WaitForSeconds (_predictTime);
			// On for freezeFormTime plus the state 3 transition: 2 s plus 0.5 s keeps it on 2.5 s.
			m_freezeController.collider.enabled = false;
		}
	}
}

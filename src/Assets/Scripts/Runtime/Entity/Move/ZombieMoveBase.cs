/*
 * Base class for zombie movement components. A subclass supplies the Move coroutine. Operation
 * runs it on the owner's MonoBehaviour and keeps the enumerator so that DisMantle can stop it
 * later.
 */
using System.Collections;
using UnityEngine;

public abstract class ZombieMoveBase : IZombieComponent
{
	public EZombieComponentType id
	{
		get
		{
			return EZombieComponentType.MOVEMENT;
		}
	}

    protected IEnumerator m_moveCoroutine;

    protected ZombieController m_owner;
	protected BoardSystem m_boardSystem;

	public ZombieMoveBase(ZombieController owner)
	{
		m_owner = owner;

		m_boardSystem = ObjectPoolManager.GetManagedObject<BoardSystem>(0);

		// This flattens the owner's z to 0 first. Subclass constructors run after this, and the
		// linear mover overwrites z again.
		Vector3 _currentPosition = m_owner.transform.position;
		_currentPosition.z = 0;
		m_owner.transform.position = _currentPosition;
	}

	public virtual void Operation()
	{
		m_moveCoroutine = Move();
		m_owner.StartCoroutine(m_moveCoroutine);
	}

	public void DisMantle()
	{
		if (m_moveCoroutine != null) 
		{
			m_owner.StopCoroutine(m_moveCoroutine);
			m_moveCoroutine = null;
		}
	}

    public abstract IEnumerator Move();
	
	
}

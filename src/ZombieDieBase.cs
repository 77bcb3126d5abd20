/// <summary>
/// Abstract component that stores its owning zombie and reports the DIE type; subclasses implement
/// setup, teardown, death and self-destruct.
/// </summary>
public abstract class ZombieDieBase : IZombieComponent
{
	protected ZombieController m_owner;

	public EZombieComponentType id{
		get{
			return EZombieComponentType.DIE;
		}
	}

	public ZombieDieBase(ZombieController owner)
	{
		m_owner = owner;
	}
	 
	public abstract void DisMantle();
	public abstract void Operation();

	public abstract float SelfDestruct();
	public abstract void Die();
}

/// <summary>
/// Abstract component that stores its owning zombie and reports the LOOK type; subclasses implement
/// Operation and DisMantle.
/// </summary>
public abstract class ZombieLookBase : IZombieComponent
{
	protected ZombieController m_owner;

	public EZombieComponentType id{
		get{
			return EZombieComponentType.LOOK;
		}
	}

	public ZombieLookBase(ZombieController owner)
	{
		m_owner = owner;
	}

	public abstract void DisMantle();
	public abstract void Operation();
}

/// <summary>
/// Abstract component that stores its owning zombie and reports the HEALTH type; subclasses supply
/// max and original HP, damage handling, setup and teardown.
/// </summary>
public abstract class ZombieHpBase : IZombieComponent
{
	protected ZombieController m_owner;

	public abstract float maxHp { get; set; }
	public abstract float originalHp { get; }

	public EZombieComponentType id{
		get{
			return EZombieComponentType.HEALTH;
		}
	}

	public ZombieHpBase(ZombieController owner)
	{
		m_owner = owner;
	}

	public abstract void TakeDamage(float damage);

	public abstract void Operation();
	public abstract void DisMantle();
}

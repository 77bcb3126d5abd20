/// <summary>
/// Base for SPECIFICITY-type zombie components. It stores the owner and leaves Operation and
/// DisMantle to subclasses.
/// </summary>
public abstract class ZombieSpecificityBase : IZombieComponent
{
    protected ZombieController m_owner;

    public EZombieComponentType id
    {
        get
        {
            return EZombieComponentType.SPECIFICITY;
        }
    }

    public ZombieSpecificityBase(ZombieController owner)
    {
        m_owner = owner;
    }

    public abstract void Operation();
    public abstract void DisMantle();
}

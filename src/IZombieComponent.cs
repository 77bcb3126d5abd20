/// <summary>
/// A zombie component reports its kind and offers Operation and DisMantle.
/// </summary>
public interface IZombieComponent
{
	EZombieComponentType id { get; }

	void Operation();
	void DisMantle();
}

/*
 * Base spawner that takes a pooled zombie at its own position and assigns its column. It builds
 * the zombie's components from the stage's properties for the given id, sets health and currency,
 * and starts it. OnInitialize caches the zombie prefab, which CreateZombie needs.
 */
using Eppy;
using UnityEngine;

/// <summary>
/// ゾンビの生成器
/// </summary>
public class ZombieMakerController : ManagedGameObject
{
	public int columnNumber;

	/// <summary>
	/// 生成されるゾンビ
	/// </summary>
	protected ZombieController m_clonedZombiePrefab;
	/// <summary>
	/// Transformの参照保存変数
	/// </summary>
	protected Transform transform { set; get; }
    protected virtual void Awake()
    {
        //Transform変数の参照
        transform = GetComponent<Transform>();
    }

    /// <summary>
    /// ゾンビを生成する
    /// </summary>
    /// <param name="parameter">id、体力、銅貨</param>
    /// <returns></returns>
    public virtual ZombieController CreateZombie(Tuple<int, float, long> parameter)
	{
		// Item1 is the zombie id; id 0 produces no zombie.
		if (parameter.Item1 == 0) { return null; }
		// Zero or negative health also produces no zombie.
		if (parameter.Item2 <= 0) { return null; }

		ZombieController _zombie = ObjectPoolManager.Instantiate<ZombieController>(
			m_clonedZombiePrefab, 
			transform.position
			);
		_zombie.columnNumber = columnNumber;

		StageSystemManager _stageSystemManager = Singleton<StageSystemManager>.instance;
		// The component parameters are looked up by id in the stage manager's container on every
		// call.
		ZombieComponentParameter[] _zombieComponentParameters = _stageSystemManager.zombiePropertiesContainer[parameter.Item1].m_componentParameters.ToArray();

		_zombie.GenerateComponents(_zombieComponentParameters);
		_zombie.maxHp = parameter.Item2;
		_zombie.currency = parameter.Item3;

		// Run comes last so the zombie starts with its components, health and currency already
		// set.
		_zombie.Run();

		return _zombie;
	}

	public override void OnInitialize()
    {
        m_clonedZombiePrefab = ResourceManager.GetPrefabInScene<ZombieController>();
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
    }

    public override void OnDisabled()
    {
	}
}

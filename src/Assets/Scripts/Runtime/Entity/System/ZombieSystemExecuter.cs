/*
 * Holds one maker container per spawn line, initializes them all in OnInitialize and forwards
 * spawn requests to the matching container.
 */
using Eppy;
using UnityEngine;

/// <summary>
/// ゾンビの生成する器官
/// </summary>
public class ZombieSystemExecuter : ManagedGameObject
{
	public ZombieMakerContainer[] m_zombieMakerContainers;

    private void Awake()
    {
    }

    public override void OnInitialize()
    {
        foreach (ZombieMakerContainer _zombieMakerContainer in m_zombieMakerContainers)
        {
			_zombieMakerContainer.Initialize();
		}
    }

    public override void OnDisabled()
    {
	}

	public override void OnRecycled(ManagedGameObject prefab)
    {
    }

    public int CreateZombie(int lineNumber, Tuple<int, float, long>[] array)
    {
        int _arrayIndex = lineNumber - 1;
		
		return m_zombieMakerContainers[_arrayIndex].CreateZombie(array);
    }
}

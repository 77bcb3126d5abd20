/*
 * Spawns one line of zombies, one per entry of the input array, using the maker at the same index,
 * and hands the created zombies to a pooled howling controller. Initialize must run first so that
 * the howling prefab is cached.
 */
using Eppy;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ZombieMakerContainer
{
    public ZombieMakerController[] m_zombieMakers;
    public int m_size;

    private ZombiesLineHowlingController m_zombiesLineHowlingPrefab;

    public void Initialize()
    {
        m_zombiesLineHowlingPrefab = ResourceManager.GetPrefabInScene<ZombiesLineHowlingController>();
    }

    public int CreateZombie(Eppy.Tuple<int, float, long>[] array)
    {
        ZombiesLineHowlingController _howlingController = 
            ObjectPoolManager.Instantiate<ZombiesLineHowlingController>(m_zombiesLineHowlingPrefab);

        // The array must not be longer than m_zombieMakers, since entry i uses maker i.
        List<ZombieController> _zombiesLine = new List<ZombieController>(array.Length);
        for (int i = 0; i < array.Length; ++i)
        {
            ZombieController _zombie = m_zombieMakers[i].CreateZombie(array[i]);
            // Makers return null for id 0 or non-positive health, and those entries are left out
            // of the line.
            if (!Util.IsNull(_zombie)) 
            {
                _zombiesLine.Add(_zombie);
            }
        }

        if (!Util.IsNull(_zombiesLine) && _zombiesLine.Count > 0)
        {
            _howlingController.StartHowling(_zombiesLine);
        }
        else
        {
            _zombiesLine = null;
        }

        // Returns the configured size whether or not any zombie was created.
        return m_size;
    }
}

/*
 * Spawns m_makeZombieCount pooled title zombies at distinct random board cells each time it is
 * initialized or recycled. Used cells are collected in a list that is rebuilt on initialize and
 * dropped on disable.
 */
using System.Collections.Generic;
using UnityEngine;
using Eppy;

public class TitleZombieMaker : ManagedGameObject {
    public BoardSystem m_boardSystem;
    public TitleZombieController m_zombieControllerPrefab;
    public int m_makeZombieCount;

    /// <summary>
    /// Contains finds duplicates because Tuple&lt;int, int&gt; compares items by value.
    /// </summary>
    List<Tuple<int, int>> m_forbiddenPoints;

    int m_rowLength;
    int m_columnLength;

    void Awake() {

    }

    public override void OnInitialize() {
        this.Initialize();
    }

    public override void OnRecycled(ManagedGameObject prefab) {
        this.Initialize();
    }

    public override void OnDisabled() {
        this.m_forbiddenPoints = null;
    }

    void Initialize() {
        this.m_forbiddenPoints = new List<Tuple<int, int> >(m_makeZombieCount);

        this.m_rowLength = this.m_boardSystem.rowLength;
        this.m_columnLength = this.m_boardSystem.columnLength;
        // i advances only when a new cell is found, so m_makeZombieCount must not exceed rowLength
        // * columnLength or the loop keeps retrying.
        for(int i = 0; i < this.m_makeZombieCount; ) {
            Tuple<int, int> point = new Tuple<int, int>(Random.Range(0, m_rowLength), Random.Range(0, m_columnLength));
            if(this.m_forbiddenPoints.Contains(point)) {
                continue;
            }
            this.m_forbiddenPoints.Add(point);

            Vector3 position = this.m_boardSystem.GetPosition(point.Item1, point.Item2);

            // Each zombie comes from the object pool at the chosen cell's world position.
            ObjectPoolManager.Instantiate<TitleZombieController>(this.m_zombieControllerPrefab, position);
            ++i;
        }
    }
}

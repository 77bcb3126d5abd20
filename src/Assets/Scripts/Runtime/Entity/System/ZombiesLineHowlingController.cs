/*
 * A pooled object that plays a zombie howl at a fixed, randomly chosen interval while its zombie
 * list still holds zombies. Each cycle it prunes inactive zombies, and it destroys itself back to
 * the pool once the list is empty or null. StartHowling is ignored while a cycle is running.
 * Disabling the object stops the coroutine, and initialization and recycling clear the handle so
 * that it can start again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class ZombiesLineHowlingController : ManagedGameObject
{
    //====minimum / maximum seconds between howling sounds.====
    public Vector2 m_howlingSecRandom;


    private List<ZombieController> m_zombiesLine;
    private float m_howlingPerSec;
    private WaitForSeconds m_howlingDelayWFS;
    private IEnumerator m_howlingCoroutine;

    public override void OnInitialize()
    {
        InternalInitialize();
    }

    public override void OnDisabled()
    {
        if (!Util.IsNull(m_howlingCoroutine))
        {
            StopCoroutine(m_howlingCoroutine);
            m_howlingCoroutine = null;
        }
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
        InternalInitialize();
    }

    public void StartHowling(List<ZombieController> zombiesLine)
    {
        if (Util.IsNull(m_howlingCoroutine))
        {
            // The interval is drawn once per start. For example, a range of (3, 8) might pick 5.2
            // seconds, and every howl then uses 5.2 seconds.
            m_howlingPerSec = Random.Range(m_howlingSecRandom.x, m_howlingSecRandom.y);
            // The caller's list is kept by reference, so the pruning below removes entries from
            // that same list.
            m_zombiesLine = zombiesLine;
            m_howlingDelayWFS = new WaitForSeconds(m_howlingPerSec);
            m_howlingCoroutine = CoroutineHowling();

            StartCoroutine(m_howlingCoroutine);
        }
    }

    private IEnumerator CoroutineHowling()
    {
        while (!Util.IsNull(m_zombiesLine) && m_zombiesLine.Count > 0)
        {
            // LINQ Reverse buffers the list into a separate sequence, so removing from
            // m_zombiesLine during this loop does not break the enumeration.
            foreach (ZombieController _zombie in m_zombiesLine.Reverse<ZombieController>())
            {
                if (!_zombie.ActiveSelf)
                {
                    m_zombiesLine.Remove(_zombie);
                }
            }

            // The howl still plays on a cycle whose pruning just emptied the list. The loop ends
            // only at the next check.
            SoundManager.PlayEffectZombieHowl();

            yield return m_howlingDelayWFS;
        }

        // The object returns itself to the pool once no zombies remain.
        ObjectPoolManager.Destroy(this);
    }

    private void InternalInitialize()
    {
        m_howlingCoroutine = null;
    }
}

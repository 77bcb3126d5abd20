/*
 * Runs one flamethrower burst: it spawns the flame effect, tracks the enemies inside its trigger,
 * and damages every tracked enemy once per tick for flameCount + 1 ticks. SetFlameInfo must be
 * called before Shoot, which reads the stored values. When the ticks end, it raises onDoneEvent,
 * waits out the rest of the effect's duration and returns itself to the pool. Enemies that leave
 * the trigger before the ticks end leave a lingering flame effect at their position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class FlameController : ManagedGameObject
{
    private List<TakableDamage> m_attackedList;
    private SeldevelFlameThrowerFX m_flameThrowerFXPrefab;
    private SeldevelFlameRemainFX m_flameRemainFXPrefab;
    private SeldevelFlameThrowerFX m_flameThrowerFX;

    private float m_damage;
    private float m_tickInterval;
    private int m_flameCount;
    /// <summary>
    /// Hides the inherited transform with a reference cached in Awake.
    /// </summary>
    public Transform transform { get; private set; }
    public UEventFlameController onDoneEvent { get; set; }

    private bool m_previousPauseState;
    /// <summary>
    /// Set once the damage ticks are over, so enemies that leave afterwards no longer spawn remain
    /// effects.
    /// </summary>
    private bool m_flameDone;

    private void Awake()
    {
        transform = GetComponent<Transform>();
    }

    private void Update()
    {
        if (m_previousPauseState != GameManager.GamePaused())
        {
            m_previousPauseState = GameManager.GamePaused();
            if (m_previousPauseState)
            {
                m_flameThrowerFX?.PauseFx();
            }
            else
            {
                m_flameThrowerFX?.PlayFx();
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Enemy"))
        {
            TakableDamage takeDamage = col.GetComponent<TakableDamage>();
            // The Contains check keeps an enemy from being listed, and so damaged, twice per tick.
            if (!m_attackedList.Contains(takeDamage))
            {
                m_attackedList.Add(takeDamage);
            }
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.CompareTag("Enemy"))
        {
            TakableDamage takeDamage = col.GetComponent<TakableDamage>();
            if (m_attackedList.Contains(takeDamage))
            {
                m_attackedList.Remove(takeDamage);
                // The remain effect is placed at the enemy's position, not the flame's.
                Vector2 attackedPosition = takeDamage.transform.position;
                if (!m_flameDone)
                {
                    InternalFlameRemainFX(attackedPosition);
                }
            }
        }
    }

    public override void OnInitialize()
    {
        InternalInitialize();
    }

    public override void OnDisabled()
    {
        InternalDisabled();
    }

    /// <summary>
    /// Recycling rebuilds the list and the event, so a reused flame starts with no enemies and no
    /// listeners.
    /// </summary>
    public override void OnRecycled(ManagedGameObject prefab)
    {
        InternalInitialize();
    }

    public void Shoot()
    {
        m_flameDone = false;
        InternalShootFlameThrowerFX();
        StartCoroutine(DelayForDuration(m_damage, m_tickInterval, m_flameCount));
    }

    public void SetFlameInfo(float damage, float tickInterval, int flameCount)
    {
        m_damage = damage;
        m_tickInterval = tickInterval;
        m_flameCount = flameCount;
    }

    private void InternalInitialize()
    {
        m_attackedList = new List<TakableDamage>();
        onDoneEvent = new UEventFlameController();

        m_flameThrowerFXPrefab = ResourceManager.GetPrefabInCommon<SeldevelFlameThrowerFX>();
        m_flameRemainFXPrefab = ResourceManager.GetPrefabInCommon<SeldevelFlameRemainFX>();
    }

    private void InternalShootFlameThrowerFX()
    {
        m_flameThrowerFX = ObjectPoolManager.Instantiate(m_flameThrowerFXPrefab, transform.position);
    }

    private void InternalFlameRemainFX(Vector2 _attackedPosition)
    {
        ObjectPoolManager.Instantiate(m_flameRemainFXPrefab, _attackedPosition);
    }

    private IEnumerator DelayForDuration(float damage, float tickInterval, int flameCount)
    {
        // Damage is dealt before each wait. flameCount 3 with a 0.5 s interval hits at 0, 0.5, 1.0
        // and 1.5 s and finishes at 2.0 s, plus any paused time.
        for (int i = 0; i < (flameCount + 1); ++i)
        {
            m_attackedList.ForEach(e => { e.TakeDamage(damage); });
            // While the game is paused, the coroutine waits frame by frame, which delays the next
            // tick.
            while (GameManager.GamePaused() == true)
            {
                yield return null;
            }

            yield return new WaitForSeconds(tickInterval);
        }


        m_flameDone = true;
        // PlayerFlameThrowerController listens here to start its cooldown and free the other
        // equipment.
        onDoneEvent?.Invoke(this);

        // The remaining wait is the effect duration minus the tick time: a 3 s effect after 2 s of
        // ticks leaves 1 s.
        yield return new WaitForSeconds(m_flameThrowerFXPrefab.m_duration - (flameCount + 1) * tickInterval);
        InternalDie();
    }

    private void InternalDisabled()
    {
        // Clearing listeners on disable stops a pooled flame from calling a previous owner.
        onDoneEvent.RemoveAllListeners();
    }

    private void InternalDie()
    {
        ObjectPoolManager.Destroy(this);
    }
}

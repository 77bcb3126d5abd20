/*
 * Fires the player's flamethrower by spawning a FlameController, then runs its cooldown. A shot
 * sets remainReloadingTime to the full reload time, which makes CanShooting false at once. The
 * countdown only runs after the flame's done event sets isFlameReload, so the cooldown starts when
 * the flame ends. While the flame burns, CanOtherEquipment is false.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayerFlameThrowerController : ManagedGameObject, IPlayerEquipment
{
    public float reloadTime { get; set; }
    public float remainReloadingTime { get; set; }
    public bool isFlameReload { get; private set; }
    public bool flameShootDone { get; set; }
    public UEventPlayerFlameController onChangeCurrentAmount { get; set; }

    private Transform m_transform;
    private FlameController m_flamePrefab;
    private bool m_canOtherEquipment;

    private void Awake()
    {
        m_transform = transform;
        onChangeCurrentAmount = new UEventPlayerFlameController();
    }

    private void Update()
    {
        if (IsReloading() && isFlameReload)
        {
            // Counts down by the game's delta time and raises onChangeCurrentAmount on every frame
            // of the countdown. Once the value drops below zero, it is clamped to 0 and the reload
            // flag is cleared.
            remainReloadingTime -= GameManager.GetDeltaTime();
            if (remainReloadingTime < 0f)
            {
                remainReloadingTime = 0;
                isFlameReload = false;
            }
            onChangeCurrentAmount?.Invoke(this);
        }
    }


    public override void OnDisabled()
    {
    }

    public override void OnInitialize()
    {
        m_flamePrefab = ResourceManager.GetPrefabInScene<FlameController>();
        // Reload time depends on the player's level, and Shoot reads it again on every shot.
        var _flameProperties = Singleton<PlayerManager>.instance.GetFlameProperties(Singleton<PlayerManager>.instance.level);
        reloadTime = _flameProperties.m_reloadTime;
        m_canOtherEquipment = true;
        flameShootDone = false;
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
    }


    public bool CanShooting()
    {
        if (IsReloading())
            return false;

        return true;
    }

    public float GetExecuteTime()
    {
        return 0f;
    }

    public float GetReloadTime()
    {
        return 0f;
    }

    public bool Shoot(Vector2 to)
    {
        // Damage, tick interval and tick count come from the flame properties for the current
        // player level.
        var _flameProperties = Singleton<PlayerManager>.instance.GetFlameProperties(Singleton<PlayerManager>.instance.level);
        reloadTime = _flameProperties.m_reloadTime;
        FlameController _flame = ObjectPoolManager.Instantiate(m_flamePrefab, m_transform.position, Quaternion.identity, m_transform);
        _flame.SetFlameInfo(_flameProperties.m_damage, _flameProperties.m_tickInterval, _flameProperties.m_damageCount);
        // OnFlameDestroy runs when the flame's ticks end; it starts the cooldown and frees the
        // other equipment.
        _flame.onDoneEvent.AddListener(OnFlameDestroy);
        _flame.Shoot();

        m_canOtherEquipment = false;
        remainReloadingTime = reloadTime;
        return true;
    }

    public bool IsReloading()
    {
        if (remainReloadingTime > 0f)
            return true;

        return false;
    }

    private void OnFlameDestroy(FlameController flame)
    {
        isFlameReload = true;
        m_canOtherEquipment = true;
        flameShootDone = true;
    }

    public bool CanOtherEquipment()
    {
        return m_canOtherEquipment;
    }
}

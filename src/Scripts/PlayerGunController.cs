/*
 * Fires the current weapon's magazine as a timed burst of pooled bullets, then refills the ammo
 * count over the reload time. Shoot sets the reload timer at once, so CanShooting and ChangeWeapon
 * are blocked from the first shot. Update only counts the timer down after the burst coroutine
 * sets isWeaponReload. During a burst CanOtherEquipment is false, which the other equipment checks
 * before firing. Pause freezes the latest muzzle effect and holds the burst between shots.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class PlayerGunController : ManagedGameObject, IPlayerEquipment
{
    public UEventGunController OnChangeCurrentAmmoCount { get; set; }
    /// <summary>
    /// Displayed ammo: counted down per shot and refilled gradually in Update.
    /// </summary>
    public float currentAmmoCount { get; private set; }
    public bool isWeaponReload { get; private set; }
    public bool isPlayerMove { get; set; }
    private Transform m_transform;
    private BulletController m_bulletControllerPrefab;
    private SeldevelGunFireFX m_gunFireFXPrefab;
    private SeldevelGunFireFX m_gunFireFX;
    private WeaponProperties m_currentWeapon;
    private bool m_canOtherEquipment;
    /// <summary>
    /// Full reload duration after buffs; m_reloadTime is the time still left.
    /// </summary>
    private float m_weaponReloadTime;
    private float m_reloadTime;

    private bool m_previousPauseState;

    private void Awake()
    {
        m_transform = transform;
    }

    private void Update()
    {
        if (m_previousPauseState != GameManager.GamePaused())
        {
            m_previousPauseState = GameManager.GamePaused();
            if (m_previousPauseState)
            {
                m_gunFireFX?.PauseFx();
            }
            else
            {
                m_gunFireFX?.PlayFx();
            }
        }
        
        if (IsReloading() && isWeaponReload)
        {
            m_reloadTime -= GameManager.GetDeltaTime();
            // Ammo refills linearly: 10 rounds, a 2 s reload and 1.5 s left give 10 * 0.5 / 2 =
            // 2.5.
            currentAmmoCount = m_currentWeapon.m_ammoCount * (m_weaponReloadTime - m_reloadTime) / m_weaponReloadTime;
            // Once the timer passes zero, it is clamped, the reload ends and the full count is
            // restored.
            if (m_reloadTime < 0f)
            {
                m_reloadTime = 0;
                isWeaponReload = false;
                currentAmmoCount = m_currentWeapon.m_ammoCount;
            }
            OnChangeCurrentAmmoCount?.Invoke(this);
        }
    }

    public void ChangeWeapon(WeaponProperties weapon)
    {
        // Weapon changes are ignored from the moment Shoot sets the timer until the reload ends.
        if (IsReloading())
            return;

        m_currentWeapon = weapon;

        if (Singleton<WeaponManager>.instance.ActivateWeaponBuff())
        {
            if (m_currentWeapon.m_buffIndex == Constants.BUFF_AMMOCOUNT)
            {
                // The ammo buff scales the count and rounds up: 10 rounds with a 1.25 buff give
                // 13.
                m_currentWeapon.m_ammoCount = Mathf.Ceil(m_currentWeapon.m_ammoCount * m_currentWeapon.m_buffPercent);
            }
        }

        currentAmmoCount = m_currentWeapon.m_ammoCount;
        isWeaponReload = false;
        isPlayerMove = false;
        m_canOtherEquipment = true;
        m_weaponReloadTime = m_currentWeapon.m_reloadTime;

        if (Singleton<WeaponManager>.instance.ActivateWeaponBuff())
        {
            if(m_currentWeapon.m_buffIndex == Constants.BUFF_RELOAD)
            {
                // The reload buff removes a fraction: 2 s with a 0.25 buff becomes 1.5 s.
                m_weaponReloadTime -= m_weaponReloadTime * m_currentWeapon.m_buffPercent;
            }
        }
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
        return m_weaponReloadTime;
    }

    public bool Shoot(Vector2 to)
    {
        // A zero direction fires nothing and leaves the reload timer untouched.
        if (to == Vector2.zero)
            return false;

        m_reloadTime = m_weaponReloadTime;
        // shoot and reloading.
        if (m_currentWeapon.m_shootType == ShootType.NORMAL)
        {
            StartCoroutine(ShootBullet(to, 


                true, 0f));
        }
        else if (m_currentWeapon.m_shootType == ShootType.RADIAL)
        {
            float angle = Mathf.Atan2(to.y, to.x) * Mathf.Rad2Deg;
            Vector2 shootingDirectionL = to;
            shootingDirectionL.x = Mathf.Cos((angle - 15f) * Mathf.Deg2Rad);
            shootingDirectionL.y = Mathf.Sin((angle - 15f) * Mathf.Deg2Rad);
            Vector2 shootingDirectionR = to;
            shootingDirectionR.x = Mathf.Cos((angle + 15f) * Mathf.Deg2Rad);
            shootingDirectionR.y = Mathf.Sin((angle + 15f) * Mathf.Deg2Rad);


            // Radial fires three bursts at -15, 0 and +15 degrees. Only the centre burst
            // decrements the ammo count, so each volley costs one round on the display.
            StartCoroutine(ShootBullet(to, true, 0f));
            StartCoroutine(ShootBullet(shootingDirectionL, false, 0f));
            StartCoroutine(ShootBullet(shootingDirectionR, false, 0f));
        }
        else if (m_currentWeapon.m_shootType == ShootType.SHAKE)
        {
            // Shake fires one burst whose shots each deviate by up to 2 degrees either way.
            StartCoroutine(ShootBullet(to, true, 2));
        }
        return true;
    }

    private IEnumerator ShootBullet(Vector2 launchingDirection, bool shootCountCheck, float maxRandomAngle = 0.0f)
    {
        m_canOtherEquipment = false;

        // The count is read once, so a burst fires the full magazine whatever currentAmmoCount
        // shows.
        float _ammoCount = m_currentWeapon.m_ammoCount;
        for (int i = 0; i < 1 * _ammoCount; ++i)
        {
            var shootingDirection = launchingDirection;
            float angle = Mathf.Atan2(launchingDirection.y, launchingDirection.x) * Mathf.Rad2Deg;
            // Random offset in [-max, +max]: with max 2 it draws from 0 to 4 and subtracts 2.
            float randomAngle = Random.Range(0.0f, maxRandomAngle * 2.0f);
            randomAngle -= maxRandomAngle;
            shootingDirection.x = Mathf.Cos((angle + randomAngle) * Mathf.Deg2Rad);
            shootingDirection.y = Mathf.Sin((angle + randomAngle) * Mathf.Deg2Rad);
            BulletController _bullet = ObjectPoolManager.Instantiate(m_bulletControllerPrefab, m_transform.position);
            _bullet.SetAmmoInfo(m_currentWeapon);
            _bullet.SetBulletImage(Singleton<WeaponManager>.instance.GetWeaponAmmoImage(m_currentWeapon.m_ammoType));
            _bullet.SetBulletTailImage(Singleton<WeaponManager>.instance.GetWeaponAmmoTailImage(m_currentWeapon.m_ammoType));
            _bullet.Shoot(shootingDirection);
            SoundManager.PlayEffectWeaponShoot(m_currentWeapon.m_soundIndex);

            if (shootCountCheck == true)
            {
                currentAmmoCount -= 1f;
                OnChangeCurrentAmmoCount?.Invoke(this);
            }

            // Only the latest muzzle effect is kept, and it is the one Update pauses and resumes.
            m_gunFireFX = ObjectPoolManager.Instantiate(m_gunFireFXPrefab, m_transform.position, m_transform.rotation);

            // Shots are spaced by the weapon interval; after the last shot only one frame passes.
            if ((i + 1) < _ammoCount)
            {
                yield return new WaitForSeconds(m_currentWeapon.m_interval);
            }
            else
            {
                yield return null;
            }

            while (GameManager.GamePaused() == true)
            {
                yield return null;
            }
        }

        // Ending the burst starts the reload countdown in Update and frees the other equipment. In
        // radial mode, each of the three bursts sets these flags when it ends.
        isWeaponReload = true;
        isPlayerMove = true;
        m_canOtherEquipment = true;
    }

    public override void OnInitialize()
    {
        InternalInitialize();
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
        InternalInitialize();
    }

    public override void OnDisabled()
    {
        InternalDisable();
    }

    public bool IsReloading()
    {
        if (m_reloadTime > 0f)
            return true;

        return false;
    }

    public int GetWeaponShootType()
    {
        return m_currentWeapon.m_shootType;
    }

    public bool IsEnableSupportLine()
    {
        // No support line for ammo type 2, which BulletController removes on its first enemy or
        // wall hit, or for type 3 with zero bounces, which splits on its first hit.
        if (m_currentWeapon.m_ammoType == 2)
            return false;

        if (m_currentWeapon.m_ammoType == 3)
        {
            if (m_currentWeapon.m_bounceCount == 0)
                return false;
        }
        return true;
    }

    public bool CanOtherEquipment()
    {
        return m_canOtherEquipment;
    }

    public int GetWeaponIndex()
    {
        return m_currentWeapon.m_index;
    }

    private void InternalInitialize()
    {
        m_bulletControllerPrefab = ResourceManager.GetPrefabInScene<BulletController>();
        m_gunFireFXPrefab = ResourceManager.GetPrefabInCommon<SeldevelGunFireFX>();        
        // A fresh event on every initialization drops listeners from earlier use.
        OnChangeCurrentAmmoCount = new UEventGunController();
        m_canOtherEquipment = true;
    }

    private void InternalDisable()
    {
        // InternalInitialize looks the prefabs up again when the object is recycled.
        m_bulletControllerPrefab = null;
        m_gunFireFXPrefab = null;
    }
}

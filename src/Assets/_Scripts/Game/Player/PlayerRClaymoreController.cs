/*
 * Fires a fan of bullets spread around an aim direction and keeps its own reload countdown. Shoot
 * loads the claymore stats for the player's current level from PlayerManager, starts the countdown
 * from reloadTime, and spawns one pooled BulletController per fan direction plus one explosion
 * particle at this object. Update counts the timer down with GameManager's delta time, pausing
 * once the game is over, and raises onChangeCurrentAmount each frame while reloading. OnInitialize
 * must run before Shoot, because it loads the prefabs that Shoot instantiates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerRClaymoreController : ManagedGameObject, IPlayerEquipment
{
    private Transform m_transform;
    private SeldevelExploClaymoreParticle m_exploClaymoreParticle;
    /// <summary>
    /// Shared bullet settings handed to every bullet in a volley through SetAmmoInfo.
    /// </summary>
    private WeaponProperties m_radialWeapon;
    private BulletController m_bulletControllerPrefab;
    private int m_radialAmmoCount;
    /// <summary>
    /// Spread in degrees, divided by the bullet count to get the gap between neighbouring bullets.
    /// </summary>
    private float m_maxAngle;

    public UEventRadialClaymoreController onChangeCurrentAmount { get; set; }
    public float reloadTime { get; set; }
    /// <summary>
    /// Seconds left before the next shot; Shoot sets it to reloadTime and Update lowers it to 0.
    /// </summary>
    public float remainReloadingTime { get; set; }

    void Awake()
    {
        m_transform = transform;
        onChangeCurrentAmount = new UEventRadialClaymoreController();
    }

    void Update()
    {
        // Ticks only while time remains and the game is running, so the event stops firing once
        // the timer reaches 0.
        if (IsReloading() && GameManager.IsGameOver() == false)
        {
            remainReloadingTime -= GameManager.GetDeltaTime();
            // Clamped so the value never goes below 0, which also ends IsReloading on the next
            // check.
            if (remainReloadingTime < 0.0f)
                remainReloadingTime = 0.0f;

            if (onChangeCurrentAmount != null)
                onChangeCurrentAmount.Invoke(this);
        }
    }

    public bool CanOtherEquipment()
    {
        return true;
    }

    /// <summary>
    /// False while any reload time remains.
    /// </summary>
    public bool CanShooting()
    {
        if (IsReloading())
            return false;
        return true;
    }

    /// <summary>
    /// Reports 0; the cooldown this class uses is held in reloadTime and remainReloadingTime.
    /// </summary>
    public float GetExecuteTime()
    {
        return 0.0f;
    }

    public float GetReloadTime()
    {
        return 0.0f;
    }

    public override void OnDisabled()
    {

    }

    public override void OnInitialize()
    {
        m_exploClaymoreParticle = ResourceManager.GetPrefabInCommon<SeldevelExploClaymoreParticle>();
        m_bulletControllerPrefab = ResourceManager.GetPrefabInScene<BulletController>();

        EquipmentClaymoreProperties claymoreInfo = PlayerManager.instance.GetClaymoreProperties (PlayerManager.instance.level);
        SetRadialClaymoreLevelData (claymoreInfo.m_damage, claymoreInfo.m_ammoSize, claymoreInfo.m_speed, claymoreInfo.m_ammoCount, claymoreInfo.m_angle, claymoreInfo.m_reloadTime);
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {

    }

    /// <summary>
    /// Stores the fan layout and the bullet stats; time becomes reloadTime and takes effect at the
    /// next Shoot.
    /// </summary>
    public void SetRadialClaymoreLevelData(float damage, float size, float speed, int count, float angle, float time)
    {
        m_radialAmmoCount = count;
        m_maxAngle = angle;

        m_radialWeapon.m_damage = damage;
        m_radialWeapon.m_ammoSize = size;
        // The cast truncates, so a speed of 7.9 becomes 7.
        m_radialWeapon.m_speed = (int)speed;
        m_radialWeapon.m_ammoType = 2;
        reloadTime = time;
    }

    /// <summary>
    /// Shoot does not check IsReloading itself, so a call during reload still fires and restarts
    /// the countdown; it always returns true.
    /// </summary>
    public bool Shoot(Vector2 to)
    {
        // Stats are re-read on every shot, so a level change since OnInitialize takes effect.
        EquipmentClaymoreProperties claymoreInfo = PlayerManager.instance.GetClaymoreProperties (PlayerManager.instance.level);
        SetRadialClaymoreLevelData (claymoreInfo.m_damage, claymoreInfo.m_ammoSize, claymoreInfo.m_speed, claymoreInfo.m_ammoCount, claymoreInfo.m_angle, claymoreInfo.m_reloadTime);

        remainReloadingTime = this.reloadTime;

        this.RadialShoot (to, m_radialAmmoCount);
        return true;
    }

    private bool IsReloading()
    {
        if (remainReloadingTime > 0.0f)
            return true;

        return false;
    }

    /// <summary>
    /// The bullet is spawned and shot before the first yield, so it fires in the same frame that
    /// StartCoroutine is called.
    /// </summary>
    IEnumerator ShootSplitUp(Vector2 launchingDirection)
    {
        BulletController _bullet = ObjectPoolManager.Instantiate (m_bulletControllerPrefab,  m_transform.position);

        _bullet.SetAmmoInfo (m_radialWeapon);

        _bullet.Shoot(launchingDirection);
        yield return null;
    }

    private void RadialShoot(Vector2 dir, int AmmoCount)
    {
        List<Vector2> dirList = new List<Vector2> (AmmoCount);
        float nowAngle = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg;
        // The gap between neighbours is the spread divided by the count, capped at the spread; for
        // example, 60 degrees and 5 bullets give 12.
        float tempAngle = Mathf.Clamp (m_maxAngle / AmmoCount, 0.0f, m_maxAngle);
        int testCount;
        Vector2 tempDir = Vector2.zero;

        // Odd counts keep the aim as the centre bullet and add pairs at plus and minus 1, 2 and
        // more steps; for example, 5 bullets at 12 degrees around 90 go to 90, 78, 102, 66 and
        // 114.
        if (AmmoCount % 2 == 1)
        {
            testCount = (AmmoCount - 1) / 2;
            dirList.Add(dir);
            for (int i = 0; i < testCount; ++i)
            {
                tempDir.x = Mathf.Cos((nowAngle - (tempAngle * (i + 1))) * Mathf.Deg2Rad);
                tempDir.y = Mathf.Sin((nowAngle - (tempAngle * (i + 1))) * Mathf.Deg2Rad);
                dirList.Add(tempDir);

                tempDir.x = Mathf.Cos((nowAngle + (tempAngle * (i + 1))) * Mathf.Deg2Rad);
                tempDir.y = Mathf.Sin((nowAngle + (tempAngle * (i + 1))) * Mathf.Deg2Rad);
                dirList.Add(tempDir);
            }
        }
        else
        {
            // Even counts have no centre bullet: the first sits half a step below the aim and
            // becomes the new base, pairs are added around that base, and a last one at base plus
            // count/2 steps closes the fan; for example, 4 bullets at 15 degrees around 90 give
            // 82.5, 67.5, 97.5 and 112.5.
            int testCount2 = (AmmoCount) / 2;
            Vector2 tempDir2 = dir;
            tempDir2.x = Mathf.Cos((nowAngle - (tempAngle / 2.0f)) * Mathf.Deg2Rad);
            tempDir2.y = Mathf.Sin((nowAngle - (tempAngle / 2.0f)) * Mathf.Deg2Rad);
            nowAngle = Mathf.Atan2(tempDir2.y, tempDir2.x) * Mathf.Rad2Deg;
            dirList.Add(tempDir2);
            for (int i = 0; i < testCount2 - 1; ++i)
            {
                tempDir.x = Mathf.Cos((nowAngle - (tempAngle * (i + 1))) * Mathf.Deg2Rad);
                tempDir.y = Mathf.Sin((nowAngle - (tempAngle * (i + 1))) * Mathf.Deg2Rad);
                dirList.Add(tempDir);

                tempDir.x = Mathf.Cos((nowAngle + (tempAngle * (i + 1))) * Mathf.Deg2Rad);
                tempDir.y = Mathf.Sin((nowAngle + (tempAngle * (i + 1))) * Mathf.Deg2Rad);
                dirList.Add(tempDir);
            }
            tempDir.x = Mathf.Cos((nowAngle + (tempAngle * (testCount2))) * Mathf.Deg2Rad);
            tempDir.y = Mathf.Sin((nowAngle + (tempAngle * (testCount2))) * Mathf.Deg2Rad);
            dirList.Add(tempDir);
        }

        foreach (var p in dirList)
        {
            StartCoroutine (ShootSplitUp (p));
        }

        // One explosion per volley, whatever the bullet count.
        ObjectPoolManager.Instantiate (m_exploClaymoreParticle, this.transform.position);
    }
}

/*
 * Moves a pooled bullet along its Rigidbody2D velocity and decides, on each collision, whether it
 * deals damage, spawns hit effects, returns to the pool or splits into a fan of smaller bullets. A
 * shooter must call SetAmmoInfo before Shoot, because Shoot scales the direction by the speed that
 * SetAmmoInfo stores. Ammo type 2 is removed on its first enemy or wall hit. Type 3 counts down
 * bounces and then splits into type 999 bullets that share its damage. Update handles pause by
 * freezing the rigidbody and restoring its saved motion.
 */
using System.Collections;
using UnityEngine;

public class BulletController : ManagedGameObject
{
    public SpriteRenderer m_bulletTailImg;
    public Transform m_trailImage;

    private SpriteRenderer m_bulletImg;
    private Rigidbody2D m_rigidbody;
    private Transform m_transform;
    private float m_damage;
    private float m_moveSpeed;
    private int m_ammoType;
    /// <summary>
    /// Remaining bounces for ammo type 3. It is reset to -1 on init and recycle and is only loaded
    /// from the weapon when the ammo type is 3.
    /// </summary>
    private int m_bounceCount;
    private int m_ammoSplitCount;
    /// <summary>
    /// Weapon data handed on to split bullets. For ammo type 3 its ammo type and size are
    /// overwritten, so children spawned from it become type 999 at scale 1.
    /// </summary>
    private WeaponProperties m_splitUpWeapon;
    private BulletController m_bulletControllerPrefab;
    public TrailRenderer m_trailRenderer;

    /// <summary>
    /// Last seen pause state. Update compares against it, so the freeze or restore runs once per
    /// transition, not every frame.
    /// </summary>
    private bool m_previousPauseState;
    /// <summary>
    /// Velocity and angular velocity are saved at pause so they can be put back once simulation is
    /// turned on again.
    /// </summary>
    private Vector3 m_saveVelocity;
    private float m_saveAngularVelocity;

    private void Update()
    {
        if (m_previousPauseState != GameManager.GamePaused())
        {
            m_previousPauseState = GameManager.GamePaused();
            if (m_previousPauseState)
            {
                m_saveVelocity = m_rigidbody.velocity;
                m_saveAngularVelocity = m_rigidbody.angularVelocity;
                m_rigidbody.simulated = false;
            }
            else
            {
                m_rigidbody.simulated = true;
                m_rigidbody.velocity = m_saveVelocity;
                m_rigidbody.angularVelocity = m_saveAngularVelocity;
                m_rigidbody.WakeUp();
            }
        }


        // Turns the bullet and its trail to face the direction of travel. The -90 offset lines up
        // the sprite's up axis with the velocity: velocity (0,1) gives an angle of 90 and a
        // rotation of 0.
        Vector2 vel = m_rigidbody.velocity.normalized;
        float angle = Mathf.Atan2(vel.y, vel.x) * Mathf.Rad2Deg;
        m_transform.rotation = Quaternion.Euler(0, 0, angle - 90);
        m_trailImage.rotation = Quaternion.Euler(0, 0, angle - 90);
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        var collider = col.collider;
        // A ground hit returns the bullet to the pool. A wall hit only spawns sparks and leaves
        // the bullet to the ammo-type rules below.
        if (collider.CompareTag("Ground"))
        {
            InternalDie();
        }
        else if (collider.CompareTag("Wall"))
        {
            GameFXManager.RequestBulletSparkFX(col.contacts[0].point);
        }
        else if (collider.CompareTag("Enemy"))
        {
            SoundManager.PlayEffectBulletHit();
            // Ammo type 3 deals no damage itself; its damage comes from the split bullets it
            // spawns.
            if (m_ammoType != 3)
            {
                TakableDamage takeDamage = collider.GetComponent<TakableDamage>();
                if (!Util.IsNull(takeDamage))
                    takeDamage?.TakeDamage(m_damage);
            }

            // The layer picks the hit effect. Slime enemies get a hole effect on their transform
            // plus one at the contact point, and the bullet stops. Freeze-layer enemies get
            // sparks, and any other enemy gets a bullet hole.
            if (collider.gameObject.layer == Layers.SLIMENumber) //slime
            {
                GameFXManager.RequestSlimeBulletHoleFX(collider.transform);
                GameFXManager.RequestBulletHoleFX(col.contacts[0].point);
                InternalDie();
            }
            else if (collider.gameObject.layer == Layers.FREEZENumber)
            {
                GameFXManager.RequestBulletSparkFX(col.contacts[0].point);
            }
            else
            {
                GameFXManager.RequestBulletHoleFX(col.contacts[0].point);
            }
        }

        // Slime-layer hits skip the ammo-type handling, since a slime enemy hit has already
        // returned the bullet to the pool above.
        if (collider.gameObject.layer != Layers.SLIMENumber)
        {
            // Ammo type 1 has no extra collision behaviour and is not removed here.
            if (m_ammoType == 1)
            {
            }
            else if (m_ammoType == 2)
            {
                // Type 2 sits on the NoBounce layer and is returned to the pool on its first enemy
                // or wall hit.
                if (collider.CompareTag("Enemy") || collider.CompareTag("Wall"))
                {
                    ObjectPoolManager.Destroy(this);
                }
            }
            else if (m_ammoType == 3)
            {
                if (collider.CompareTag("Enemy") || collider.CompareTag("Wall"))
                {
                    // The split happens on the hit that finds the count at zero. A bounce count of
                    // 2 splits on the third enemy or wall hit (2 -> 1 -> 0 -> split), with the fan
                    // centred on the current velocity direction.
                    if (m_bounceCount == 0)
                    {
                        var velocity = m_rigidbody.velocity.normalized;
                        AmmoSplitUp(velocity, m_ammoSplitCount);

                        ObjectPoolManager.Destroy(this);
                    }
                    // TakeBounce receives the count before it is decremented.
                    Singleton<GameGUIManager>.instance.TakeBounce(m_transform.position, m_bounceCount);
                    --m_bounceCount;
                }
            }
        }
    }

    public override void OnDisabled()
    {
    }

    public override void OnInitialize()
    {
        m_bulletImg = GetComponent<SpriteRenderer>();
        m_rigidbody = GetComponent<Rigidbody2D>();
        m_transform = transform;
        // The trail's sorting layer is set once here, and recycled bullets keep it.
        m_trailRenderer.sortingLayerName = "UI";

        // Split bullets are spawned from this scene prefab.
        m_bulletControllerPrefab = ResourceManager.GetPrefabInScene<BulletController>();
        m_bounceCount = -1;
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
        // Recycled bullets go back to unit scale and no bounces. SetAmmoInfo then sets the real
        // size and, for ammo type 3, the bounce count.
        m_transform.localScale = Vector3.one;
        m_bounceCount = -1;
    }

    public void Shoot(Vector2 to)
    {
        // Velocity is direction times the speed from SetAmmoInfo, so the direction's length scales
        // the speed. The directions built by the gun and split code are unit vectors (cos, sin).
        m_rigidbody.velocity = to * m_moveSpeed;
    }

    public void SetAmmoInfo(WeaponProperties weapon)
    {
        m_splitUpWeapon = weapon;
        // Damage grows linearly with weapon level. Base 10, increase 2.5 and level 4 give 10 + 2.5
        // * 3 = 17.5, which rounds up to 18.
        float ammoDamage = weapon.m_damage + weapon.m_increaseDamage * (Singleton<PlayerManager>.instance.GetPlayerWeaponLevel(weapon.m_weaponType, weapon.m_index) - 1);
        m_damage = Mathf.Ceil(ammoDamage);

        if (Singleton<WeaponManager>.instance.ActivateWeaponBuff())
        {
            if (weapon.m_buffIndex == Constants.BUFF_DAMAGE)
            {
                // The damage buff multiplies the unrounded value: 17.5 with a 1.2 buff gives 21,
                // not 18 * 1.2.
                m_damage = Mathf.Ceil(ammoDamage * weapon.m_buffPercent);
            }
        }

        m_moveSpeed = weapon.m_speed;
        m_ammoType = weapon.m_ammoType;
        m_transform.localScale = Vector2.one * weapon.m_ammoSize;
        if (m_ammoType == 3)
        {
            m_splitUpWeapon.m_ammoType = 999;
            m_splitUpWeapon.m_ammoSize = 1;
            m_bounceCount = weapon.m_bounceCount;
            m_ammoSplitCount = weapon.m_ammoSplitCount;
        }
        else if (m_ammoType == 999)
        {
            // Split bullets divide the level-scaled damage by the split count: 18 split 5 ways
            // gives ceil(3.6) = 4 each.
            m_damage = Mathf.Ceil(m_damage / m_splitUpWeapon.m_ammoSplitCount);
        }

        // Type 2 bullets go on the NoBounce layer; every other type goes on the Bullet layer.
        if (m_ammoType == 2)
        {
            this.gameObject.layer = LayerMask.NameToLayer("NoBounce");
        }
        else
        {
            this.gameObject.layer = LayerMask.NameToLayer("Bullet");
        }
    }

    public void SetBulletImage(Sprite bulletImg)
    {
        m_bulletImg.sprite = bulletImg;
    }

    public void SetBulletTailImage(Sprite bulletTailImg)
    {
        m_bulletTailImg.sprite = bulletTailImg;
    }

    /// <summary>
    /// The bullet is spawned at once when StartCoroutine is called, because a coroutine runs up to
    /// its first yield immediately. The children therefore exist before the parent is returned to
    /// the pool, and they use ammo image index 1.
    /// </summary>
    private IEnumerator ShootSplitUp(Vector2 launchingDirection)
    {
        BulletController _bullet = ObjectPoolManager.Instantiate(m_bulletControllerPrefab, m_transform.position);
        _bullet.SetAmmoInfo(m_splitUpWeapon);
        _bullet.SetBulletImage(Singleton<WeaponManager>.instance.GetWeaponAmmoImage(1));
        _bullet.SetBulletTailImage(Singleton<WeaponManager>.instance.GetWeaponAmmoTailImage(1));
        _bullet.Shoot(launchingDirection);
        yield return null;
    }

    private void AmmoSplitUp(Vector2 dir, int AmmoCount)
    {
        var _AmmoList = new System.Collections.Generic.List<Vector2>(AmmoCount);

        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        // Spacing is 360 / count capped at 30 degrees, so a fan of 5 is spread 30 degrees apart
        // instead of 72.
        float during = Mathf.Clamp(360f / AmmoCount, 0, 30);
        Vector2 vector = Vector2.zero;
        // Odd counts put one bullet on the travel direction and pairs either side: 5 bullets land
        // at -60, -30, 0, +30 and +60 degrees.
        if (AmmoCount % 2 == 1)
        {
            //Odd case
            var halfCount = (AmmoCount - 1) / 2;
            _AmmoList.Add(dir);
            for (int i = 0; i < halfCount; ++i)
            {
                vector.x = Mathf.Cos((angle - during * (i + 1)) * Mathf.Deg2Rad);
                vector.y = Mathf.Sin((angle - during * (i + 1)) * Mathf.Deg2Rad);
                _AmmoList.Add(vector);

                vector.x = Mathf.Cos((angle + during * (i + 1)) * Mathf.Deg2Rad);
                vector.y = Mathf.Sin((angle + during * (i + 1)) * Mathf.Deg2Rad);
                _AmmoList.Add(vector);
            }
        }
        else
        {
            //Even case
            var halfCount = AmmoCount / 2;
            // Even counts have no centre bullet. The first is offset by half a step and the base
            // angle moves with it, so 4 bullets land at -45, -15, +15 and +45 degrees, and 2 land
            // at -15 and +15.
            var vector2 = dir;
            vector2.x = Mathf.Cos((angle - (during / 2)) * Mathf.Deg2Rad);
            vector2.y = Mathf.Sin((angle - (during / 2)) * Mathf.Deg2Rad);
            angle = Mathf.Atan2(vector2.y, vector2.x) * Mathf.Rad2Deg;
            _AmmoList.Add(vector2);

            for (int i = 0; i < halfCount - 1; ++i)
            {
                vector.x = Mathf.Cos((angle - during * (i + 1)) * Mathf.Deg2Rad);
                vector.y = Mathf.Sin((angle - during * (i + 1)) * Mathf.Deg2Rad);
                _AmmoList.Add(vector);

                vector.x = Mathf.Cos((angle + during * (i + 1)) * Mathf.Deg2Rad);
                vector.y = Mathf.Sin((angle + during * (i + 1)) * Mathf.Deg2Rad);
                _AmmoList.Add(vector);
            }

            // The last bullet closes the fan on the positive side, halfCount steps from the
            // shifted base angle.
            vector.x = Mathf.Cos((angle + during * halfCount) * Mathf.Deg2Rad);
            vector.y = Mathf.Sin((angle + during * halfCount) * Mathf.Deg2Rad);
            _AmmoList.Add(vector);
        }

        SoundManager.PlayEffectWeaponHeavy024Explo();
        foreach (Vector2 direction in _AmmoList)
        {
            // Each direction gets its own coroutine, and all of them are started within this call.
            StartCoroutine(ShootSplitUp(direction));
        }
    }

    private void InternalDie()
    {
        ObjectPoolManager.Destroy(this);
    }
}

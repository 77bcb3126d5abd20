/*
 * Spawns pooled visual effects on request through static methods that forward to the singleton
 * instance; a request does nothing when no instance exists. Initialize must run first, because it
 * loads the prefabs, the fx canvas and the tracking lists. Until it has run, bullet requests are
 * ignored. Bullet hole and bullet spark effects are each limited to one spawn per 0.1 seconds of
 * game time: a spawn clears an enable flag, and Update sets it again once the delay has elapsed.
 * Update also pauses and resumes the tracked bullet effects whenever the game's pause state
 * changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameFXManager : Singleton<GameFXManager>
{
    /// <summary>
    /// Nothing here removes entries. The pool can hand back an instance that is already listed,
    /// which is why every add checks Contains first.
    /// </summary>
    private List<SeldevelExploBulletHoleFX> m_bulletHoleFXControllers;
    private SceneMainCanvasController m_fxCanvas;
    private SeldevelScreenDamageFX m_screenDamageFXPrefab;
    /// <summary>
    /// This holds the last screen-damage effect, so a new one is spawned only when none exists or
    /// the previous one is inactive.
    /// </summary>
    private SeldevelScreenDamageFX m_screenDamageController;
    private SeldevelExploBulletHoleFX m_bulletHoleFXPrefab;

    private List<SeldevelBulletWSparkFX> m_bulletSparkFXControllers;
    private SeldevelBulletWSparkFX m_bulletSparkFXPrefab;

    private SeldevelUISkillFx m_rechargedSkillFXPrefab;
    private SeldevelSlimeBulletHoleSpritesFX m_slimeBulletHolePrefab;

    /// <summary>
    /// delay time for bullet effect (standard 0.1f)
    /// </summary>
    private float m_bulletHoleDelay;

    /// <summary>
    /// current delay time for bullet effect
    /// </summary>
    private float m_bulletHoleCurrentDelay;

    /// <summary>
    /// bullet hole effect check flag
    /// </summary>
    private bool m_bulletHoleFXEnable;

    /// <summary>
    /// delay time for bullet spark effect (standard 0.1f)
    /// </summary>
    private float m_bulletSparkDelay;

    /// <summary>
    /// current delay time for bulley spark effect
    /// </summary>
    private float m_bulletSparkCurrentDelay;

    /// <summary>
    /// bullet spark effect check flag
    /// </summary>
    private bool m_bulletSparkFXEnable;

    /// <summary>
    /// track pause state for enabling/disabling effects
    /// </summary>
    private bool m_prevGameState;

    public static void Initialize()
    {
        // Requests that arrive before this call find null prefabs and lists, and the bullet
        // effects stay disabled.
        Singleton<GameFXManager>.instance?.InternalInitialize();
    }

    public static void RequestScreenDamageFX()
    {
        Singleton<GameFXManager>.instance?.InternalPlayScreenDamage();
    }

    public static void RequestBulletHoleFX(Vector2 point)
    {
        Singleton<GameFXManager>.instance?.InternalPlayBulletHoleFX(point);
    }

    public static void RequestBulletSparkFX(Vector2 point)
    {
        Singleton<GameFXManager>.instance?.InternalPlayBulletSparkFX(point);
    }

    public static void RequestRechargedSkillFX(Vector2 point, Transform transform)
    {
        Singleton<GameFXManager>.instance?.InternalPlayRechargedSkillFX(point, transform);
    }

    public static void RequestSlimeBulletHoleFX(Transform transform)
    {
        Singleton<GameFXManager>.instance?.InternalRequestSlimeBulletHoleFX(transform);
    }

    public static void ChangeToScreenFXLayer()
    {
        Singleton<GameFXManager>.instance?.InternalChangeToScreenFXLayer();
    }

    public static void ChangeToUITopFXLayer()
    {
        Singleton<GameFXManager>.instance?.InternalChangeToUITopFXLayer();
    }

    protected override void Awake()
    {
        base.Awake();
    }

    private void Update()
    {
        bool currentPaused = GameManager.GamePaused();

        // Pause/Resume active effects when game state changes
        if (m_prevGameState != currentPaused)
        {
            if (currentPaused)
            {
                // Pause all active effects
                if (!Util.IsNull(m_bulletHoleFXControllers) && m_bulletHoleFXControllers.Count > 0)
                {
                    m_bulletHoleFXControllers.ForEach(e => e.PauseFx());
                }
                if (!Util.IsNull(m_bulletSparkFXControllers) && m_bulletSparkFXControllers.Count > 0)
                {
                    m_bulletSparkFXControllers.ForEach(e => e.PauseFx());
                }
            }
            else
            {
                // Resume all active effects
                if (!Util.IsNull(m_bulletHoleFXControllers) && m_bulletHoleFXControllers.Count > 0)
                {
                    m_bulletHoleFXControllers.ForEach(e => e.PlayFx());
                }
                if (!Util.IsNull(m_bulletSparkFXControllers) && m_bulletSparkFXControllers.Count > 0)
                {
                    m_bulletSparkFXControllers.ForEach(e => e.PlayFx());
                }
            }
            m_prevGameState = currentPaused;
        }

        // delay bulletHole fx but not when it's paused
        if (!currentPaused && !m_bulletHoleFXEnable)
        {
            m_bulletHoleCurrentDelay -= GameManager.GetDeltaTime();
            if (m_bulletHoleCurrentDelay <= 0)
            {
                m_bulletHoleCurrentDelay = m_bulletHoleDelay;
                m_bulletHoleFXEnable = true;
            }
        }

        // delay bulletSpark fx
        if (!currentPaused && !m_bulletSparkFXEnable)
        {
            m_bulletSparkCurrentDelay -= GameManager.GetDeltaTime();
            if (m_bulletSparkCurrentDelay <= 0)
            {
                m_bulletSparkCurrentDelay = m_bulletSparkDelay;
                m_bulletSparkFXEnable = true;
            }
        }
    }

    private void InternalInitialize()
    {
        // The fx canvas is taken from the pool as managed object 0, and screen-damage effects are
        // parented to it.
        m_fxCanvas = ObjectPoolManager.GetManagedObject<SceneMainCanvasController>(0);

        m_screenDamageFXPrefab = ResourceManager.GetPrefabInCommon<SeldevelScreenDamageFX>();
        m_bulletHoleFXPrefab = ResourceManager.GetPrefabInCommon<SeldevelExploBulletHoleFX>();
        m_bulletSparkFXPrefab = ResourceManager.GetPrefabInCommon<SeldevelBulletWSparkFX>();
        m_rechargedSkillFXPrefab = ResourceManager.GetPrefabInCommon<SeldevelUISkillFx>();
        m_slimeBulletHolePrefab = ResourceManager.GetPrefabInCommon<SeldevelSlimeBulletHoleSpritesFX>();

        // This has to come after the prefab loads, because it writes into the recharged-skill
        // prefab.
        InternalChangeToUITopFXLayer();

        m_screenDamageController = null;
        m_bulletHoleFXControllers = new List<SeldevelExploBulletHoleFX>();
        m_bulletSparkFXControllers = new List<SeldevelBulletWSparkFX>();

        // The flags start false, so the first bullet hole and the first spark each become
        // available only after 0.1 s.
        m_bulletHoleDelay = 0.1f;
        m_bulletHoleCurrentDelay = m_bulletHoleDelay;
        m_bulletHoleFXEnable = false;

        m_bulletSparkDelay = 0.1f;
        m_bulletSparkCurrentDelay = m_bulletSparkDelay;
        m_bulletSparkFXEnable = false;
    }
   
    /// <summary>
    /// play ScreenDamage Fx coming by stage boss or challenge boss
    /// </summary>
    private void InternalPlayScreenDamage()
    {
        // The condition comes down to "none stored, or the stored one is inactive". Requests made
        // while a screen-damage effect is active are dropped.
        if (Util.IsNull(m_screenDamageController) ||
            (!Util.IsNull(m_screenDamageController) && !m_screenDamageController.ActiveSelf))
        {
            SeldevelScreenDamageFX effectfx = ObjectPoolManager.Instantiate<SeldevelScreenDamageFX>(m_screenDamageFXPrefab, m_fxCanvas.transform.position, m_fxCanvas.transform);

            if (!Util.IsNull(effectfx))
            {
                m_screenDamageController = effectfx;
            }
        }
    }

    /// <summary>
    /// play BulletHole Fx coming by player's attack
    /// </summary>
    private void InternalPlayBulletHoleFX(Vector2 point)
    {
        // A request made while the flag is false, during the cooldown, is dropped, not queued. A
        // successful spawn clears the flag again.
        if (!Util.IsNull(m_bulletHoleFXPrefab) && !Util.IsNull(m_bulletHoleFXControllers) && m_bulletHoleFXEnable)
        {
            // A null parent leaves the effect unparented at the world point.
            SeldevelExploBulletHoleFX effectfx = ObjectPoolManager.Instantiate<SeldevelExploBulletHoleFX>(m_bulletHoleFXPrefab, point, null);
            if (!Util.IsNull(effectfx))
            {
                if (!m_bulletHoleFXControllers.Contains(effectfx))
                    m_bulletHoleFXControllers.Add(effectfx);
                m_bulletHoleFXEnable = false;
            }
        }
    }

    /// <summary>
    /// play BulletSpark Fx coming by player's attack
    /// </summary>
    private void InternalPlayBulletSparkFX(Vector2 point)
    {
        if (!Util.IsNull(m_bulletSparkFXPrefab) && !Util.IsNull(m_bulletSparkFXControllers) && m_bulletSparkFXEnable)
        {
            // The spark works like the bullet hole, with its own flag, delay and tracking list.
            SeldevelBulletWSparkFX effectfx = ObjectPoolManager.Instantiate<SeldevelBulletWSparkFX>(m_bulletSparkFXPrefab, point, null);
            if (!Util.IsNull(effectfx))
            {
                if (!m_bulletSparkFXControllers.Contains(effectfx))
                    m_bulletSparkFXControllers.Add(effectfx);
                m_bulletSparkFXEnable = false;
            }
        }
    }

    private void InternalPlayRechargedSkillFX(Vector2 point, Transform transform)
    {
        if (!Util.IsNull(m_rechargedSkillFXPrefab))
        {
            // These instances are not tracked, so Update does not pause or resume them.
            ObjectPoolManager.Instantiate<SeldevelUISkillFx>(m_rechargedSkillFXPrefab, point, transform);
        }
    }

    /// <summary>
    /// change recharged skillfx's sorting layer to screen
    /// </summary>
    private void InternalChangeToScreenFXLayer()
    {
        // Setting the prefab field affects later spawns. Instances the pool already holds are
        // moved to the Screen layer one by one.
        m_rechargedSkillFXPrefab.m_sortingLayerName = "Screen";

        var rechargedSkillFXList = ObjectPoolManager.GetManagedObjects<SeldevelUISkillFx>(true);
        if (!Util.IsNull(rechargedSkillFXList) && rechargedSkillFXList.Count > 0)
        {
            foreach (var rechargedSkillFX in rechargedSkillFXList)
            {
                rechargedSkillFX.SetSortingLayer("Screen");
            }
        }
    }

    /// <summary>
    /// change recharged skillfx's sorting layer to UITop
    /// </summary>
    private void InternalChangeToUITopFXLayer()
    {
        // Only the prefab is changed here, so instances already spawned keep whatever layer they
        // had.
        m_rechargedSkillFXPrefab.m_sortingLayerName = "UI Top";
    }

    private void InternalRequestSlimeBulletHoleFX(Transform slimeTransform)
    {
        // The effect is parented to the slime's transform and starts at its position, so it
        // follows the slime.
        var slimeBulletHole = ObjectPoolManager.Instantiate<SeldevelSlimeBulletHoleSpritesFX>(m_slimeBulletHolePrefab, slimeTransform.position, slimeTransform);
        slimeBulletHole.SetRandomPosition();
    }
}

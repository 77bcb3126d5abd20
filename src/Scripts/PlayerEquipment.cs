/*
 * Routes player input to the selected gun, the claymore and the flamethrower, and keeps the aiming
 * line and avatar direction in step with it. Pointer down configures the direction calculator and
 * prediction line from the selected gun, then draws the line; dragging redraws it. Each shoot
 * method checks that its equipment is not reloading and that the others allow use, then stores it
 * in m_playerEquipment, which IsWeaponShootDone and CanOtherEquipment later query. Update colours
 * the line green only when that equipment and the selected gun are ready and the player has moved.
 */
using UnityEngine;

public class PlayerEquipment : ManagedGameObject
{
    public PlayerRClaymoreController m_playerRadialClayMore;
    public PlayerFlameThrowerController m_playerFlameThrower;
    public PlayerGunController m_playerRifleGun;
    public PlayerGunController m_playerHeavyGun;
    public PlayerGunController m_playerMachineGun;
    public PredictionLineController m_predictionLineController;
    public DirectionCalculator m_directionCalculator;
    /// <summary>
    /// Created in Awake, so it exists before Update or any pointer event uses it.
    /// </summary>
    public UEventVector2 m_playerDirectionChanged;
    public bool playerMoveDone { get; set; }
    /// <summary>
    /// One of the three gun type constants. It picks the gun in GetPlayerGun, which returns null
    /// for any other value.
    /// </summary>
    public int selectWeaponSlotType { get; private set; }
    private Transform m_transform;
    /// <summary>
    /// The equipment last chosen by a shoot method, or the selected gun after initialization.
    /// </summary>
    private IPlayerEquipment m_playerEquipment;

    private void Awake()
    {
        m_playerDirectionChanged = new UEventVector2();
        m_transform = transform;
    }

    private void Update()
    {
        if(IsWeaponShootDone() && playerMoveDone)
        {
            m_predictionLineController.SetPredictionLineColor(Color.green);
        }
        else
        {
            m_predictionLineController.SetPredictionLineColor(Color.red);
        }
    }

    /// <summary>
    /// The slot is selected even when ChangeWeapon ignores the new weapon because the gun is
    /// reloading.
    /// </summary>
    public void ChangeRifleWeapon(WeaponProperties weapon)
    {
        m_playerRifleGun.ChangeWeapon(weapon);
        selectWeaponSlotType = Constants.WEAPON_TYPE_RIFLE;
    }

    public void ChangeHeavyWeapon(WeaponProperties weapon)
    {
        m_playerHeavyGun.ChangeWeapon(weapon);
        selectWeaponSlotType = Constants.WEAPON_TYPE_HEAVY;
    }

    public void ChangeMachineWeapon(WeaponProperties weapon)
    {
        m_playerMachineGun.ChangeWeapon(weapon);
        selectWeaponSlotType = Constants.WEAPON_TYPE_MACHINE;
    }

    public bool ShootPlayerGun(Vector2 to)
    {
        // This is the same zero-vector call HideDrawPredictionLine makes to clear the line before
        // the shot.
        DrawPredictionLine(Vector2.zero);
        m_playerEquipment = GetPlayerGun(selectWeaponSlotType);
        if (m_playerEquipment.CanShooting() == false)
            return false;

        // A gun cannot fire while the claymore or the flamethrower is still in use.
        if (m_playerRadialClayMore.CanOtherEquipment() == false || m_playerFlameThrower.CanOtherEquipment() == false)
            return false;

        // Returns the gun's own result, which is false for a zero direction.
        return m_playerEquipment.Shoot(m_directionCalculator.GetShootDirection(to, m_transform.position));
    }

    public bool HideDrawPredictionLine()
    {
        DrawPredictionLine(Vector2.zero);
        return false;
    }

    public void PlayerPointerDown(Vector2 v)
    {
        PlayerGunController playerGunController = GetPlayerGun(selectWeaponSlotType);
        // Shoot type and support-line setting come from the selected gun's current weapon, so they
        // follow weapon changes on the next press.
        m_directionCalculator.SetMinimumAngle(playerGunController.GetWeaponShootType());
        m_predictionLineController.SetWeaponShootType(playerGunController.GetWeaponShootType());
        m_predictionLineController.SetEnableSupportLine(playerGunController.IsEnableSupportLine());

        DrawPredictionLine(m_directionCalculator.GetDownLineDirection(v, m_transform.position));
        if (InternalCanRotationAvatar() == true)
        {
            ChangeLookPlayerAvatar(m_directionCalculator.GetDownLineDirection(v, m_transform.position));
        }
    }

    public void ShowPredictionLine(Vector2 v)
    {
        DrawPredictionLine(m_directionCalculator.GetDragLineDirection(v, m_transform.position));
        if (InternalCanRotationAvatar() == true)
        {
            ChangeLookPlayerAvatar(m_directionCalculator.GetDragLineDirection(v, m_transform.position));
        }
    }

    private void DrawPredictionLine(Vector2 v)
    {
        m_predictionLineController.DrawDottedLine(v);
    }

    private void ChangeLookPlayerAvatar(Vector2 v)
    {
        m_playerDirectionChanged?.Invoke(v);
    }

    public bool ShootPlayerClaymore()
    {
        // The claymore needs the selected gun to be between bursts and must not be reloading
        // itself. It is always fired straight up.
        m_playerEquipment = GetPlayerGun(selectWeaponSlotType);
        if (m_playerEquipment.CanOtherEquipment() == false)
            return false;

        m_playerEquipment = m_playerRadialClayMore;
        if (m_playerEquipment.CanShooting() == false)
            return false;

        return m_playerEquipment.Shoot(Vector2.up);
    }

    public bool ShootPlayerFlame()
    {
        m_playerEquipment = GetPlayerGun(selectWeaponSlotType);
        if (m_playerEquipment.CanOtherEquipment() == false)
            return false;

        m_playerEquipment = m_playerFlameThrower;
        if (m_playerEquipment.CanShooting() == false)
            return false;

        // The avatar is turned to face up before the flame starts.
        ChangeLookPlayerAvatar(Vector2.up);
        return m_playerEquipment.Shoot(Vector2.up);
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

    public int GetWeaponIndex(int weaponType)
    {
        return GetPlayerGun(weaponType).GetWeaponIndex();
    }


    private bool InternalCanRotationAvatar()
    {
        bool canRotate = false;
        // Rotation needs all three guns and the flamethrower to allow other equipment; the
        // claymore is not part of this check.
        if (m_playerRifleGun.CanOtherEquipment() && m_playerHeavyGun.CanOtherEquipment() && m_playerMachineGun.CanOtherEquipment() && m_playerFlameThrower.CanOtherEquipment())
        {
            canRotate = true;
        }
        return canRotate;
    }

    public bool IsWeaponShootDone()
    {
        // Before initialization nothing is selected, so the prediction line stays red.
        if(m_playerEquipment == null)
        {
            return false;
        }
        else
        {
            // After a claymore or flame shot, this also waits for that equipment, because
            // m_playerEquipment then points to it rather than the gun.
            return GetPlayerGun(selectWeaponSlotType).CanShooting() && m_playerEquipment.CanOtherEquipment();
        }
    }

    public bool CanOtherEquipment()
    {
        return m_playerEquipment.CanOtherEquipment();
    }

    private PlayerGunController GetPlayerGun(int weaponType)
    {
        if (weaponType == Constants.WEAPON_TYPE_RIFLE)
        {
            return m_playerRifleGun;
        }
        else if (weaponType == Constants.WEAPON_TYPE_HEAVY)
        {
            return m_playerHeavyGun;
        }
        else if (weaponType == Constants.WEAPON_TYPE_MACHINE)
        {
            return m_playerMachineGun;
        }

        return null;
    }

    private void InternalInitialize()
    {
        // Initialization and recycling both reset the selection to the rifle slot.
        selectWeaponSlotType = Constants.WEAPON_TYPE_RIFLE;
        m_playerEquipment = GetPlayerGun(selectWeaponSlotType);
    }

    private void InternalDisable()
    {
    }
}

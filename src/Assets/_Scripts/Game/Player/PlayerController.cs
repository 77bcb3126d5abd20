/*
 * Drives the player avatar from touch input. Pointer-down and drag store the latest touch, and
 * Update redraws the aiming line through PlayerEquipment each frame; pointer-up hides it and fires
 * the selected gun. A successful shot clears m_canShoot and PlayerEquipment.playerMoveDone, and
 * only the tween started by PlayerRandomMove sets them back, raises onEventplayerMoveDone and
 * advances the tutorial. Weapon-change methods pass the chosen weapon to PlayerEquipment and swap
 * the held weapon sprite and its sorting order. OnInitialize must run before the first shot, since
 * it enables shooting and ties the avatar rotation to the equipment's direction event.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerController : ManagedGameObject
{
    public GameObject m_playerPivot;
    public SpriteRenderer m_playerWeapon;
	public PlayerEquipment m_playerEquipment;
    private Transform m_transform;
    private bool m_canShoot;
    private bool m_showPredictionLine;
    private Vector2 m_oldTouchPosition;
    private bool m_isPlayerSelectWeapon;

    public UEvent onEventplayerMoveDone = null;

	void Awake()
	{
		m_transform = transform;

		onEventplayerMoveDone = new UEvent ();
	}

    void Update()
    {
        // Redraws every frame while the pointer is down or dragging, always from the last stored
        // touch position.
        if (Util.IsNull(m_oldTouchPosition) == false && m_showPredictionLine)
        {
            m_playerEquipment.ShowPredictionLine (m_oldTouchPosition);
        }
    }

    public void ChangeAvatarAngle(Vector2 v)
    {
        // A zero vector has no angle; falling back to up gives 90 degrees, which the -90 offset
        // below turns into no rotation.
        if (v == Vector2.zero)
            v = Vector2.up;
        // The sprite faces up at rest, so 90 degrees is subtracted: for v = (1,0) Atan2 gives 0
        // and the pivot turns to -90, pointing right.
        float angle = Mathf.Atan2 (v.y, v.x) * Mathf.Rad2Deg;
        m_playerPivot.transform.rotation = Quaternion.Euler (new Vector3 (0.0f, 0.0f, angle - 90.0f));
    }

	public override void OnInitialize()
	{
        m_canShoot = true;
        m_playerEquipment.playerMoveDone = true;
        m_playerEquipment.m_playerDirectionChanged.AddListener (ChangeAvatarAngle);
	}

	public override void OnRecycled(ManagedGameObject prefab)
	{

	}

	public override void OnDisabled()
	{

	}

    /// <summary>
    /// Stores the touch so Update keeps the line following it, then lets the equipment start aiming
    /// from it.
    /// </summary>
    public void PointerDown(Vector2 v)
    {
        m_oldTouchPosition = v;
        m_showPredictionLine = true;
        m_playerEquipment.PlayerPointerDown(v);
    }

    /// <summary>
    /// Returns true when a shot was fired; while shooting is locked it returns whatever
    /// HideDrawPredictionLine reports instead.
    /// </summary>
    public bool PointerUp(Vector2 v)
    {
        m_showPredictionLine = false;
        bool result = false;

        if (m_canShoot)
        {
            result = m_playerEquipment.ShootPlayerGun(v);
            if (result)
            {
                // Locks further main-gun shots until the move tween in PlayerRandomMove completes.
                m_canShoot = false;
                m_playerEquipment.playerMoveDone = false;
            }
            // The manual pick is cleared after each attempt while shooting is allowed, so the next
            // move auto-advances the slot unless the player chooses again.
            m_isPlayerSelectWeapon = false;
        }
        else
        {
            result = m_playerEquipment.HideDrawPredictionLine();
        }

        return result;
    }

    public void BeginDrag(Vector2 v)
    {

    }

    public void Drag(Vector2 v)
    {
        m_oldTouchPosition = v;
        m_showPredictionLine = true;
    }

    public void ChangeRifleWeapon(WeaponProperties weapon)
    {
        m_playerEquipment.ChangeRifleWeapon(weapon);
        m_isPlayerSelectWeapon = true;
        // Re-runs PointerDown at the stored touch so a line already on screen is rebuilt for the
        // new weapon.
        if (m_showPredictionLine)
        {
            PointerDown(m_oldTouchPosition);
        }

        // The sprite is swapped only when the equipment allows it; otherwise it is refreshed at
        // the next PlayerRandomMove through ChangePlayerWeaponImage.
        if (m_playerEquipment.CanOtherEquipment())
        {
            InternalWeaponChangeImage(CommonData.WEAPON_TYPE_RIFLE, weapon.m_index);
        }
    }

    public void ChangeHeavyWeapon(WeaponProperties weapon)
    {
        m_playerEquipment.ChangeHeavyWeapon(weapon);
        m_isPlayerSelectWeapon = true;
        if (m_showPredictionLine)
        {
            PointerDown(m_oldTouchPosition);
        }

        if (m_playerEquipment.CanOtherEquipment())
        {
            InternalWeaponChangeImage(CommonData.WEAPON_TYPE_HEAVY, weapon.m_index);
        }
    }

    public void ChangeMachineWeapon(WeaponProperties weapon)
    {
        m_playerEquipment.ChangeMachineWeapon(weapon);
        m_isPlayerSelectWeapon = true;
        if (m_showPredictionLine)
        {
            PointerDown(m_oldTouchPosition);
        }

        if (m_playerEquipment.CanOtherEquipment())
        {
            InternalWeaponChangeImage(CommonData.WEAPON_TYPE_MACHINE, weapon.m_index);
        }
    }

    /// <summary>
    /// Special weapons share the m_canShoot gate but never clear it, so firing them does not lock
    /// the main gun or require a move.
    /// </summary>
    public bool SpecialWeapon1ButtonClick()
    {
        if (m_canShoot)
        {
            return m_playerEquipment.ShootPlayerClaymore();
        }
        return false;
    }

	public bool SpecialWeapon2ButtonClick()
	{
		if(m_canShoot)
		{
			return m_playerEquipment.ShootPlayerFlame();
		}
		return false;
	}

    public void ChangePlayerWeaponImage()
    {
        InternalWeaponChangeImage(m_playerEquipment.selectWeaponSlotType, m_playerEquipment.GetWeaponIndex(m_playerEquipment.selectWeaponSlotType));
    }

    /// <summary>
    /// Refreshes the weapon sprite, auto-cycles the slot if no weapon was picked since the last
    /// shot, then slides the player to a random X over 0.6 seconds.
    /// </summary>
    public void PlayerRandomMove()
    {
        ChangePlayerWeaponImage ();
        if (m_isPlayerSelectWeapon == false)
        {
            PlayerNextWeapon ();
        }

		// Keeps the player 67 units from each screen edge; for example, with a width of 720 the
		// target falls between 67 and 653.
		float margin = 67.0f;
		float randomPosition = Random.Range (margin, Constants.SCREEN_RESOLUTION_WIDTH - margin);

		Sequence moveSeq = 
            DOTween.Sequence().Append(
                m_transform.DOMoveX(randomPosition, 0.6f)
            );

		// Shooting is re-enabled only on completion, so input during the slide cannot fire the
		// main gun.
		Sequence seq = DOTween.Sequence().Append(moveSeq).OnComplete(()=>{
			m_canShoot = true;
			m_playerEquipment.playerMoveDone = true;

			if (onEventplayerMoveDone != null) {
				onEventplayerMoveDone.Invoke ();
			}
			//튜토리얼용 ID
			TutorialSystemManager.CurrentSequenceOverOnHowtoPlay();	
		});

		seq.Play ();
    }

    private void PlayerNextWeapon()
    {
        // Slot types wrap around: with a count of 3, selecting slot 3 gives 4, which wraps to 1.
        int nextIndex = m_playerEquipment.selectWeaponSlotType + 1;

        if (nextIndex > CommonData.WEAPON_COUNT)
            nextIndex -= CommonData.WEAPON_COUNT;

        // The next slot is chosen through the GUI slot handlers, so the GUI's own slot logic runs
        // for it.
        if (nextIndex == CommonData.WEAPON_TYPE_RIFLE)
        {
            GameGUIManager.instance.OnLeftWeaponSlot ();
        }
        else if (nextIndex == CommonData.WEAPON_TYPE_HEAVY)
        {
            GameGUIManager.instance.OnMiddleWeaponSlot ();
        }
        else if (nextIndex == CommonData.WEAPON_TYPE_MACHINE)
        {
            GameGUIManager.instance.OnRightWeaponSlot ();
        }
    }

    /// <summary>
    /// Maps the weapon's above flag to one of two sorting-order constants.
    /// </summary>
    private int InternalGetWeaponImageOrder(bool weaponAbove)
    {
        int spriteOrder = Constants.WEAPON_IMAGE_DOWN;
        if (weaponAbove)
        {
            spriteOrder = Constants.WEAPON_IMAGE_UP;
        }
        return spriteOrder;
    }

    /// <summary>
    /// Both the sprite and the sorting order come from PlayerManager for the same type and index;
    /// m_weaponAbove picks WEAPON_IMAGE_UP over WEAPON_IMAGE_DOWN.
    /// </summary>
    private void InternalWeaponChangeImage(int weaponType, int weaponIndex)
    {
        m_playerWeapon.sprite = PlayerManager.instance.GetWeaponImage (weaponType, weaponIndex);
        m_playerWeapon.sortingOrder = InternalGetWeaponImageOrder (PlayerManager.instance.GetPlayerWeaponInfo (weaponType, weaponIndex).m_weaponAbove); 
    }
}

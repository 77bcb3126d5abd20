/*
 * A store of weapon data and sprites that lasts for the whole process and survives scene loads.
 * Stats for each weapon family are kept in three dictionaries keyed by index, which GetWeaponInfo
 * picks by weapon type; upgrade data is nested by type, then index. The sprite tables are built by
 * the Initialize methods from an image dictionary keyed by image index, and are then looked up by
 * weapon type and image index, by set index or by ammo type. Each Initialize method must run
 * before its getter, since until then the getter reads a null dictionary. The manager also records
 * the set equipped in each slot type and reports whether all slots share one set.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class WeaponManager : Singleton<WeaponManager>
{
    // =======================================================================
    // Player Equipment Weapon
    // =======================================================================

	private Dictionary<int, int> m_weaponBuff;
	/// <summary>
	/// Filled from outside through these setters; the lookups and level scans below assume they are
	/// set.
	/// </summary>
	public Dictionary<int, WeaponProperties> weaponRifle { get; set;}
	public Dictionary<int, WeaponProperties> weaponHeavy { get; set;}
	public Dictionary<int, WeaponProperties> weaponMachine { get; set;}

	public Dictionary<int, Dictionary<int, WeaponUpgradeProperties>> weaponUpgrade { get; set;}

    /// <summary>
    /// The outer key is the weapon type and the inner key is WeaponProperties.m_imageIndex.
    /// </summary>
    private Dictionary<int, Dictionary<int, Sprite>> playerWeaponImage = null;
	private Dictionary<int, Sprite> weaponBuffSlotImage = null;
	private Dictionary<int, Sprite> weaponBulletImage = null;
	private Dictionary<int, Sprite> weaponBulletTailImage = null;

    protected override void Awake()
    {
        base.Awake();
        // Keeps the singleton across scene loads so the tables loaded once stay available.
        DontDestroyOnLoad (this);
    }

    // ==============================================================================
    //                        무기 정보 GET 영역
    // ==============================================================================

	public WeaponProperties GetWeaponProperties(int weaponType, int index)
	{	
		WeaponProperties weapon = new WeaponProperties();

		// On a missing index TryGetValue replaces weapon with the type's default, which is what
		// gets returned; an unknown weaponType makes GetWeaponInfo return null, and this call then
		// throws.
		bool exists = GetWeaponInfo(weaponType).TryGetValue (index, out weapon);

		if (exists)
			return weapon;
		
		return weapon;
	}

	/// <summary>
	/// Maps a weapon type constant to its table; any other value returns null.
	/// </summary>
	public Dictionary<int, WeaponProperties> GetWeaponInfo(int weaponType)
	{
		if (weaponType == CommonData.WEAPON_TYPE_RIFLE)
		{
			return weaponRifle;
		}
		else if (weaponType == CommonData.WEAPON_TYPE_HEAVY)
		{
			return weaponHeavy;
		}
		else if (weaponType == CommonData.WEAPON_TYPE_MACHINE)
		{
			return weaponMachine;
		}
		else {
			return null;
		}
	}

	public WeaponUpgradeProperties GetWeaponUpgradeInfo(int weaponType, int index){
		// If the type is missing, this freshly created value is returned; if only the index is
		// missing, the failed TryGetValue has already replaced it with the type's default.
		WeaponUpgradeProperties wpUpgrade = new WeaponUpgradeProperties();
		Dictionary<int, WeaponUpgradeProperties> sourceUpgrade = null;

		bool existsType = weaponUpgrade.TryGetValue (weaponType, out sourceUpgrade);

		if (existsType) {
			
			bool existsIndex = sourceUpgrade.TryGetValue (index, out wpUpgrade);

			if (existsIndex) {
				return wpUpgrade;
			}
		}

		return wpUpgrade;
	}

    /// <summary>
    /// A two-step lookup in which the weapon's own m_imageIndex picks the sprite within its type's
    /// table, so several weapons can share one sprite; it returns null when the weapon, the type
    /// table or the image is absent.
    /// </summary>
    public Sprite GetWeaponImage(int weaponType, int index)
    {
        Sprite sprite = null;
        Dictionary<int, Sprite> wpImage = null;
		WeaponProperties wp = new WeaponProperties ();

        bool exists = GetWeaponInfo (weaponType).TryGetValue (index, out wp);

        if (exists == false) {
            return sprite;
        }

        bool existsImage = playerWeaponImage.TryGetValue (weaponType, out wpImage);

        if (existsImage)
        {
            bool existsPic = wpImage.TryGetValue (wp.m_imageIndex, out sprite);

			if (existsPic)
				return sprite;
		}

		return sprite;
    }

	/// <summary>
	/// Merges sprites from one weapon table into playerWeaponImage under each weapon's
	/// m_weaponType, so it can be called once per table. Weapons whose image index is missing from
	/// img are skipped, and an image index already stored for a type is kept, not replaced.
	/// </summary>
	public void InitializeWeaponImage(Dictionary<int, Sprite> img, Dictionary<int, WeaponProperties> weaponType)
	{
		if (Util.IsNull (playerWeaponImage)) {
			playerWeaponImage = new Dictionary<int, Dictionary<int, Sprite>> ();
		}

		Sprite sprite = null;

		foreach (KeyValuePair<int, WeaponProperties> entry in weaponType) {
			bool exists = img.TryGetValue (entry.Value.m_imageIndex, out sprite);

			if (exists) {
				// A one-entry table is built for each weapon but used only when its type has no
				// table yet.
				Dictionary<int, Sprite> weaponSet_ = new Dictionary<int, Sprite> ();

				weaponSet_.Add (entry.Value.m_imageIndex, sprite);

				if (playerWeaponImage.ContainsKey (entry.Value.m_weaponType)) {
					if (playerWeaponImage [entry.Value.m_weaponType].ContainsKey (entry.Value.m_imageIndex) == false) {
						playerWeaponImage[entry.Value.m_weaponType].Add (entry.Value.m_imageIndex, sprite);
					}
				} else {
					playerWeaponImage.Add (entry.Value.m_weaponType, weaponSet_);
				}
			}
		}
	}

	/// <summary>
	/// Set indices must be unique across all calls, because Dictionary.Add throws on a repeat.
	/// </summary>
	public void InitializeWeaponSetSlotImage(Dictionary<int, Sprite> img, Dictionary<int, WeaponSetSlotProperties> setslot)
	{
		if (Util.IsNull (weaponBuffSlotImage)) {
			weaponBuffSlotImage = new Dictionary<int, Sprite> ();
		}

		Sprite sprite = null;

		foreach (KeyValuePair<int, WeaponSetSlotProperties> entry in setslot) {
			bool exists = img.TryGetValue (entry.Value.m_imageIndex, out sprite);

			if (exists) {

				weaponBuffSlotImage.Add (entry.Value.m_setIndex, sprite);
			}
		}
	}

	/// <summary>
	/// Returns null for an unknown set index.
	/// </summary>
	public Sprite GetWeaponSetSlotImage(int setIndex) {
		Sprite sprite = null;

		bool exists = weaponBuffSlotImage.TryGetValue (setIndex, out sprite);

		if (exists)
			return sprite;

		return sprite;
	}

    /// <summary>
    /// Matches only m_unlockLevel equal to level, so a weapon unlocked at an earlier level does not
    /// count.
    /// </summary>
    public bool IsOpenNewWeapon(int level)
    {
        bool result = false;

        foreach (KeyValuePair<int, WeaponProperties> entry in weaponRifle)
        {
            if (entry.Value.m_unlockLevel == level)
            {
                result = true;
            }
        }

        foreach (KeyValuePair<int, WeaponProperties> entry in weaponHeavy)
        {
            if (entry.Value.m_unlockLevel == level)
            {
                result = true;
            }
        }

        foreach (KeyValuePair<int, WeaponProperties> entry in weaponMachine)
        {
            if (entry.Value.m_unlockLevel == level)
            {
                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// Uses the same exact-level match as IsOpenNewWeapon and returns the matches grouped as rifle,
    /// heavy, then machine; the list is empty when nothing unlocks.
    /// </summary>
    public List<WeaponProperties> GetLevelUpOpenWeapon(int level)
    {
        List<WeaponProperties> openedWeapon = new List<WeaponProperties> ();

        foreach (KeyValuePair<int, WeaponProperties> entry in weaponRifle)
        {
            if (entry.Value.m_unlockLevel == level)
            {
                openedWeapon.Add (entry.Value);
            }
        }

        foreach (KeyValuePair<int, WeaponProperties> entry in weaponHeavy)
        {
            if (entry.Value.m_unlockLevel == level)
            {
                openedWeapon.Add (entry.Value);
            }
        }

        foreach (KeyValuePair<int, WeaponProperties> entry in weaponMachine)
        {
            if (entry.Value.m_unlockLevel == level)
            {
                openedWeapon.Add(entry.Value);
            }
        }

        return openedWeapon;
    }

    /// <summary>
    /// Keyed by ammo type, with each entry's image index picking the sprite; ammo types must be
    /// unique across calls, as Add throws on a repeat.
    /// </summary>
    public void InitializeWeaponSetAmmoImage(Dictionary<int, Sprite> img, Dictionary<int, WeaponBulletProperties> weaponAmmo)
    {
        if (Util.IsNull (weaponBulletImage)) {
			weaponBulletImage = new Dictionary<int, Sprite> ();
        }

        Sprite sprite = null;

        foreach (KeyValuePair<int,WeaponBulletProperties> entry in weaponAmmo) {
			bool exists = img.TryGetValue (entry.Value.m_imageIndex, out sprite);

            if (exists) {
                weaponBulletImage.Add (entry.Value.m_ammoType, sprite);
            }
        }
    }

    /// <summary>
    /// Returns null for an unknown ammo type.
    /// </summary>
    public Sprite GetWeaponAmmoImage(int ammoType)
    {
        Sprite sprite = null;

        bool exists = weaponBulletImage.TryGetValue (ammoType, out sprite);

        if (exists)
            return sprite;

        return sprite;
    }

    /// <summary>
    /// Built like the ammo images but into the tail table; both use m_imageIndex as the key, so
    /// head and tail sprites differ only through the img dictionaries passed in.
    /// </summary>
    public void InitializeWeaponSetAmmoTailImage(Dictionary<int, Sprite> img, Dictionary<int, WeaponBulletProperties> weaponAmmo)
    {
        if (Util.IsNull (weaponBulletTailImage)) {
            weaponBulletTailImage = new Dictionary<int, Sprite> ();
        }

        Sprite sprite = null;

        foreach (KeyValuePair<int,WeaponBulletProperties> entry in weaponAmmo) {
			bool exists = img.TryGetValue (entry.Value.m_imageIndex, out sprite);

            if (exists) {
                weaponBulletTailImage.Add (entry.Value.m_ammoType, sprite);
            }
        }
    }

    public Sprite GetWeaponAmmoTailImage(int ammoType)
    {
        Sprite sprite = null;

        bool exists = weaponBulletTailImage.TryGetValue (ammoType, out sprite);

        if (exists)
            return sprite;

        return sprite;
    }

	/// <summary>
	/// Records the set that the weapon in each slot type belongs to; removing before adding
	/// replaces an earlier entry, so each type keeps exactly one.
	/// </summary>
	public void SetWeaponBuffInfo(int weaponType, int setIndex)
	{
		if (Util.IsNull (m_weaponBuff)) {
			m_weaponBuff = new Dictionary<int, int> ();
		}

		if (m_weaponBuff.ContainsKey (weaponType)) {
			m_weaponBuff.Remove(weaponType);
		}

		m_weaponBuff.Add (weaponType, setIndex);
	}

	public bool ActivateWeaponBuff(){

		if (Util.IsNull (m_weaponBuff)) {
			m_weaponBuff = new Dictionary<int, int> ();
		}

		// A set bonus needs every one of WEAPON_MAX_COUNT slot types recorded; with fewer entries
		// the result is false.
		if (m_weaponBuff.Count != Constants.WEAPON_MAX_COUNT) {
			return false;
		}

		int setIndex = -1;

		// -1 means no set has been seen yet; the first entry's set becomes the reference and any
		// entry that differs returns false, so sets 4, 4, 4 activate and 4, 4, 5 do not.
		foreach (KeyValuePair<int, int> entry in m_weaponBuff) {
			if (setIndex == -1) {
				setIndex = entry.Value;
			} else {
				if (setIndex != entry.Value) {
					return false;
				}
			}
		}

		return true;
	}
}

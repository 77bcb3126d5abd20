/*
 * Drives one armory list entry: it shows a weapon's stats, price and set buff, and lets the player
 * select, buy, upgrade or gem-unlock that weapon. SetWeaponInfo loads the weapon, its saved level
 * and its per-level price table, then refreshes text, icons and buttons. Buy, upgrade and
 * gem-unlock actions check the balance and either run at once or, for gem payments, hand a
 * callback to a listener. Each successful action deducts the price, raises and saves the level,
 * recomputes the cached values, redraws the entry, selects it and raises onPurchase. OnInitialize
 * must create the events before listeners are added or OnDisabled runs.
 */
using Eppy;
using UnityEngine;
using UnityEngine.UI;

public class ArmoryScrollviewItem : ManagedGradeStar
{
    public GameObject m_newIcon;

    public Image m_weaponLock;
    public Image m_buffdamge;
    public Image m_buffAmmoCount;
    public Image m_buffCurrency;
    public Image m_buffReoadTime;
    public Image m_buffHp;

    public Image m_defaultBg;
    public Image m_selectedBg;
    public Image m_weaponImage;
    public Image m_weaponSlot;
    public Image m_selectedPoint;
    public Image m_upgradeCurrency;
    public Image m_upgradeGems;
    public Image m_buyCurrency;
    public Image m_buyGems;

    public Text m_weaponLevel;
    public Text m_weaponDamage;
    public Text m_weaponReload;
    public Text m_weaponAmmoCount;
    public Text m_weaponUpgradeCost;
    public Text m_weaponBuyCost;
    public Text m_unlockLevel;
    public Text m_setInfo;
    public Text m_gemsUnlockLevelTxt;
    public Text m_gemsUnlockCostTxt;

    public GameObject m_selectBtn;
    public GameObject m_upgradeBtn;
    public GameObject m_buyBtn;

    public GameObject m_maxBtn;

    public GameObject m_lockBtn;
    public GameObject m_gemsLockBtn;

    /// <summary>
    /// Price table for this weapon, indexed by level; Item1 is the payment type (1 currency, 2
    /// gems) and Item2 is the price.
    /// </summary>
    private WeaponUpgradeProperties m_weaponUpgradeProperties;
    /// <summary>
    /// Weapon slot type set through SetWeaponType and passed on as the buff slot when the weapon is
    /// selected.
    /// </summary>
    private int m_selectWeaponSlotType;
    /// <summary>
    /// Saved weapon level; 0 means the weapon is not owned yet, which hides Select and allows Buy
    /// or the lock buttons.
    /// </summary>
    private int m_level;
    /// <summary>
    /// Damage, prices and gem unlock cost cached by WeaponPropertiesCorrection for the current
    /// m_level and read by the text, button and purchase code.
    /// </summary>
    private float m_damage;
    private long m_upgradeCost;
    private long m_buyCost;
    private long m_gemsUnlockCost;

    public WeaponProperties weaponItemInfo { get; set; }
    public UEventGameobject onSelectWeapon { get; set; }
    public UEventGameobject onPurchase { get; set; }
    public UEvent onNotEnoughCurrency { get; set; }
    public UEvent onNotEnoughGems { get; set; }
    public UEventActionLong onItemBuyGems { get; set; }
    public UEventActionLong onItemUpgradeGems { get; set; }
    public UEventActionLong onItemBuyLockWeapon { get; set; }
    /// <summary>
    /// Position of this entry in the scroll list, stored for callers.
    /// </summary>
    public int scrollItemIndex { get; set; }
    /// <summary>
    /// Mirrors whether the new badge is showing; CheckNewIcon and ClearNewIcon keep it in step with
    /// the saved flag.
    /// </summary>
    public bool newIcon { get; private set; }
    public bool upgradeIcon { get; private set; }

    /// <summary>
    /// Clears every listener so a reused entry does not fire callbacks wired for an earlier owner.
    /// </summary>
    public override void OnDisabled()
    {
        onSelectWeapon.RemoveAllListeners();
        onPurchase.RemoveAllListeners();
        onNotEnoughCurrency.RemoveAllListeners();
        onNotEnoughGems.RemoveAllListeners();
        onItemBuyGems.RemoveAllListeners();
        onItemBuyLockWeapon.RemoveAllListeners();
        onItemUpgradeGems.RemoveAllListeners();
    }

    /// <summary>
    /// Creates the events; OnDisabled and the gem paths call them without a null check, so this
    /// must run first.
    /// </summary>
    public override void OnInitialize()
    {
        onSelectWeapon = new UEventGameobject();
        onPurchase = new UEventGameobject();
        onNotEnoughCurrency = new UEvent();
        onNotEnoughGems = new UEvent();
        onItemBuyGems = new UEventActionLong();
        onItemBuyLockWeapon = new UEventActionLong();
        onItemUpgradeGems = new UEventActionLong();
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
    }

    public void SetWeaponType(int weaponType)
    {
        m_selectWeaponSlotType = weaponType;
    }

    public int GetWeaponTypeIndex()
    {
        return m_selectWeaponSlotType;
    }

    public void OnSelect()
    {
        WeaponSelect();
    }

    /// <summary>
    /// The payment type comes from the row at max(m_level, 0), the same row InternalUpgrade reads
    /// before it raises the level, so the check and the deduction use one type. A balance of 500
    /// against a cost of 600 gives -100 and is refused. A type other than 1 or 2 does nothing.
    /// </summary>
    public void OnUpgrade()
    {
        if (m_weaponUpgradeProperties.m_levelInfo[Mathf.Clamp(m_level, 0, m_level)].Item1 == 1)
        {
            if (Singleton<PlayerManager>.instance.currency - m_upgradeCost < 0)
            {
                onNotEnoughCurrency?.Invoke();
                SoundManager.PlayEffectNoMoney();

                return;
            }
            else
            {
                // Currency upgrades run at once.
                InternalUpgrade();
            }
        }
        else if (m_weaponUpgradeProperties.m_levelInfo[Mathf.Clamp(m_level, 0, m_level)].Item1 == 2)
        {
            if (Singleton<PlayerManager>.instance.gems - m_upgradeCost < 0)
            {
                onNotEnoughGems?.Invoke();
                SoundManager.PlayEffectNoMoney();

                return;
            }
            else
            {
                // Gem upgrades are handed to the listener with the cost; the upgrade happens only
                // if a listener calls InternalUpgrade back.
                onItemUpgradeGems.Invoke(InternalUpgrade, m_upgradeCost);
            }
        }
    }

    /// <summary>
    /// Same flow as OnUpgrade, but with the buy price, which for an unowned weapon comes from row 0
    /// of the price table.
    /// </summary>
    public void OnBuy()
    {
        if (m_weaponUpgradeProperties.m_levelInfo[Mathf.Clamp(m_level, 0, m_level)].Item1 == 1)
        {
            if (Singleton<PlayerManager>.instance.currency - m_buyCost < 0)
            {
                onNotEnoughCurrency?.Invoke();
                SoundManager.PlayEffectNoMoney();

                return;
            }
            else
            {
                InternalBuy();
            }
        }
        else if (m_weaponUpgradeProperties.m_levelInfo[Mathf.Clamp(m_level, 0, m_level)].Item1 == 2)

        {
            if (Singleton<PlayerManager>.instance.gems - m_buyCost < 0)
            {
                onNotEnoughGems?.Invoke();
                SoundManager.PlayEffectNoMoney();

                return;
            }
            else
            {
                onItemBuyGems.Invoke(InternalBuy, m_buyCost);
            }
        }
    }

    /// <summary>
    /// Checks gems against the unlock cost that WeaponPropertiesCorrection cached, then lets the
    /// listener decide whether to call InternalGemsLockBuy.
    /// </summary>
    public void OnGemsLockBuy()
    {
        if (Singleton<PlayerManager>.instance.gems - m_gemsUnlockCost < 0)
        {
            onNotEnoughGems?.Invoke();
            SoundManager.PlayEffectNoMoney();

            return;
        }
        else
        {
            onItemBuyLockWeapon.Invoke(InternalGemsLockBuy, m_gemsUnlockCost);
        }
    }

    /// <summary>
    /// Unlocks a weapon early for gems: level 0 becomes 1 through GetWeaponNextLevel. The new level
    /// is saved before the values are recomputed so the shop and the stored state agree.
    /// </summary>
    private void InternalGemsLockBuy()
    {
        PlayerManager.MinusGems(m_gemsUnlockCost);

        m_level = GetWeaponNextLevel(weaponItemInfo, m_level);

        Singleton<PlayerManager>.instance.SetPlayerWeaponLevel(weaponItemInfo.m_weaponType, weaponItemInfo.m_index, m_level);

        WeaponPropertiesCorrection(weaponItemInfo, m_level);

        // The level shown is at least 1, so even a level 0 weapon reads "Lv.1".
        ShowWeaponText(Mathf.Clamp(m_level, 1, m_level), m_damage, m_upgradeCost, m_buyCost, weaponItemInfo.m_reloadTime,
                       weaponItemInfo.m_ammoCount, weaponItemInfo.m_buffIndex, weaponItemInfo.m_buffPercent);
        ShowUpgradeTypeImage(Mathf.Clamp(m_level, 0, m_level));
        CheckButtons(weaponItemInfo, m_level);
        CheckIcons(weaponItemInfo, m_level);

        WeaponSelect();

        onPurchase?.Invoke(gameObject);
    }

    /// <summary>
    /// Entry point for filling the entry. Level and price table must be loaded before
    /// WeaponPropertiesCorrection, and that must run before the text and buttons, which read its
    /// cached prices.
    /// </summary>
    public void SetWeaponInfo(WeaponProperties weapon)
    {
        weaponItemInfo = weapon;

        m_level = Singleton<PlayerManager>.instance.GetPlayerWeaponLevel(weaponItemInfo.m_weaponType, weaponItemInfo.m_index);
        m_weaponUpgradeProperties = Singleton<WeaponManager>.instance.GetWeaponUpgradeInfo(weaponItemInfo.m_weaponType, weaponItemInfo.m_index);

        m_weaponSlot.sprite = Singleton<WeaponManager>.instance.GetWeaponSetSlotImage(weaponItemInfo.m_setIndex);
        m_weaponImage.sprite = Singleton<WeaponManager>.instance.GetWeaponImage(weaponItemInfo.m_weaponType, weaponItemInfo.m_index);
        WeaponPropertiesCorrection(weaponItemInfo, m_level);

        ShowWeaponText(Mathf.Clamp(m_level, 1, m_level), m_damage, m_upgradeCost, m_buyCost, weaponItemInfo.m_reloadTime,
                       weaponItemInfo.m_ammoCount, weaponItemInfo.m_buffIndex, weaponItemInfo.m_buffPercent);
        ShowUpgradeTypeImage(Mathf.Clamp(m_level, 0, m_level));
        // The grade stars are drawn only here because an action does not change the grade.
        InternalShowWeaponGrade(weaponItemInfo.m_grade);
        CheckButtons(weaponItemInfo, m_level);
        CheckIcons(weaponItemInfo, m_level);
    }

    /// <summary>
    /// The set buff is registered first, so ActivateWeaponBuff answers for this weapon's set when
    /// the buff icons are coloured. Active buffs are opaque red; inactive ones are half-transparent
    /// white with grey set text.
    /// </summary>
    public void WeaponSelect()
    {
        SetSetBuff(m_selectWeaponSlotType, weaponItemInfo.m_setIndex);
        onSelectWeapon?.Invoke(gameObject);
        m_selectedPoint.SetEnable(true);
        m_defaultBg.SetEnable(false);
        m_selectedBg.SetEnable(true);

        if (Singleton<WeaponManager>.instance.ActivateWeaponBuff())
        {
            m_buffdamge.color = new Color32(255, 41, 41, 255);
            m_buffReoadTime.color = new Color32(255, 41, 41, 255);
            m_buffCurrency.color = new Color32(255, 41, 41, 255);
            m_buffHp.color = new Color32(255, 41, 41, 255);
            m_buffAmmoCount.color = new Color32(255, 41, 41, 255);
            m_setInfo.color = new Color32(255, 41, 41, 255);
        }
        else
        {
            m_buffdamge.color = new Color32(255, 255, 255, 150);
            m_buffReoadTime.color = new Color32(255, 255, 255, 150);
            m_buffCurrency.color = new Color32(255, 255, 255, 150);
            m_buffHp.color = new Color32(255, 255, 255, 150);
            m_buffAmmoCount.color = new Color32(255, 255, 255, 150);
            m_setInfo.color = new Color32(150, 150, 150, 255);
        }
    }

    /// <summary>
    /// Returns the entry to the unselected look with the same inactive buff colours that
    /// WeaponSelect uses.
    /// </summary>
    public void ClearWeaponSelect()
    {
        m_selectedPoint.SetEnable(false);
        m_defaultBg.SetEnable(true);
        m_selectedBg.SetEnable(false);
        m_buffdamge.color = new Color32(255, 255, 255, 150);
        m_buffReoadTime.color = new Color32(255, 255, 255, 150);
        m_buffCurrency.color = new Color32(255, 255, 255, 150);
        m_buffHp.color = new Color32(255, 255, 255, 150);
        m_buffAmmoCount.color = new Color32(255, 255, 255, 150);
        m_setInfo.color = new Color32(150, 150, 150, 255);
    }

    /// <summary>
    /// Each check sets its own button, so several can show at once. For example, a level 0 weapon
    /// with unlock level 10 and gem unlock level 5, seen by a level 7 player, shows both the lock
    /// and the gem lock buttons.
    /// </summary>
    public void CheckButtons(WeaponProperties weaponInfo, int level)
    {
        CheckSelectBtn(level);
        CheckUpgradeBtn(weaponInfo, level);
        CheckBuyBtn(weaponInfo, level);
        CheckMaxBtn(weaponInfo);
        CheckLockBtn(weaponInfo, level);
        CheckGemsLockBtn(weaponInfo, level);
    }

    public void CheckIcons(WeaponProperties weaponInfo, int level)
    {
        CheckNewIcon(weaponInfo, level);
    }

    /// <summary>
    /// Saves the new flag as 0 so the badge stays cleared the next time CheckNewIcon runs.
    /// </summary>
    public void ClearNewIcon()
    {
        Singleton<PlayerManager>.instance.SetArmoryWeaponNewIcon(weaponItemInfo.m_weaponType, weaponItemInfo.m_index, 0);
        m_newIcon.SetActive(false);
        newIcon = false;
    }

    /// <summary>
    /// Reports whether an upgrade is available and affordable at the current level, using the
    /// cached upgrade price.
    /// </summary>
    public bool GetUpgradeIcon()
    {
        return CheckUpgradeIcon(weaponItemInfo, m_level);
    }

    /// <summary>
    /// The buff slot passed on is the stored m_selectWeaponSlotType.
    /// </summary>
    private void SetSetBuff(int weaponType, int setIndex)
    {
        Singleton<WeaponManager>.instance.SetWeaponBuffInfo(m_selectWeaponSlotType, setIndex);
    }

    /// <summary>
    /// Adds one level within 1..m_maxUpgrade: 0 becomes 1, and with a maximum of 5, level 5 stays
    /// 5.
    /// </summary>
    private int GetWeaponNextLevel(WeaponProperties weaponInfo, int currentLevel)
    {
        return Mathf.Clamp(currentLevel + 1, 1, weaponInfo.m_maxUpgrade);
    }

    /// <summary>
    /// Select is offered only for owned weapons (level above 0).
    /// </summary>
    private void CheckSelectBtn(int level)
    {
        if (level == 0)
        {
            m_selectBtn.SetActive(false);
        }
        else
        {
            m_selectBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Upgrade is offered only for owned weapons below the maximum: with a maximum of 5, levels 1
    /// to 4.
    /// </summary>
    private void CheckUpgradeBtn(WeaponProperties weaponInfo, int level)
    {
        if (level > 0 && level < weaponInfo.m_maxUpgrade)
        {
            m_upgradeBtn.SetActive(true);
        }
        else
        {
            m_upgradeBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Buy is offered for unowned weapons once the player's level reaches the weapon's unlock
    /// level.
    /// </summary>
    private void CheckBuyBtn(WeaponProperties weaponInfo, int level)
    {
        if (level == 0 && weaponInfo.m_unlockLevel <= Singleton<PlayerManager>.instance.level)
        {
            m_buyBtn.SetActive(true);
        }
        else
        {
            m_buyBtn.SetActive(false);
        }
    }

    /// <summary>
    /// This check reads the field m_level, not a parameter; every caller passes m_level, so the
    /// result is the same.
    /// </summary>
    private void CheckMaxBtn(WeaponProperties weaponInfo)
    {
        if (m_level >= weaponInfo.m_maxUpgrade)
        {
            m_maxBtn.SetActive(true);
        }
        else
        {
            m_maxBtn.SetActive(false);
        }
    }

    /// <summary>
    /// The lock overlay is shown or hidden through its alpha, 255 or 0, while the lock button is
    /// toggled.
    /// </summary>
    private void CheckLockBtn(WeaponProperties weaponInfo, int level)
    {
        if (level == 0 && weaponInfo.m_unlockLevel > Singleton<PlayerManager>.instance.level)
        {
            m_unlockLevel.text = string.Format("UNLOCK LV.{0}", weaponInfo.m_unlockLevel);
            m_lockBtn.SetActive(true);
            m_weaponLock.color = new Color32(255, 255, 255, 255);
        }
        else
        {
            m_lockBtn.SetActive(false);
            m_weaponLock.color = new Color32(255, 255, 255, 0);
        }
    }

    /// <summary>
    /// A gem unlock level of 0 turns the gem lock off. Otherwise it shows only for an unowned
    /// weapon while the player's level is in [gem unlock level, unlock level). The cost text reads
    /// m_gemsUnlockCost, so WeaponPropertiesCorrection must run first.
    /// </summary>
    private void CheckGemsLockBtn(WeaponProperties weaponInfo, int level)
    {
        if (weaponInfo.m_gemsUnlockLevel != 0 && 
            level == 0 && 
            Singleton<PlayerManager>.instance.level >= weaponInfo.m_gemsUnlockLevel &&
            Singleton<PlayerManager>.instance.level < weaponInfo.m_unlockLevel)
        {
            m_gemsUnlockLevelTxt.text = string.Format("UNLOCK LV.{0}", weaponInfo.m_unlockLevel);
            m_gemsUnlockCostTxt.text = string.Format("{0}", m_gemsUnlockCost);
            m_gemsLockBtn.SetActive(true);
        }
        else
        {
            m_gemsLockBtn.SetActive(false);
        }
    }

    /// <summary>
    /// A saved flag of 1 shows the badge; any other value hides it.
    /// </summary>
    private void CheckNewIcon(WeaponProperties weaponInfo, int level)
    {
        if (Singleton<PlayerManager>.instance.GetArmoryWeaponNewIcon(weaponItemInfo.m_weaponType, weaponItemInfo.m_index) == 1)
        {
            m_newIcon.SetActive(true);
            newIcon = true;
        }
        else
        {
            m_newIcon.SetActive(false);
            newIcon = false;
        }
    }

    /// <summary>
    /// Level 0 and the maximum level give false because neither can be upgraded. Otherwise it
    /// checks the balance for the row's payment type against m_upgradeCost. Any other payment type
    /// also gives false.
    /// </summary>
    private bool CheckUpgradeIcon(WeaponProperties weaponInfo, int level)
    {
        if (level <= 0 || level >= weaponInfo.m_maxUpgrade)
            return false;

        if (m_weaponUpgradeProperties.m_levelInfo[Mathf.Clamp(level, 0, level)].Item1 == 1)
        {
            if (Singleton<PlayerManager>.instance.currency - m_upgradeCost < 0)
                return false;

            return true;
        }
        else if (m_weaponUpgradeProperties.m_levelInfo[Mathf.Clamp(level, 0, level)].Item1 == 2)
        {
            if (Singleton<PlayerManager>.instance.gems - m_upgradeCost < 0)
                return false;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Damage grows linearly from level 1: with base 10 and step 2, level 3 gives 10 + 2*2 = 14,
    /// and level 0 is treated as 1 and gives 10. Mathf.Clamp(level, 1, level) gives max(level, 1),
    /// so at level 0 the upgrade price comes from row 1 and the buy price from row 0; at level 3
    /// both come from row 3.
    /// </summary>
    private void WeaponPropertiesCorrection(WeaponProperties weaponInfo, int level)
    {
        m_damage = weaponInfo.m_damage + weaponInfo.m_increaseDamage * (Mathf.Clamp(level, 1, level) - 1);
        m_upgradeCost = m_weaponUpgradeProperties.m_levelInfo[Mathf.Clamp(level, 1, level)].Item2;
        m_buyCost = m_weaponUpgradeProperties.m_levelInfo[Mathf.Clamp(level, 0, level)].Item2;
        m_gemsUnlockCost = weaponInfo.m_gemsUnlockCost;
    }

    /// <summary>
    /// A payment type of 1 shows the currency icons on both the upgrade and buy prices; any other
    /// value shows the gem icons.
    /// </summary>
    private void ShowUpgradeTypeImage(int level)
    {
        if (m_weaponUpgradeProperties.m_levelInfo[level].Item1 == 1)
        {
            m_upgradeCurrency.SetEnable(true);
            m_upgradeGems.SetEnable(false);
            m_buyCurrency.SetEnable(true);
            m_buyGems.SetEnable(false);
        }
        else
        {
            m_upgradeCurrency.SetEnable(false);
            m_upgradeGems.SetEnable(true);
            m_buyCurrency.SetEnable(false);
            m_buyGems.SetEnable(true);
        }
    }

    /// <summary>
    /// Prices are formatted through Util.ChangeMoney and reload time is shown with an "s" suffix.
    /// </summary>
    private void ShowWeaponText(int level, float damage, long upgradeCost, long buyCost, float reloadTime, float ammoCount, int buffIndex, float buffValue)
    {
        m_weaponLevel.text = string.Format("Lv.{0}", level);
        m_weaponDamage.text = string.Format("{0}", damage);
        m_weaponUpgradeCost.text = Util.ChangeMoney(string.Format("{0}", upgradeCost));
        m_weaponBuyCost.text = Util.ChangeMoney(string.Format("{0}", buyCost));
        m_weaponReload.text = string.Format("{0}s", reloadTime);
        m_weaponAmmoCount.text = string.Format("{0}", ammoCount);
        m_setInfo.text = GetSetBuffInfo(buffIndex, buffValue);
    }

    public int GetWeaponLevel() => m_level;

    /// <summary>
    /// All five buff icons are hidden first so only the matching one stays visible. Multiplier
    /// buffs show their gain: 1.5 gives 150 - 100, shown as "+50%". Reload shows the value as a
    /// cut: 0.25 gives "-25%". HP shows the raw value. An unknown index returns an empty string and
    /// leaves every icon hidden.
    /// </summary>
    private string GetSetBuffInfo(int buffIndex, float buffValue)
    {
        m_buffdamge.SetEnable(false);
        m_buffAmmoCount.SetEnable(false);
        m_buffCurrency.SetEnable(false);
        m_buffReoadTime.SetEnable(false);
        m_buffHp.SetEnable(false);

        if(buffIndex == Constants.BUFF_DAMAGE)
        {
            m_buffdamge.SetEnable(true);
            return string.Format("+{0}%", buffValue * 100f - 100f);
        }
        else if (buffIndex == Constants.BUFF_RELOAD)
        {
            m_buffReoadTime.SetEnable(true);
            return string.Format("-{0}%", buffValue * 100f);
        }
        else if (buffIndex == Constants.BUFF_GOLD)
        {
            m_buffCurrency.SetEnable(true);
            return string.Format("+{0}%", buffValue * 100f - 100f);
        }
        else if (buffIndex == Constants.BUFF_HP)
        {
            m_buffHp.SetEnable(true);
            return string.Format("+{0}", buffValue);
        }
        else if (buffIndex == Constants.BUFF_AMMOCOUNT)
        {
            m_buffAmmoCount.SetEnable(true);
            return string.Format("+{0}%", buffValue * 100f - 100f);
        }

        return "";
    }

    /// <summary>
    /// The payment type is read at the old level before m_level rises, matching the row OnUpgrade
    /// checked.
    /// </summary>
    private void InternalUpgrade()
    {
        if (m_weaponUpgradeProperties.m_levelInfo[Mathf.Clamp(m_level, 0, m_level)].Item1 == 1)
        {
            PlayerManager.MinusCurrency(m_upgradeCost);
        }
        else if (m_weaponUpgradeProperties.m_levelInfo[Mathf.Clamp(m_level, 0, m_level)].Item1 == 2)
        {
            PlayerManager.MinusGems(m_upgradeCost);
        }

        SoundManager.PlayEffectArmoryBuyUpgrade();

        // The level rises before the analytics events, so they record the level just reached.
        m_level = GetWeaponNextLevel(weaponItemInfo, m_level);

        // An analytics event with the weapon index and new level is recorded for the rifle, heavy
        // and machine types; other types record none.
        if (weaponItemInfo.m_weaponType == Constants.WEAPON_TYPE_RIFLE)
        {
            SeldevelUserEventManager.AddEventWithCustomParameters("xbx4hu", new Tuple<string, string>("index", weaponItemInfo.m_index.ToString()),
                                                                         new Tuple<string, string>("level", m_level.ToString()));
        }
        else if (weaponItemInfo.m_weaponType == Constants.WEAPON_TYPE_HEAVY)
        {
            SeldevelUserEventManager.AddEventWithCustomParameters("xs9f0n", new Tuple<string, string>("index", weaponItemInfo.m_index.ToString()),
                                                                         new Tuple<string, string>("level", m_level.ToString()));
        }
        else if (weaponItemInfo.m_weaponType == Constants.WEAPON_TYPE_MACHINE)
        {
            SeldevelUserEventManager.AddEventWithCustomParameters("ytn0gf", new Tuple<string, string>("index", weaponItemInfo.m_index.ToString()),
                                                                         new Tuple<string, string>("level", m_level.ToString()));
        }

        // The level is saved before recomputing, so listeners of onPurchase see the stored state.
        Singleton<PlayerManager>.instance.SetPlayerWeaponLevel(weaponItemInfo.m_weaponType, weaponItemInfo.m_index, m_level);

        WeaponPropertiesCorrection(weaponItemInfo, m_level);

        ShowWeaponText(Mathf.Clamp(m_level, 1, m_level), m_damage, m_upgradeCost, m_buyCost, weaponItemInfo.m_reloadTime,
                       weaponItemInfo.m_ammoCount, weaponItemInfo.m_buffIndex, weaponItemInfo.m_buffPercent);
        ShowUpgradeTypeImage(Mathf.Clamp(m_level, 0, m_level));

        CheckButtons(weaponItemInfo, m_level);

        CheckIcons(weaponItemInfo, m_level);

        // Selecting after each upgrade registers the weapon's set buff again and redraws the
        // highlight.
        WeaponSelect();

        // Reaching the maximum raises the stored count of fully upgraded weapons by one and
        // reports the new total: a count of 2 is saved and reported as 3.
        if (m_level >= weaponItemInfo.m_maxUpgrade)
        {
            int upgradeCount = DataManager.GetWeaponUpgradeCount();

            DataManager.SetWeaponUpgradeCount(upgradeCount + 1);

            PlatformGameServiceManager.ReportWeaponUpgrade(upgradeCount + 1);
        }

        onPurchase?.Invoke(gameObject);
    }

    /// <summary>
    /// Mirrors InternalUpgrade without the sound and the maximum-level count, and its analytics
    /// event carries only the weapon index. For an unowned weapon the level goes from 0 to 1.
    /// </summary>
    private void InternalBuy()
    {
        if (m_weaponUpgradeProperties.m_levelInfo[Mathf.Clamp(m_level, 0, m_level)].Item1 == 1)
        {
            PlayerManager.MinusCurrency(m_buyCost);
        }
        else if (m_weaponUpgradeProperties.m_levelInfo[Mathf.Clamp(m_level, 0, m_level)].Item1 == 2)
        {
            PlayerManager.MinusGems(m_buyCost);
        }

        m_level = GetWeaponNextLevel(weaponItemInfo, m_level);

        if (weaponItemInfo.m_weaponType == Constants.WEAPON_TYPE_RIFLE)
        {
            SeldevelUserEventManager.AddEventWithCustomParameters("6c611v", new Tuple<string, string>("index", weaponItemInfo.m_index.ToString()));
        }
        else if (weaponItemInfo.m_weaponType == Constants.WEAPON_TYPE_HEAVY)
        {
            SeldevelUserEventManager.AddEventWithCustomParameters("3yvf4p", new Tuple<string, string>("index", weaponItemInfo.m_index.ToString()));
        }
        else if (weaponItemInfo.m_weaponType == Constants.WEAPON_TYPE_MACHINE)
        {
            SeldevelUserEventManager.AddEventWithCustomParameters("jvjbvp", new Tuple<string, string>("index", weaponItemInfo.m_index.ToString()));
        }

        Singleton<PlayerManager>.instance.SetPlayerWeaponLevel(weaponItemInfo.m_weaponType, weaponItemInfo.m_index, m_level);

        WeaponPropertiesCorrection(weaponItemInfo, m_level);

        ShowWeaponText(Mathf.Clamp(m_level, 1, m_level), m_damage, m_upgradeCost, m_buyCost, weaponItemInfo.m_reloadTime,
                       weaponItemInfo.m_ammoCount, weaponItemInfo.m_buffIndex, weaponItemInfo.m_buffPercent);
        ShowUpgradeTypeImage(Mathf.Clamp(m_level, 0, m_level));

        CheckButtons(weaponItemInfo, m_level);

        CheckIcons(weaponItemInfo, m_level);

        WeaponSelect();

        onPurchase?.Invoke(gameObject);
    }
}

/*
 * Runs the armory popup. Three ArmoryTabController tabs hold the rifle, heavy and machine weapon
 * lists. This class loads each tab's equipped weapon, sums their damage, switches which tab's
 * scroller is visible and passes refresh calls to all three tabs. It also steps through two tip
 * panels and a detail popup for five heavy weapons, and localizes the tip labels. Shop and hide
 * requests go out as UEvents; OnInitialize creates them, the owner subscribes afterwards, and
 * OnDisabled empties them.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmoryPopUp : ManagedGameObject
{
    /// <summary>
    /// Created in OnInitialize and emptied, not recreated, in OnDisabled. The methods that invoke
    /// them use ?., so calls made before OnInitialize do nothing.
    /// </summary>
    public UEvent onShowCurrencyShopEvent { get; set; }
    public UEvent onShowGemsShopEvent { get; set; }
    public UEvent onHideEvent { get; set; }

    public Text m_totalDamage;
    public Text m_playerCurrency;
    public Text m_playerGems;

    public ArmoryTabController m_leftTab;
    public ArmoryTabController m_middleTab;
    public ArmoryTabController m_RightTab;

    public GameObject m_tip1Panel;
    public GameObject m_tip2Panel;

    public ArmoryDetailPopUp m_detailTip;

    public Text m_tipDamageTitle;
    public Text m_tipDamage;
    public Text m_tipAmmoTitle;
    public Text m_tipAmmo;
    public Text m_tipReloadTitle;
    public Text m_tipReload;
    public Text m_tipBuffTitle;
    public Text m_tipBuff;
    public Text m_tip2Title;
    public Text m_tipHeavyWeapon1;
    public Text m_tipHeavyWeapon2;
    public Text m_tipHeavyWeapon3;
    public Text m_tipHeavyWeapon4;
    public Text m_tipHeavyWeapon5;

    private Transform m_transform;
    /// <summary>
    /// Which tip panel is open. NONE means both are hidden, and ChangeNext steps INDEX1 to INDEX2
    /// and then to NONE.
    /// </summary>
    private EArmoryTipIndex m_tipIndex;
    /// <summary>
    /// True from any ShowDetailTip call until HideDetailPopUp runs; hiding the detail object any
    /// other way leaves it set.
    /// </summary>
    private bool m_displayDetailPopup;

    void Awake()
    {
        m_transform = transform;
    }

    public override void OnInitialize()
    {
        onShowCurrencyShopEvent = new UEvent();
        onShowGemsShopEvent = new UEvent();
        onHideEvent = new UEvent();

        // Weapons are loaded before the rifle scroller is shown. InitializeLanguage fills the
        // heavy-weapon tip labels that the detail tips later copy their text from.
        InternalInitialize();

        // 라이플 스크롤 보여주기
        ShowRifleScroller();

        InitializeLanguage();
    }

    /// <summary>
    /// Reuse from the pool rebuilds nothing: the UEvents made by the first OnInitialize remain
    /// (emptied by OnDisabled), and the tabs keep their state.
    /// </summary>
    public override void OnRecycled(ManagedGameObject prefab) { }

    void InternalInitialize()
    {
        // Each tab is initialized before a weapon is put in it. Left is the rifle tab, middle the
        // heavy tab and right the machine tab, and each shows the weapon index the player has
        // stored for that type.
        m_leftTab.Initialize();
        m_middleTab.Initialize();
        m_RightTab.Initialize();

        // Only the middle (heavy) tab reports detail-icon clicks; the int it passes is the 1-based
        // heavy weapon number that ShowDetailPopUp expects.
        m_middleTab.OnClickDetailIcon.AddListener(ShowDetailPopUp);

        m_leftTab.ChangeWeaponWithSlot(
            WeaponManager.instance.GetWeaponProperties(Constants.WEAPON_TYPE_RIFLE, PlayerManager.instance.GetPlayerWeaponIndex(Constants.WEAPON_TYPE_RIFLE)));

        m_middleTab.ChangeWeaponWithSlot(
            WeaponManager.instance.GetWeaponProperties(Constants.WEAPON_TYPE_HEAVY, PlayerManager.instance.GetPlayerWeaponIndex(Constants.WEAPON_TYPE_HEAVY)));

        m_RightTab.ChangeWeaponWithSlot(
            WeaponManager.instance.GetWeaponProperties(Constants.WEAPON_TYPE_MACHINE, PlayerManager.instance.GetPlayerWeaponIndex(Constants.WEAPON_TYPE_MACHINE)));

        // Runs after all three weapons are set, so the sum covers the equipped ones.
        TotalDamage();
        m_tip1Panel.SetActive(false);
        m_tip2Panel.SetActive(false);
        m_tipIndex = EArmoryTipIndex.NONE;
    }

    public override void OnDisabled()
    {
        onShowCurrencyShopEvent.RemoveAllListeners();
        onShowGemsShopEvent.RemoveAllListeners();
        onHideEvent.RemoveAllListeners();
    }

    public bool IsArmoryNewIcon()
    {
        // True when the summed count is non-zero, that is when any tab has a new marker;
        // IsArmoryUpgradeIcon does the same with upgrade counts.
        if ((m_leftTab.GetNewIconCount() + m_middleTab.GetNewIconCount() + m_RightTab.GetNewIconCount()) == 0)
        {
            return false;
        }

        return true;

    }

    public bool IsArmoryUpgradeIcon()
    {
        if ((m_leftTab.GetUpgradeIconCount() + m_middleTab.GetUpgradeIconCount() + m_RightTab.GetUpgradeIconCount()) == 0)
        {
            return false;
        }

        return true;

    }

    public ArmoryTabController GetLeftTab()
    {
        return m_leftTab;
    }

    public ArmoryTabController GetMiddleTab()
    {
        return m_middleTab;
    }

    public ArmoryTabController GetRightTab()
    {
        return m_RightTab;
    }

    public void ShowTip1()
    {
        SoundManager.PlayEffectBtnTouch();

        m_tipIndex = EArmoryTipIndex.INDEX1;

        m_tip1Panel.SetActive(true);
        m_tip2Panel.SetActive(false);
    }

    public void ShowTip2()
    {
        SoundManager.PlayEffectBtnTouch();

        m_tipIndex = EArmoryTipIndex.INDEX2;

        m_tip1Panel.SetActive(false);
        m_tip2Panel.SetActive(true);
    }

    public void HideTip()
    {
        SoundManager.PlayEffectBtnTouch();

        m_tipIndex = EArmoryTipIndex.NONE;

        m_tip1Panel.SetActive(false);
        m_tip2Panel.SetActive(false);
    }

    /// <summary>
    /// From NONE nothing happens. Each step plays the touch sound through ShowTip2 or HideTip.
    /// </summary>
    public void ChangeNext()
    {
        if (m_tipIndex == EArmoryTipIndex.INDEX1)
        {
            ShowTip2();
        }
        else if (m_tipIndex == EArmoryTipIndex.INDEX2)
        {
            HideTip();
        }
    }

    public void ShowDetailTip01()
    {
        SoundManager.PlayEffectBtnTouch();
        m_displayDetailPopup = true;
        // The timer is reset first so the first sprite, which SetIndex sets at once, stays for a
        // full half second. The text is copied from the label that InitializeLanguage localized.
        // The other four ShowDetailTip methods repeat this with indexes 1 to 4 and the matching
        // label.
        m_detailTip.TimerInit();
        m_detailTip.SetIndex(0);
        m_detailTip.SetText(m_tipHeavyWeapon1.text);
        m_detailTip.gameObject.SetActive(true);

    }

    public void ShowDetailTip02()
    {
        SoundManager.PlayEffectBtnTouch();
        m_displayDetailPopup = true;
        m_detailTip.TimerInit();
        m_detailTip.SetIndex(1);
        m_detailTip.SetText(m_tipHeavyWeapon2.text);
        m_detailTip.gameObject.SetActive(true);
    }

    public void ShowDetailTip03()
    {
        SoundManager.PlayEffectBtnTouch();
        m_displayDetailPopup = true;
        m_detailTip.TimerInit();
        m_detailTip.SetIndex(2);
        m_detailTip.SetText(m_tipHeavyWeapon3.text);
        m_detailTip.gameObject.SetActive(true);

    }

    public void ShowDetailTip04()
    {
        SoundManager.PlayEffectBtnTouch();
        m_displayDetailPopup = true;
        m_detailTip.TimerInit();
        m_detailTip.SetIndex(3);
        m_detailTip.SetText(m_tipHeavyWeapon4.text);
        m_detailTip.gameObject.SetActive(true);

    }

    public void ShowDetailTip05()
    {
        SoundManager.PlayEffectBtnTouch();
        m_displayDetailPopup = true;
        m_detailTip.TimerInit();
        m_detailTip.SetIndex(4);
        m_detailTip.SetText(m_tipHeavyWeapon5.text);
        m_detailTip.gameObject.SetActive(true);
    }

    public void HideDetailPopUp()
    {
        SoundManager.PlayEffectBtnTouch();
        m_displayDetailPopup = false;
        m_detailTip.gameObject.SetActive(false);
    }

    public void ShowDetailPopUp(int heavyWeaponIndex)
    {
        // Maps the 1-based number to detail index number − 1; for example 3 calls SetIndex(2) with
        // the third label. Any other number is ignored.
        if(heavyWeaponIndex == 1)
        {
            ShowDetailTip01();
        }
        else if (heavyWeaponIndex == 2)
        {
            ShowDetailTip02();
        }
        else if (heavyWeaponIndex == 3)
        {
            ShowDetailTip03();
        }
        else if (heavyWeaponIndex == 4)
        {
            ShowDetailTip04();
        }
        else if (heavyWeaponIndex == 5)
        {
            ShowDetailTip05();
        }

    }

    public void ShowCurrency()
    {
        // The value is turned into a plain decimal string before Util.ChangeMoney formats it;
        // ShowGems does the same for gems.
        m_playerCurrency.text = Util.ChangeMoney(string.Format("{0}", PlayerManager.instance.currency));
    }

    public void ShowGems()
    {
        m_playerGems.text = Util.ChangeMoney(string.Format("{0}", PlayerManager.instance.gems));
    }

    public void ShowCurrencyShopPanel()
    {
        onShowCurrencyShopEvent?.Invoke();
    }

    public void ShowGemsShopPanel()
    {
        onShowGemsShopEvent?.Invoke();
    }

    public void HideArmoryPanel()
    {
        onHideEvent?.Invoke();
    }

    public void TotalDamage()
    {
        // The three tabs' tabWeaponDamage values are summed and floored before formatting, so
        // 120.4 + 80.9 + 50.2 = 251.5 shows as 251. The label changes only when this runs.
        float _totalDamage = m_leftTab.tabWeaponDamage + m_middleTab.tabWeaponDamage + m_RightTab.tabWeaponDamage;

        m_totalDamage.text = string.Format("Total Damage : {0}", Util.ChangeMoney(Mathf.Floor(_totalDamage).ToString()));
    }

    public void ChangeWeaponWithSlot(int weaponType, WeaponProperties weaponInfo)
    {
        // Routes the weapon to the tab for its type; a type that matches none changes nothing. The
        // total-damage label is not recomputed here.
        if(weaponType == Constants.WEAPON_TYPE_RIFLE)
        {
            m_leftTab.ChangeWeaponWithSlot(weaponInfo);
        }
        else if (weaponType == Constants.WEAPON_TYPE_HEAVY)
        {
            m_middleTab.ChangeWeaponWithSlot(weaponInfo);
        }
        else if (weaponType == Constants.WEAPON_TYPE_MACHINE)
        {
            m_RightTab.ChangeWeaponWithSlot(weaponInfo);
        }
    }

    public void CheckTabItemButton()
    {
        // Each CheckTab method applies the same check to all three tabs in left, middle, right
        // order.
        CheckWeaponItemButton(m_leftTab);
        CheckWeaponItemButton(m_middleTab);
        CheckWeaponItemButton(m_RightTab);

    }

    public void CheckTabItemIcon()
    {
        CheckWeaponItemIcon(m_leftTab);
        CheckWeaponItemIcon(m_middleTab);
        CheckWeaponItemIcon(m_RightTab);
    }

    public void CheckTabNewIcon()
    {
        CheckNewIcon(m_leftTab);
        CheckNewIcon(m_middleTab);
        CheckNewIcon(m_RightTab);
    }

    public void CheckTabUpgradeIcon()
    {
        UpgradeIconCheck(m_leftTab);
        UpgradeIconCheck(m_middleTab);
        UpgradeIconCheck(m_RightTab);
    }

    public void ClearNewIcon()
    {
        ClearWeaponItemNewIcon(m_leftTab);
        ClearWeaponItemNewIcon(m_middleTab);
        ClearWeaponItemNewIcon(m_RightTab);
    }

    private void ClearWeaponItemNewIcon(ArmoryTabController armoryTabController)
    {
        armoryTabController.ClearWeaponItemNewIcon();
    }

    public void ShowRifleScroller()
    {
        // Each Show…Scroller method resets the chosen tab's selection first, then leaves only that
        // tab's scroller visible.
        m_leftTab.InitSelectedWeaponItem();
        m_leftTab.ShowScroller();
        m_middleTab.HideScroller();
        m_RightTab.HideScroller();
    }

    public void ShowHeavyScroller()
    {
        m_middleTab.InitSelectedWeaponItem();
        m_leftTab.HideScroller();
        m_middleTab.ShowScroller();
        m_RightTab.HideScroller();
    }

    public void ShowMachineScroller()
    {
        m_RightTab.InitSelectedWeaponItem();
        m_leftTab.HideScroller();
        m_middleTab.HideScroller();
        m_RightTab.ShowScroller();
    }

    public void OnEffectTabkClik()
    {
        SoundManager.PlayEffectBtnTouch();
    }

    public void InitScrollBeginPos()
    {
        m_leftTab.InitScrollBeginPos();
        m_middleTab.InitScrollBeginPos();
        m_RightTab.InitScrollBeginPos();
    }

    public void CheckVisibleScrollItem()
    {
        m_leftTab.CheckVisibleScrollItem();
        m_middleTab.CheckVisibleScrollItem();
        m_RightTab.CheckVisibleScrollItem();
    }

    public bool IsDisplayTip()
    {
        // False only while both tip panels are hidden through HideTip or initialization.
        if (m_tipIndex == EArmoryTipIndex.NONE)
        {
            return false;
        }

        return true;
    }

    public bool IsDisplayDetail()
    {
        return m_displayDetailPopup;
    }

    private void CheckWeaponItemButton(ArmoryTabController armoryTabController)
    {
        foreach (var obj in armoryTabController.weaponItems)
        {
            // Each item re-checks its buttons against its own weapon info and current level;
            // CheckWeaponItemIcon does the same for icons.
            obj.CheckButtons(obj.weaponItemInfo, obj.GetWeaponLevel());
        }
    }

    private void CheckWeaponItemIcon(ArmoryTabController armoryTabController)
    {
        foreach (var obj in armoryTabController.weaponItems)
        {
            obj.CheckIcons(obj.weaponItemInfo, obj.GetWeaponLevel());
        }
    }

    private void CheckNewIcon(ArmoryTabController armoryTabController)
    {
        armoryTabController.CheckNewIcon();
    }

    private void UpgradeIconCheck(ArmoryTabController armoryTabController)
    {
        armoryTabController.CheckUpgradeIcon();
    }

    public void InitializeLanguage()
    {
        // Each label gets the font for the language plus a size and a text looked up by the same
        // index, so its size fits its text. Run this again after the language changes, because the
        // detail tips copy these texts.
        int language = PlayerManager.instance.language;
        m_tipDamageTitle.font = LanguageManager.GetFont(language);
        m_tipDamageTitle.fontSize = LanguageManager.GetSize(Constants.LANGUAGE_INDEX_TIP_DAMAGE_TITLE, language);
        m_tipDamageTitle.text = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_TIP_DAMAGE_TITLE, language);
        m_tipDamage.font = LanguageManager.GetFont(language);
        m_tipDamage.fontSize = LanguageManager.GetSize(Constants.LANGUAGE_INDEX_TIP_DAMAGE, language);
        m_tipDamage.text = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_TIP_DAMAGE, language);
        m_tipAmmoTitle.font = LanguageManager.GetFont(language);
        m_tipAmmoTitle.fontSize = LanguageManager.GetSize(Constants.LANGUAGE_INDEX_TIP_AMMO_TITLE, language);
        m_tipAmmoTitle.text = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_TIP_AMMO_TITLE, language);
        m_tipAmmo.font = LanguageManager.GetFont(language);
        m_tipAmmo.fontSize = LanguageManager.GetSize(Constants.LANGUAGE_INDEX_TIP_AMMO, language);
        m_tipAmmo.text = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_TIP_AMMO, language);
        m_tipReloadTitle.font = LanguageManager.GetFont(language);
        m_tipReloadTitle.fontSize = LanguageManager.GetSize(Constants.LANGUAGE_INDEX_TIP_RELOAD_TITLE, language);
        m_tipReloadTitle.text = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_TIP_RELOAD_TITLE, language);
        m_tipReload.font = LanguageManager.GetFont(language);
        m_tipReload.fontSize = LanguageManager.GetSize(Constants.LANGUAGE_INDEX_TIP_RELOAD, language);
        m_tipReload.text = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_TIP_RELOAD, language);
        m_tipBuffTitle.font = LanguageManager.GetFont(language);
        m_tipBuffTitle.fontSize = LanguageManager.GetSize(Constants.LANGUAGE_INDEX_TIP_BUFF_TITLE, language);
        m_tipBuffTitle.text = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_TIP_BUFF_TITLE, language);
        m_tipBuff.font = LanguageManager.GetFont(language);
        m_tipBuff.fontSize = LanguageManager.GetSize(Constants.LANGUAGE_INDEX_TIP_BUFF, language);
        m_tipBuff.text = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_TIP_BUFF, language);
        m_tip2Title.font = LanguageManager.GetFont(language);
        m_tip2Title.fontSize = LanguageManager.GetSize(Constants.LANGUAGE_INDEX_TIP_HEAVYWEAPON_TITLE, language);
        m_tip2Title.text = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_TIP_HEAVYWEAPON_TITLE, language);
        m_tipHeavyWeapon1.font = LanguageManager.GetFont(language);
        m_tipHeavyWeapon1.fontSize = LanguageManager.GetSize(Constants.LANGUAGE_INDEX_TIP_HEAVYWEAPON_01, language);
        m_tipHeavyWeapon1.text = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_TIP_HEAVYWEAPON_01, language);
        m_tipHeavyWeapon2.font = LanguageManager.GetFont(language);
        m_tipHeavyWeapon2.fontSize = LanguageManager.GetSize(Constants.LANGUAGE_INDEX_TIP_HEAVYWEAPON_02, language);
        m_tipHeavyWeapon2.text = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_TIP_HEAVYWEAPON_02, language);
        m_tipHeavyWeapon3.font = LanguageManager.GetFont(language);
        m_tipHeavyWeapon3.fontSize = LanguageManager.GetSize(Constants.LANGUAGE_INDEX_TIP_HEAVYWEAPON_03, language);
        m_tipHeavyWeapon3.text = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_TIP_HEAVYWEAPON_03, language);
        m_tipHeavyWeapon4.font = LanguageManager.GetFont(language);
        m_tipHeavyWeapon4.fontSize = LanguageManager.GetSize(Constants.LANGUAGE_INDEX_TIP_HEAVYWEAPON_04, language);
        m_tipHeavyWeapon4.text = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_TIP_HEAVYWEAPON_04, language);
        m_tipHeavyWeapon5.font = LanguageManager.GetFont(language);
        m_tipHeavyWeapon5.fontSize = LanguageManager.GetSize(Constants.LANGUAGE_INDEX_TIP_HEAVYWEAPON_05, language);
        m_tipHeavyWeapon5.text = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_TIP_HEAVYWEAPON_05, language);
    }
}

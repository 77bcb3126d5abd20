using System.Linq;
using UnityEngine;
using Xunit;

// The armory (issue 10): view, unlock, upgrade and equip, from the title as the host joins it.
public class ArmoryTests
{
    // Starts on a save of the given level and pocket (armory tips already seen unless asked), opens the armory and runs the commands.
    static string Armory(int level, long currency, long gems, params string[] commands)
    {
        // Currency and gems are kept as strings in PlayerPrefs, while level and the first-open
        // flag are ints. A flag of 1 makes the armory skip its two tips.
        Play.BootWith(("PlayerLevel", level), ("PlayerCurrency", currency.ToString()), ("PlayerGems", gems.ToString()), ("PlayerArmoryFirstOpen", 1));
        // The two-second wait reaches the title scene before the armory button is tapped, as in
        // BootTests.
        return Play.Do(new[] { "wait 2", "tap TitleGUIManager.ShowArmoryPanel" }.Concat(commands).ToArray());
    }

    // J22: the first open shows the two tips, then the tabs list one item per csv_weapon row and a heavy item opens its detail popup.
    [Fact]
    public void FirstOpenShowsTheTipsThenTheTabsAndTheDetailPopup()
    {
        Play.Boot();
        string tip1 = Play.Do("wait 2", "tap TitleGUIManager.ShowArmoryPanel", "screen");
        string tip2 = Play.Do("tap ArmoryPopUp.ChangeNext", "screen");
        // The second ChangeNext leaves the tips, so the tab and detail taps reach the list itself.
        string heavy = Play.Do("tap ArmoryPopUp.ChangeNext", "tap Button[HeavyTab].onClick", "tap Button[DetailIcon(Clone)].onClick", "screen");

        Assert.Contains("m_tip1Panel/m_tipDamageTitle: Damage", tip1);
        // The first open sets the flag, so a later open goes straight to the tabs.
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerArmoryFirstOpen"));
        Assert.Contains("m_tip2Panel/m_tip2Title: Heavy weapons", tip2);
        Assert.DoesNotContain("m_tip", heavy);
        // The heavy tab, opened last, holds five weapons, 2_1 to 2_5, as the early unlock of 2_5
        // in another test shows.
        Assert.Equal(5, Object.FindObjectsOfType<ArmoryScrollviewItem>().Length);
        Assert.Contains("m_detailTip/m_content: Shotgun: fires three bullets in a fan.", heavy);
        // The shotgun counts 20 x 3 = 60 of the 450. Equipping the railgun's 60 x 2 = 120 instead
        // gives 510.
        Assert.Contains("Total Damage : 450", heavy);
    }

    // J22: a new weapon's badge shows on the title until the armory is closed; the upgrade badge follows the equipped weapon's next cost.
    [Fact]
    public void ClosingTheArmoryClearsTheNewBadges()
    {
        // Weapon 2_2 starts flagged as new, so the title badge has something to show.
        Play.BootWith(("2_2_new_icon", 1));
        Play.Do("wait 2");
        Assert.True(Play.Title.m_newIcon.activeSelf);
        Assert.True(Play.Title.m_upgradeIcon.activeSelf);    // 300 gold pays the rifle's 100

        // Two upgrades spend the 300 first-run gold (100 + 200), and the rifle is left at level 3,
        // whose next cost is 300.
        Play.Do("tap TitleGUIManager.ShowArmoryPanel", "tap ArmoryScrollviewItem[0].OnUpgrade", "tap ArmoryScrollviewItem[0].OnUpgrade", "tap ArmoryPopUp.HideArmoryPanel");

        // Closing clears the flag in PlayerPrefs as well, not only the badge on screen.
        Assert.Equal(0, PlayerPrefs.GetInt("2_2_new_icon"));
        Assert.False(Play.Title.m_newIcon.activeSelf);
        Assert.False(Play.Title.m_upgradeIcon.activeSelf);   // 0 gold left for the 300 of level 3
    }

    // J23: gold buys a weapon at once; gems buy one after the confirm popup; the early unlock with gems also confirms; each is equipped.
    [Fact]
    public void UnlockWithGoldWithGemsAndEarly()
    {
        // ArmoryScrollviewItem[n] is weapon n + 1 of the open tab, so heavy item 1 is 2_2. It
        // costs the whole 600 gold and is equipped as heavy index 2.
        Armory(6, 600, 70, "tap Button[HeavyTab].onClick", "tap ArmoryScrollviewItem[1].OnBuy");
        Assert.Equal(1, PlayerPrefs.GetInt("2_2_upgrade_level"));
        Assert.Equal("0", PlayerPrefs.GetString("PlayerCurrency"));
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerHeavyIndex"));

        // Heavy item 4 is 2_5. The confirm's right button pays 40 gems, leaving 30 of the 70.
        string early = Play.Do("tap ArmoryScrollviewItem[4].OnGemsLockBuy", "screen", "tap Button[m_doubleRightButton].onClick");
        Assert.Contains("InfoPanel/m_infoText: Unlock this weapon early for 40 gems?", early);
        Assert.Equal(1, PlayerPrefs.GetInt("2_5_upgrade_level"));
        Assert.Equal(5, PlayerPrefs.GetInt("PlayerHeavyIndex"));

        // The 30 gems left are exactly this buy's price, so the pocket ends at 0.
        string gems = Play.Do("tap Button[RifleTab].onClick", "tap ArmoryScrollviewItem[2].OnBuy", "screen", "tap Button[m_doubleRightButton].onClick", "screen");
        Assert.Contains("InfoPanel/m_infoText: Buy this weapon for 30 gems?", gems);
        Assert.Contains("m_playerGems: 0", gems);
        Assert.Equal(1, PlayerPrefs.GetInt("1_3_upgrade_level"));
        Assert.Equal(3, PlayerPrefs.GetInt("PlayerRifleIndex"));
    }

    // J23: a price that the pocket can't pay is refused with popup 5002 (gold, whose yes opens the gold shop) or 5003 (gems).
    [Fact]
    public void UnlocksThatCantBePaidAreRefused()
    {
        // 1799 gold and 19 gems are both below the prices tried here, so each buy is refused and
        // nothing is spent.
        string gold = Armory(3, 1799, 19, "tap ArmoryScrollviewItem[1].OnBuy", "screen", "tap Button[m_doubleRightButton].onClick", "screen");
        Assert.Contains("InfoPanel/m_infoText: Not enough gold.", gold);
        // Only the text after the last [screen] marker is searched, so the shop has to be open on
        // the second screen, not the first.
        Assert.Contains("ShopPopUp", gold.Substring(gold.LastIndexOf("[screen]")));
        // A weapon that was never bought reads as upgrade level 0.
        Assert.Equal(0, PlayerPrefs.GetInt("1_2_upgrade_level"));

        // The shop is hidden first, and the gem refusal is then tried on the heavy tab.
        string gems = Play.Do("tap ShopPopUp.HideShopPanel", "tap Button[HeavyTab].onClick", "tap ArmoryScrollviewItem[2].OnGemsLockBuy", "screen");
        Assert.Contains("InfoPanel/m_infoText: Not enough gems.", gems);
        Assert.Equal(0, PlayerPrefs.GetInt("2_3_upgrade_level"));
        // Both amounts are read back as strings, unchanged by the two refusals.
        Assert.Equal("1799", PlayerPrefs.GetString("PlayerCurrency"));
        Assert.Equal("19", PlayerPrefs.GetString("PlayerGems"));
    }

    // J24: each level costs its csv_weapon_upgrade_data pair (gems after a confirm) up to max_upgrade, which counts a fully upgraded weapon.
    [Fact]
    public void UpgradeToMaxPaysEachLevelsCost()
    {
        // Four gold upgrades take the rifle from Lv.1 to Lv.5 and cost 100 + 200 + 300 + 400 =
        // 1000. That leaves 3000 of 4000.
        string four = Armory(1, 4000, 2, Enumerable.Repeat("tap ArmoryScrollviewItem[0].OnUpgrade", 4).Append("screen").ToArray());
        // The pocket text shortens 3000 to 3k.
        Assert.Contains("m_playerCurrency: 3k", four);      // 100 + 200 + 300 + 400
        Assert.Contains("RifleTab/m_weaponLevel: Lv.5", four);

        // The level after Lv.5 costs 2 gems behind a confirm. The remaining 3000 gold then pays
        // the four gold levels up to Lv.10, and the fifth tap finds the rifle at Lv.10.
        string max = Play.Do(new[] { "tap ArmoryScrollviewItem[0].OnUpgrade", "screen", "tap Button[m_doubleRightButton].onClick" }
            .Concat(Enumerable.Repeat("tap ArmoryScrollviewItem[0].OnUpgrade", 5)).Append("screen").ToArray());
        Assert.Contains("InfoPanel/m_infoText: Upgrade this weapon for 2 gems?", max);
        Assert.Contains("RifleTab/m_weaponLevel: Lv.10", max);
        Assert.Contains("m_playerCurrency: 0", max);
        // Level 10 is max_upgrade here, and both gold and gems end at 0.
        Assert.Equal(10, PlayerPrefs.GetInt("1_1_upgrade_level"));
        Assert.Equal("0", PlayerPrefs.GetString("PlayerGems"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerWeaponUpgradeCount"));
        var item = Object.FindObjectsOfType<ArmoryScrollviewItem>()[0];
        // Item 0 is the rifle 1_1. At max its upgrade button is hidden and the max button is
        // shown.
        Assert.False(item.m_upgradeBtn.activeSelf);
        Assert.True(item.m_maxBtn.activeSelf);
    }

    // J25: selecting an owned weapon equips it to its slot.
    [Fact]
    public void SelectEquipsTheWeaponToItsSlot()
    {
        // Buying heavy item 1 (the railgun, 600 gold) equips it before the screen is taken.
        // Selecting item 0 then puts the shotgun back.
        string screen = Armory(3, 600, 0, "tap Button[HeavyTab].onClick", "tap ArmoryScrollviewItem[1].OnBuy", "screen", "tap ArmoryScrollviewItem[0].OnSelect");

        Assert.Contains("Total Damage : 510", screen);      // railgun 60 x 2 in place of shotgun 20 x 3
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerHeavyIndex"));
        // Reselecting the shotgun returns the total to the boot value of 450.
        Assert.Contains("Total Damage : 450", Play.Do("screen"));
    }

    // J25: the set buff is on only while the three equipped weapons share a set_index.
    [Fact]
    public void SetBuffNeedsThreeWeaponsOfOneSet()
    {
        Armory(3, 2400, 0, "tap Button[HeavyTab].onClick", "tap ArmoryScrollviewItem[1].OnBuy");
        // With only the railgun bought, the three equipped weapons don't share a set_index, so
        // there is no buff.
        Assert.False(WeaponManager.instance.ActivateWeaponBuff());

        // Buying machine item 1 (the minigun) with 1800 of the gold left makes a three-weapon set
        // with the railgun and the rifle.
        string set = Play.Do("tap Button[MachineTab].onClick", "tap ArmoryScrollviewItem[1].OnBuy", "tap Button[RifleTab].onClick", "tap ArmoryScrollviewItem[0].OnSelect", "screen");
        Assert.True(WeaponManager.instance.ActivateWeaponBuff());
        // setCurrency is a float, so it is rounded before the compare.
        Assert.Equal(20, (int)System.Math.Round(PlayerManager.instance.setCurrency));   // minigun's gold +20 %
        Assert.Contains("Total Damage : 876", set);              // rifle's damage buff

        // Going back to machine item 0 breaks the set, and setCurrency drops to exactly 0.
        Play.Do("tap Button[MachineTab].onClick", "tap ArmoryScrollviewItem[0].OnSelect");
        Assert.False(WeaponManager.instance.ActivateWeaponBuff());
        Assert.Equal(0f, PlayerManager.instance.setCurrency);
    }

    // J22/J24 in game: the armory opened over the lose panel upgrades the equipped rifle, and the HUD slot and pocket follow.
    [Fact]
    public void ArmoryOverTheLosePanelUpdatesTheWeaponSlot()
    {
        Play.StartStage();

        // Fifty seconds with no taps ends the stage on the lose panel, where the armory is opened.
        string screen = Play.Do("wait 50", "tap GameGUIManager.ShowArmoryPanel",
            "tap ArmoryScrollviewItem[0].OnUpgrade", "tap ArmoryPopUp.HideArmoryPanel", "screen");

        // The lose panel is still fully shown after the armory closes over it.
        Assert.Contains("LosePanel alpha 1", screen);
        Assert.Contains("LeftWeaponSlot/m_level: Lv.2", screen);
        // This matches 300 first-run gold less the rifle's 100 for Lv.2.
        Assert.Contains("GameGUIManager/m_guiFadeGroup/m_playerCurrency: 200", screen);
        Assert.Equal(2, PlayerPrefs.GetInt("1_1_upgrade_level"));
    }
}

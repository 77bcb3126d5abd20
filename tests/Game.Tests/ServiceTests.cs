using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The outside services (issue 5): server, cloud save, social, analytics and purchases, through the title as the host joins it.
public class ServiceTests : IDisposable
{
    /// <summary>
    /// xUnit disposes each test's instance after it, so every test starts with the URL pointed back
    /// and the server at version 0, not forced.
    /// </summary>
    public void Dispose()
    {
        Play.PointBack();
        GameServer.Server.Version = 0;
        GameServer.Server.Forced = 0;
    }

    // J3: a newer forced version on the server shows the update panel without its close button; the back key leaves it; it
    // covers the title's buttons; the store button opens the store.
    [Fact]
    public void NewerForcedVersionShowsTheUpdatePanel()
    {
        // Pointed before Boot so the game's first version check goes to this port.
        Play.PointAtFreePort(true);
        GameServer.Server.Version = 2;
        GameServer.Server.Forced = 1;
        Play.Boot();

        string screen = Play.Run("wait 3", "key escape", "wait 1", "screen");

        Assert.Contains("VersionInfoPanel/m_infoText: A new version is available. Please update.", screen);
        Assert.False(Play.Title.m_versionPoUp.m_closeButton.activeSelf);
        Assert.Contains("the button is covered", Play.Do("tap TitleGUIManager.GameStart"));
        Assert.Contains("OpenURL: market://details?id=com.example.game", Play.Run("tap VersionInfoPanel.OnClickStore"));
        Assert.False(Play.Title.m_versionPoUp.gameObject.activeSelf);
    }

    // J3 without a server: the check fails quietly, no version is known and a gem purchase stops at "try again later".
    [Fact]
    public void WithoutTheServerTheVersionIsUnknownAndPurchasesWait()
    {
        // Nothing listens on the port, so every request fails.
        Play.PointAtFreePort(false);
        Play.Boot();

        string screen = Play.Run("wait 3", "tap TitleGUIManager.ShowGemsShopPanel", "tap ShopGemScrollViewItem[1].OnClick", "wait 2", "screen");

        // 0 means no server version is known.
        Assert.Equal(0, HttpManager.GetSeverVersion());
        Assert.DoesNotContain("VersionInfoPanel", screen);
        Assert.Contains("InfoPanel/m_infoText: Please try again later.", screen);
        Assert.DoesNotContain("Store: purchase", screen);
    }

    // J40: the version check's payment log, the 5 s payment-state log and the 300 s health call reach the server.
    [Fact]
    public void LogsAndHealthReachTheServer()
    {
        Play.PointAtFreePort(true);
        Play.Boot();

        // 305 s covers the 300 s health call and several 5 s state logs.
        string console = Play.Run("wait 305");

        Assert.Contains("GameServer payment_log: user " + SystemInfo.deviceUniqueIdentifier + " title CheckGameVersion server check success", console);
        Assert.Contains("GameServer payment_state_log: user " + SystemInfo.deviceUniqueIdentifier, console);
        Assert.Contains("GameServer health: user " + SystemInfo.deviceUniqueIdentifier, console);
    }

    // J33: back up after tutorial 3; on the device wiped, spend currency and turn the music off, load: the saved values
    // come back and start plays tutorial 4 on its own stage (one line of 8); log out shows its popup.
    [Fact]
    public void CloudLoadRestoresTheBackUp()
    {
        Play.BootWith(("PlayerCurrentClearTutorial", 3));
        Play.Run("wait 3", "tap TitleGUIManager.ShowSettingPanel", "tap TitleGUIManager.OnGameDataBackUp", "wait 1");
        Assert.Contains("Your progress has been backed up.", Play.Title.m_infoPanel.m_infoText.text);
        // Wiping and booting on the same file plays a wiped device. The backup lives outside
        // PlayerPrefs.
        PlayerPrefs.DeleteAll();
        Play.Boot(StandInSettings.PrefsFile);
        Play.Do("wait 3");

        string changed = Play.Run("tap TitleGUIManager.ShowArmoryPanel", "tap ArmoryScrollviewItem.OnUpgrade", "tap ArmoryPopUp.HideArmoryPanel",
                             "tap TitleGUIManager.ShowSettingPanel", "tap TitleGUIManager.OnBGMOff", "screen");
        // 300 less the upgrade's 100.
        Assert.Contains("m_currency: 200", changed);
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerBgmSound"));

        string loaded = Play.Run("tap TitleGUIManager.OnGameDataLoad", "wait 1", "screen");

        Assert.Contains("m_currency: 300", loaded);
        Assert.Contains("m_gems: 10", loaded);
        Assert.Contains("InfoPanel/m_infoText: Your progress has been loaded.", loaded);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerBgmSound"));
        Assert.Equal(1, PlayerPrefs.GetInt("1_1_upgrade_level"));
        Assert.Equal(300, PlayerManager.instance.currency);

        // m_singleButton closes the info popup left open, so the next tap reaches the settings.
        string logout = Play.Run("tap Button[m_singleButton].onClick", "tap TitleGUIManager.OnLogOut", "screen");
        Assert.Contains("Social: signed out", logout);
        Assert.Contains("InfoPanel/m_infoText: You have signed out.", logout);

        Assert.Contains("m_playerStage: Tutorial 4", Play.Do("tap Button[m_singleButton].onClick", "tap TitleGUIManager.HideSettingPanel",
                                                              "tap TitleGUIManager.GameStart", "wait 12", "screen"));
        // Tutorial 4's stage has one line of 8 zombies.
        Assert.InRange(Play.Zombies.Length, 1, 8);
    }

    // J34: the title's trophy and medal buttons open the platform's views.
    [Fact]
    public void AchievementsAndLeaderboardsShow()
    {
        Play.Boot();
        Assert.Contains("Social: achievements shown", Play.Run("wait 3", "tap TitleGUIManager.ShowTrophy"));
        Assert.Contains("Social: leaderboards shown", Play.Run("tap TitleGUIManager.ShowMedal"));
    }

    // J39: the boot, shop tab and weapon upgrade events of a run are printed with their parameters.
    [Fact]
    public void AdjustEventsOfARunPrint()
    {
        Play.Boot();

        string console = Play.Run("wait 3", "tap TitleGUIManager.ShowGemsShopPanel", "tap ShopPopUp.HideShopPanel",
                             "tap TitleGUIManager.ShowArmoryPanel", "tap ArmoryScrollviewItem.OnUpgrade");

        Assert.Contains("Adjust event 4gilsh", console);
        Assert.Contains("Adjust event 74fnd3", console);
        Assert.Contains("Adjust event 55itdy", console);
        Assert.Contains("Adjust event xbx4hu index=1 level=2", console);
    }

    // J28: the store answers unpaid, so the game shows its failure popup and credits nothing; the host presses only the
    // scene's buttons, so a method that no button calls gives no gems and sends no receipt either.
    [Fact]
    public void UnpaidPurchaseCreditsNoGems()
    {
        Play.PointAtFreePort(true);
        Play.Boot();

        string screen = Play.Run("wait 3", "tap TitleGUIManager.ShowGemsShopPanel", "tap ShopGemScrollViewItem[1].OnClick", "wait 2", "screen",
                                 "tap PlayerManager.InternalAddGems 1000", "tap InAppPurchaserManager.RestorePurchase 1 cz.gems680 x");

        Assert.Contains("Store: purchase of cz.gems10 declined (not paid)", screen);
        Assert.Contains("InfoPanel/m_infoText: The purchase could not be completed.", screen);
        Assert.Contains("no button of the scene calls PlayerManager.InternalAddGems", screen);
        Assert.DoesNotContain("cash_item_verify", screen);
        Assert.Equal("10", PlayerPrefs.GetString("PlayerGems"));
    }

    // J28: only when the test makes both the store and the server accept are the gems credited.
    [Fact]
    public void TestApprovedPurchaseCreditsTheGems()
    {
        Play.PointAtFreePort(true);
        Play.Boot();
        // Each approval covers only the next purchase, and both the store and the server must
        // accept it.
        StandInStore.ApproveNextPurchaseForTest();
        GameServer.Server.AcceptNextPurchaseForTest();

        string screen = Play.Run("wait 3", "tap TitleGUIManager.ShowGemsShopPanel", "tap ShopGemScrollViewItem[1].OnClick", "wait 2", "screen");

        Assert.Contains("InfoPanel/m_infoText: You got 10 gems!", screen);
        Assert.Contains("m_gems: 20", screen);
        Assert.Equal("20", PlayerPrefs.GetString("PlayerGems"));
        // The receipt is dropped once the server accepts it.
        Assert.Empty(PlayerManager.instance.m_playerReceipt);
    }
}

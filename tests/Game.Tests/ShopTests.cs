using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The shop (issue 11): ShopPopUp's tabs, gold for gems, gems by purchase, re-verified receipts and the free-gems ad.
public class ShopTests : IDisposable
{
    /// <summary>
    /// Runs after every test. PointBack does nothing if the test never pointed away.
    /// </summary>
    public void Dispose()
    {
        Play.PointBack();
    }

    static ShopPopUp Shop => UnityEngine.Object.FindObjectOfType<ShopPopUp>();

    /// <summary>
    /// Whole Unix seconds as int, the form PlayerPrefs.GetInt stores the next ad time in.
    /// </summary>
    static int Now => (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    // J26: each tab opens from the title in front of the other, with the player's gems; closing hides the shop.
    [Fact]
    public void EachTabOpensFromTheTitleAndCloses()
    {
        Play.Boot();

        string screen = Play.Do("wait 2", "tap TitleGUIManager.ShowGemsShopPanel", "screen");
        Assert.Contains("panel TitleGUIManager/m_shopPanel alpha 1", screen);
        Assert.Contains("ShopPopUp(Clone)/m_gems: 10", screen);
        Assert.Contains("ShopGemScrollViewItem(Clone)/m_costText: $0.99", screen);
        Assert.Equal(1f, Shop.m_tabGems.m_contents.color.a);
        Assert.Equal(0f, Shop.m_tabCurrency.m_contents.color.a);

        Assert.DoesNotContain("m_shopPanel", Play.Do("tap ShopPopUp.HideShopPanel", "screen"));

        screen = Play.Do("tap TitleGUIManager.ShowCurrencyShopPanel", "screen");
        Assert.Contains("ShopCurrencyScrollViewItem(Clone)/m_amountText: +1k", screen);
        Assert.Equal(1f, Shop.m_tabCurrency.m_contents.color.a);
        Assert.Equal(0f, Shop.m_tabGems.m_contents.color.a);
    }

    // J27: a gold pack costs its gems once the confirm popup is answered yes; the gem tab's items lie behind the gold tab.
    [Fact]
    public void GoldIsBoughtWithGemsAfterTheConfirm()
    {
        Play.Boot();

        // The gem item is tapped while the gold tab is in front, so the tap hits the gold tab and
        // is refused as covered.
        string screen = Play.Do("wait 2", "tap TitleGUIManager.ShowCurrencyShopPanel", "tap ShopGemScrollViewItem[1].OnClick",
                                "tap ShopCurrencyScrollViewItem[0].OnClick", "screen");
        Assert.Contains("the button is covered", screen);
        Assert.Contains("InfoPanel/m_infoText: Buy gold for 10 gems?", screen);
        Assert.Equal("10", PlayerPrefs.GetString("PlayerGems"));

        screen = Play.Do("tap Button[m_doubleRightButton].onClick", "screen");

        Assert.Contains("ShopPopUp(Clone)/m_gems: 0", screen);
        // 300 + 1000 = 1300, shown as 1.3k.
        Assert.Contains("ShopPopUp(Clone)/m_currency: 1.3k", screen);
        Assert.Equal("0", PlayerPrefs.GetString("PlayerGems"));
        Assert.Equal(1300, PlayerManager.instance.currency);
    }

    // J27 refused: a pack dearer than the gems held shows "not enough gems" and changes nothing.
    [Fact]
    public void GoldIsRefusedWhenGemsAreShort()
    {
        Play.Boot();

        // Item 1 costs more than the 10 gems held.
        string screen = Play.Do("wait 2", "tap TitleGUIManager.ShowCurrencyShopPanel", "tap ShopCurrencyScrollViewItem[1].OnClick",
                                "tap Button[m_doubleRightButton].onClick", "screen");

        Assert.Contains("InfoPanel/m_infoText: Not enough gems.", screen);
        Assert.Equal(10, PlayerManager.instance.gems);
        Assert.Equal(300, PlayerManager.instance.currency);
    }

    // J26 + J28 in the game: the lose panel's shop opens on the gem tab and a purchase there ends unpaid, with the failure popup and no gem.
    [Fact]
    public void TheGameShopsPurchaseEndsUnpaid()
    {
        Play.PointAtFreePort(true);
        Play.StartStage();

        // No shots are fired, so within 50 s the player loses and the lose panel's shop button is
        // there.
        string screen = Play.Do("wait 50", "tap GameGUIManager.ShowGemsShopPanel", "tap ShopGemScrollViewItem[1].OnClick", "wait 2", "screen");

        Assert.Contains("scene Game", screen);
        Assert.Contains("panel GameGUIManager/m_shopPanel alpha 1", screen);
        Assert.Equal(1f, Shop.m_tabGems.m_contents.color.a);
        Assert.Contains("InfoPanel/m_infoText: The purchase could not be completed.", screen);
        Assert.Equal(10, PlayerManager.instance.gems);
        Assert.Empty(PlayerManager.instance.m_playerReceipt);
    }

    // J29: a paid receipt the server refused stays stored; after a restart, re-verifying it from the title credits its gems.
    [Fact]
    public void AStoredReceiptIsVerifiedAndCredited()
    {
        Play.PointAtFreePort(true);
        string prefs = Play.Boot();
        // Only the store approves; the server refuses by default, so the receipt stays stored.
        StandInStore.ApproveNextPurchaseForTest();
        string refused = Play.Run("wait 3", "tap TitleGUIManager.ShowGemsShopPanel", "tap ShopGemScrollViewItem[1].OnClick", "wait 2", "screen");
        Assert.Contains("GameServer cash_item_verify: cz.gems10 refused", refused);
        Assert.Contains("InfoPanel/m_infoText: The purchase could not be completed.", refused);
        Assert.Single(PlayerManager.instance.m_playerReceipt);
        Assert.Equal(10, PlayerManager.instance.gems);

        // Booting on the same file shows the receipt survives a restart.
        Play.Boot(prefs);
        GameServer.Server.AcceptNextPurchaseForTest();
        string screen = Play.Do("wait 3", "tap TitleGUIManager.ShowSettingPanel", "tap TitleGUIManager.OnClickRetryCashItemVerify", "wait 2", "screen");

        Assert.Contains("InfoPanel/m_infoText: 1 purchase(s) restored. You got 10 gems.", screen);
        Assert.Empty(PlayerManager.instance.m_playerReceipt);
        Assert.Equal("20", PlayerPrefs.GetString("PlayerGems"));
    }

    // J29 refused: with no stored receipt there is nothing to restore.
    [Fact]
    public void NoStoredReceiptHasNothingToRestore()
    {
        Play.PointAtFreePort(true);
        Play.Boot();

        string screen = Play.Do("wait 3", "tap TitleGUIManager.ShowSettingPanel", "tap TitleGUIManager.OnClickRetryCashItemVerify", "wait 2", "screen");

        Assert.Contains("InfoPanel/m_infoText: There are no purchases to restore.", screen);
        Assert.Equal(10, PlayerManager.instance.gems);
    }

    // J30: the free gem item (index 0) plays a rewarded ad and gives its gems; a second try within five minutes is refused.
    [Fact]
    public void FreeGemsComeFromAnAdOnceInFiveMinutes()
    {
        Play.Boot();

        string screen = Play.Do("wait 2", "tap TitleGUIManager.ShowGemsShopPanel", "tap ShopGemScrollViewItem[m_gemsfree].OnClick", "screen");
        Assert.Contains("InfoPanel/m_infoText: Watch an ad to get 3 gems?", screen);

        screen = Play.Do("tap Button[m_doubleRightButton].onClick", "wait 0.1", "screen");
        Assert.Contains("InfoPanel/m_infoText: You got 3 gems!", screen);
        Assert.Contains("ShopPopUp(Clone)/m_gems: 13", screen);
        Assert.Contains("m_gemsSelectAdText: 0", screen);
        // The next ad time is now + 300. The range allows up to two seconds passing between the
        // write and this read.
        Assert.InRange(PlayerPrefs.GetInt("PlayerNextRwardedVideoTime") - Now, 298, 300);

        screen = Play.Do("tap Button[m_singleButton].onClick", "tap ShopGemScrollViewItem[m_gemsfree].OnClick", "screen");
        Assert.Contains("InfoPanel/m_infoText: The free gems ad will be available again soon.", screen);
        Assert.Equal(13, PlayerManager.instance.gems);
    }

    // J30's wait: the free gem item is offered again once the stored time has passed.
    [Fact]
    public void TheAdIsOfferedAgainWhenTheWaitEnds()
    {
        Play.Boot();
        // 90 s left shows as 01 : 30, minutes first.
        PlayerPrefs.SetInt("PlayerNextRwardedVideoTime", Now + 90);
        Assert.Contains("m_gemsSelectAdText: 01 : ", Play.Do("wait 2", "tap TitleGUIManager.ShowGemsShopPanel", "wait 0.1", "screen"));

        // A stored time equal to now counts as passed.
        PlayerPrefs.SetInt("PlayerNextRwardedVideoTime", Now);
        string screen = Play.Do("wait 0.1", "tap ShopGemScrollViewItem[m_gemsfree].OnClick", "screen");

        // \r is removed so the check holds on either line ending.
        Assert.Contains("m_gemsSelectAdText: \n", screen.Replace("\r", ""));
        Assert.Contains("InfoPanel/m_infoText: Watch an ad to get 3 gems?", screen);
    }
}

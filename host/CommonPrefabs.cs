// Host stand-in for the Unity project's common prefab assets (Resources "Prefabs\Common\"): the armory
// popup with its three weapon tabs, the armory scroll item, the shop popup with its currency and gem tabs,
// the two shop scroll items and the ads start object. Each is built as the code walks it: the public fields
// the prefab held, the array lengths, the sizes the scroll lists read and the button listeners it wired.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TalroDor.Ads;

public static class CommonPrefabs
{
    const float ItemWidth = 580f;    // scroll content width the tabs set
    const float ItemHeight = 130f;   // the tabs place the first item at y -65, one item height a row

    public static void Register()
    {
        Engine.RegisterPrefabs(@"Prefabs\Common\", () =>
        {
            BuildArmoryPopUp();
            BuildArmoryScrollviewItem(null);
            BuildShopPopUp();
            BuildShopCurrencyScrollViewItem();
            BuildShopGemScrollViewItem(null, "ShopGemScrollViewItem");
            BuildAdsInitController();
        });
    }

    // ---------- Armory ----------

    static void BuildArmoryPopUp()
    {
        var popUp = Node<ArmoryPopUp>(null, "ArmoryPopUp");
        var root = popUp.transform;
        Rect(popUp.gameObject, 720f, 1280f);

        popUp.m_totalDamage = Node<Text>(root, "m_totalDamage");
        popUp.m_playerCurrency = Node<Text>(Button(root, "CurrencyShopButton", popUp.ShowCurrencyShopPanel).transform, "m_playerCurrency");
        popUp.m_playerGems = Node<Text>(Button(root, "GemsShopButton", popUp.ShowGemsShopPanel).transform, "m_playerGems");
        Button(root, "CloseButton", popUp.HideArmoryPanel);
        Button(root, "TipButton", popUp.ShowTip1);

        popUp.m_leftTab = BuildArmoryTab(root, "RifleTab", Constants.WEAPON_TYPE_RIFLE, popUp.OnEffectTabkClik, popUp.ShowRifleScroller);
        popUp.m_middleTab = BuildArmoryTab(root, "HeavyTab", Constants.WEAPON_TYPE_HEAVY, popUp.OnEffectTabkClik, popUp.ShowHeavyScroller);
        popUp.m_RightTab = BuildArmoryTab(root, "MachineTab", Constants.WEAPON_TYPE_MACHINE, popUp.OnEffectTabkClik, popUp.ShowMachineScroller);

        // first-open tips: a touch anywhere on a tip goes to the next one
        var tip1 = Button(root, "m_tip1Panel", popUp.ChangeNext).transform;
        popUp.m_tip1Panel = tip1.gameObject;
        popUp.m_tipDamageTitle = Node<Text>(tip1, "m_tipDamageTitle");
        popUp.m_tipDamage = Node<Text>(tip1, "m_tipDamage");
        popUp.m_tipAmmoTitle = Node<Text>(tip1, "m_tipAmmoTitle");
        popUp.m_tipAmmo = Node<Text>(tip1, "m_tipAmmo");
        popUp.m_tipReloadTitle = Node<Text>(tip1, "m_tipReloadTitle");
        popUp.m_tipReload = Node<Text>(tip1, "m_tipReload");
        popUp.m_tipBuffTitle = Node<Text>(tip1, "m_tipBuffTitle");
        popUp.m_tipBuff = Node<Text>(tip1, "m_tipBuff");

        var tip2 = Button(root, "m_tip2Panel", popUp.ChangeNext).transform;
        popUp.m_tip2Panel = tip2.gameObject;
        popUp.m_tip2Title = Node<Text>(tip2, "m_tip2Title");
        popUp.m_tipHeavyWeapon1 = Node<Text>(Button(tip2, "DetailTip01Button", popUp.ShowDetailTip01).transform, "m_tipHeavyWeapon1");
        popUp.m_tipHeavyWeapon2 = Node<Text>(Button(tip2, "DetailTip02Button", popUp.ShowDetailTip02).transform, "m_tipHeavyWeapon2");
        popUp.m_tipHeavyWeapon3 = Node<Text>(Button(tip2, "DetailTip03Button", popUp.ShowDetailTip03).transform, "m_tipHeavyWeapon3");
        popUp.m_tipHeavyWeapon4 = Node<Text>(Button(tip2, "DetailTip04Button", popUp.ShowDetailTip04).transform, "m_tipHeavyWeapon4");
        popUp.m_tipHeavyWeapon5 = Node<Text>(Button(tip2, "DetailTip05Button", popUp.ShowDetailTip05).transform, "m_tipHeavyWeapon5");

        // heavy weapon detail popup, hidden until a detail icon is touched; one animation (blank frames) per heavy tip
        var detail = Node<ArmoryDetailPopUp>(root, "m_detailTip", false);
        Button(detail.transform, "CloseButton", popUp.HideDetailPopUp);
        detail.m_tipImage = new DetailImage[5];
        for (int i = 0; i < detail.m_tipImage.Length; i++)
        {
            detail.m_tipImage[i] = new DetailImage { m_image = new Sprite[2] };
        }
        popUp.m_detailTip = detail;
    }

    static ArmoryTabController BuildArmoryTab(Transform parent, string name, int weaponType, params UnityAction[] onTab)
    {
        var tab = Node<ArmoryTabController>(parent, name);
        Rect(tab.gameObject, ItemWidth, 160f);
        var button = tab.gameObject.AddComponent<Button>();
        foreach (var call in onTab)
        {
            button.onClick.AddListener(call);
        }

        tab.m_weaponType = weaponType;
        tab.m_commentColor = new Color[] { Color.white, new Color(0.6f, 0.6f, 0.6f, 1f) };    // 0 shown tab, 1 hidden tab

        var content = Node(tab.transform, "m_scrollViewContent");
        Rect(content, ItemWidth, 0f);
        content.AddComponent<CanvasGroup>();
        tab.m_scrollViewContent = content;
        tab.m_scrollBar = Node<Image>(tab.transform, "m_scrollBar").gameObject;

        // the detail icon is its own prefab asset: the tab copies it onto each first-grade heavy weapon item
        var detailIcon = Node<Image>(null, "DetailIcon").gameObject;
        detailIcon.AddComponent<Button>();
        tab.m_DetailIcon = detailIcon;

        tab.m_starImg = Stars(tab.transform);
        return tab;
    }

    static ArmoryScrollviewItem BuildArmoryScrollviewItem(Transform parent)
    {
        var item = Node<ArmoryScrollviewItem>(parent, "ArmoryScrollviewItem");
        var root = item.transform;
        Rect(item.gameObject, ItemWidth, ItemHeight);

        item.m_defaultBg = Node<Image>(root, "m_defaultBg");
        item.m_selectedBg = Node<Image>(root, "m_selectedBg");

        var select = Button(root, "m_selectBtn", item.OnSelect);
        item.m_selectBtn = select.gameObject;

        var upgrade = Button(root, "m_upgradeBtn", item.OnUpgrade).transform;
        item.m_upgradeBtn = upgrade.gameObject;
        item.m_upgradeCurrency = Node<Image>(upgrade, "m_upgradeCurrency");
        item.m_upgradeGems = Node<Image>(upgrade, "m_upgradeGems");
        item.m_weaponUpgradeCost = Node<Text>(upgrade, "m_weaponUpgradeCost");

        var buy = Button(root, "m_buyBtn", item.OnBuy).transform;
        item.m_buyBtn = buy.gameObject;
        item.m_buyCurrency = Node<Image>(buy, "m_buyCurrency");
        item.m_buyGems = Node<Image>(buy, "m_buyGems");
        item.m_weaponBuyCost = Node<Text>(buy, "m_weaponBuyCost");

        var locked = Node(root, "m_lockBtn").transform;
        item.m_lockBtn = locked.gameObject;
        item.m_unlockLevel = Node<Text>(locked, "m_unlockLevel");

        var gemsLock = Button(root, "m_gemsLockBtn", item.OnGemsLockBuy).transform;
        item.m_gemsLockBtn = gemsLock.gameObject;
        item.m_gemsUnlockLevelTxt = Node<Text>(gemsLock, "m_gemsUnlockLevelTxt");
        item.m_gemsUnlockCostTxt = Node<Text>(gemsLock, "m_gemsUnlockCostTxt");

        item.m_starImg = Stars(root);
        return item;
    }

    // ---------- Shop ----------

    static void BuildShopPopUp()
    {
        var popUp = Node<ShopPopUp>(null, "ShopPopUp");
        var root = popUp.transform;
        Rect(popUp.gameObject, 720f, 1280f);

        Button(root, "CloseButton", popUp.HideShopPanel);
        popUp.m_currencySelected = Button(root, "CurrencyTabButton", popUp.OnEffectTabkClik, popUp.ShowCurrencyTab).GetComponent<Image>();
        popUp.m_gemsSelected = Button(root, "GemsTabButton", popUp.OnEffectTabkClik, popUp.ShowGemsTab).GetComponent<Image>();

        var note = Node(root, "m_note").transform;
        popUp.m_note = note.gameObject;
        popUp.m_noteText = Node<Text>(Button(note, "NoteLinkButton", popUp.OnClickedNoteLinkButton).transform, "m_noteText");

        // the two tabs lie in one area, its own canvas: the tab shown is sent to the front and covers the other
        var tabs = Rect(Node(root, "Tabs"), ItemWidth, 900f);
        tabs.gameObject.AddComponent<Canvas>();
        var currencyTab = Node<ShopCurrencyTabController>(tabs, "m_tabCurrency");
        Rect(currencyTab.gameObject, ItemWidth, 900f);
        currencyTab.m_scrollViewContent = Node(currencyTab.transform, "m_scrollViewContent");
        Rect(currencyTab.m_scrollViewContent, ItemWidth, 0f);
        popUp.m_tabCurrency = currencyTab;

        var gemTab = Node<ShopGemTabController>(tabs, "m_tabGems");
        Rect(gemTab.gameObject, ItemWidth, 900f);
        gemTab.m_scrollViewContent = Node(gemTab.transform, "m_scrollViewContent");
        Rect(gemTab.m_scrollViewContent, ItemWidth, 0f);
        // the free (rewarded ad) gem item sits in the tab itself, with the ad image, cooldown text and effect
        var free = BuildShopGemScrollViewItem(gemTab.m_scrollViewContent.transform, "m_gemsfree");
        gemTab.m_gemsfree = free;
        popUp.m_gemsAdsImage = Node<Image>(free.transform, "m_gemsAdsImage");
        popUp.m_gemsSelectAdText = Node<Text>(free.transform, "m_gemsSelectAdText");
        popUp.m_gemsAdsEffect = Node(free.transform, "m_gemsAdsEffect");
        popUp.m_tabGems = gemTab;
    }

    static void BuildShopCurrencyScrollViewItem()
    {
        var item = Node<ShopCurrencyScrollViewItem>(null, "ShopCurrencyScrollViewItem");
        Rect(item.gameObject, ItemWidth, ItemHeight);
        item.gameObject.AddComponent<Button>().onClick.AddListener(item.OnClick);     // no Image here: its Image fields are its children
    }

    static ShopGemScrollViewItem BuildShopGemScrollViewItem(Transform parent, string name)
    {
        var item = Node<ShopGemScrollViewItem>(parent, name);
        Rect(item.gameObject, ItemWidth, ItemHeight);
        item.gameObject.AddComponent<Button>().onClick.AddListener(item.OnClick);     // no Image here: its Image fields are its children
        return item;
    }

    // ---------- Ads ----------

    static void BuildAdsInitController()
    {
        var go = Node(null, "AdsInitController");
        go.AddComponent<AdsInit>();
        go.AddComponent<AdsInitController>();
    }

    // ---------- helpers for the scene and prefab builders of this host ----------

    internal static GameObject Node(Transform parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        if (!active)
        {
            go.SetActive(false);
        }
        return go;
    }

    internal static T Node<T>(Transform parent, string name, bool active = true) where T : Component
    {
        return Node(parent, name, active).AddComponent<T>();
    }

    internal static Button Button(Transform parent, string name, params UnityAction[] onClick)
    {
        var go = Node(parent, name);
        go.AddComponent<Image>();
        var button = go.AddComponent<Button>();
        foreach (var call in onClick)
        {
            button.onClick.AddListener(call);
        }
        return button;
    }

    internal static RectTransform Rect(GameObject go, float width, float height)
    {
        var rect = go.GetComponent<RectTransform>() ?? go.AddComponent<RectTransform>();
        rect.sizeDelta = new Vector2(width, height);
        return rect;
    }

    // grade stars: a 3x3 grid of images (ManagedGradeStar)
    static Image[] Stars(Transform parent)
    {
        var stars = new Image[9];
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i] = Node<Image>(parent, "Star" + i);
        }
        return stars;
    }
}

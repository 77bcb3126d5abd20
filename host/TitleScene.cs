// Host stand-in for the Unity "Title" scene: the camera, TitleManager, the title GUI (TitleGUIManager with its
// groups, panels and popups, hidden as the scene starts), the decorative zombie board, and the "Prefabs/Title"
// folder holding the title zombie. Only what the inspector held is set here: references the engine's fill
// cannot guess, arrays, numbers, start states and the button listeners.
using UnityEngine;
using UnityEngine.UI;
using TalroDor;

public static class TitleScene
{
    /// <summary>
    /// Five rows of five give 25 waypoints; rows sit 4 units apart and columns 2.5 units apart (see
    /// BuildZombieBoard).
    /// </summary>
    const int BoardRows = 5;
    const int BoardColumns = 5;

    /// <summary>
    /// BuildZombieBoard loads the title zombie with Resources.LoadAll from Prefabs/Title, so that
    /// prefab builder has to be registered by the time the Title scene is built.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterPrefabs("Prefabs/Title", BuildTitleZombie);
        Engine.RegisterScene("Title", Build);
    }

    /// <summary>
    /// Builds the scene's roots: the camera at z -10, which is handed to TitleManager, then the GUI
    /// and the zombie board.
    /// </summary>
    static void Build()
    {
        var camera = CommonPrefabs.Node<Camera>(null, "Main Camera");
        camera.transform.position = new Vector3(0f, 0f, -10f);

        CommonPrefabs.Node<TitleManager>(null, "TitleManager").m_mainCamera = camera;
        BuildGUI();
        BuildZombieBoard();
    }

    static void BuildGUI()
    {
        var gui = CommonPrefabs.Node<TitleGUIManager>(null, "TitleGUIManager");
        // The Canvas goes on TitleGUIManager's own object, so every group and panel below is drawn
        // by this one canvas.
        gui.gameObject.AddComponent<Canvas>();
        var root = gui.transform;

        // the game view fade (black, faded in by ProduceGUI) and the GUI fade
        gui.m_gameFadeGroup = CommonPrefabs.Node<CanvasGroup>(root, "m_gameFadeGroup");
        gui.m_guiFadeGroup = CommonPrefabs.Node<CanvasGroup>(root, "m_guiFadeGroup");
        // The upper and lower bars hang under the GUI fade group, so fading it fades both; the
        // panels further down are children of root instead and are not affected by it.
        var guiRoot = gui.m_guiFadeGroup.transform;
        gui.m_guiUpperLowerGroupEase = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));     // ease in-out

        // upper bar: pocket and shop shortcuts
        gui.m_guiUpperGroup = CommonPrefabs.Node<CanvasGroup>(guiRoot, "m_guiUpperGroup");
        var upper = gui.m_guiUpperGroup.transform;
        // The currency and gem counters are Text children of their shop buttons; each Button is
        // used here only for its transform, as the parent.
        gui.m_currency = CommonPrefabs.Node<Text>(CommonPrefabs.Button(upper, "CurrencyShopButton", gui.ShowCurrencyShopPanel).transform, "m_currency");
        gui.m_gems = CommonPrefabs.Node<Text>(CommonPrefabs.Button(upper, "GemsShopButton", gui.ShowGemsShopPanel).transform, "m_gems");
        CommonPrefabs.Button(upper, "SettingButton", gui.ShowSettingPanel);

        // lower bar: start, armory (with its badges), shop, social and links
        gui.m_guiLowerGroup = CommonPrefabs.Node<CanvasGroup>(guiRoot, "m_guiLowerGroup");
        var lower = gui.m_guiLowerGroup.transform;
        CommonPrefabs.Button(lower, "GameStartButton", gui.GameStart);
        var armory = CommonPrefabs.Button(lower, "ArmoryButton", gui.ShowArmoryPanel).transform;
        gui.m_newIcon = CommonPrefabs.Node(armory, "m_newIcon");
        gui.m_upgradeIcon = CommonPrefabs.Node(armory, "m_upgradeIcon");
        // Opens the same currency shop panel as the upper bar's currency button.
        CommonPrefabs.Button(lower, "ShopButton", gui.ShowCurrencyShopPanel);
        CommonPrefabs.Button(lower, "TrophyButton", gui.ShowTrophy);
        CommonPrefabs.Button(lower, "MedalButton", gui.ShowMedal);
        CommonPrefabs.Button(lower, "FacebookButton", gui.OnClickedFacebookButton);
        // Made without a listener: OpenMoreGames is added to the button's own object, and its
        // OnClicked is wired next.
        var moreGames = CommonPrefabs.Button(lower, "OpenMoreGames");
        moreGames.onClick.AddListener(moreGames.gameObject.AddComponent<OpenMoreGames>().OnClicked);

        // panels, all hidden until TitleGUIManager.ShowPanel, each over the whole screen and drawn over the GUI; the armory and
        // shop popups (the size of the screen) are instantiated into theirs
        gui.m_armoryPanel = CommonPrefabs.Node<CanvasGroup>(root, "m_armoryPanel", false);
        gui.m_shopPanel = CommonPrefabs.Node<CanvasGroup>(root, "m_shopPanel", false);
        // These three builders store their panels in gui themselves, while the info panel is
        // returned and assigned here.
        BuildSettingPanel(gui, root);
        BuildTermsOfServicePanel(gui, root);
        BuildVersionInfoPanel(gui, root);

        gui.m_infoPanel = BuildInfoPanel(root);
        gui.m_spinnerPanel = CommonPrefabs.Node<SpinnerPanel>(root, "SpinnerPanel", false);
    }

    static void BuildSettingPanel(TitleGUIManager gui, Transform parent)
    {
        var panel = CommonPrefabs.Node<CanvasGroup>(parent, "SettingPanel", false);
        // 720 by 1280 is the size of this panel's rect, the same for every popup built in this
        // file.
        CommonPrefabs.Rect(panel.gameObject, 720f, 1280f);
        // The popup component shares the panel's GameObject, so the CanvasGroup and SettingPopUp
        // sit on one object, and gui holds a reference to each.
        var popUp = panel.gameObject.AddComponent<SettingPopUp>();
        var root = panel.transform;
        gui.m_settingPanel = panel;
        gui.m_settingPopUp = popUp;

        CommonPrefabs.Button(root, "CloseButton", gui.HideSettingPanel);
        popUp.m_currentLanguage = CommonPrefabs.Node<Text>(CommonPrefabs.Button(root, "LanguageButton", gui.OnLanguageScroll).transform, "m_currentLanguage");
        // The scroll starts inactive; the language buttons are children of m_languageList inside
        // it.
        var scroll = CommonPrefabs.Node(root, "m_languageScroll", false).transform;
        popUp.m_languageScroll = scroll.gameObject;
        popUp.m_languageList = CommonPrefabs.Node(scroll, "m_languageList");
        var list = popUp.m_languageList.transform;
        // Korean, English and Japanese pass 1, 2 and 3, the same order as the kr, en and jp
        // columns of CsvLanguageDataProperties.
        CommonPrefabs.Button(list, "KoreanButton", () => gui.OnChangeLanguage(1));
        CommonPrefabs.Button(list, "EnglishButton", () => gui.OnChangeLanguage(2));
        CommonPrefabs.Button(list, "JapaneseButton", () => gui.OnChangeLanguage(3));

        // For the four sound radios, gui keeps each button's Image rather than the Button.
        gui.m_radioBgmOn = CommonPrefabs.Button(root, "BgmOnButton", gui.OnBGMOn).GetComponent<Image>();
        gui.m_radioBgmOff = CommonPrefabs.Button(root, "BgmOffButton", gui.OnBGMOff).GetComponent<Image>();
        gui.m_radioEffectSoundOn = CommonPrefabs.Button(root, "EffectOnButton", gui.OnEffectSoundOn).GetComponent<Image>();
        gui.m_radioEffectSoundOff = CommonPrefabs.Button(root, "EffectOffButton", gui.OnEffectSoundOff).GetComponent<Image>();

        // The backup and load labels are Text children of their buttons; the logout button is kept
        // as a GameObject.
        popUp.m_backup = CommonPrefabs.Node<Text>(CommonPrefabs.Button(root, "BackupButton", gui.OnGameDataBackUp).transform, "m_backup");
        popUp.m_load = CommonPrefabs.Node<Text>(CommonPrefabs.Button(root, "LoadButton", gui.OnGameDataLoad).transform, "m_load");
        popUp.m_logoutButton = CommonPrefabs.Button(root, "m_logoutButton", gui.OnLogOut).gameObject;
        CommonPrefabs.Button(root, "RetryPurchaseButton", gui.OnClickRetryCashItemVerify);
    }

    static void BuildTermsOfServicePanel(TitleGUIManager gui, Transform parent)
    {
        var panel = CommonPrefabs.Node<CanvasGroup>(parent, "TermsOfServicePanel", false);
        CommonPrefabs.Rect(panel.gameObject, 720f, 1280f);
        var popUp = panel.gameObject.AddComponent<TermsOfServicePopUp>();
        gui.m_termsOfServicePanel = panel;
        // Both agree buttons call the popup's own handlers, not gui's; gui keeps only the panel.
        popUp.m_topAgreeImage = CommonPrefabs.Button(panel.transform, "m_topAgreeImage", popUp.OnClickTopAgree).GetComponent<Image>();
        popUp.m_bottomAgreeImage = CommonPrefabs.Button(panel.transform, "m_bottomAgreeImage", popUp.OnBottomClickAgree).GetComponent<Image>();
    }

    static void BuildVersionInfoPanel(TitleGUIManager gui, Transform parent)
    {
        var panel = CommonPrefabs.Node<CanvasGroup>(parent, "VersionInfoPanel", false);
        CommonPrefabs.Rect(panel.gameObject, 720f, 1280f);
        var popUp = panel.gameObject.AddComponent<VersionInfoPanel>();
        gui.m_versionInfoPanel = panel;
        gui.m_versionPoUp = popUp;
        // Both buttons are kept as GameObjects; the store button's label is a Text child of it.
        popUp.m_closeButton = CommonPrefabs.Button(panel.transform, "m_closeButton", popUp.OnClickClose).gameObject;
        popUp.m_storeButton = CommonPrefabs.Button(panel.transform, "m_storeButton", popUp.OnClickStore).gameObject;
        popUp.m_buttonText = CommonPrefabs.Node<Text>(popUp.m_storeButton.transform, "m_buttonText");
    }

    // the info popup, over the whole screen: its buttons' listeners are set by InfoPanel.Display; each button carries its label
    internal static InfoPanel BuildInfoPanel(Transform parent)
    {
        var panel = CommonPrefabs.Node<InfoPanel>(parent, "InfoPanel", false);
        CommonPrefabs.Rect(panel.gameObject, 720f, 1280f);
        panel.m_singleButton = LabelButton(panel.transform, "m_singleButton", "ok");
        panel.m_doubleLeftButton = LabelButton(panel.transform, "m_doubleLeftButton", "no");
        panel.m_doubleRightButton = LabelButton(panel.transform, "m_doubleRightButton", "yes");
        return panel;
    }

    /// <summary>
    /// Builds a button with no listener and a child Text named Text that holds the label.
    /// </summary>
    static Button LabelButton(Transform parent, string name, string label)
    {
        var button = CommonPrefabs.Button(parent, name);
        CommonPrefabs.Node<Text>(button.transform, "Text").text = label;
        return button;
    }

    // decorative zombies walking over a board of rows of waypoints
    static void BuildZombieBoard()
    {
        // The board and its rows are roots of their own, outside the GUI canvas.
        var board = CommonPrefabs.Node<BoardSystem>(null, "BoardSystem");
        for (int row = 0; row < BoardRows; row++)
        {
            // Each row's y is 4 times its number: 0, 4, 8, 12 and 16.
            var rowObject = CommonPrefabs.Node<RowController>(board.transform, "Row" + row);
            rowObject.transform.localPosition = new Vector3(0f, 4f * row, 0f);
            for (int column = 0; column < BoardColumns; column++)
            {
                var waypoint = CommonPrefabs.Node<WaypointController>(rowObject.transform, "Waypoint_" + row + "_" + column);
                // BoardColumns / 2 is integer division and gives 2, so x runs -5, -2.5, 0, 2.5 and
                // 5, centred on the row.
                waypoint.transform.localPosition = new Vector3(2.5f * (column - BoardColumns / 2), 0f, 0f);
            }
        }
        // It is called after both loops, so all 25 waypoints exist when it runs.
        board.ApplyThem();      // the editor's "Apply Children", whose waypoint array the scene saved

        var maker = CommonPrefabs.Node<TitleZombieMaker>(null, "TitleZombieMaker");
        maker.m_boardSystem = board;
        maker.m_makeZombieCount = 8;
        // Takes the first TitleZombieController under Prefabs/Title; with none registered the
        // array is empty, and indexing it throws IndexOutOfRangeException.
        maker.m_zombieControllerPrefab = Resources.LoadAll<TitleZombieController>("Prefabs/Title")[0];
    }

    /// <summary>
    /// Registered as the Prefabs/Title builder: a zombie root with Vfx and Shadow sprite children
    /// and its motion settings.
    /// </summary>
    static void BuildTitleZombie()
    {
        var zombie = CommonPrefabs.Node<TitleZombieController>(null, "TitleZombie");
        var root = zombie.gameObject.transform;    // TitleZombieController hides transform until its Awake
        zombie.m_vfxRenderer = CommonPrefabs.Node<SpriteRenderer>(root, "Vfx");
        // The vfx transform is the Vfx renderer's own, and the shadow is kept only as a transform.
        zombie.m_vfxTransform = zombie.m_vfxRenderer.transform;
        zombie.m_shadowTransform = CommonPrefabs.Node<SpriteRenderer>(root, "Shadow").transform;
        zombie.m_animationArea = new Vector2(6f, -6f);     // x: right turn, y: left turn
        zombie.m_speed = 1.5f;
        zombie.m_maxY = 20f;
        zombie.m_minY = -20f;
    }
}

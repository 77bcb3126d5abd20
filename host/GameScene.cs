// Host stand-in for the Unity "Game" scene: camera, GameManager, GameFXManager, the GUI (GameGUIManager with its HUD,
// weapon slots and panels, hidden as the scene starts), the board of waypoints, the zombie makers, background, player
// with its equipment, the life line, the touch pad and the bounds the bullets meet. Only what the inspector held is set
// here: references the engine's fill cannot guess, arrays, numbers, positions, tags, layers, colliders, start states
// and the listeners the scene wired. The world is the 720 x 1280 screen in pixels; zombies walk down their columns.
using UnityEngine;
using UnityEngine.UI;
using C = CommonPrefabs;

public static class GameScene
{
    internal const int ZombieLayer = 10;    // Layers.ZOMBIENumber: the layer of ZombieDieBomb's mask Layers.ZOMBIEMask
    /// <summary>
    /// 15 columns of 48 pixels span exactly the 720 width. Row 0 sits at y 1260 and row 43 at 1260
    /// - 28 * 43 = 56, below the player line at 300.
    /// </summary>
    const int Columns = 15, Rows = 44;
    /// <summary>
    /// MakerY is 64 above the 1280 top, so the makers sit off screen.
    /// </summary>
    const float ColumnWidth = 48f, RowHeight = 28f, TopRowY = 1260f, MakerY = 1344f;
    const float PlayerY = 300f, LifeLineY = 350f, BottomUIHeight = 240f;

    public static void Register()
    {
        Engine.RegisterScene("Game", Build);
    }

    static void Build()
    {
        // project layer matrix: bullets pass through one another
        Physics2D.IgnoreLayerCollision(8, 8);
        Physics2D.IgnoreLayerCollision(8, 11);
        Physics2D.IgnoreLayerCollision(11, 11);

        // the camera starts over the field; GameManager's intro moves it (GameCameraController shakes it)
        var camera = C.Node<Camera>(null, "Main Camera");
        camera.gameObject.tag = "MainCamera";
        // Centred on the 720 x 1280 world. With orthographicSize 640, half the height, a 9:16 view
        // spans x 0 to 720 and y 0 to 1280.
        camera.transform.position = new Vector3(360f, 640f, -10f);
        camera.orthographicSize = 640f;     // one world unit a screen pixel
        camera.gameObject.AddComponent<GameCameraController>();

        C.Node<GameManager>(null, "GameManager");       // m_mainCamera: the scene's camera (fill)
        C.Node<GameFXManager>(null, "GameFXManager");
        C.Node<Canvas>(null, "Canvas").gameObject.AddComponent<SceneMainCanvasController>();
        C.Node<CurrencyUI>(null, "CurrencyUI");
        C.Node<GameTextUI>(null, "GameTextUI");

        BuildBoard();
        BuildZombieSystem();
        // Kept so the barricade renderer can be handed to it; that renderer is a child of the life
        // line, which is made later.
        var background = BuildBackground();
        BuildBounds();

        // Made unparented before the player and the GUI, because the direction calculator and the
        // GUI both hold it; BuildGUI then moves it into the HUD.
        var bottomUI = C.Rect(C.Node(null, "BottomUI"), 720f, BottomUIHeight);
        var equipment = BuildPlayer(camera, bottomUI);
        var pad = C.Node<UserTouchpad>(null, "UserTouchpad");      // the touch pad over the field (J8), drawn under the GUI
        var gui = BuildGUI(equipment, bottomUI);

        // the life line: zombies that reach it blow up on the player (J13)
        var life = C.Node<PlayerLifeController>(null, "PlayerLife");
        life.transform.position = new Vector3(360f, LifeLineY);
        // A trigger, so crossing it raises trigger events and stops nothing. At 2000 wide it
        // reaches past both screen sides and covers every column.
        Box(life.gameObject, 2000f, 60f).isTrigger = true;
        // The event is created here because a listener can only be added to an existing event.
        life.onTakeDamage = new UEventFloat();
        life.onTakeDamage.AddListener(gui.PlayerTakeDamage);
        // BackgroundSystemExecuter writes its sprite from the stage theme in InitializeTheme, so
        // it must be assigned. As a child of the life line it sits at y 350.
        background.m_barricadeRenderer = C.Node<SpriteRenderer>(life.transform, "Barricade");

        // Each touch pad phase gets a fresh event object and forwards its Vector2 to the GUI
        // handler of the same phase.
        pad.m_onPointerDown = new UEventVector2();
        pad.m_onPointerDown.AddListener(gui.OnPointerDown);
        pad.m_onBeginDrag = new UEventVector2();
        pad.m_onBeginDrag.AddListener(gui.OnBeginDrag);
        pad.m_onDrag = new UEventVector2();
        pad.m_onDrag.AddListener(gui.OnDrag);
        pad.m_onPointerUp = new UEventVector2();
        pad.m_onPointerUp.AddListener(gui.OnPointerUp);
    }

    // rows of waypoints, row 0 at the top; zombies step down rows in their column
    static void BuildBoard()
    {
        var board = C.Node<BoardSystem>(null, "BoardSystem");
        // BoardSystem.ApplyThem takes the column count from the first row, so every row must get
        // the same Columns waypoints.
        for (int row = 0; row < Rows; row++)
        {
            var rowObject = C.Node<RowController>(board.transform, "Row" + row);
            for (int column = 0; column < Columns; column++)
            {
                C.Node<WaypointController>(rowObject.transform, "Waypoint").transform.position = new Vector3(ColumnX(column), TopRowY - RowHeight * row);
            }
        }
    }

    /// <summary>
    /// Column centres: column 0 at 24, column 7 at 360 (the screen middle), column 14 at 696.
    /// </summary>
    static float ColumnX(int column) => ColumnWidth * 0.5f + ColumnWidth * column;

    // one container a zombie line (line_num 1..3), its makers above the screen, spread over the columns and centred:
    // eight for zombies of size 1, four of size 2, one boss of size 3; a container's size is its zombie size, the
    // line's four seconds of wait each
    static void BuildZombieSystem()
    {
        var system = C.Node<ZombieSystemExecuter>(null, "ZombieSystemExecuter");
        system.m_zombieMakerContainers = new[] { Makers(system.transform, 1, 8), Makers(system.transform, 2, 4), Makers(system.transform, 3, 1) };
    }

    static ZombieMakerContainer Makers(Transform parent, int size, int count)
    {
        var makers = new ZombieMakerController[count];
        for (int i = 0; i < count; i++)
        {
            var maker = C.Node<ZombieMakerController>(parent, "ZombieMaker");
            // Centres the makers on column 7, with 2 * size columns between them. Size 1 gives 0,
            // 2, ..., 14; size 2 gives 1, 5, 9, 13; size 3 gives 7. Any count or size whose spread
            // passes 7 gives columns outside 0..14.
            maker.columnNumber = Columns / 2 - size * (count - 1) + 2 * size * i;
            maker.gameObject.transform.position = new Vector3(ColumnX(maker.columnNumber), MakerY);
            makers[i] = maker;
        }
        return new ZombieMakerContainer { m_zombieMakers = makers, m_size = size };
    }

    // background tiles (the executer paints its child renderers and drops objects on the first)
    static BackgroundSystemExecuter BuildBackground()
    {
        var background = C.Node<BackgroundSystemExecuter>(null, "Background");
        for (int i = 0; i < 4; i++)
        {
            // Four 320-high tiles centred at 160, 480, 800 and 1120 cover y 0 to 1280. Tile0 must
            // stay the first child renderer, as the executer parents its dropped objects to it.
            C.Node<SpriteRenderer>(background.transform, "Tile" + i).transform.position = new Vector3(360f, 160f + 320f * i);
        }
        return background;
    }

    // Ground ends a bullet (above the field, below the player), Wall sparks it (the sides)
    static void BuildBounds()
    {
        var bounds = C.Node(null, "Bounds").transform;
        // This box's lower edge is at 1370, above the 1280 top. The second Ground's upper edge is
        // at -10, just below the screen.
        Bound(bounds, "Ground", 360f, 1420f, 4000f, 100f);
        Bound(bounds, "Ground", 360f, -60f, 4000f, 100f);
        // The walls' inner edges sit on the screen sides: x 0 on the left, 720 on the right.
        Bound(bounds, "Wall", -20f, 640f, 40f, 4000f);
        Bound(bounds, "Wall", 740f, 640f, 40f, 4000f);
    }

    static void Bound(Transform parent, string tag, float x, float y, float width, float height)
    {
        var go = C.Node(parent, tag);
        // The tag matches the name. Ground and Wall must be tags defined in the project, since
        // Unity throws when a GameObject gets an undefined tag.
        go.tag = tag;
        go.transform.position = new Vector3(x, y);
        Box(go, width, height);
    }

    internal static BoxCollider2D Box(GameObject go, float width, float height)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    // the player, its equipment and the guns/skills the equipment and the GUI share
    static PlayerEquipment BuildPlayer(Camera camera, RectTransform bottomUI)
    {
        var player = C.Node<PlayerController>(null, "Player");
        player.transform.position = new Vector3(360f, PlayerY);
        var equipment = C.Node<PlayerEquipment>(player.transform, "m_playerEquipment");
        player.m_playerEquipment = equipment;
        var root = equipment.transform;
        equipment.m_playerRifleGun = C.Node<PlayerGunController>(root, "RifleGun");
        equipment.m_playerHeavyGun = C.Node<PlayerGunController>(root, "HeavyGun");
        equipment.m_playerMachineGun = C.Node<PlayerGunController>(root, "MachineGun");
        equipment.m_playerRadialClayMore = C.Node<PlayerRClaymoreController>(root, "RadialClaymore");
        equipment.m_playerFlameThrower = C.Node<PlayerFlameThrowerController>(root, "FlameThrower");

        var lines = C.Node<PredictionLineController>(root, "m_predictionLineController");
        lines.m_predictionLineMain = PredictionLine(lines.transform, "m_predictionLineMain");
        lines.m_predictionLineLeft = PredictionLine(lines.transform, "m_predictionLineLeft");
        lines.m_predictionLineRight = PredictionLine(lines.transform, "m_predictionLineRight");
        equipment.m_predictionLineController = lines;

        var direction = C.Node<DirectionCalculator>(root, "m_directionCalculator");
        direction.m_gameCamera = camera;
        direction.m_bottomUI = bottomUI;
        equipment.m_directionCalculator = direction;
        return equipment;
    }

    static PredictionLine PredictionLine(Transform parent, string name)
    {
        var line = C.Node<LineRenderer>(parent, name).gameObject.AddComponent<PredictionLine>();
        line.m_endPoint = C.Node<SpriteRenderer>(line.transform, "m_endPoint").gameObject;
        var support = C.Node<LineRenderer>(line.transform, "m_supportLine").gameObject.AddComponent<PredictionLineSupport>();
        support.m_endPoint = C.Node<SpriteRenderer>(support.transform, "m_endPoint").gameObject;
        line.m_supportLine = support;
        return line;
    }

    static GameGUIManager BuildGUI(PlayerEquipment equipment, RectTransform bottomUI)
    {
        var gui = C.Node<GameGUIManager>(null, "GameGUIManager");
        var root = gui.transform;
        // A straight line from (0,0) to (1,1), so the group's ease is linear.
        gui.m_guiUpperLowerGroupEase = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        gui.m_rectTransformBottomUI = bottomUI;

        // the HUD, in the GUI's group (its touches are turned off during the tutorial intros), drawn under the panels
        gui.m_guiFadeGroup = C.Node<CanvasGroup>(root, "m_guiFadeGroup");
        var hud = gui.m_guiFadeGroup.transform;
        // false keeps the BottomUI's local position and its 720 x 240 size rather than adjusting
        // them to hold its world placement.
        bottomUI.transform.SetParent(hud, false);

        // the pocket counters the currency and gem effects fly to (GameObject.Find by these names)
        gui.m_playerCurrency = C.Node<Text>(hud, "m_playerCurrency");
        gui.m_playerCurrency.transform.position = new Vector3(120f, 1240f);
        gui.m_playerRuby = C.Node<Text>(hud, "m_playerRuby");
        gui.m_playerRuby.transform.position = new Vector3(300f, 1240f);

        gui.m_playerRifleGunController = equipment.m_playerRifleGun;
        gui.m_playerHeavyGunController = equipment.m_playerHeavyGun;
        gui.m_playerMachineGunController = equipment.m_playerMachineGun;
        gui.m_playerRadialClaymoreController = equipment.m_playerRadialClayMore;
        gui.m_playerFlameThrowerController = equipment.m_playerFlameThrower;
        gui.m_hpProgressbarUI = C.Node<ProgressBar>(hud, "m_hpProgressbarUI");
        gui.m_pauseButton = C.Button(hud, "m_pauseButton", gui.ShowPausePanel).gameObject;     // the code turns it on and off

        // slots 0-2 the weapons, 3 claymore, 4 flame thrower (GameGUIManager.OnButtonClick's indexes)
        var lower = bottomUI.transform;
        gui.m_slotControllers = new SlotController[]
        {
            WeaponSlot(lower, "LeftWeaponSlot", 0, gui.OnLeftWeaponSlot),
            WeaponSlot(lower, "MiddleWeaponSlot", 1, gui.OnMiddleWeaponSlot),
            WeaponSlot(lower, "RightWeaponSlot", 2, gui.OnRightWeaponSlot),
            gui.m_playerClaymorSlot = EquipmentSlot(lower, "ClaymoreSlot", 3, gui.OnSpecialWeapon1ButtonClick, out gui.m_claymoreCost),
            gui.m_playerFlameSlot = EquipmentSlot(lower, "FlameSlot", 4, gui.OnSpecialWeapon2ButtonClick, out gui.m_flameCost),
        };

        // panels: hidden until GameGUIManager shows them, each over the whole screen; each panel's CanvasGroup sits on its UI
        var clear = Panel<StageClearUI>(root, "ClearPanel", out gui.m_clearPanel);
        clear.m_defaultClear = C.Node(clear.transform, "m_defaultClear");
        C.Node(clear.m_defaultClear.transform, "RewardGems");
        C.Node(clear.m_defaultClear.transform, "Currency");
        clear.m_perfectClear = C.Node(clear.transform, "m_perfectClear");
        C.Node(clear.m_perfectClear.transform, "RewardGems");
        C.Node(clear.m_perfectClear.transform, "PerfectGems");
        C.Node(clear.m_perfectClear.transform, "PerfectCurrency");
        // each reward's texts sit in the group that shows it (perfect or not)
        clear.m_clearDefaultReward = C.Node<Text>(clear.m_defaultClear.transform, "m_clearDefaultReward");
        clear.m_currencyCount = C.Node<Text>(clear.m_defaultClear.transform, "m_currencyCount");
        clear.m_perfectClearDefaultReward = C.Node<Text>(clear.m_perfectClear.transform, "m_perfectClearDefaultReward");
        clear.m_perfectClearReward = C.Node<Text>(clear.m_perfectClear.transform, "m_perfectClearReward");
        clear.m_perfectCurrencyCount = C.Node<Text>(clear.m_perfectClear.transform, "m_perfectCurrencyCount");
        C.Node(clear.transform, "AdRewardGems");
        clear.m_gemsAdsButton = C.Button(clear.transform, "m_gemsAdsButton", clear.OnClickGetClearAdsButton).gameObject;
        C.Button(clear.transform, "NextButton", gui.OnNext);
        C.Button(clear.transform, "HomeButton", clear.OnHomeButton);
        ArmoryAndShopButtons(clear.transform, gui, out gui.m_clearNewIcon, out gui.m_clearUpgradeIcon);
        gui.m_gameClear = clear;
        var lose = gui.m_gameLose = Panel<StageLoseUI>(root, "LosePanel", out gui.m_losePanel);
        C.Button(lose.transform, "RetryButton", lose.OnRetryButton);
        C.Button(lose.transform, "HomeButton", lose.OnHomeButton);
        ArmoryAndShopButtons(lose.transform, gui, out gui.m_loseNewIcon, out gui.m_loseUpgradeIcon);

        // pause: the pause panel's buttons and sound radios
        var pause = gui.m_pause = Panel<PauseUI>(root, "PausePanel", out gui.m_pausePanel);
        C.Button(pause.transform, "ResumeButton", gui.HidePausePanel);
        C.Button(pause.transform, "PreTipButton", gui.OnPreTip);
        C.Button(pause.transform, "NextTipButton", gui.OnNextTip);
        C.Button(pause.transform, "RetryButton", pause.OnRetryButton);
        C.Button(pause.transform, "HomeButton", pause.OnHomeButton);
        gui.m_radioBgmOn = C.Button(pause.transform, "BgmOnButton", gui.OnBGMOn).GetComponent<Image>();
        gui.m_radioBgmOff = C.Button(pause.transform, "BgmOffButton", gui.OnBGMOff).GetComponent<Image>();
        gui.m_radioEffectSoundOn = C.Button(pause.transform, "EffectOnButton", gui.OnEffectSoundOn).GetComponent<Image>();
        gui.m_radioEffectSoundOff = C.Button(pause.transform, "EffectOffButton", gui.OnEffectSoundOff).GetComponent<Image>();

        gui.m_levelUp = Panel<LevelUpUI>(root, "LevelUpPanel", out gui.m_levelUpPanel);
        gui.m_levelUp.m_defaultLevelUp = C.Node(gui.m_levelUp.transform, "m_defaultLevelUp");
        C.Node(gui.m_levelUp.m_defaultLevelUp.transform, "RewardGems");
        C.Button(gui.m_levelUp.transform, "CloseButton", gui.HideLevelUpPanel);
        // Each tip text sits on the panel that shows it: clear, lose and pause.
        gui.m_clearTip = C.Node<Text>(clear.transform, "m_clearTip");
        gui.m_loseTip = C.Node<Text>(gui.m_gameLose.transform, "m_loseTip");
        gui.m_pauseTip = C.Node<Text>(gui.m_pause.transform, "m_pauseTip");
        // The armory and shop panels start inactive, like the other panels.
        gui.m_armoryPanel = C.Node<CanvasGroup>(root, "m_armoryPanel", false);
        gui.m_shopPanel = C.Node<CanvasGroup>(root, "m_shopPanel", false);

        gui.m_infoPanel = TitleScene.BuildInfoPanel(root);
        gui.m_spinnerPanel = C.Node<SpinnerPanel>(root, "m_spinnerPanel", false);
        return gui;
    }

    // the clear and lose panels' armory button, with its new and upgrade badges, and their shop button
    static void ArmoryAndShopButtons(Transform panel, GameGUIManager gui, out GameObject newIcon, out GameObject upgradeIcon)
    {
        var armory = C.Button(panel, "ArmoryButton", gui.ShowArmoryPanel).transform;
        newIcon = C.Node(armory, "NewIcon");
        upgradeIcon = C.Node(armory, "UpgradeIcon");
        C.Button(panel, "ShopButton", gui.ShowGemsShopPanel);
    }

    static T Panel<T>(Transform parent, string name, out CanvasGroup group) where T : Component
    {
        group = C.Node<CanvasGroup>(parent, name, false);
        C.Rect(group.gameObject, 720f, 1280f);
        return group.gameObject.AddComponent<T>();
    }

    static WeaponSlotController WeaponSlot(Transform parent, string name, int index, UnityEngine.Events.UnityAction onClick)
    {
        var slot = Slot<WeaponSlotController>(parent, name, index);
        slot.m_buttonImage = C.Button(slot.transform, "m_buttonImage", onClick);
        // Nine star images, Star0 to Star8, in array order.
        slot.m_starImg = new Image[9];
        for (int i = 0; i < slot.m_starImg.Length; i++)
        {
            slot.m_starImg[i] = C.Node<Image>(slot.transform, "Star" + i);
        }
        return slot;
    }

    static EquipmentSlotController EquipmentSlot(Transform parent, string name, int index, UnityEngine.Events.UnityAction onClick, out Text cost)
    {
        var slot = Slot<EquipmentSlotController>(parent, name, index);
        slot.m_buttonImage = C.Button(slot.transform, "m_buttonImage", onClick);    // its Image shows the cost state
        cost = slot.m_cost = C.Node<Text>(slot.transform, "m_cost");               // the skill's gem cost on the slot
        return slot;
    }

    static T Slot<T>(Transform parent, string name, int index) where T : SlotController
    {
        var slot = C.Node<T>(parent, name);
        // Five slots 144 apart, centred at x 72, 216, 360, 504 and 648. All sit at y 120, half of
        // BottomUIHeight.
        slot.transform.position = new Vector3(72f + 144f * index, 120f);
        return slot;
    }
}

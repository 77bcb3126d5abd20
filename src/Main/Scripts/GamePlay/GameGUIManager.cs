/*
 * Drives the in-game HUD and its overlay panels. It copies player stats from PlayerManager into
 * texts, the HP bar and the slot buttons, and it passes touch and slot input on to the player
 * controller. It also runs the pause, level-up, clear, lose, armory and shop panels, plus the info
 * and spinner pop-ups. The public static methods forward to the singleton instance and do nothing,
 * or return null or false, when there is no instance. InternalInitialize must run before anything
 * else: it creates the armory and shop pop-ups, wires the weapon, purchase and ad events, and
 * resets the per-run counters. Only one panel is visible at a time, tracked in m_currentPanel, and
 * m_BackButtonKeyPanel tells Update what the Escape key closes or opens.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;


using System;


/// <summary>
/// Scene-wide singleton. The static wrappers below reach the live object through
/// Singleton&lt;GameGUIManager&gt;.instance, so callers never need a reference to it.
/// </summary>
public class GameGUIManager : Singleton<GameGUIManager>
{
    /// <summary>
    /// Overlay switched on while current HP is at or below 30% of max HP, rounded up (see
    /// InternalIsFlashPlayerHpBar). It is refreshed after a level-up and in InternalInitialize.
    /// </summary>
    public GameObject m_hpBarFlash;
    /// <summary>
    /// This badge and the three that follow mirror the armory pop-up's new and upgrade state on the
    /// clear and lose panels. They are refreshed only in ArmoryIconCheck.
    /// </summary>
    public GameObject m_clearNewIcon;
    public GameObject m_loseNewIcon;
    public GameObject m_clearUpgradeIcon;
    public GameObject m_loseUpgradeIcon;
	public GameObject m_pauseButton;
	public InfoPanel m_infoPanel;
    public SpinnerPanel m_spinnerPanel;
    public Text m_playerStage;
	public Text m_playerCurrency;
	public Text m_playerRuby;
    public Text m_playerLevel;
    public Text m_playerCurExp;
    public Text m_playerReqExp;
    public Text m_playerCurHp;
    public Text m_playerMaxHp;
    public Text m_waveTxt;
    public Text m_claymoreCost;
    public Text m_flameCost;
    public Text m_pauseTip;
    public Text m_clearTip;
    public Text m_loseTip;
    public Image m_radioBgmOn;
    public Image m_radioBgmOff;
    public Image m_radioEffectSoundOn;
    public Image m_radioEffectSoundOff;
    /// <summary>
    /// These three transforms are handed out unchanged to the tutorial system as parents for its
    /// overlays, at screen, middle and bottom depth.
    /// </summary>
    public RectTransform m_rectTransformBottomUI;
    public RectTransform m_rectTransformMiddleUI;
    public RectTransform m_rectTransformScreenUI;
	/// <summary>
	/// Covers the whole HUD. GUIFadeIn tweens its alpha to 1, GUIFadeOut to 0, and GUITouchEnable
	/// toggles whether it blocks raycasts.
	/// </summary>
	public CanvasGroup m_guiFadeGroup;
	public CanvasGroup m_guiUpperGroup;
	public CanvasGroup m_guiLowerGroup;
	/// <summary>
	/// Full-screen cover over the game view. GameFadeOut tweens it to alpha 1 (hidden), GameFadeIn
	/// to 0 (revealed). InternalInitialize sets it to 1, so a run starts covered until someone
	/// fades it in.
	/// </summary>
	public CanvasGroup m_gameFadeGroup;
	public CanvasGroup m_waveStartGroup;
	/// <summary>
	/// Despite the name this is a CanvasGroup. It holds the wave-start image, whose alpha and scale
	/// are set directly or tweened by the wave-start methods.
	/// </summary>
	public CanvasGroup m_rectTransformStartImg;
    /// <summary>
    /// Easing curve shared by the upper and lower HUD slide tweens.
    /// </summary>
    public AnimationCurve m_guiUpperLowerGroupEase;
    public PlayerController m_playerController;
    public PlayerGunController m_playerRifleGunController;
    public PlayerGunController m_playerHeavyGunController;
    public PlayerGunController m_playerMachineGunController;
    public PlayerRClaymoreController m_playerRadialClaymoreController;
    public PlayerFlameThrowerController m_playerFlameThrowerController;
    public EquipmentSlotController m_playerClaymorSlot;
    public EquipmentSlotController m_playerFlameSlot;
    /// <summary>
    /// Indexed by Constants.SLOT_TYPE_* values. The rifle, heavy and machine entries are cast with
    /// 'as WeaponSlotController', so those entries must be of that type or the casts yield null and
    /// the following calls throw.
    /// </summary>
    public SlotController[] m_slotControllers;
    public CurrencyUI m_currencyUI;
	public GameTextUI m_gameTextUI;
    public UIBaseProgress m_hpProgressbarUI;
    public StageClearUI m_gameClear;
    public StageLoseUI m_gameLose;
    public LevelUpUI m_levelUp;
    public PauseUI m_pause;
    public CanvasGroup m_clearPanel;
    public CanvasGroup m_losePanel;
    public CanvasGroup m_armoryPanel;
    public CanvasGroup m_shopPanel;
    public CanvasGroup m_pausePanel;
    public CanvasGroup m_levelUpPanel;
    /// <summary>
    /// The one panel currently shown, or null. ShowPanel and ShowFadeInPanel hide the old panel
    /// before replacing it, so two panels are never active together.
    /// </summary>
    CanvasGroup m_currentPanel = null;
    /// <summary>
    /// Created in InternalInitialize. Update, ArmoryIconCheck and the shop handlers dereference
    /// these two, so they must not run before initialization.
    /// </summary>
    ArmoryPopUp m_armoryPopUp;
    ShopPopUp m_shopPopUp;
    int m_selectWeaponSlotType;
    float m_addHp;
    /// <summary>
    /// One-based index of the gameplay tip shared by the pause, clear and lose panels. It wraps
    /// within 1..GetPauseTipCount().
    /// </summary>
    int m_tipIndex;
    /// <summary>
    /// Cost and amount of the shop item awaiting confirmation. They are written when an item is
    /// tapped and read later by the confirm callback, so a second tap before confirming replaces
    /// them.
    /// </summary>
    long m_buyCost;
    long m_amount;
    /// <summary>
    /// Holds a PanelIndex value naming the panel that currently owns the Escape key. Show methods
    /// set it; HidePanel resets it to NONE or moves it to the panel being returned to.
    /// </summary>
    int m_BackButtonKeyPanel;
    /// <summary>
    /// True after any info pop-up is displayed. In this class only the Escape branch of Update and
    /// InternalInitialize set it back to false.
    /// </summary>
    bool m_isDisplayInfoPanel;
    /// <summary>
    /// While true, Escape is ignored entirely, so the player cannot back out of a pending purchase.
    /// </summary>
    bool m_isDisplaySpinnerPanel;
    /// <summary>
    /// Blocks the Escape-opened pause panel while a hide fade or a scene change is in progress. It
    /// is set false when a panel starts fading out or the game navigates away, and true once the
    /// fade finishes or initialization completes.
    /// </summary>
    bool m_isDoneFadeOut;
    /// <summary>
    /// The static entry points from here down share one pattern: they check for the singleton and
    /// forward to a private Internal method. With no instance they return null or false, or do
    /// nothing.
    /// </summary>
    public static void OnRetryButton(int adType = 0)
    {
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalOnRetry(adType);
    }

    public static void OnHomeButton(int adType = 0)
    {
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalOnHome(adType);
    }

    /// <summary>
    /// Despite the name, this fakes a whole tap by sending pointer-down and then pointer-up at the
    /// same point. It therefore also erases the tutorial prediction line and may trigger a weapon
    /// change.
    /// </summary>
    public static void ForcedOnPointerUp(Vector2 v)
    {
        if (Singleton<GameGUIManager>.instance != null) {
            Singleton<GameGUIManager>.instance.OnPointerDown(v);
            Singleton<GameGUIManager>.instance.OnPointerUp(v);
        }
    }

	public static DamageTextController TakeDamage(Vector3 position, float damage)
	{
        var instance = Singleton<GameGUIManager>.instance;

        // The guard goes through the IsNull() extension instead of '!= null'. With no instance the
        // damage number is skipped and the caller gets null.
        if (!Singleton<GameGUIManager>.instance.IsNull())
			return instance.InternalTakeDamage(position, damage);

		return null;
	}

    public static MissTextController TakeMiss(Vector3 position, float damage = 0)
    {
        var instance = Singleton<GameGUIManager>.instance;

        if (!Singleton<GameGUIManager>.instance.IsNull())
        {
            return instance.InternalTakeMiss(position, damage);
        }
        return null;
    }

	public static void AttachGameStartGuide()
	{
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalAttachGameStartGuide();
	}

    public static void SetActivePauseButton(bool enable)
    {
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalSetActivePauseButton(enable);
    }

    public static void LinkHpTextToGameTextUI(Transform hpUI)
	{
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalLinkHpTextToGameTextUI(hpUI);
	}

    /// <summary>
    /// Tweens the game cover to alpha 1, hiding the game view. GameFadeIn below does the reverse.
    /// </summary>
    public static Tween GameFadeOut(float duration)
    {
        if (Singleton<GameGUIManager>.instance != null)
            return Singleton<GameGUIManager>.instance.InternalGameFade(1, duration);

        return null;
	}

    public static Tween GameFadeIn(float duration)
    {
        if (Singleton<GameGUIManager>.instance != null)
            return Singleton<GameGUIManager>.instance.InternalGameFade(0, duration);

        return null;
	}

    public static Tween GUIFadeIn(float duration)
    {
        if(Singleton<GameGUIManager>.instance != null)
            return Singleton<GameGUIManager>.instance.InternalGUIFade(1, duration);
        return null;
    }

    public static Tween GUIFadeOut(float duration)
    {
        if(Singleton<GameGUIManager>.instance != null)
            return Singleton<GameGUIManager>.instance.InternalGUIFade(0, duration);
        return null;
    }

    public static void GUITouchEnable(bool enable)
    {
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalGUIEnable(enable);
    }

    /// <summary>
    /// The value is an offset, not a target: the tween uses SetRelative on a world-space Y move.
    /// InternalInitialize, by contrast, places the groups in local space.
    /// </summary>
    public static Tween GUIUpperMove(float value, float duration)
    {
        if (Singleton<GameGUIManager>.instance != null)
            return Singleton<GameGUIManager>.instance.InternalGUIUpperMove(value, duration);
        return null;
    }

    public static Tween GUILowerMove(float value, float duration)
    {
        if (Singleton<GameGUIManager>.instance != null)
            return Singleton<GameGUIManager>.instance.InternalGUILowerMove(value, duration);
        return null;
    }

    public static Tween GUIDisplayWaveStart(float value, float duration)
    {
        if (Singleton<GameGUIManager>.instance != null)
            return Singleton<GameGUIManager>.instance.InternalGUIDisplayWaveStart(value, duration);
        return null;
    }

    public static void GUIRaycastOffWaveStart()
    {
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalGUIRaycastOffWaveStart();
    }

    public static void GUIRaycastOnWaveStart()
    {
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalGUIRaycastOnWaveStart();
    }

    public static void SetWaveStartTxt(int value)
    {
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalSetWaveStartTxt(value);
    }

    public static void SetWaveStartAlpha(float value)
    {
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalSetWaveStartAlpha(value);
    }

    public static void SetWaveStartLocalScale(float value)
    {
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalSetWaveStartLocalScale(value);
    }

    public static Tween GUIWaveStartFade(float value, float duration)
    {
        if (Singleton<GameGUIManager>.instance != null)
            return Singleton<GameGUIManager>.instance.InternalGUIWaveStartFade(value, duration);
        return null;
    }

    public static Tween GUIWaveStartScale(float value, float duration)
    {
        if (Singleton<GameGUIManager>.instance != null)
            return Singleton<GameGUIManager>.instance.InternalGUIWaveStartScale(value, duration);
        return null;
    }

    /// <summary>
    /// Must be called once the scene's managers exist, before any panel or slot method; see
    /// InternalInitialize.
    /// </summary>
    public static void Initialize()
    {
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalInitialize();
    }

    public static RectTransform GetTutorialParentTransformScreen()
    {
        if (Singleton<GameGUIManager>.instance != null)
            return Singleton<GameGUIManager>.instance.InternalGetTutorialParentTransformScreen();
        return null;
    }

    public static RectTransform GetTutorialParentTransformMiddle()
    {
        if (Singleton<GameGUIManager>.instance != null)
            return Singleton<GameGUIManager>.instance.InternalGetTutorialParentTransformMiddle();
        return null;
    }

    public static RectTransform GetTutorialParentTransformBottom()
    {
        if (Singleton<GameGUIManager>.instance != null)
            return Singleton<GameGUIManager>.instance.InternalGetTutorialParentTransformBottom();
        return null;
    }

    /// <summary>
    /// The tutorial index is used directly as a slot index, so it must be a valid SLOT_TYPE_*
    /// position in m_slotControllers.
    /// </summary>
    public static SlotController GetTutorialButton(int currentTutorialIndex)
    {
        if (Singleton<GameGUIManager>.instance != null)
            return Singleton<GameGUIManager>.instance.InternalGetTutorialButton(currentTutorialIndex);
        return null;
    }

    public static void BlockTutorialTouch(int currentTutorialIndex)
    {
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalBlockTutorialTouch(currentTutorialIndex);
    }

    public static void BlockTutorialTouch()
    {
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalBlockTutorialTouch();
    }

    public static void UnBlockTutorialTouch()
    {
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalUnBlockTutorialTouch();
    }

    /// <summary>
    /// Maps a slot constant to its handler: the three gun slots select a weapon and the two special
    /// slots fire the claymore or flame skill. Any other index is ignored.
    /// </summary>
    public static void OnButtonClick(int index)
    {
        if (index == Constants.SLOT_TYPE_RIFLE)
        {
            if (Singleton<GameGUIManager>.instance != null)
                Singleton<GameGUIManager>.instance.OnLeftWeaponSlot();
        }
        else if (index == Constants.SLOT_TYPE_HEAVY)
        {
            if (Singleton<GameGUIManager>.instance != null)
                Singleton<GameGUIManager>.instance.OnMiddleWeaponSlot();
        }
        else if (index == Constants.SLOT_TYPE_MACHINE)
        {
            if (Singleton<GameGUIManager>.instance != null)
                Singleton<GameGUIManager>.instance.OnRightWeaponSlot();
        }
        else if (index == Constants.SLOT_TYPE_CLAYMORE)
        {
            if (Singleton<GameGUIManager>.instance != null)
                Singleton<GameGUIManager>.instance.OnSpecialWeapon1ButtonClick();
        }
        else if (index == Constants.SLOT_TYPE_FLAME)
        {
            if (Singleton<GameGUIManager>.instance != null)
                Singleton<GameGUIManager>.instance.OnSpecialWeapon2ButtonClick();
        }
    }

    public static void PlayerHit()
    {
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalPlayerHit();
    }

    public static void ShowReview()
    {
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalShowReview();
    }

    public static void ShowGemsEffect(Vector3 position, Vector2 spread, string startSortingLayerName,bool isInGame)
    {
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalShowGemsEffect(position, spread, startSortingLayerName, isInGame);
    }

    public static void ShowCurrencyEffect(Vector3 position, Vector2 spread, string startSortingLayerName, bool isInGame,long value = 0)
    {
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalShowCurrencyEffect(position, spread, startSortingLayerName, isInGame, value);
    }

    public static void ReportKillZombie(int killCount)
    {
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalReportKillZombie(killCount);
    }

    public static void FlashPlayerHpBar(bool flag)
    {
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalFlashPlayerHpBar(flag);
    }

    /// <summary>
    /// Reports false when there is no instance, so callers never see the flash requested without a
    /// live HUD.
    /// </summary>
    public static bool IsFlashPlayerHpBar()
    {
        if (Singleton<GameGUIManager>.instance == null)
            return false;

       return Singleton<GameGUIManager>.instance.InternalIsFlashPlayerHpBar();
    }

    public static void PlayerSkillDisable()
    {
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalPlayerSkillDisable();
    }

	protected override void Awake ()
	{
        base.Awake ();
	}

    /// <summary>
    /// Escape is handled in priority order. An open info pop-up is closed first. A spinner swallows
    /// the key. Otherwise the panel named by m_BackButtonKeyPanel decides what happens.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (m_isDisplayInfoPanel)
            {
                m_infoPanel.Hide();
                m_isDisplayInfoPanel = false;
            }
            else if (m_isDisplaySpinnerPanel)
            {
                return;
            }
            else if (m_BackButtonKeyPanel == PanelIndex.NONE)
            {
                // With no panel open, Escape opens pause only outside a tutorial, once the
                // game-start sequence has finished and no hide fade is running.
                if (!TutorialSystemManager.IsGenerated())
                {
                    if (Singleton<GameManager>.instance.producingGameStartOver && m_isDoneFadeOut)
                        ShowPausePanel();
                }
            }
            else if (m_BackButtonKeyPanel == PanelIndex.ARMORY)
            {
                // Inside the armory, Escape first closes the detail view, then steps through the
                // tips, and only then closes the armory, which returns to the clear or lose panel.
                if (m_armoryPopUp.IsDisplayDetail())
                {
                    m_armoryPopUp.HideDetailPopUp();
                }
                else if (m_armoryPopUp.IsDisplayTip())
                {
                    m_armoryPopUp.ChangeNext();
                }
                else
                {
                    HideArmoryPanel();
                }
            }
            else if (m_BackButtonKeyPanel == PanelIndex.SHOP)
            {
                HideShopPanel();
            }
            else if (m_BackButtonKeyPanel == PanelIndex.CLEAR)
            {
                // canHidePanel gates each result panel, so Escape cannot act before that panel
                // allows it. Leaving from the lose panel passes the fail-home interstitial ad
                // type.
                if (m_gameClear.canHidePanel)
                    InternalOnHome();
            }
            else if (m_BackButtonKeyPanel == PanelIndex.LOSE)
            {
                if (m_gameLose.canHidePanel)
                    InternalOnHome(Constants.ADS_INTERSTITIAL_FAIL_HOME);
            }
            else if (m_BackButtonKeyPanel == PanelIndex.LEVELUP)
            {
                if (m_levelUp.canHidePanel)
                    HideLevelUpPanel();
            }
            else if (m_BackButtonKeyPanel == PanelIndex.PAUSE)
            {
                if (m_pause.canHidePanel)
                    HidePausePanel();
            }
        }
    }

    public void OnPointerDown(Vector2 v)
    {
        // The prediction line is cleared before the controller sees the touch, so the guide from
        // the previous aim does not linger.
        TutorialSystemManager.UnDrawPredictionLine();
        m_playerController.PointerDown(v);
    }

    public void OnPointerUp(Vector2 v)
    {
        // PointerUp returns true when the touch switched weapons. The claymore and flame slots
        // then grey out until onEventplayerMoveDone calls DoneCurWeapon.
        bool isWeaponChange = m_playerController.PointerUp(v);
        if (isWeaponChange)
        {
            m_slotControllers[Constants.SLOT_TYPE_CLAYMORE].DisableImage();
            m_slotControllers[Constants.SLOT_TYPE_FLAME].DisableImage();
        } 
    }

    /// <summary>
    /// Subscribed in InternalInitialize to the controller's move-done event. It re-enables the two
    /// special slot images greyed out in OnPointerUp.
    /// </summary>
    void DoneCurWeapon()
    {
        m_slotControllers[Constants.SLOT_TYPE_CLAYMORE].AbleImage();
        m_slotControllers[Constants.SLOT_TYPE_FLAME].AbleImage();
    }

    public void OnBeginDrag(Vector2 v)
    {
        m_playerController.BeginDrag(v);
    }

    public void OnDrag(Vector2 v)
    {
        m_playerController.Drag(v);
    }

    /// <summary>
    /// Listener for the rifle's OnChangeCurrentAmmoCount. It updates the slot's reload state and
    /// ammo count, and consumes the gun's one-shot isPlayerMove request.
    /// </summary>
    public void SetRifleCurrentAmmoCount(PlayerGunController playerGunController)
    {
        WeaponSlotController weaponSlotController = m_slotControllers[Constants.SLOT_TYPE_RIFLE] as WeaponSlotController;
        weaponSlotController.SetPossible(playerGunController.isWeaponReload);
        if(playerGunController.isPlayerMove)
        {
            m_playerController.PlayerRandomMove();
            // The flag is cleared right after use, so one request causes exactly one random move
            // even if the event fires again.
            playerGunController.isPlayerMove = false;
        }
        m_slotControllers[Constants.SLOT_TYPE_RIFLE].SetCurrentAmmoCount(playerGunController.currentAmmoCount);
    }

    /// <summary>
    /// Same flow as the rifle handler, for the heavy slot.
    /// </summary>
    public void SetHeavyCurrentAmmoCount(PlayerGunController playerGunController)
    {
        WeaponSlotController weaponSlotController = m_slotControllers[Constants.SLOT_TYPE_HEAVY] as WeaponSlotController;
        weaponSlotController.SetPossible(playerGunController.isWeaponReload);
        if(playerGunController.isPlayerMove)
        {
            m_playerController.PlayerRandomMove();
            playerGunController.isPlayerMove = false;
        }
        m_slotControllers[Constants.SLOT_TYPE_HEAVY].SetCurrentAmmoCount(playerGunController.currentAmmoCount);
    }

    /// <summary>
    /// Same flow as the rifle handler, for the machine-gun slot.
    /// </summary>
    public void SetMachineCurrentAmmoCount(PlayerGunController playerGunController)
    {
        WeaponSlotController weaponSlotController = m_slotControllers[Constants.SLOT_TYPE_MACHINE] as WeaponSlotController;
        weaponSlotController.SetPossible(playerGunController.isWeaponReload);
        if (playerGunController.isPlayerMove)
        {
            m_playerController.PlayerRandomMove();
            playerGunController.isPlayerMove = false;
        }
        m_slotControllers[Constants.SLOT_TYPE_MACHINE].SetCurrentAmmoCount(playerGunController.currentAmmoCount);
    }

    /// <summary>
    /// Unchecks all three gun slots. The selectors below call it first, so at most one gun slot is
    /// checked at a time.
    /// </summary>
    void ClearWeaponSelect()
    {
        WeaponSlotController weaponSlotController = m_slotControllers[Constants.SLOT_TYPE_RIFLE] as WeaponSlotController;
        weaponSlotController.SetCheckedIsOn(false);

        weaponSlotController = m_slotControllers[Constants.SLOT_TYPE_HEAVY] as WeaponSlotController;
        weaponSlotController.SetCheckedIsOn(false);

        weaponSlotController = m_slotControllers[Constants.SLOT_TYPE_MACHINE] as WeaponSlotController;
        weaponSlotController.SetCheckedIsOn(false);
    }

    /// <summary>
    /// Rifle selection: the slot's own weaponInfo is handed to the controller, so the slot must
    /// already hold the equipped weapon (set in InternalInitialize or ChangedWeaponSlot).
    /// </summary>
    public void OnLeftWeaponSlot()
    {
        ClearWeaponSelect();
        WeaponSlotController weaponSlotController = m_slotControllers[Constants.SLOT_TYPE_RIFLE] as WeaponSlotController;
        weaponSlotController.SetCheckedIsOn(true);
        m_playerController.ChangeRifleWeapon(weaponSlotController.weaponInfo);
        m_selectWeaponSlotType = Constants.WEAPON_TYPE_RIFLE;
    }

    public void OnMiddleWeaponSlot()
    {
        ClearWeaponSelect();
        WeaponSlotController weaponSlotController = m_slotControllers[Constants.SLOT_TYPE_HEAVY] as WeaponSlotController;
        weaponSlotController.SetCheckedIsOn(true);
        m_playerController.ChangeHeavyWeapon(weaponSlotController.weaponInfo);
        m_selectWeaponSlotType = Constants.WEAPON_TYPE_HEAVY;
    }

    public void OnRightWeaponSlot()
    {
        ClearWeaponSelect();
        WeaponSlotController weaponSlotController = m_slotControllers[Constants.SLOT_TYPE_MACHINE] as WeaponSlotController;
        weaponSlotController.SetCheckedIsOn(true);
        m_playerController.ChangeMachineWeapon(weaponSlotController.weaponInfo);
        m_selectWeaponSlotType = Constants.WEAPON_TYPE_MACHINE;
    }

    /// <summary>
    /// Claymore skill. It fires only when gems cover the cost and the game is not over. Gems are
    /// spent only if the controller accepts the click. With 10 gems and a cost of 10 the check
    /// gives 0, which passes.
    /// </summary>
    public void OnSpecialWeapon1ButtonClick()
    {
        if(Singleton<PlayerManager>.instance.gems - PlayerManager.GetClaymoreCost() < 0 || GameManager.IsGameOver() == true)
        {
        }
        else
        {
            if(m_playerController.SpecialWeapon1ButtonClick())
            {
                SoundManager.PlayEffectSkillClaymore();
                // The cost is read before claymoreCount is incremented. The label and slot image
                // just below re-read GetClaymoreCost after the increment.
                PlayerManager.MinusGems(PlayerManager.GetClaymoreCost());
                ShowPlayerGems(Singleton<PlayerManager>.instance.gems);
				++Singleton<PlayerManager>.instance.claymoreCount;
				m_claymoreCost.text = PlayerManager.GetClaymoreCost().ToString();
                InternalSetClaymoreSlotImage(Singleton<PlayerManager>.instance.gems, PlayerManager.GetClaymoreCost());

                // The persistent lifetime counter and the platform report are updated only outside
                // a tutorial. The per-run claymoreCount above is updated either way.
                if (!TutorialSystemManager.IsGenerated())
                {
                    var count = DataManager.GetClaymoreCount();
                    DataManager.SetClaymoreCount(count+1);
                    PlatformGameServiceManager.ReportClaymore(count + 1);
                }
            }
        }
    }

    /// <summary>
    /// Flame skill. It follows the claymore flow and also sets the flame slot gauge to 0 when the
    /// shot is accepted, which restarts its reload display.
    /// </summary>
    public void OnSpecialWeapon2ButtonClick()
    {
        if (Singleton<PlayerManager>.instance.gems - PlayerManager.GetFlameCost() < 0 || GameManager.IsGameOver() == true)
        {
        }
        else
        {
            if (m_playerController.SpecialWeapon2ButtonClick())
            {
                SoundManager.PlayEffectSkillFlame();
                m_slotControllers[Constants.SLOT_TYPE_FLAME].SetCurrentAmmoCount(0);
                PlayerManager.MinusGems(PlayerManager.GetFlameCost());
                ShowPlayerGems(Singleton<PlayerManager>.instance.gems);
				++Singleton<PlayerManager>.instance.flameCount;
				m_flameCost.text = PlayerManager.GetFlameCost().ToString();
                InternalSetFlameSlotImage(Singleton<PlayerManager>.instance.gems, PlayerManager.GetFlameCost());

                var curTutorialIndex = PlayerManager.GetPlayerCurrentClearTutorial();

                if (!TutorialSystemManager.IsGenerated())
                {
                    var count = DataManager.GetFlameCount();
                    DataManager.SetFlameCount(count + 1);
                    PlatformGameServiceManager.ReportFlame(count + 1);
                }
            }
        }
	}

    /// <summary>
    /// Applies the gold buff as a percentage and rounds up. With setCurrency 50 and 7 currency: 7 ×
    /// 150 = 1050, the remainder 50 is not zero, so the result is 1050 / 100 + 1 = 11. With 10
    /// currency: 1500 divides evenly, so the result is 15.
    /// </summary>
    public void GainCurrency(long currency)
    {
        long gainPercent = 100 + (long)Singleton<PlayerManager>.instance.setCurrency;
        currency *= gainPercent;

        if(currency%100 != 0)
        {
            currency = (currency / 100) + 1;
        }
        else
        {
            currency /= 100;
        }

		PlayerManager.AddCurrency(currency);
    }

	public void GainGems(long gem)
	{
		PlayerManager.AddGems(gem);
	}

    public void GainExperience(int exp)
    {
        // Level-up is tested before AddExp, while the player's level and experience still reflect
        // the state before the gain.
        bool isLevelUp = false;
        if(PlayerManager.IsLevelUp(exp))
        {
            isLevelUp = true;
        }

        PlayerManager.AddExp(exp);
        // HP is refreshed after AddExp, in both the bar and the text, so any HP change from the
        // gain shows at once.
        SetPlayerHp(Singleton<PlayerManager>.instance.currHp, Singleton<PlayerManager>.instance.maxHp);
        ShowPlayerHp(Singleton<PlayerManager>.instance.currHp, Singleton<PlayerManager>.instance.maxHp);

        if (isLevelUp)
        {
            // On level-up the low-HP flash is re-evaluated against the new HP before the level-up
            // panel opens.
            FlashPlayerHpBar(IsFlashPlayerHpBar());
            ShowLevelUpPanel();
        }
    }

    /// <summary>
    /// Only the bar's current amount is updated here. The HP text label keeps its old value until
    /// ShowPlayerHp is called.
    /// </summary>
    public void PlayerTakeDamage(float damage)
    {
        PlayerManager.TakeDamage(damage);
        m_hpProgressbarUI.currAmount = Singleton<PlayerManager>.instance.currHp;
    }

    /// <summary>
    /// Adds one weapon's buff to the player totals. A gold buff of 1.2 adds 1.2 × 100 − 100 = 20 to
    /// setCurrency, which GainCurrency reads as +20%. An HP buff adds its percent value to setHp
    /// unchanged.
    /// </summary>
    void SetGlobalWeaponBuff(WeaponProperties weapon)
    {
        if (weapon.m_buffIndex == Constants.BUFF_GOLD)
        {
            Singleton<PlayerManager>.instance.setCurrency += ((weapon.m_buffPercent * 100) - 100);
        }
        else if (weapon.m_buffIndex == Constants.BUFF_HP)
        {
            Singleton<PlayerManager>.instance.setHp += weapon.m_buffPercent;
        }
    }

    /// <summary>
    /// Rebuilds both buff totals from zero, so repeated calls never stack. All three equipped
    /// weapons contribute only when ActivateWeaponBuff returns true.
    /// </summary>
    public void SetWeaponBuff()
    {
        Singleton<PlayerManager>.instance.setCurrency = 0;
        Singleton<PlayerManager>.instance.setHp = 0;

        if (Singleton<WeaponManager>.instance.ActivateWeaponBuff())
        {
            SetGlobalWeaponBuff(Singleton<WeaponManager>.instance.GetWeaponProperties(Constants.WEAPON_TYPE_RIFLE, Singleton<PlayerManager>.instance.GetPlayerWeaponIndex(Constants.WEAPON_TYPE_RIFLE)));
            SetGlobalWeaponBuff(Singleton<WeaponManager>.instance.GetWeaponProperties(Constants.WEAPON_TYPE_HEAVY, Singleton<PlayerManager>.instance.GetPlayerWeaponIndex(Constants.WEAPON_TYPE_HEAVY)));
            SetGlobalWeaponBuff(Singleton<WeaponManager>.instance.GetWeaponProperties(Constants.WEAPON_TYPE_MACHINE, Singleton<PlayerManager>.instance.GetPlayerWeaponIndex(Constants.WEAPON_TYPE_MACHINE)));
        }

        // Runs even when no buff is active, passing whatever setHp totals, including 0.
        PlayerManager.AddMaxHp(Singleton<PlayerManager>.instance.setHp);
    }

    /// <summary>
    /// maxAmount is set before currAmount, so the current value is applied against the new maximum.
    /// </summary>
    public void SetPlayerHp(float currHp, float maxHp)
    {
        m_hpProgressbarUI.maxAmount = maxHp;
        m_hpProgressbarUI.currAmount = currHp;
    }

    DamageTextController InternalTakeDamage(Vector3 position, float damage)
	{
		return m_gameTextUI.TakeDamage(position, damage);
	}

    public void TakeBounce(Vector3 position, int bounceCount)
    {
        m_gameTextUI.TakeBounce(position, bounceCount);
    }

    MissTextController InternalTakeMiss(Vector3 position, float damage = 0)
    {
        return m_gameTextUI.TakeMiss(position, damage);
    }

    public void TakePlayerHit(Vector3 position, float hitDamage)
    {
        m_gameTextUI.PlayerHit(position, hitDamage);
    }

    public void ShowPlayerLevel(int level)
    {
        m_playerLevel.text = string.Format("LV.{0}", level);
    }

    public void ShowPlayerExp(float exp, float maxExp)
    {
        m_playerCurExp.text = string.Format("{0}", exp);
        m_playerReqExp.text = string.Format("/ {0}", maxExp);
    }

    public void ShowPlayerCurrency(long currency)
    {
        // The number is formatted as plain text first, then passed through Util.ChangeMoney for
        // display.
        m_playerCurrency.text = Util.ChangeMoney(string.Format("{0}", currency));
    }

	/// <summary>
	/// Besides the gem label, both special-skill slot images are refreshed, because whether a skill
	/// is affordable depends on gems.
	/// </summary>
	public void ShowPlayerGems(long gems)
	{
		m_playerRuby.text = Util.ChangeMoney(string.Format("{0}", gems));
        InternalSetClaymoreSlotImage(Singleton<PlayerManager>.instance.gems, PlayerManager.GetClaymoreCost());
        InternalSetFlameSlotImage(Singleton<PlayerManager>.instance.gems, PlayerManager.GetFlameCost());
    }

    public void ShowPlayerStage(int stage)
    {
        m_playerStage.text = string.Format("WAVE {0}", stage); 
    }

    public void ShowPlayerTutorialStage(int stage)
    {
        m_playerStage.text = string.Format("Tutorial {0}", stage);
    }

    public void ShowPlayerHp(float currentHp, float maxHp)
    {
        m_playerCurHp.text = string.Format("{0}", currentHp);
        m_playerMaxHp.text = string.Format("/ {0}", maxHp);
    }

    /// <summary>
    /// Full clear flow: it claims the back key, refreshes the armory badges, pauses, fades the
    /// panel in and fills the result UI in the player's language.
    /// </summary>
    public void ShowClearPanel(int stageNum, long acquiredCurrency, long defaultGems, long perfectGems , bool isPerfect, bool isEnding)
    {
        m_BackButtonKeyPanel = PanelIndex.CLEAR;
        ArmoryIconCheck();
        GameManager.Pause();
        ShowFadeInPanel(m_clearPanel);
        m_gameClear.SetCurrentLanguage(Singleton<PlayerManager>.instance.language);
        m_gameClear.ShowStageClearUI(stageNum, acquiredCurrency, defaultGems, perfectGems, isPerfect, isEnding);
    }

    /// <summary>
    /// Short form used when coming back from the armory. It re-shows the existing clear panel
    /// without the fade animation and without refilling its results.
    /// </summary>
    public void ShowClearPanel()
    {
        m_BackButtonKeyPanel = PanelIndex.CLEAR;
        GameManager.Pause();
        ShowPanel(m_clearPanel);
    }

    /// <summary>
    /// Full lose flow, matching the full clear flow without the language step.
    /// </summary>
    public void ShowLosePanel(int stageNum)
    {
        m_BackButtonKeyPanel = PanelIndex.LOSE;
        ArmoryIconCheck();
        GameManager.Pause();
        ShowFadeInPanel(m_losePanel);
        m_gameLose.ShowStageLoseUI(stageNum);
    }

    /// <summary>
    /// Short form used when coming back from the armory, matching the clear variant.
    /// </summary>
    public void ShowLosePanel()
    {
        m_BackButtonKeyPanel = PanelIndex.LOSE;
        GameManager.Pause();
        ShowPanel(m_losePanel);
    }

    /// <summary>
    /// Opened by Escape from Update, among other callers. It takes over the back key and pauses the
    /// game.
    /// </summary>
    public void ShowPausePanel()
    {
        SoundManager.PlayEffectBtnTouch();
        m_BackButtonKeyPanel = PanelIndex.PAUSE;
        GameManager.Pause();
        ShowFadeInPanel(m_pausePanel);
    }

    public void HidePausePanel()
    {
        SoundManager.PlayEffectBtnTouch();
        // canHidePanel and m_isDoneFadeOut are cleared before the one-second fade, so neither
        // Escape branch can act while the panel is fading.
        m_pause.canHidePanel = false;
        m_isDoneFadeOut = false;
        Sequence mySequence = DOTween.Sequence();
        mySequence.OnStart(()=> {
        });
        mySequence.Append(m_currentPanel.DOFade(0, 1).SetEase(Ease.Linear));
        // When the fade ends, HidePanel(NONE) hides the panel and puts its alpha back to 1, and
        // only then does the game resume and pausing become possible again.
        mySequence.OnComplete(delegate () {
            HidePanel(PanelIndex.NONE);
            GameManager.Resume();
            m_isDoneFadeOut = true;
        });
    }

    /// <summary>
    /// Pauses and shows the level-up panel for the level just reached, comparing it with the
    /// previous level's data.
    /// </summary>
    public void ShowLevelUpPanel()
    {
        SoundManager.PlayEffectLevelUp();
        GameManager.Pause();
        m_BackButtonKeyPanel = PanelIndex.LEVELUP;
        ShowFadeInPanel(m_levelUpPanel);

        int curLv = Singleton<PlayerManager>.instance.level;

        LevelUpProperties beforeProperties = Singleton<PlayerManager>.instance.GetLevelUp(curLv- 1);
        LevelUpProperties curProperties = Singleton<PlayerManager>.instance.GetLevelUp(curLv);

        EquipmentClaymoreProperties eqClaymoreProperties = Singleton<PlayerManager>.instance.GetClaymoreProperties(curLv);
        EquipmentFlameProperties eqFlameProperties = Singleton<PlayerManager>.instance.GetFlameProperties(curLv);

        m_levelUp.SetLevel(Singleton<PlayerManager>.instance.level);
        // The flame figure is per-hit damage times hit count; for example 12 × 5 shows 60.
        m_levelUp.SetSlotInfo(curProperties.m_maxHp, eqClaymoreProperties.m_damage, eqFlameProperties.m_damage * eqFlameProperties.m_damageCount, curProperties.m_gems);
        m_levelUp.SetOpenWeaponText(LanguageManager.GetFont(Singleton<PlayerManager>.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_LEVELUP_OPEN_WEAPON, Singleton<PlayerManager>.instance.language), LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_LEVELUP_OPEN_WEAPON, Singleton<PlayerManager>.instance.language));
        m_levelUp.SetGainGems(curProperties.m_gems);

        ShowPlayerGems(Singleton<PlayerManager>.instance.gems);
        // When max HP did not change between the previous and current level, the three-slot layout
        // is not used.
        if(beforeProperties.m_maxHp == curProperties.m_maxHp)
        {
            m_levelUp.ShowTripleSlot(false);
        }
        else
        {
            m_levelUp.ShowTripleSlot(true);
        }

        var isOpenWeapon = Singleton<WeaponManager>.instance.IsOpenNewWeapon(curLv);
        m_levelUp.ShowLevelUpUI(isOpenWeapon);
        if(isOpenWeapon)
        {
            var info = Singleton<WeaponManager>.instance.GetLevelUpOpenWeapon(curLv);
            // Each weapon unlocked at this level gets its armory new badge set to 1, and
            // ArmoryIconCheck then updates the result panel badges.
            foreach(var item in info)
            {
                Singleton<PlayerManager>.instance.SetArmoryWeaponNewIcon(item.m_weaponType, item.m_index, 1);
            }
        }
        ArmoryIconCheck();
    }

    /// <summary>
    /// Wallet labels are refreshed first, so they already show the level-up reward while the panel
    /// fades out over two seconds.
    /// </summary>
    public void HideLevelUpPanel()
    {
        ShowPlayerCurrency(Singleton<PlayerManager>.instance.currency);
        ShowPlayerGems(Singleton<PlayerManager>.instance.gems);

        m_levelUp.canHidePanel = false;
        m_isDoneFadeOut = false;
        Sequence mySequence = DOTween.Sequence();
        mySequence.OnStart(() => {
        });
        mySequence.Append(m_currentPanel.DOFade(0, 2).SetEase(Ease.Linear));
        mySequence.OnComplete(delegate () {
            HidePanel(PanelIndex.NONE);
            GameManager.Resume();
            m_isDoneFadeOut = true;
        });
    }

    /// <summary>
    /// Moves on to the next stage. The game resumes, all panels close and the pause button is
    /// hidden before GameManager.GoNext. m_isDoneFadeOut stays false, so Escape cannot reopen pause
    /// in between.
    /// </summary>
    public void OnNext()
    {
        m_isDoneFadeOut = false;
        SoundManager.PlayEffectBtnTouch();
        GameManager.Resume();
        HidePanel(PanelIndex.NONE);
        InternalSetActivePauseButton(false);
		GameManager.GoNext();
    }

    /// <summary>
    /// Prepares the armory's scroll position, tabs and wallet before the panel becomes visible.
    /// HideShopPanel also calls this when returning from the shop.
    /// </summary>
    public void ShowArmoryPanel()
    {
        SoundManager.PlayEffectBtnTouch();
        SeldevelAdsManager.ShowShopBanner();
        m_BackButtonKeyPanel = PanelIndex.ARMORY;
        m_armoryPopUp.CheckVisibleScrollItem();
        m_armoryPopUp.InitScrollBeginPos();
        m_armoryPopUp.CheckTabItemButton();
        m_armoryPopUp.ShowCurrency();
        m_armoryPopUp.ShowGems();
        // The first tip is shown only on the first armory visit ever, because the flag is saved
        // straight away.
        if (PlayerManager.GetFirstArmory() == 0)
        {
            m_armoryPopUp.ShowTip1();
            PlayerManager.SetFirstArmory(1);
        }
        ShowPanel(m_armoryPanel);
    }

    /// <summary>
    /// The armory is reached only from a result panel, so closing it re-shows the clear panel if
    /// the stage was won and the lose panel otherwise.
    /// </summary>
    public void HideArmoryPanel()
    {
        SoundManager.PlayEffectBtnTouch();
        if (GameManager.IsWin())
            HidePanel(PanelIndex.CLEAR);
        else
            HidePanel(PanelIndex.LOSE);
        SeldevelAdsManager.HideBanner();
        m_armoryPopUp.ClearNewIcon();
        ArmoryIconCheck();
    }

    public void ShowCurrencyShopPanel()
    {
        SoundManager.PlayEffectBtnTouch();
        ShowShopPanel(0);
    }

    public void ShowGemsShopPanel()
    {
        SoundManager.PlayEffectBtnTouch();
        ShowShopPanel(1);
    }

    /// <summary>
    /// Tab 0 opens the currency tab and any other value opens the gems tab. The extra note appears
    /// only for the KR language region.
    /// </summary>
    public void ShowShopPanel(int tabIndex = 0)
    {
        m_BackButtonKeyPanel = PanelIndex.SHOP;
        ShowPanel(m_shopPanel);

        if (Singleton<PlayerManager>.instance.language == Constants.LANGUAGE_REGION_KR)
        {
            m_shopPopUp.ShowNote(Constants.LANGUAGE_REGION_KR);
        }
        else
        {
            m_shopPopUp.HideNote();
        }

        if (tabIndex == 0)
            m_shopPopUp.ShowCurrencyTab();
        else
            m_shopPopUp.ShowGemsTab();
    }

    /// <summary>
    /// The shop is opened from the armory, so closing it goes back through ShowArmoryPanel. That
    /// plays the touch sound and re-shows the banner.
    /// </summary>
    public void HideShopPanel()
    {
        SoundManager.PlayEffectBtnTouch();
        ArmoryIconCheck();
        HidePanel(PanelIndex.ARMORY);
    }

    public void OnNextTip()
    {
        SoundManager.PlayEffectBtnTouch();
        // Forward wrap: with 5 tips, index 5 becomes 6, which is past the end, so it goes back to
        // 1.
        ++m_tipIndex;
        if (m_tipIndex > LanguageManager.GetPauseTipCount())
            m_tipIndex = 1;

        // All three tip labels get the same font, size and text, so the pause, clear and lose
        // panels always show the same tip.
        m_pauseTip.font = LanguageManager.GetFont(Singleton<PlayerManager>.instance.language);
        m_pauseTip.fontSize = LanguageManager.GetPauseTipSize(m_tipIndex, Singleton<PlayerManager>.instance.language);
        m_pauseTip.text = LanguageManager.GetPauseTip(m_tipIndex, Singleton<PlayerManager>.instance.language);

        m_clearTip.font = LanguageManager.GetFont(Singleton<PlayerManager>.instance.language);
        m_clearTip.fontSize = LanguageManager.GetPauseTipSize(m_tipIndex, Singleton<PlayerManager>.instance.language);
        m_clearTip.text = LanguageManager.GetPauseTip(m_tipIndex, Singleton<PlayerManager>.instance.language);

        m_loseTip.font = LanguageManager.GetFont(Singleton<PlayerManager>.instance.language);
        m_loseTip.fontSize = LanguageManager.GetPauseTipSize(m_tipIndex, Singleton<PlayerManager>.instance.language);
        m_loseTip.text = LanguageManager.GetPauseTip(m_tipIndex, Singleton<PlayerManager>.instance.language);
    }

    public void OnPreTip()
    {
        SoundManager.PlayEffectBtnTouch();
        // Backward wrap: index 1 becomes 0, which is below 1, so it jumps to the last tip.
        --m_tipIndex;
        if (m_tipIndex < 1)
            m_tipIndex = LanguageManager.GetPauseTipCount();

        m_pauseTip.font = LanguageManager.GetFont(Singleton<PlayerManager>.instance.language);
        m_pauseTip.fontSize = LanguageManager.GetPauseTipSize(m_tipIndex, Singleton<PlayerManager>.instance.language);
        m_pauseTip.text = LanguageManager.GetPauseTip(m_tipIndex, Singleton<PlayerManager>.instance.language);

        m_clearTip.font = LanguageManager.GetFont(Singleton<PlayerManager>.instance.language);
        m_clearTip.fontSize = LanguageManager.GetPauseTipSize(m_tipIndex, Singleton<PlayerManager>.instance.language);
        m_clearTip.text = LanguageManager.GetPauseTip(m_tipIndex, Singleton<PlayerManager>.instance.language);

        m_loseTip.font = LanguageManager.GetFont(Singleton<PlayerManager>.instance.language);
        m_loseTip.fontSize = LanguageManager.GetPauseTipSize(m_tipIndex, Singleton<PlayerManager>.instance.language);
        m_loseTip.text = LanguageManager.GetPauseTip(m_tipIndex, Singleton<PlayerManager>.instance.language);
    }

    public void OnBGMOn()
    {
        SoundManager.PlayEffectBtnTouch();
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalOnBGMOn();
    }

    public void OnBGMOff()
    {
        SoundManager.PlayEffectBtnTouch();
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalOnBGMOff();
    }

    public void OnEffectSoundOn()
    {
        SoundManager.PlayEffectBtnTouch();
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalOnEffectSoundOn();
    }

    public void OnEffectSoundOff()
    {
        SoundManager.PlayEffectBtnTouch();
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalOnEffectSoundOff();
    }

    /// <summary>
    /// Shop currency item tapped. Its cost in the current region's price and its amount are stored
    /// in fields, then the confirm pop-up runs InternalCurrencyBuyItem when accepted.
    /// </summary>
    void OnClickGetCurrencyItem(GameObject obj)
    {
        SoundManager.PlayEffectBtnTouch();
        ShopCurrencyScrollViewItem shopItem = obj.GetComponent<ShopCurrencyScrollViewItem>();
        var buyInfoText = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_GEMS_CURRENCY_BUY, Singleton<PlayerManager>.instance.language);
        if (Singleton<PlayerManager>.instance.language == Constants.LANGUAGE_REGION_KR)
        {
            buyInfoText = string.Format(buyInfoText, shopItem.m_itemInfo.m_buyCostKr);
            m_buyCost = (long)(shopItem.m_itemInfo.m_buyCostKr);
        }
        else
        {
            buyInfoText = string.Format(buyInfoText, shopItem.m_itemInfo.m_buyCostEn);
            m_buyCost = (long)(shopItem.m_itemInfo.m_buyCostEn);
        }
        m_amount = shopItem.m_itemInfo.m_amount;

		InternalShowInfoPopup(LanguageManager.GetFont (Singleton<PlayerManager>.instance.language), LanguageManager.GetSize (Constants.LANGUAGE_INDEX_GEMS_CURRENCY_BUY, Singleton<PlayerManager>.instance.language), buyInfoText, null, delegate() {
			InternalCurrencyBuyItem();
		});
    }

    /// <summary>
    /// Runs on confirm and re-checks gems at that moment, since the balance may have changed while
    /// the pop-up was open. When gems fall short, the pop-up's button leads to the gems shop.
    /// </summary>
    void InternalCurrencyBuyItem()
    {
        if (Singleton<PlayerManager>.instance.gems - m_buyCost < 0)
        {
            SoundManager.PlayEffectNoMoney();
			InternalShowInfoPopup(LanguageManager.GetFont (Singleton<PlayerManager>.instance.language), LanguageManager.GetSize (Constants.LANGUAGE_INDEX_NOT_ENOUGH_GEMS, Singleton<PlayerManager>.instance.language), LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_NOT_ENOUGH_GEMS, Singleton<PlayerManager>.instance.language), null, delegate() {
				m_armoryPopUp.ShowGemsShopPanel();
			});
        }
        else
        {
            // Gems are spent before currency is added, and the HUD and shop wallet are refreshed
            // afterwards.
            PlayerManager.MinusGems(m_buyCost);
			PlayerManager.AddCurrency(m_amount);
            ShowPlayerCurrency(Singleton<PlayerManager>.instance.currency);
            ShowPlayerGems(Singleton<PlayerManager>.instance.gems);
            m_shopPopUp.ChangePocket();

            // Logs a purchase event whose product id is built from the bought amount.
            var eventParameterTuple = new Eppy.Tuple<string, string>("productID", string.Format("cz.gold{0}", m_amount));
            SeldevelUserEventManager.AddEventWithCustomParameters("EVENT_TOKEN_CASH_ELEMENTS", new Eppy.Tuple<string, string>[] { eventParameterTuple });
        }
    }

    /// <summary>
    /// The amount is copied into a local before the pop-up opens, so the ad callback still grants
    /// the right value if m_amount changes later.
    /// </summary>
    void ShowGemsAds()
    {
        SoundManager.PlayEffectBtnTouch();
        long _gems = m_amount;

        var adText = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_AD_GEMS, Singleton<PlayerManager>.instance.language);
        adText = string.Format(adText, _gems);
        InternalShowInfoPopup(LanguageManager.GetFont (Singleton<PlayerManager>.instance.language), LanguageManager.GetSize (Constants.LANGUAGE_INDEX_AD_GEMS, Singleton<PlayerManager>.instance.language), adText, null, delegate
		{
			// Reachability is checked only after the player confirms. With no network an error
			// pop-up is shown instead of the ad.
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				SeldevelAdsManager.ShowRewardedAds(Constants.ADS_REWARDED_SHOP_GEMS_FREE, delegate(int code, bool success) {
					// Gems are granted only when the rewarded ad reports success. A failed or
					// skipped ad changes nothing.
					if (success)
					{
						SeldevelAdsManager.OnSuccessPostProcessRewardedAds("title_gems_shop", _gems);
                        PlayerManager.AddGems(_gems);
                        InternalChangePocket();
                    }
					else
					{
					}
				});
			}
			else
			{
				InternalShowInfoPopup(LanguageManager.GetFont (Singleton<PlayerManager>.instance.language), LanguageManager.GetSize (Constants.LANGUAGE_INDEX_NOT_CONNECT_INTERNET, Singleton<PlayerManager>.instance.language), LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_NOT_CONNECT_INTERNET, Singleton<PlayerManager>.instance.language), null);
			}
		});
    }

    void InternalChangePocket()
    {
        ShowPlayerGems(Singleton<PlayerManager>.instance.gems);
        ShowPlayerCurrency(Singleton<PlayerManager>.instance.currency);
        m_shopPopUp.ChangePocket();
    }

    /// <summary>
    /// Gem item with index 0 is the free ad reward and is offered only while the shop's ad button
    /// is enabled. Every other index is a paid in-app purchase.
    /// </summary>
    void OnClickGetGemsItem(GameObject obj)
    {
        SoundManager.PlayEffectBtnTouch();
        ShopGemScrollViewItem shopItem = obj.GetComponent<ShopGemScrollViewItem>();
        if(shopItem.m_itemInfo.m_index == 0)
        {
            if (m_shopPopUp.GetAdsButtonIsEnabled())
            {
                m_amount = shopItem.m_itemInfo.m_amount;
                ShowGemsAds();
            }
            else
            {
                InternalShowInfoPopup(LanguageManager.GetFont(Singleton<PlayerManager>.instance.language), LanguageManager.GetSize(2003, Singleton<PlayerManager>.instance.language), LanguageManager.GetLanguageData(2003, Singleton<PlayerManager>.instance.language), null);
            }
        }
        else
        {
            // The spinner goes up before any network call and blocks Escape. Each failure path
            // hides it, and on success it stays up until a purchase callback wired in
            // InternalInitialize hides it.
            InternalShowSpinner();

            // With no game server URL stored yet, version info is fetched first. It provides the
            // URL, server version and payment-log state, and only then does the purchase continue.
            if(string.IsNullOrEmpty(HttpManager.GetSeverUrl()))
            {
                WWWForm form = new WWWForm();
                form.AddField("user_id", SystemInfo.deviceUniqueIdentifier);
                form.AddField("version", Singleton<PlayerManager>.instance.GetPlayerDefaultProperties().m_versionInfo);
                form.AddField("os_type", "android");
                HttpManager.Request(
                    "https://game-api.example/version_info",
                    form,
                    (status, request) =>
                    {
                        if (status == 200)
                        {
                            var info = JsonUtility.FromJson<VersionData>(request);
                            HttpManager.SetSeverVersion(info.version);
                            HttpManager.SetSeverUrl(info.game_url);
                            HttpManager.SetInsertLogState(info.payment_log);
                            InAppBuyProdcut(shopItem.m_itemInfo.m_name);
                            HttpManager.InAppPaymentState("game OnClickGetGemsItem server check success");
                        }
                        else
                        {
                            InternalHideSpinner();
                            InternalShowInfoPopup(LanguageManager.GetFont(Singleton<PlayerManager>.instance.language), LanguageManager.GetSize(5018, Singleton<PlayerManager>.instance.language), LanguageManager.GetLanguageData(5018, Singleton<PlayerManager>.instance.language), null);
                            HttpManager.InAppPaymentState("title OnClickGetGemsItem server check fail");
                        }
                    },
                    3000                    
                    );
            }
            else
            {
                InAppBuyProdcut(shopItem.m_itemInfo.m_name);
            }
        }
    }

    /// <summary>
    /// Asks the game server to approve the cash purchase before the store flow starts. A non-200
    /// status stops with an error pop-up and hides the spinner.
    /// </summary>
    void InAppBuyProdcut(string itemName)
    {
        HttpManager.Request(
            HttpManager.GetSeverUrl() + "/cash_server_check",
            (status, request) =>
            {
                if (status == 200)
                {
                    InAppPurchaserManager.BuyProductID(itemName);
                    HttpManager.InAppPaymentState("game InAppBuyProdcut server check success");
                }
                else
                {
                    InternalHideSpinner();
                    InternalShowInfoPopup(LanguageManager.GetFont(Singleton<PlayerManager>.instance.language), LanguageManager.GetSize(5018, Singleton<PlayerManager>.instance.language), LanguageManager.GetLanguageData(5018, Singleton<PlayerManager>.instance.language), null);
                    HttpManager.InAppPaymentState("game InAppBuyProdcut server check fail");
                }
            },
            3000
            );
    }

    public void OnTutorialMessageTouchSkip()
    {
        TutorialSystemManager.Skip();
    }

    public void OnTutrialTouch()
    {

    }

    /// <summary>
    /// Moving the button to the last sibling draws it above its siblings.
    /// </summary>
    public void PressButtonAnimation(RectTransform buttonRectTransform)
    {
        buttonRectTransform.SetAsLastSibling();
    }

    void InternalShowGemsEffect(Vector3 position, Vector2 spread, string startSortingLayerName, bool isInGame)
    {
        SoundManager.PlayEffectGoldGain();
        // The gem burst always shows a value of 1; the currency version below passes the caller's
        // value.
        m_currencyUI.ShowGems(position, spread, startSortingLayerName, isInGame, 1);
    }

    void InternalShowCurrencyEffect(Vector3 position, Vector2 spread, string startSortingLayerName, bool isInGame, long value)
    {
        SoundManager.PlayEffectGoldGain();
        m_currencyUI.ShowCurrency(position, spread, startSortingLayerName, isInGame, value);
    }

    /// <summary>
    /// Refreshes the armory tab icons, then copies the armory's new and upgrade flags onto the
    /// badges of both result panels.
    /// </summary>
    void ArmoryIconCheck()
    {
        m_armoryPopUp.CheckTabItemIcon();
        m_armoryPopUp.CheckTabNewIcon();
        m_armoryPopUp.CheckTabUpgradeIcon();
        m_clearNewIcon.SetActive(m_armoryPopUp.IsArmoryNewIcon());
        m_loseNewIcon.SetActive(m_armoryPopUp.IsArmoryNewIcon());
        m_clearUpgradeIcon.SetActive(m_armoryPopUp.IsArmoryUpgradeIcon());
        m_loseUpgradeIcon.SetActive(m_armoryPopUp.IsArmoryUpgradeIcon());
    }

    void InternalInitialize()
    {
        // Each purchase event is cleared before its listener is added, so calling Initialize again
        // does not stack duplicate handlers.
        InAppPurchaserManager.onStartPurchased.RemoveAllListeners();
        InAppPurchaserManager.onStartPurchased.AddListener(delegate () {
            StartPurchased();
        });

        InAppPurchaserManager.onDonePurchased.RemoveAllListeners();
        InAppPurchaserManager.onDonePurchased.AddListener(delegate (System.Action buttonClbk, long value) {
            DonePurchased(buttonClbk, value);
        });

        InAppPurchaserManager.onFailPurchased.RemoveAllListeners();
        InAppPurchaserManager.onFailPurchased.AddListener(delegate () {
            FailPurchased();
        });

        InAppPurchaserManager.onCancelledPurchased.RemoveAllListeners();
        InAppPurchaserManager.onCancelledPurchased.AddListener(delegate () {
            CancelledPurchased();
        });

        // The gems-ad event is wired only when it exists.
        if (SeldevelAdsManager.onDoneGemsAd != null)
        {
            SeldevelAdsManager.onDoneGemsAd.RemoveAllListeners();
            SeldevelAdsManager.onDoneGemsAd.AddListener(delegate (System.Action buttonClbk, long value)
            {
                DoneGemsAd(buttonClbk, value);
            });
        }

        // The armory and shop pop-ups are created inside their panels. All later armory, shop and
        // badge logic depends on these instances.
        ArmoryPopUp prefab = ResourceManager.GetPrefabInCommon<ArmoryPopUp>();
        m_armoryPopUp = ObjectPoolManager.Instantiate<ArmoryPopUp>(prefab, m_armoryPanel.transform.position, m_armoryPanel.transform);
        m_armoryPopUp.onShowCurrencyShopEvent.AddListener(ShowCurrencyShopPanel);
        m_armoryPopUp.onShowGemsShopEvent.AddListener(ShowGemsShopPanel);
        m_armoryPopUp.onHideEvent.AddListener(HideArmoryPanel);
        ArmoryIconCheck();

       

        ShopPopUp shopPopUp = ResourceManager.GetPrefabInCommon<ShopPopUp>();
        m_shopPopUp = ObjectPoolManager.Instantiate<ShopPopUp>(shopPopUp, m_shopPanel.transform.position, m_shopPanel.transform);
        m_shopPopUp.onHideEvent.AddListener(HideShopPanel);
        m_shopPopUp.onClickCurrencyItem.AddListener(OnClickGetCurrencyItem);
        m_shopPopUp.onClickGmeItem.AddListener(OnClickGetGemsItem);

        m_selectWeaponSlotType = Singleton<PlayerManager>.instance.GetPlayerSelectedWeaponSlot();
        // The three HUD gun slots take the weapon type from the armory's left, middle and right
        // tabs and the equipped index saved for that type.
        m_slotControllers[Constants.SLOT_TYPE_RIFLE].ChangeWeaponInfo(Singleton<WeaponManager>.instance.GetWeaponProperties(m_armoryPopUp.GetLeftTab().m_weaponType, Singleton<PlayerManager>.instance.GetPlayerWeaponIndex(m_armoryPopUp.GetLeftTab().m_weaponType)));
        m_slotControllers[Constants.SLOT_TYPE_HEAVY].ChangeWeaponInfo(Singleton<WeaponManager>.instance.GetWeaponProperties(m_armoryPopUp.GetMiddleTab().m_weaponType, Singleton<PlayerManager>.instance.GetPlayerWeaponIndex(m_armoryPopUp.GetMiddleTab().m_weaponType)));
        m_slotControllers[Constants.SLOT_TYPE_MACHINE].ChangeWeaponInfo(Singleton<WeaponManager>.instance.GetWeaponProperties(m_armoryPopUp.GetRightTab().m_weaponType, Singleton<PlayerManager>.instance.GetPlayerWeaponIndex(m_armoryPopUp.GetRightTab().m_weaponType)));
        // Every armory item in the three tabs is subscribed, so selecting, buying or upgrading
        // there updates the HUD.
        ListenerEvent(m_armoryPopUp.GetLeftTab());
        ListenerEvent(m_armoryPopUp.GetMiddleTab());
        ListenerEvent(m_armoryPopUp.GetRightTab());

        // The player always starts with the left-tab weapon.
        m_playerController.ChangeRifleWeapon(Singleton<WeaponManager>.instance.GetWeaponProperties(m_armoryPopUp.GetLeftTab().m_weaponType, Singleton<PlayerManager>.instance.GetPlayerWeaponIndex(m_armoryPopUp.GetLeftTab().m_weaponType)));
        m_playerController.onEventplayerMoveDone.AddListener(DoneCurWeapon);

        // Each special slot's gauge maximum is the skill's reload time.
        // SetCurrentClaymoreReloadTime and SetCurrentFlameReloadTime fill it as the reload
        // progresses.
        m_slotControllers[Constants.SLOT_TYPE_CLAYMORE].SetMaxAmmoCount(m_playerRadialClaymoreController.reloadTime);
        m_slotControllers[Constants.SLOT_TYPE_FLAME].SetMaxAmmoCount(m_playerFlameThrowerController.reloadTime);

        m_playerRifleGunController.OnChangeCurrentAmmoCount.AddListener(SetRifleCurrentAmmoCount);
        m_playerHeavyGunController.OnChangeCurrentAmmoCount.AddListener(SetHeavyCurrentAmmoCount);
        m_playerMachineGunController.OnChangeCurrentAmmoCount.AddListener(SetMachineCurrentAmmoCount);
        m_playerRadialClaymoreController.onChangeCurrentAmount.AddListener(SetCurrentClaymoreReloadTime);
        m_playerFlameThrowerController.onChangeCurrentAmount.AddListener(SetCurrentFlameReloadTime);

        ShowPlayerLevel(Singleton<PlayerManager>.instance.level);
        ShowPlayerExp(Singleton<PlayerManager>.instance.currExp, Singleton<PlayerManager>.instance.reqExp);
        ShowPlayerCurrency(Singleton<PlayerManager>.instance.currency);
        ShowPlayerGems(Singleton<PlayerManager>.instance.gems);
        SetPlayerHp(Singleton<PlayerManager>.instance.currHp, Singleton<PlayerManager>.instance.maxHp);
        ShowPlayerHp(Singleton<PlayerManager>.instance.currHp, Singleton<PlayerManager>.instance.maxHp);
        // The stage label shows the tutorial number during a tutorial and the wave number
        // otherwise.
        if (TutorialSystemManager.IsGenerated())
        {
            ShowPlayerTutorialStage(Singleton<PlayerManager>.instance.currentTutorial);
        }
        else
        {
            ShowPlayerStage(Singleton<PlayerManager>.instance.currentStage);
        }

        // Both fade groups start at alpha 1: the HUD visible and the game cover fully hiding the
        // scene.
        m_guiFadeGroup.alpha = 1;
        m_gameFadeGroup.alpha = 1;

        // Upper and lower HUD groups start offset above and below centre in local space.
        // GUIUpperMove and GUILowerMove then shift them by relative amounts.
        m_guiUpperGroup.transform.localPosition = new Vector3(0, 240);
        m_guiLowerGroup.transform.localPosition = new Vector2(0,-240);
        m_waveStartGroup.alpha = 0;
        
        // Per-run counters are reset before the cost labels below are read, so those labels
        // reflect the reset counts.
        Singleton<PlayerManager>.instance.claymoreCount = 0;
        Singleton<PlayerManager>.instance.flameCount = 0;
        Singleton<PlayerManager>.instance.hitCount = 0;
        Singleton<PlayerManager>.instance.acquiredCurrency = 0;
        m_claymoreCost.text = PlayerManager.GetClaymoreCost().ToString();
        m_flameCost.text = PlayerManager.GetFlameCost().ToString();

        // The integer Range excludes its upper bound, so the first tip is picked uniformly from 1
        // to GetPauseTipCount().
        m_tipIndex = UnityEngine.Random.Range(1 , LanguageManager.GetPauseTipCount() + 1);
        m_pauseTip.font = LanguageManager.GetFont(Singleton<PlayerManager>.instance.language);
        m_pauseTip.fontSize = LanguageManager.GetPauseTipSize(m_tipIndex, Singleton<PlayerManager>.instance.language);
        m_pauseTip.text = LanguageManager.GetPauseTip(m_tipIndex, Singleton<PlayerManager>.instance.language);

        m_clearTip.font = LanguageManager.GetFont(Singleton<PlayerManager>.instance.language);
        m_clearTip.fontSize = LanguageManager.GetPauseTipSize(m_tipIndex, Singleton<PlayerManager>.instance.language);
        m_clearTip.text = LanguageManager.GetPauseTip(m_tipIndex, Singleton<PlayerManager>.instance.language);

        m_loseTip.font = LanguageManager.GetFont(Singleton<PlayerManager>.instance.language);
        m_loseTip.fontSize = LanguageManager.GetPauseTipSize(m_tipIndex, Singleton<PlayerManager>.instance.language);
        m_loseTip.text = LanguageManager.GetPauseTip(m_tipIndex, Singleton<PlayerManager>.instance.language);

        // The saved sound settings are re-applied through the same methods the toggle buttons use,
        // so the radio images, sound state and saved setting all agree.
        if (Singleton<PlayerManager>.instance.bgmSound == 1)
            InternalOnBGMOn();
        else
            InternalOnBGMOff();

        if (Singleton<PlayerManager>.instance.effectSound == 1)
            InternalOnEffectSoundOn();
        else
            InternalOnEffectSoundOff();

        // Back-key and pop-up state start clean, with pause reachable once the game-start sequence
        // is done.
        m_BackButtonKeyPanel = PanelIndex.NONE;
        m_isDisplayInfoPanel = false;
        m_isDoneFadeOut = true;
        m_isDisplaySpinnerPanel = false;
        InternalSetClaymoreSlotImage(Singleton<PlayerManager>.instance.gems, PlayerManager.GetClaymoreCost());
        InternalSetFlameSlotImage(Singleton<PlayerManager>.instance.gems, PlayerManager.GetFlameCost());
        // Slot images and the low-HP flash are set from current gems and HP, so a run that starts
        // with low HP flashes at once.
        FlashPlayerHpBar(IsFlashPlayerHpBar());
    }

    /// <summary>
    /// Clearing both canHidePanel flags and m_isDoneFadeOut stops repeated Escape presses from
    /// firing another action during the transition. The game resumes and HP is recovered before
    /// leaving.
    /// </summary>
    void InternalOnHome(int interstitialAdType = 0)
    {
        m_gameClear.canHidePanel = false;
        m_gameLose.canHidePanel = false;
        m_isDoneFadeOut = false;
        GameManager.Resume();
        PlayerManager.RecoveryPlayerHp();
        GameManager.GoHome(interstitialAdType);
    }

    /// <summary>
    /// Same preparation as going home, but restarts the stage with the given interstitial ad type.
    /// </summary>
    void InternalOnRetry(int interstitialAdType = 0)
    {
        m_isDoneFadeOut = false;
        SoundManager.PlayEffectBtnTouch();

        GameManager.Resume();
        PlayerManager.RecoveryPlayerHp();
        GameManager.Retry(interstitialAdType);
    }

    Tween InternalGameFade(float value, float duration)
    {
        return m_gameFadeGroup.DOFade(value, duration).SetEase(Ease.Linear);
    }

    Tween InternalGUIFade(float value, float duration)
    {
        return m_guiFadeGroup.DOFade(value, duration).SetEase(Ease.Linear);
    }

    /// <summary>
    /// Turning raycast blocking off makes the whole HUD ignore touches without hiding it.
    /// </summary>
    void InternalGUIEnable(bool enable)
    {
        m_guiFadeGroup.blocksRaycasts = enable;
    }

    Tween InternalGUIUpperMove(float value, float duration)
    {
        return m_guiUpperGroup.transform.DOMoveY(value, duration).SetEase(m_guiUpperLowerGroupEase).SetRelative();
    }

    Tween InternalGUILowerMove(float value, float duration)
    {
        return m_guiLowerGroup.transform.DOMoveY(value, duration).SetEase(m_guiUpperLowerGroupEase).SetRelative();
    }

    Tween InternalGUIDisplayWaveStart(float value, float duration)
    {
        return m_waveStartGroup.DOFade(value, duration).SetEase(Ease.Linear);
    }

    void InternalGUIRaycastOffWaveStart()
    {
        m_waveStartGroup.blocksRaycasts = false;
    }

    void InternalGUIRaycastOnWaveStart()
    {
        m_waveStartGroup.blocksRaycasts = true;
    }

    void InternalSetWaveStartTxt(int value)
    {
        m_waveTxt.text = string.Format("WAVE {0}",value);
    }

    /// <summary>
    /// Sets the wave-start image alpha instantly, for example to reset it before a fade.
    /// </summary>
    void InternalSetWaveStartAlpha(float value)
    {
        m_rectTransformStartImg.alpha = value;
    }

    void InternalSetWaveStartLocalScale(float value)
    {
        m_rectTransformStartImg.transform.localScale = Vector3.one * value;
    }

    /// <summary>
    /// The fade eases out, fast at first and slowing, while the matching scale tween eases in, slow
    /// at first. Callers can combine the two.
    /// </summary>
    Tween InternalGUIWaveStartFade(float value, float duration)
    {
        return m_rectTransformStartImg.DOFade(value, duration).SetEase(Ease.OutCubic);
    }

    Tween InternalGUIWaveStartScale(float value, float duration)
    {
        return m_rectTransformStartImg.transform.DOScale(value, duration).SetEase(Ease.InExpo);
    }

    void SetCurrentClaymoreReloadTime(PlayerRClaymoreController claymoreController)
    {
        // The gauge shows elapsed reload time: with reloadTime 10 and 3 seconds remaining the slot
        // shows 7 of 10.
        m_slotControllers[Constants.SLOT_TYPE_CLAYMORE].SetCurrentAmmoCount(claymoreController.reloadTime - claymoreController.remainReloadingTime);
    }

    void SetCurrentFlameReloadTime(PlayerFlameThrowerController flameThrowerController)
    {
        // flameShootDone is a one-shot signal. The player's weapon image is switched once and the
        // flag is cleared so later reload ticks do not repeat it.
        if(flameThrowerController.flameShootDone)
        {
            m_playerController.ChangePlayerWeaponImage();
            flameThrowerController.flameShootDone = false;
        }
        m_slotControllers[Constants.SLOT_TYPE_FLAME].SetCurrentAmmoCount(flameThrowerController.reloadTime - flameThrowerController.remainReloadingTime);
    }

    /// <summary>
    /// Subscribes this manager to every armory item in one tab. A purchase raises three handlers in
    /// turn: armory currency, armory gems, then the HUD wallet.
    /// </summary>
    void ListenerEvent(ArmoryTabController armoryTabController)
    {
        foreach (ArmoryScrollviewItem i in armoryTabController.weaponItems)
        {
            i.onSelectWeapon.AddListener(OnSelectedArmoryWeaponSlot);
            i.onPurchase.AddListener(ShowArmoryPopUpCurrency);
            i.onPurchase.AddListener(ShowArmoryPopUpGems);
            i.onPurchase.AddListener(ShowPlayerPocket);
            i.onNotEnoughCurrency.AddListener(ShowInfoNotEnoughCurrency);
            i.onNotEnoughGems.AddListener(ShowInfoNotEnoughGems);
            i.onItemBuyGems.AddListener(ShowInfoBuyByGems);
            i.onItemUpgradeGems.AddListener(ShowInfoUpgradeByGems);
            i.onItemBuyLockWeapon.AddListener(ShowInfoBuyLockWeaponByGems);
        }
    }

    /// <summary>
    /// Fills the localized confirm text with the gem value and shows a pop-up. The caller's action
    /// goes into the second callback slot and the first is left null.
    /// </summary>
    void ShowInfoBuyByGems(System.Action buttonClbk = null, long value = 0)
    {
        var confirmText = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_GEMS_WEAPON_BUY, Singleton<PlayerManager>.instance.language);
        confirmText = string.Format(confirmText, value);
        InternalShowInfoPopup(LanguageManager.GetFont(Singleton<PlayerManager>.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_GEMS_WEAPON_BUY, Singleton<PlayerManager>.instance.language), confirmText, null, buttonClbk);
    }

    void ShowInfoBuyLockWeaponByGems(System.Action buttonClbk = null, long value = 0)
    {
        var confirmText = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_GEMS_LOCK_WEAPON_BUY, Singleton<PlayerManager>.instance.language);
        confirmText = string.Format(confirmText, value);
        InternalShowInfoPopup(LanguageManager.GetFont(Singleton<PlayerManager>.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_GEMS_LOCK_WEAPON_BUY, Singleton<PlayerManager>.instance.language), confirmText, null, buttonClbk);
    }

    void ShowInfoUpgradeByGems(System.Action buttonClbk = null, long value = 0)
    {
        var confirmText = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_GEMS_WEAPON_UPGRADE, Singleton<PlayerManager>.instance.language);
        confirmText = string.Format(confirmText, value);
        InternalShowInfoPopup(LanguageManager.GetFont(Singleton<PlayerManager>.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_GEMS_WEAPON_UPGRADE, Singleton<PlayerManager>.instance.language), confirmText, null, buttonClbk);
    }

    /// <summary>
    /// Not enough currency: the pop-up's button leads to the armory's currency shop.
    /// </summary>
    void ShowInfoNotEnoughCurrency()
    {
        InternalShowInfoPopup(LanguageManager.GetFont (Singleton<PlayerManager>.instance.language), LanguageManager.GetSize (Constants.LANGUAGE_INDEX_NOT_ENOUGH_CURRENCY, Singleton<PlayerManager>.instance.language), LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_NOT_ENOUGH_CURRENCY, Singleton<PlayerManager>.instance.language), null, delegate() {
			m_armoryPopUp.ShowCurrencyShopPanel();
		});
    }
        

    void ShowInfoNotEnoughGems()
    {
		InternalShowInfoPopup(LanguageManager.GetFont (Singleton<PlayerManager>.instance.language), LanguageManager.GetSize (Constants.LANGUAGE_INDEX_NOT_ENOUGH_GEMS, Singleton<PlayerManager>.instance.language), LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_NOT_ENOUGH_GEMS, Singleton<PlayerManager>.instance.language), null, delegate() {
			m_armoryPopUp.ShowGemsShopPanel();
		});
    }

    void ShowPlayerPocket(GameObject obj)
    {
        ShowPlayerCurrency(Singleton<PlayerManager>.instance.currency);
        ShowPlayerGems(Singleton<PlayerManager>.instance.gems);
    }

    void ShowArmoryPopUpCurrency(GameObject obj)
    {
        m_armoryPopUp.ShowCurrency();
    }

    void ShowArmoryPopUpGems(GameObject obj)
    {
        m_armoryPopUp.ShowGems();
    }

    /// <summary>
    /// Selecting a weapon in the armory saves it as equipped, swaps the HUD slot and the armory
    /// display, then recomputes buffs. Max HP may change, so both HP views are refreshed last.
    /// </summary>
    void OnSelectedArmoryWeaponSlot(GameObject obj)
    {
        ArmoryScrollviewItem item = obj.GetComponent<ArmoryScrollviewItem>();
        Singleton<PlayerManager>.instance.SetPlayerWeaponIndex(item.GetWeaponTypeIndex(), item.weaponItemInfo.m_index);
        ChangedWeaponSlot(item.GetWeaponTypeIndex(), item.weaponItemInfo);
        m_armoryPopUp.ChangeWeaponWithSlot(item.GetWeaponTypeIndex(), item.weaponItemInfo);
        m_armoryPopUp.TotalDamage();
        SetWeaponBuff();
        SetPlayerHp(Singleton<PlayerManager>.instance.currHp, Singleton<PlayerManager>.instance.maxHp);
        ShowPlayerHp(Singleton<PlayerManager>.instance.currHp, Singleton<PlayerManager>.instance.maxHp);
    }

    public void AddMaxHp(float addHp)
    {
        m_addHp = addHp;
    }

    /// <summary>
    /// Maps a weapon type to its HUD slot. An unknown type changes nothing.
    /// </summary>
    void ChangedWeaponSlot(int weaponType, WeaponProperties weaponInfo)
    {
        if(weaponType == Constants.WEAPON_TYPE_RIFLE)
        {
            m_slotControllers[Constants.SLOT_TYPE_RIFLE].ChangeWeaponInfo(weaponInfo);
        }
        else if(weaponType == Constants.WEAPON_TYPE_HEAVY)
        {
            m_slotControllers[Constants.SLOT_TYPE_HEAVY].ChangeWeaponInfo(weaponInfo);
        }
        else if(weaponType == Constants.WEAPON_TYPE_MACHINE)
        {
            m_slotControllers[Constants.SLOT_TYPE_MACHINE].ChangeWeaponInfo(weaponInfo);
        }
    }

    void InternalSetActivePauseButton(bool enable)
    {
        m_pauseButton?.SetActive(enable);
    }

    RectTransform InternalGetTutorialParentTransformScreen()
    {
        return m_rectTransformScreenUI;
    }

    RectTransform InternalGetTutorialParentTransformMiddle()
    {
        return m_rectTransformMiddleUI;
    }

    RectTransform InternalGetTutorialParentTransformBottom()
    {
        return m_rectTransformBottomUI;
    }

    SlotController InternalGetTutorialButton(int currentTutorialIndex)
    {
        return m_slotControllers[currentTutorialIndex];
    }

    /// <summary>
    /// Disables every slot, then re-enables only the one the tutorial step points at.
    /// </summary>
    void InternalBlockTutorialTouch(int currentTutorialIndex)
    {
        InternalBlockTutorialTouch();
        m_slotControllers[currentTutorialIndex].SetInteractable(true);
    }

    void InternalBlockTutorialTouch()
    {
        foreach(var item in m_slotControllers)
        {
            item.SetInteractable(false);
        }
    }

    void InternalUnBlockTutorialTouch()
    {
        foreach (var item in m_slotControllers)
        {
            item.SetInteractable(true);
        }
    }

    /// <summary>
    /// Hides the old panel and puts its alpha back to 1, so a panel left faded out shows fully
    /// opaque next time. Passing null just closes the current panel.
    /// </summary>
    void ShowPanel(CanvasGroup newPanel)
    {
        if (m_currentPanel != null)
        {
            m_currentPanel.alpha = 1;
            m_currentPanel.gameObject.SetActive(false);
        }

        m_currentPanel = newPanel;

        if (m_currentPanel != null) {
            m_currentPanel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Same swap as ShowPanel, but also plays the intro animation of the first ManagedPanel found
    /// under the new panel, if there is one.
    /// </summary>
    void ShowFadeInPanel(CanvasGroup newPanel)
    {
        if(m_currentPanel != null)
        {
            m_currentPanel.alpha = 1;
            m_currentPanel.gameObject.SetActive(false);
        }

        m_currentPanel = newPanel;

        if (m_currentPanel != null)
        {
            m_currentPanel.gameObject.SetActive(true);
            m_currentPanel.GetComponentInChildren<ManagedPanel>()?.PanelAnimationPlay();
        }
    }

    /// <summary>
    /// The argument names the panel to return to. ARMORY, CLEAR and LOSE re-show that panel and
    /// claim the back key again. NONE and any other value close everything.
    /// </summary>
    void HidePanel(int previousPanel)
    {
        switch(previousPanel)
        {
            case PanelIndex.NONE:
                ShowPanel(null);
                m_BackButtonKeyPanel = PanelIndex.NONE;
                break;
            case PanelIndex.ARMORY:
                ShowArmoryPanel();
                break;
            case PanelIndex.CLEAR:
                ShowClearPanel();
                break;
            case PanelIndex.LOSE:
                ShowLosePanel();
                break;
            default:
                ShowPanel(null);
                m_BackButtonKeyPanel = PanelIndex.NONE;
                break;
        }
    }

    void InternalLinkHpTextToGameTextUI(Transform hpUI)
	{
		// Moves the HP text under the game text UI so it is drawn in that layer.
		hpUI.SetParent (m_gameTextUI.transform);
	}

    void InternalPlayerHit()
    {
        // Counts hits for the current run. InternalInitialize resets this counter.
        ++Singleton<PlayerManager>.instance.hitCount;
    }

    /// <summary>
    /// Each sound toggle updates the radio images, the live sound state and the saved player
    /// setting together, using 1 for on and 0 for off.
    /// </summary>
    void InternalOnBGMOn()
    {
        m_radioBgmOn.SetEnable(true);
        m_radioBgmOff.SetEnable(false);
        SoundManager.SetBGMSoundState(1);
        Singleton<PlayerManager>.instance.SetPlayerBGMSound(1);
    }

    void InternalOnBGMOff()
    {
        m_radioBgmOn.SetEnable(false);
        m_radioBgmOff.SetEnable(true);
        SoundManager.SetBGMSoundState(0);
        Singleton<PlayerManager>.instance.SetPlayerBGMSound(0);
    }

    void InternalOnEffectSoundOn()
    {
        m_radioEffectSoundOn.SetEnable(true);
        m_radioEffectSoundOff.SetEnable(false);
        SoundManager.SetEffectSoundState(1);
        Singleton<PlayerManager>.instance.SetPlayerEffectSound(1);
    }

    void InternalOnEffectSoundOff()
    {
        m_radioEffectSoundOn.SetEnable(false);
        m_radioEffectSoundOff.SetEnable(true);
        SoundManager.SetEffectSoundState(0);
        Singleton<PlayerManager>.instance.SetPlayerEffectSound(0);
    }

    public static void ShowInfoPopup(Font font, int textSize, string label, System.Action buttonClbk, System.Action buttonClbk2)
	{
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalShowInfoPopup(font, textSize, label, buttonClbk, buttonClbk2);
	}

    public static void ShowInfoPopup(Font font, int textSize, string label, System.Action buttonClbk)
    {
        if (Singleton<GameGUIManager>.instance != null)
            Singleton<GameGUIManager>.instance.InternalShowInfoPopup(font, textSize, label, buttonClbk);
    }

    /// <summary>
    /// Confirms the gems-ad reward with the value formatted into the text, then refreshes the shop
    /// wallet.
    /// </summary>
    void DoneGemsAd(System.Action buttonClbk = null, long value = 0)
    {
        var confirmText = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_AD_RESULT_GEMS, Singleton<PlayerManager>.instance.language);
        confirmText = string.Format(confirmText, value);
        InternalShowInfoPopup(LanguageManager.GetFont(Singleton<PlayerManager>.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_AD_RESULT_GEMS, Singleton<PlayerManager>.instance.language), confirmText, buttonClbk);
        m_shopPopUp.ChangePocket();
    }

    /// <summary>
    /// Purchase-flow callbacks wired in InternalInitialize. Start shows the spinner; done, fail and
    /// cancel all hide it, so it never outlives a purchase that reports back.
    /// </summary>
    void StartPurchased()
    {
        InternalShowSpinner();
    }

    /// <summary>
    /// Success: the spinner goes away, the formatted confirmation appears and the shop wallet is
    /// refreshed.
    /// </summary>
    void DonePurchased(System.Action buttonClbk = null, long value = 0)
    {
        InternalHideSpinner();
        var confirmText = LanguageManager.GetLanguageData(5009, Singleton<PlayerManager>.instance.language);
        confirmText = string.Format(confirmText, value);
        InternalShowInfoPopup(LanguageManager.GetFont(Singleton<PlayerManager>.instance.language), LanguageManager.GetSize(5009, Singleton<PlayerManager>.instance.language), confirmText, buttonClbk);
        m_shopPopUp.ChangePocket();
    }

    void FailPurchased()
    {
        InternalHideSpinner();
        InternalShowInfoPopup(LanguageManager.GetFont(Singleton<PlayerManager>.instance.language), LanguageManager.GetSize(5017, Singleton<PlayerManager>.instance.language), LanguageManager.GetLanguageData(5017, Singleton<PlayerManager>.instance.language), null);
    }

    void CancelledPurchased()
    {
        InternalHideSpinner();
    }

    void InternalShowReview()
    {
        // Uses the overload with a custom label for the second button. Accepting opens the store
        // page.
        InternalShowInfoPopup(LanguageManager.GetFont(Singleton<PlayerManager>.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_REVIEW, Singleton<PlayerManager>.instance.language), LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_REVIEW, Singleton<PlayerManager>.instance.language), ()=> {
            Application.OpenURL("market://details?id=com.example.game");
            }, "later");
    }

    /// <summary>
    /// All three overloads do nothing when no info panel is assigned, and each one that shows the
    /// panel sets the flag so that Escape closes it first.
    /// </summary>
    void InternalShowInfoPopup(Font font, int textSize, string label, System.Action buttonClbk, System.Action buttonClbk2)
    {
        if (m_infoPanel != null)
        {
            m_infoPanel.Display(font, textSize, label, buttonClbk, buttonClbk2);
            m_isDisplayInfoPanel = true;
        } 
    }

    void InternalShowInfoPopup(Font font, int textSize, string label, System.Action buttonClbk)
    {
        if (m_infoPanel != null)
        {
            m_infoPanel.Display(font, textSize, label, buttonClbk);
            m_isDisplayInfoPanel = true;
        } 
    }

    void InternalShowInfoPopup(Font font, int textSize, string label, System.Action buttonClbk, string noButtonText)
    {
        if (m_infoPanel != null)
        {
            m_infoPanel.Display(font, textSize, label, buttonClbk, noButtonText);
            m_isDisplayInfoPanel = true;
        }
    }

    void InternalReportKillZombie(int killCount)
    {
        // The kill count is sent twice: once to the leaderboard and once as a kill report.
        PlatformGameServiceManager.ReportKillZombieLeaderboard(killCount);
        PlatformGameServiceManager.ReportKillZombie(killCount);
        
    }

    /// <summary>
    /// The claymore slot looks enabled when gems are at least the cost: with 5 gems and a cost of
    /// 5, 5 − 5 = 0 passes. This matches the click check.
    /// </summary>
    void InternalSetClaymoreSlotImage(long playerGems, long claymoreCost)
    {
        if (playerGems - claymoreCost >= 0)
        {
            m_playerClaymorSlot.ChangeEnableImage(true);
        }
        else
        {
            m_playerClaymorSlot.ChangeEnableImage(false);
        }
    }

    void InternalSetFlameSlotImage(long playerGems, long flameCost)
    {
        if (playerGems - flameCost >= 0)
        {
            m_playerFlameSlot.ChangeEnableImage(true);
        }
        else
        {
            m_playerFlameSlot.ChangeEnableImage(false);
        }
    }
    
    void InternalAttachGameStartGuide()
    {
        GameStartGuide prefab = ResourceManager.GetPrefabInCommon<GameStartGuide>();
        // The guide is placed at a fixed position under the same parent as the info panel.
        ObjectPoolManager.Instantiate<GameStartGuide>(prefab, new Vector2(360, 640), m_infoPanel.transform.parent);
    }

    void InternalShowSpinner()
    {
        if (m_spinnerPanel != null)
        {
            m_spinnerPanel.Display();
            m_isDisplaySpinnerPanel = true;
        }
    }

    void InternalHideSpinner()
    {
        if (m_spinnerPanel != null)
        {
            m_spinnerPanel.Hide();
            m_isDisplaySpinnerPanel = false;
        }
        
    }

    void InternalFlashPlayerHpBar(bool flag)
    {
        m_hpBarFlash.SetActive(flag);
    }

    bool InternalIsFlashPlayerHpBar()
    {
        // Low-HP threshold is 30% of max HP, rounded up. With max 95 that is 28.5, rounded to 29:
        // HP 29 flashes and HP 30 does not.
        float hpLow = Mathf.Ceil(Singleton<PlayerManager>.instance.maxHp * 0.3f);

        if (Singleton<PlayerManager>.instance.currHp <= hpLow)
            return true;

        return false;
    }

    /// <summary>
    /// Greys out both special skill slots, the same way a weapon change in OnPointerUp does.
    /// </summary>
    void InternalPlayerSkillDisable()
    {
        m_slotControllers[Constants.SLOT_TYPE_CLAYMORE].DisableImage();
        m_slotControllers[Constants.SLOT_TYPE_FLAME].DisableImage();
    }
}

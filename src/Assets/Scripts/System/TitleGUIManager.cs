/*
 * Runs the title screen's interface. It fades and slides the title GUI groups and keeps at most
 * one panel active at a time among the armory, shop, settings, terms and version panels. It also
 * maps the Escape key to closing whichever layer is on top. InternalInitialize must run before the
 * panel methods: it builds the armory and shop popups, wires purchase, ad and item events to the
 * handlers here, applies saved sound settings and may start a one-time server version check.
 * m_currentPanel, m_previousPanel and m_BackButtonKeyPanel together decide what is shown and where
 * Back returns. Shop purchases, receipt retries and cloud save or load show a spinner until one of
 * this class's event handlers hides it and reports the result in the info popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Singleton component driven through static wrappers. Each wrapper reaches the object with
/// instance?., so when no instance exists the call does nothing and any Tween result is null.
/// </summary>
public class TitleGUIManager : Singleton<TitleGUIManager>
{

    /// <summary>
    /// Badges on the title's armory button. They are set from the armory popup's new and upgrade
    /// checks after initialization, after the armory closes and after the shop closes.
    /// </summary>
    public GameObject m_newIcon;
    public GameObject m_upgradeIcon;

    // UI Scene-----
    public Text       m_currency;
    /// <summary>
    /// ChangePocket rewrites both title labels from PlayerManager's currency and gems. HidePanel
    /// calls it, so every panel close refreshes them.
    /// </summary>
    public Text       m_gems;
    /// <summary>
    /// InternalInitialize places the upper and lower groups at local Y 640 and -640. GUIUpperMove
    /// and GUILowerMove then slide them by relative offsets using m_guiUpperLowerGroupEase.
    /// </summary>
    public CanvasGroup      m_guiUpperGroup;
	public CanvasGroup      m_guiLowerGroup;
    /// <summary>
    /// Both fade overlays are set fully opaque by InternalInitialize. The GUI fades and game fades
    /// animate their alpha between 0 and 1.
    /// </summary>
    public CanvasGroup      m_guiFadeGroup;
    public CanvasGroup      m_gameFadeGroup;
    public AnimationCurve   m_guiUpperLowerGroupEase;
    /// <summary>
    /// Shared message popup used by every InternalShowInfoPopup call; the spinner panel below is
    /// the shared busy indicator.
    /// </summary>
    public InfoPanel        m_infoPanel;
    public SpinnerPanel     m_spinnerPanel;
    public SettingPopUp     m_settingPopUp;
    /// <summary>
    /// Radio images for the sound settings. The Internal sound methods always enable exactly one
    /// image of each On/Off pair.
    /// </summary>
    public Image            m_radioBgmOn;
    public Image            m_radioBgmOff;
    public Image            m_radioEffectSoundOn;
    public Image            m_radioEffectSoundOff;
    
    /// <summary>
    /// ShowVersionInfoPanel fills this popup's text and close-button visibility before the version
    /// panel is activated.
    /// </summary>
    public VersionInfoPanel m_versionPoUp;

    // ArmoryPanel
    public CanvasGroup      m_armoryPanel;
    // ShopPanel
    public CanvasGroup      m_shopPanel;
    // Setting
    public CanvasGroup      m_settingPanel;
    // TermsOfService
    public CanvasGroup      m_termsOfServicePanel;
    // VersionInfo
    public CanvasGroup      m_versionInfoPanel;

    /// <summary>
    /// The one panel ShowPanel keeps active; null means the bare title screen with no panel open.
    /// </summary>
    CanvasGroup             m_currentPanel;
    /// <summary>
    /// Popup instances created from prefabs in InternalInitialize and replaced wholesale by
    /// InternalUpdatePopup.
    /// </summary>
    ArmoryPopUp             m_armoryPopUp;
    ShopPopUp               m_shopPopUp;    
    /// <summary>
    /// The panel HidePanel returns to. Each Show method sets it before its panel opens, except
    /// ShowShopPanel, which keeps the caller's value.
    /// </summary>
    int                     m_previousPanel;
    /// <summary>
    /// Besides the PanelIndex values, 9 marks an optional version notice that Escape closes, and 10
    /// a forced one that Update has no branch for, so Escape ignores it.
    /// </summary>
    int                     m_BackButtonKeyPanel;                                       // 0 : Title, 1 : Armory, 3 : Shop, 4 : Setting

    /// <summary>
    /// Read by Update: an open info popup takes the Escape press, and an open spinner swallows it.
    /// In this class the info flag is cleared only by the Escape handler and by initialization.
    /// </summary>
    bool                    m_isDisplayInfoPanel;
    bool                    m_isDisplaySpinnerPanel;

    /// <summary>
    /// Language captured when settings open; HideSettingPanel compares it with the current language
    /// to decide whether popups need rebuilding.
    /// </summary>
    int                     m_oldLanguage;  
    /// <summary>
    /// Cost and amount of the pending currency purchase, read when the confirmation is accepted.
    /// m_amount also carries the reward for the gems ad.
    /// </summary>
    long                    m_buyCost;
    long                    m_amount;
    /// <summary>
    /// Running total of gems reported by RetryPurchased during one receipt retry pass; it includes
    /// gems from failed results too.
    /// </summary>
    long                    m_reTryPurchaseGemsCount;

    /// <summary>
    /// Results of one retry pass keyed by receipt key; the pass completes once it holds as many
    /// entries as the player has receipts.
    /// </summary>
    Dictionary<int, bool> m_retryPurchasedDictionary;

    /// <summary>
    /// GUI 패널을 Fade Out 합니다.
    /// </summary>
    /// <param name="duration">애니메이션 시간</param>
    /// <returns>Tween</returns>
	public static Tween GUIFadeOut(float duration)
    {
        // Linear tween of the GUI overlay's alpha down to 0 over duration seconds.
        return instance?.InternalGUIFade(0.0f, duration);
    }

    /// <summary>
    /// GUI 패널을 Fade In 합니다.
    /// </summary>
    /// <param name="duration">애니메이션 시간</param>
    /// <returns>Tween</returns>
    public static Tween GUIFadeIn(float duration)
    {
        // Linear tween of the GUI overlay's alpha up to 1.
        return instance?.InternalGUIFade(1.0f, duration);
    }

    /// <summary>
    /// GUI 패널을 Upper Move 합니다.
    /// </summary>
    /// <param name="value">위치값</param>
    /// <param name="duration">애니메이션 시간</param>
    /// <returns>Tween</returns>
    public static Tween GUIUpperMove(float value, float duration)
    {
        // value is an offset added to the group's current world Y, not a target position, because
        // the tween is made relative.
        return instance?.InternalGUIUpperMove(value, duration);
    }

    /// <summary>
    /// GUI 패널을 Lower Move 합니다.
    /// </summary>
    /// <param name="value">위치값</param>
    /// <param name="duration">애니메이션 시간</param>
    /// <returns>Tween</returns>
    public static Tween GUILowerMove(float value, float duration)
    {
        return instance?.InternalGUILowerMove(value, duration);
    }

    /// <summary>
    /// Game Fade Out
    /// </summary>
    /// <param name="duration">애니메이션 시간</param>
    /// <returns>Tween</returns>
    public static Tween GameFadeOut(float duration)
    {
        // Raises the game overlay's alpha to 1, covering the scene, which is the opposite
        // direction from GUIFadeOut; GameFadeIn below takes it back to 0.
        return instance?.InternalGameFade(1.0f, duration);
    }

    /// <summary>
    /// Game Fade In
    /// </summary>
    /// <param name="duration">애니메이션 시간</param>
    /// <returns>Tween</returns>
    public static Tween GameFadeIn(float duration)
    {
        return instance?.InternalGameFade(0.0f, duration);
    }

    public static void Initialize()
    {
        // Must run before panels are opened or shop items are clicked, since it creates the popups
        // and the retry dictionary those paths use.
        instance?.InternalInitialize();
    }

    // Terms Of Service Agree Button
    public static void TermsOfServiceAgree ()
    {
        // Hides the terms panel, records agreement and signs in only on the first agreement.
        instance?.InternalTermsOfServiceAgreee();
    }

    protected override void Awake ()
    {
        // Only defers to the Singleton base; the screen's setup happens later in
        // InternalInitialize.
        base.Awake();
    }

	// Update is called once per frame
    void Update()
    {
        // Escape is resolved in priority order: an open info popup, then a spinner that blocks it,
        // then the panel named by m_BackButtonKeyPanel.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(m_isDisplayInfoPanel)
            {
                // Closes only the popup; the panel underneath stays open until the next Escape.
                m_infoPanel.Hide();

                m_isDisplayInfoPanel = false;
            }
            else if(m_isDisplaySpinnerPanel)
            {
                // Nothing
            }
            else if(m_BackButtonKeyPanel == PanelIndex.NONE)
            {
                // At the bare title, Escape asks for confirmation, passing null as the first
                // callback and Application.Quit as the second.
                InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_APPLICATION_QUIT, PlayerManager.instance.language), LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_APPLICATION_QUIT, PlayerManager.instance.language), null,
                ()=>
                {
                    Application.Quit();
                });
            }
            else if (m_BackButtonKeyPanel == PanelIndex.ARMORY)
            {
                // In the armory, Escape closes the weapon detail first, then advances an open tip,
                // and only then closes the armory itself.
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
            else if (m_BackButtonKeyPanel == PanelIndex.SETTING)
            {
                HideSettingPanel();
            }
            else if (m_BackButtonKeyPanel == 9)
            {
                // Only the optional version notice (9) closes here; a forced notice (10) matches
                // no branch.
                HideVersionInfoPanel();
            }
        }
    }

    // ----------  Public  -------------

    // TermsOfService
    public void ShowTermsOfServicePanel()
    {
        // Both values are 0, so closing the terms panel calls HidePanel(0). Whichever branch 0
        // lands in, the result is no active panel and the Back state reset to PanelIndex.NONE.
        m_previousPanel = 0;

        m_BackButtonKeyPanel = 0;
        ShowPanel(m_termsOfServicePanel);
    }

    public void HideTermsOfServicePanel()
    {
        HidePanel(m_previousPanel);
    }

    // Version Info
    public void ShowVersionInfoPanel(int forced)
    {

        m_previousPanel = 0;
        // Body and button texts come from the language tables for the player's current language,
        // each with its own font and size.
        m_versionPoUp.SetInfoContent(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(5000, PlayerManager.instance.language), LanguageManager.GetLanguageData(5000, PlayerManager.instance.language));
        m_versionPoUp.SetButtonContent(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(5016, PlayerManager.instance.language), LanguageManager.GetLanguageData(5016, PlayerManager.instance.language));
        // Only forced == 1 hides the close button; 0 or any other value gives the closable notice.
        if (forced == 1)
        {
            m_BackButtonKeyPanel = 10;
            m_versionPoUp.SetVisibleCloseButton(false);
        }
        else
        {
            m_BackButtonKeyPanel = 9;
            m_versionPoUp.SetVisibleCloseButton(true);
        }
        
        ShowPanel(m_versionInfoPanel);
    }

    public void HideVersionInfoPanel()
    {
        HidePanel(m_previousPanel);
    }

    /// <summary>
    /// Also reached from HidePanel when a shop opened from the armory closes. In that case it
    /// resets m_previousPanel to NONE, so the next close returns to the title.
    /// </summary>
    public void ShowArmoryPanel()
    {		
        SoundManager.PlayEffectBtnTouch();
        m_previousPanel = PanelIndex.NONE;

        m_BackButtonKeyPanel = PanelIndex.ARMORY;
        // The popup's scroll and tab state is refreshed on every open, not just once.
        m_armoryPopUp.CheckVisibleScrollItem();
        m_armoryPopUp.InitScrollBeginPos();
        m_armoryPopUp.CheckTabItemButton();
        m_armoryPopUp.ShowCurrency();
        m_armoryPopUp.ShowGems();
        // The first-armory flag is 0 until the first open, so the tip appears once and the flag is
        // then stored as 1.
        if (PlayerManager.GetFirstArmory() == 0)
        {
            m_armoryPopUp.ShowTip1();
            PlayerManager.SetFirstArmory(1);
        }

        ShowPanel(m_armoryPanel);
        SeldevelAdsManager.ShowArmoryBanner();
    }

    public void HideArmoryPanel()
    {
        SoundManager.PlayEffectBtnTouch();
        
        // HidePanel runs first, then new-item markers are cleared and the title badges recomputed
        // from the refreshed tab state.
        HidePanel(m_previousPanel);
        m_armoryPopUp.ClearNewIcon();
        m_armoryPopUp.CheckTabItemIcon();
        m_armoryPopUp.CheckTabNewIcon();
        m_armoryPopUp.CheckTabUpgradeIcon();
        m_newIcon.SetActive(m_armoryPopUp.IsArmoryNewIcon());
        m_upgradeIcon.SetActive(m_armoryPopUp.IsArmoryUpgradeIcon());
    }

    public void ShowCurrencyShopPanelFromArmory()
    {		
        SoundManager.PlayEffectBtnTouch();
        // Marks the armory as the return point, so HidePanel reopens the armory when this shop
        // closes.
        m_previousPanel = PanelIndex.ARMORY;
        // Tab 0 opens the currency tab; ShowShopPanel treats any other value as the gems tab.
        ShowShopPanel(0);
    }

    public void ShowGemsShopPanelFromArmory()
    {		
        SoundManager.PlayEffectBtnTouch();
        m_previousPanel = PanelIndex.ARMORY;
        ShowShopPanel(1);
    }

    public void ShowCurrencyShopPanel()
    {		
        SoundManager.PlayEffectBtnTouch();
        // Opened from the title, so closing the shop returns to the bare title.
        m_previousPanel = PanelIndex.NONE;
        ShowShopPanel(0);
    }

    public void ShowGemsShopPanel()
    {		
        SoundManager.PlayEffectBtnTouch();
        m_previousPanel = PanelIndex.NONE;
        ShowShopPanel(1);
    }

    public void ShowTrophy()
    {
        SoundManager.PlayEffectBtnTouch();
        PlatformGameServiceManager.ShowAchievementsUI();
    }

    public void ShowMedal()
    {
        SoundManager.PlayEffectBtnTouch();
        PlatformGameServiceManager.ShowLeaderboardUI();
    }
    
    public void OnLogOut()
    {
        SoundManager.PlayEffectBtnTouch();
        // Listeners are removed before adding, so DoneLogout is the only sign-out handler; if the
        // event is null both calls are skipped.
        PlatformGameServiceManager.onSignOut?.RemoveAllListeners();
        PlatformGameServiceManager.onSignOut?.AddListener(DoneLogout);
        PlatformGameServiceManager.SignOut();
    }

    public void OnGameDataBackUp()
    {
        SoundManager.PlayEffectBtnTouch();
        // The spinner stays up until SavePlayerData bails out or one of the done or fail handlers
        // hides it.
        InternalShowSpinner();
        // Saving is two-staged: StartSaveProcess leads to onSaveDataProcess, which calls
        // SavePlayerData, which rewires the done and fail events before sending the data.
        PlatformGameServiceManager.onSaveDataProcess?.RemoveAllListeners();
        PlatformGameServiceManager.onSaveDataProcess?.AddListener (SavePlayerData);
        PlatformGameServiceManager.onDoneFailEvent.RemoveAllListeners();
        PlatformGameServiceManager.onDoneFailEvent.AddListener (DoneFailSavePlayerData);
        PlatformGameServiceManager.StartSaveProcess();
    }

    public void OnGameDataLoad()
    {
        SoundManager.PlayEffectBtnTouch();
        // The fail event is rewired here to the load-specific handler, replacing any save handler
        // left from a previous backup.
        InternalShowSpinner();
        PlatformGameServiceManager.onLoadData.RemoveAllListeners ();
        PlatformGameServiceManager.onLoadData.AddListener (LoadPlayerData);
        PlatformGameServiceManager.onDoneFailEvent.RemoveAllListeners ();
        PlatformGameServiceManager.onDoneFailEvent.AddListener (DoneFailLoadPlayerData);
        // Data arrives later through onLoadData into LoadPlayerData.
        PlatformGameServiceManager.GameDataLoad();
    }

    // Shop
	public void ShowShopPanel(int tabIndex = 0)
    {
        // m_previousPanel is not set here, so the close destination is whatever the caller or an
        // earlier panel left in it.
        SoundManager.PlayEffectBtnTouch();
        m_BackButtonKeyPanel = PanelIndex.SHOP;
        ShowPanel(m_shopPanel);
        // The shop note is shown only when the player language is Korean; every other language
        // hides it.
        if(PlayerManager.instance.language == (int)ELanguage.Kor)
        {
            m_shopPopUp.ShowNote((int)ELanguage.Kor);
        }
        else
        {
            m_shopPopUp.HideNote();
        }

        if(tabIndex == 0)
        {
            m_shopPopUp.ShowCurrencyTab();
        }
        else
        {
            m_shopPopUp.ShowGemsTab();
        }
        
        // Shows the shop banner ad each time the shop opens; HidePanel shows the title banner when
        // returning to the bare title.
        SeldevelAdsManager.ShowShopBanner();
    }

    public void HideShopPanel()
    {
        SoundManager.PlayEffectBtnTouch();
        // Armory badges are recomputed before HidePanel, which may reopen the armory, depending on
        // m_previousPanel.
        m_armoryPopUp.CheckTabItemIcon();
        m_armoryPopUp.CheckTabNewIcon();
        m_armoryPopUp.CheckTabUpgradeIcon();
        m_newIcon.SetActive(m_armoryPopUp.IsArmoryNewIcon());
        m_upgradeIcon.SetActive(m_armoryPopUp.IsArmoryUpgradeIcon());
        HidePanel(m_previousPanel);
    }

    // Setting
	public void ShowSettingPanel()
    {
        SoundManager.PlayEffectBtnTouch();
        SeldevelAdsManager.ShowSettingBanner();
        // Settings are always opened from the title, so closing them returns to the bare title.
        m_previousPanel = PanelIndex.NONE;
        m_BackButtonKeyPanel = PanelIndex.SETTING;
        // Captured before the popup shows, so any change made through OnChangeLanguage can be
        // detected on close.
        m_oldLanguage = PlayerManager.instance.language;
        m_settingPopUp.EnableLogoutButton(true);
        m_settingPopUp.SetCurrentLanguage(m_oldLanguage);
        ShowPanel(m_settingPanel);
    }	

    public void HideSettingPanel()
    {
        SoundManager.PlayEffectBtnTouch();
        // Collapses the language list before the panel closes.
        m_settingPopUp.ClearClickLanguageScroll();

        HidePanel(m_previousPanel);

        // If the language changed, the armory and shop popups are rebuilt. If the tutorial is
        // still running, its sequence and stage are regenerated for the current tutorial.
        if (m_oldLanguage != PlayerManager.instance.language)
        {
            InternalUpdatePopup();

            if(!PlayerManager.IsTutorialOver())
            {
                TutorialSystemManager.Purge();
                TutorialSystemManager.GenerateSequence(PlayerManager.instance.currentTutorial);
                StageSystemManager.instance.GenerateTutorialStage(PlayerManager.instance.currentTutorial);
            }
        }
    }

    // Common
    public void GameStart()
    {
        // Hides the banner before handing control to TitleManager to start the game.
        SeldevelAdsManager.HideBanner();
        SoundManager.PlayEffectLobbyStart();
        TitleManager.GameStart();
    }

    // Setting
    public void OnChangeLanguage(int language)
    {
        // The new language is stored at once; HideSettingPanel later compares it against
        // m_oldLanguage.
        PlayerManager.instance.SetPlayerLanguage(language);
        m_settingPopUp.SetCurrentLanguage(language);
        m_settingPopUp.ClearClickLanguageScroll();
    }

    public void OnLanguageScroll()
    {
        SoundManager.PlayEffectBtnTouch();
        // Toggles the language list on the settings popup.
        m_settingPopUp.ClickLanguageScroll();
    }

    public void OnBGMOn()
    {
        SoundManager.PlayEffectBtnTouch();
        // Goes through the singleton instance rather than this, so it only acts when an instance
        // is registered.
        instance?.InternalOnBGMOn();
    }

    public void OnBGMOff()
    {
        SoundManager.PlayEffectBtnTouch();
        instance?.InternalOnBGMOff();
    }

    public void OnEffectSoundOn()
    {
        SoundManager.PlayEffectBtnTouch();
        instance?.InternalOnEffectSoundOn();
    }

    public void OnEffectSoundOff()
    {
        SoundManager.PlayEffectBtnTouch();
        instance?.InternalOnEffectSoundOff();
    }

    public void OnClickedFacebookButton()
    {
        SoundManager.PlayEffectBtnTouch();
        // Opens a fixed external link through Application.OpenURL.
        Application.OpenURL("http://advert.example/?event=201708232089374");
    }

    // Shop
    void ShowGemsAds()
    {
        SoundManager.PlayEffectBtnTouch();
        // Copies the reward into a local, so a later shop click that overwrites m_amount cannot
        // change the gems this ad grants.
        long _gems = m_amount;
        // The template's {0} receives the reward amount; for example, 20 produces the text with 20
        // in place.
        string label = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_AD_GEMS, PlayerManager.instance.language);
        label = string.Format(label, _gems);
        InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_AD_GEMS, PlayerManager.instance.language), label, null, 
        ()=>
        {
            // Reachability is checked when the confirmation is accepted, not when the item is
            // tapped.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                SeldevelAdsManager.ShowRewardedAds(Constants.ADS_REWARDED_SHOP_GEMS_FREE, (code, success) => 
                {
                    if (success)
                    {
                        // On a successful rewarded view, the reward is reported to the ads
                        // manager, added to the player's gems and shown in the shop's pocket. The
                        // title labels refresh later, when HidePanel runs.
                        SeldevelAdsManager.OnSuccessPostProcessRewardedAds("title_gems_shop", _gems);

                        PlayerManager.AddGems(_gems);
                        InternalChangePocket();
                    }
                });
            }
            else
            {
                // With no network, only a message is shown and no ad is requested.
                InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_NOT_CONNECT_INTERNET, PlayerManager.instance.language), LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_NOT_CONNECT_INTERNET, PlayerManager.instance.language), null);
            }          
        });
    }

    void InternalChangePocket()
    {
        // Refreshes only the shop popup's own currency display; the title labels are refreshed by
        // ChangePocket.
        m_shopPopUp.ChangePocket();
    }

    void OnClickGetGemsItem(GameObject obj)
    {
        SoundManager.PlayEffectBtnTouch();
        ShopGemScrollViewItem _obj = obj.GetComponent<ShopGemScrollViewItem>();

        // Item index 0 is the ad-rewarded gems entry and needs the shop's ads button to be
        // enabled; every other index goes through in-app purchase.
        if (_obj.m_itemInfo.m_index == 0)
        {
            if (m_shopPopUp.GetAdsButtonIsEnabled())
            {
                // Stores the reward where ShowGemsAds reads it.
                m_amount = _obj.m_itemInfo.m_amount;
                ShowGemsAds();  
            }
            else
            {
                InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(2003, PlayerManager.instance.language), LanguageManager.GetLanguageData(2003, PlayerManager.instance.language), null); 
            }
        }
        else
        {
            // The spinner is shown before any network step; each failure branch below hides it
            // again.
            InternalShowSpinner();
            // With no known server URL, the version endpoint is asked first. Its response supplies
            // the game server URL, and only then does the purchase proceed; a known URL skips
            // straight to InAppBuyProdcut.
            if (string.IsNullOrEmpty(HttpManager.GetSeverUrl()))
            {
                WWWForm form = new WWWForm();
                form.AddField("user_id", SystemInfo.deviceUniqueIdentifier);
                form.AddField("version", PlayerManager.instance.GetPlayerDefaultProperties().m_versionInfo);
                form.AddField("os_type", "android");

                HttpManager.Request("https://version.example/version_info", form,
                   (status, request) =>
                   {
                       if (status == 200)
                       {
                           // The response is parsed with JsonUtility, and the server version, game
                           // URL and payment log flag are stored in HttpManager for later
                           // requests.
                           VersionData versionData = JsonUtility.FromJson<VersionData>(request);
                           HttpManager.SetSeverVersion(versionData.version);
                           HttpManager.SetSeverUrl(versionData.game_url);
                           HttpManager.SetInsertLogState(versionData.payment_log);
                           InAppBuyProdcut(_obj.m_itemInfo.m_name);

                           // Purchase progress is reported through InAppPaymentState at each step,
                           // on success and on failure.
                           HttpManager.InAppPaymentState("title OnClickGetGemsItem version check success");
                       }
                       else
                       {
                           InternalHideSpinner();
                           InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(5018, PlayerManager.instance.language), LanguageManager.GetLanguageData(5018, PlayerManager.instance.language), null);

                           HttpManager.InAppPaymentState("title OnClickGetGemsItem version check fail");
                       }
                   }, 3000.0f);
            }
            else
            {
                InAppBuyProdcut(_obj.m_itemInfo.m_name);                
            }            
        }
    }

    void InAppBuyProdcut(string itemName)
    {
        // Calls the game server's cash check first; only status 200 lets the store purchase start.
        HttpManager.Request(HttpManager.GetSeverUrl() + "/cash_server_check", 
            (status, request) =>
            {

                if (status == 200)
                {
                    // The spinner stays up here; the purchase events wired in InternalInitialize
                    // (done, fail, cancelled) hide it.
                    InAppPurchaserManager.BuyProductID(itemName);
                    HttpManager.InAppPaymentState("title InAppBuyProdcut server check success");
                }
                else
                {
                    InternalHideSpinner();
                    InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(5018, PlayerManager.instance.language), LanguageManager.GetLanguageData(5018, PlayerManager.instance.language), null);

                    HttpManager.InAppPaymentState("title InAppBuyProdcut server check fail : ");
                }            
            }, 3000.0f);
    }

    void RetryCashItemVerify()
    {
        // Resets the pass state before restoring, so RetryPurchased counts only this pass's
        // results.
        m_retryPurchasedDictionary.Clear();
        m_reTryPurchaseGemsCount = 0;
        if (PlayerManager.instance.m_playerReceipt.Count > 0)
        {
            foreach (PlayerReceipt item in PlayerManager.instance.m_playerReceipt)
            {
                // Each receipt is restored separately; each result comes back through
                // onRetryPurchased into RetryPurchased.
                Singleton<InAppPurchaserManager>.instance.RestorePurchase(item.m_key, item.m_productName, item.m_receipt);
            }
        }
        else
        {
            // With no stored receipts there is nothing to restore, so the spinner is hidden and a
            // message is shown right away.
            InternalHideSpinner();
            InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(5019, PlayerManager.instance.language), LanguageManager.GetLanguageData(5019, PlayerManager.instance.language), null);
        }
    }

    public void OnClickRetryCashItemVerify()
    {
        InternalShowSpinner();
        // Same two-step as a gems purchase: learn the server URL if it is unknown, then run the
        // cash check before restoring receipts.
        if (string.IsNullOrEmpty(HttpManager.GetSeverUrl()))
        {
            WWWForm form = new WWWForm();
            form.AddField("user_id", SystemInfo.deviceUniqueIdentifier);
            form.AddField("version", PlayerManager.instance.GetPlayerDefaultProperties().m_versionInfo);
            form.AddField("os_type", "android");

            HttpManager.Request("https://version.example/version_info", form,
               (status, request) =>
               {
                   if (status == 200)
                   {
                       VersionData versionData = JsonUtility.FromJson<VersionData>(request);
                       HttpManager.SetSeverVersion(versionData.version);
                       HttpManager.SetSeverUrl(versionData.game_url);
                       HttpManager.SetInsertLogState(versionData.payment_log);
                       CheckSeverRetryCashItemVerify();

                       HttpManager.InAppPaymentState("title OnClickRetryCashItemVerify version check success");
                   }
                   else
                   {
                       InternalHideSpinner();
                       InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(5018, PlayerManager.instance.language), LanguageManager.GetLanguageData(5018, PlayerManager.instance.language), null);

                       HttpManager.InAppPaymentState("title OnClickRetryCashItemVerify version check fail");
                   }
               }, 3000.0f);
        }
        else
        {
            CheckSeverRetryCashItemVerify();
        }
    }

    void CheckSeverRetryCashItemVerify()
    {
        // Only a 200 from the cash check starts the receipt restore; any other status ends the
        // pass with the spinner hidden.
        HttpManager.Request(HttpManager.GetSeverUrl() + "/cash_server_check",
            (status, request) =>
            {
                if (status == 200)
                {
                    RetryCashItemVerify();
                    HttpManager.InAppPaymentState("title CheckSeverRetryCashItemVerify server check success");
                }
                else
                {
                    InternalHideSpinner();
                    InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(5018, PlayerManager.instance.language), LanguageManager.GetLanguageData(5018, PlayerManager.instance.language), null);

                    HttpManager.InAppPaymentState("title CheckSeverRetryCashItemVerify server check fail");
                }
            }, 3000.0f);       
    }

    void OnClickGetCurrencyItem(GameObject obj)
    {
        SoundManager.PlayEffectBtnTouch();
        ShopCurrencyScrollViewItem _obj = obj.GetComponent<ShopCurrencyScrollViewItem>();
        // One template, formatted with the price for the current language.
        string label = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_GEMS_CURRENCY_BUY, PlayerManager.instance.language);

        // Korean players are charged the Kr price and everyone else the En price; the charged
        // price is also the one shown in the text.
        if (PlayerManager.instance.language == (int)ELanguage.Kor)
        {
            label = string.Format(label, _obj.m_itemInfo.m_buyCostKr);
            m_buyCost = (long)_obj.m_itemInfo.m_buyCostKr;
        }
        else
        {
            label = string.Format(label, _obj.m_itemInfo.m_buyCostEn);
            m_buyCost = (long)_obj.m_itemInfo.m_buyCostEn;
        }
        
        m_amount = _obj.m_itemInfo.m_amount;

        // Nothing is spent until the confirmation is accepted, which runs InternalCurrencyBuyItem
        // with the stored cost and amount.
        InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_GEMS_CURRENCY_BUY, PlayerManager.instance.language), label, null,
        ()=>
        {
            InternalCurrencyBuyItem();
        });
    }

    public void SetWeaponBuff()
    {
        // Totals are zeroed before summing, so repeated calls do not stack buffs from earlier
        // selections.
        PlayerManager.instance.setCurrency = 0.0f;
        PlayerManager.instance.setHp = 0.0f;

        // When weapon buffs are active, the equipped rifle, heavy and machine weapons each add
        // their own buff.
        if(WeaponManager.instance.ActivateWeaponBuff())
        {
            SetGlobalWeaponBuff(WeaponManager.instance.GetWeaponProperties(Constants.WEAPON_TYPE_RIFLE, PlayerManager.instance.GetPlayerWeaponIndex(Constants.WEAPON_TYPE_RIFLE)));
            SetGlobalWeaponBuff(WeaponManager.instance.GetWeaponProperties(Constants.WEAPON_TYPE_HEAVY, PlayerManager.instance.GetPlayerWeaponIndex(Constants.WEAPON_TYPE_HEAVY)));
            SetGlobalWeaponBuff(WeaponManager.instance.GetWeaponProperties(Constants.WEAPON_TYPE_MACHINE, PlayerManager.instance.GetPlayerWeaponIndex(Constants.WEAPON_TYPE_MACHINE)));
        }

        // Runs whether or not buffs were active; with buffs off the HP bonus is 0, and HP is then
        // refilled.
        PlayerManager.AddMaxHp(PlayerManager.instance.setHp);
        PlayerManager.RecoveryPlayerHp();
    }

    // Weapon Buff
    void SetGlobalWeaponBuff(WeaponProperties weapon)
    {   
        // A gold buff adds its percent as points over 100; for example, m_buffPercent 1.25 gives
        // 1.25 * 100 - 100 = 25. Buff indices other than gold and HP are ignored.
        if(weapon.m_buffIndex == Constants.BUFF_GOLD)
        {
            PlayerManager.instance.setCurrency += (weapon.m_buffPercent * 100.0f - 100.0f);
        }
        else if(weapon.m_buffIndex == Constants.BUFF_HP)
        {
            // HP buffs add m_buffPercent unchanged.
            PlayerManager.instance.setHp += weapon.m_buffPercent;
        }
    }

    void ListenerEvent(ArmoryTabController armoryTabController)
    {
        // Wires every weapon item of one armory tab to this class. It must be repeated for each
        // newly built armory popup.
        foreach(ArmoryScrollviewItem item in armoryTabController.weaponItems)
        {
            item.onSelectWeapon.AddListener(OnSelectedArmoryWeaponSlot);
            item.onPurchase.AddListener(ShowArmoryPopUpCurrency);
            // onPurchase carries two listeners, which run in order: one refreshes the popup's
            // currency and one its gems.
            item.onPurchase.AddListener(ShowArmoryPopUpGems);
            item.onNotEnoughCurrency.AddListener(ShowInfoNotEnoughCurrency);
            item.onNotEnoughGems.AddListener(ShowInfoNotEnoughGems);
            item.onItemBuyGems.AddListener(ShowInfoBuyByGems);
            item.onItemUpgradeGems.AddListener(ShowInfoUpgradeByGems);
            item.onItemBuyLockWeapon.AddListener(ShowInfoBuyLockWeaponByGems);
        }       
    }

    /// <summary>
    /// The template's {0} receives value; buttonClbk runs when the popup's first button is used.
    /// </summary>
    void ShowInfoBuyByGems(Action buttonClbk = null, long value = 0)
    {
        string label = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_GEMS_WEAPON_BUY, PlayerManager.instance.language);
        label = string.Format(label, value);
        InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_GEMS_WEAPON_BUY, PlayerManager.instance.language), label, null, buttonClbk);
    }

    void ShowInfoBuyLockWeaponByGems(Action buttonClbk = null, long value = 0)
    {
        string label = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_GEMS_LOCK_WEAPON_BUY, PlayerManager.instance.language);
        label = string.Format(label, value);
        InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_GEMS_LOCK_WEAPON_BUY, PlayerManager.instance.language), label, null, buttonClbk);
    }

    void ShowInfoUpgradeByGems(Action buttonClbk = null, long value = 0)
    {
        string label = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_GEMS_WEAPON_UPGRADE, PlayerManager.instance.language);
        label = string.Format(label, value);
        InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_GEMS_WEAPON_UPGRADE, PlayerManager.instance.language), label, null, buttonClbk);
    }

    void ShowInfoNotEnoughCurrency()
    {
        // The second callback opens the currency shop through the armory popup, which routes back
        // to ShowCurrencyShopPanelFromArmory.
        InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_NOT_ENOUGH_CURRENCY, PlayerManager.instance.language), LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_NOT_ENOUGH_CURRENCY, PlayerManager.instance.language), null,
        ()=>
        {
            m_armoryPopUp.ShowCurrencyShopPanel();
        });
    }

    void ShowInfoNotEnoughGems()
    {
        InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_NOT_ENOUGH_GEMS, PlayerManager.instance.language), LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_NOT_ENOUGH_GEMS, PlayerManager.instance.language), null,
        ()=>
        {
            m_armoryPopUp.ShowGemsShopPanel();
        });
    }

    void ShowArmoryPopUpCurrency(GameObject obj)
    {
        SoundManager.PlayEffectBtnTouch();
        m_armoryPopUp.ShowCurrency();
    }

    void ShowArmoryPopUpGems(GameObject obj)
    {
        SoundManager.PlayEffectBtnTouch();
        m_armoryPopUp.ShowGems();
    }

    void OnSelectedArmoryWeaponSlot(GameObject obj)
    {
        ArmoryScrollviewItem _obj = obj.GetComponent<ArmoryScrollviewItem>();
        // The selection is stored in PlayerManager first; then the slot view, total damage and
        // buffs are recomputed from it.
        PlayerManager.instance.SetPlayerWeaponIndex(_obj.GetWeaponTypeIndex(), _obj.weaponItemInfo.m_index);
        m_armoryPopUp.ChangeWeaponWithSlot(_obj.GetWeaponTypeIndex(), _obj.weaponItemInfo);
        m_armoryPopUp.TotalDamage();
        SetWeaponBuff();
    }

    DG.Tweening.Tween InternalGUIFade(float endValue, float duration)
    {
        // DOFade returns the tweener, so callers can chain or await it; the ease is forced to
        // linear.
        Tweener tweener =  m_guiFadeGroup.DOFade(endValue, duration);
        tweener.SetEase(DG.Tweening.Ease.Linear);

        return tweener;
    }

    DG.Tweening.Tween InternalGameFade(float endValue, float duration)
    {
        Tweener tweener =  m_gameFadeGroup.DOFade(endValue, duration);
        tweener.SetEase(DG.Tweening.Ease.Linear);

        return tweener;
    }

    DG.Tweening.Tween InternalGUIUpperMove(float value, float duration)
    {
        // DOMoveY tweens world Y; SetRelative makes value an offset from where the group stands
        // when the tween starts.
        Tweener tweener = m_guiUpperGroup.transform.DOMoveY(value, duration).SetRelative();

        tweener.SetEase(m_guiUpperLowerGroupEase);

        return tweener;
    }

    DG.Tweening.Tween InternalGUILowerMove(float value, float duration)
    {
        Tweener tweener = m_guiLowerGroup.transform.DOMoveY(value, duration).SetRelative();

        tweener.SetEase(m_guiUpperLowerGroupEase);

        return tweener;
    }

    void InternalInitialize()
    {
        // Fills the title labels before any panel is shown.
        ChangePocket();

        // Each purchase event is cleared before this class's handler is added, so re-initializing
        // never leaves duplicate handlers.
        InAppPurchaserManager.onRetryPurchased.RemoveAllListeners();
        InAppPurchaserManager.onRetryPurchased.AddListener(RetryPurchased);
        InAppPurchaserManager.onStartPurchased.RemoveAllListeners();
        InAppPurchaserManager.onStartPurchased.AddListener(StartPurchased);
        InAppPurchaserManager.onDonePurchased.RemoveAllListeners();
        InAppPurchaserManager.onDonePurchased.AddListener(DonePurchased);
        InAppPurchaserManager.onFailPurchased.RemoveAllListeners();
        InAppPurchaserManager.onFailPurchased.AddListener(FailPurchased);
        InAppPurchaserManager.onCancelledPurchased.RemoveAllListeners();
        InAppPurchaserManager.onCancelledPurchased.AddListener(CancelledPurchased);
        // The ad event may be null, in which case no ad result handler is attached.
        if (SeldevelAdsManager.onDoneGemsAd != null)
        {
            SeldevelAdsManager.onDoneGemsAd.RemoveAllListeners();
            SeldevelAdsManager.onDoneGemsAd.AddListener(DoneGemsAd);
        }


        // The armory popup is built under the armory panel at its position and wired to open the
        // shops and to close through HideArmoryPanel.
        m_armoryPopUp = ObjectPoolManager.Instantiate<ArmoryPopUp>(ResourceManager.GetPrefabInCommon<ArmoryPopUp>(), m_armoryPanel.transform.position, m_armoryPanel.transform);
        m_armoryPopUp.onShowCurrencyShopEvent.AddListener(ShowCurrencyShopPanelFromArmory);
        m_armoryPopUp.onShowGemsShopEvent.AddListener(ShowGemsShopPanelFromArmory);
        m_armoryPopUp.onHideEvent.AddListener(HideArmoryPanel);
        m_armoryPopUp.CheckTabItemIcon();
        m_armoryPopUp.CheckTabNewIcon();
        m_armoryPopUp.CheckTabUpgradeIcon();
        m_newIcon.SetActive(m_armoryPopUp.IsArmoryNewIcon());
        m_upgradeIcon.SetActive(m_armoryPopUp.IsArmoryUpgradeIcon());

        m_shopPopUp = ObjectPoolManager.Instantiate<ShopPopUp>(ResourceManager.GetPrefabInCommon<ShopPopUp>(), m_shopPanel.transform.position, m_shopPanel.transform);
        m_shopPopUp.onHideEvent.AddListener(HideShopPanel);
        m_shopPopUp.onClickCurrencyItem.AddListener(OnClickGetCurrencyItem);
        m_shopPopUp.onClickGmeItem.AddListener(OnClickGetGemsItem);

        // Weapon item events for all three armory tabs are wired only after the popup exists.
        ListenerEvent(m_armoryPopUp.GetLeftTab());
        ListenerEvent(m_armoryPopUp.GetMiddleTab());
        ListenerEvent(m_armoryPopUp.GetRightTab());

        // Both overlays start opaque and the two GUI groups start offscreen, ready for the fade
        // and move tweens.
        m_guiFadeGroup.alpha = 1.0f;
        m_gameFadeGroup.alpha = 1.0f;
        m_guiUpperGroup.transform.localPosition = new Vector3(0, 640f);
        m_guiLowerGroup.transform.localPosition = new Vector3(0, -640f);

        // The saved BGM and effect states are applied through the Internal methods, which set the
        // radios and sound manager and write the same value back to PlayerManager.
        if(PlayerManager.instance.bgmSound == (int)EAudioState.m_on)
        {
            InternalOnBGMOn();
        }
        else 
        {
            InternalOnBGMOff(); 
        }

        if(PlayerManager.instance.effectSound == (int)EAudioState.m_on)
        {
            InternalOnEffectSoundOn();        
        }
        else 
        {
            InternalOnEffectSoundOff(); 
        }
        
        SystemLanguage systemLanguage = Application.systemLanguage;

        // Only a Korean system language shows the terms panel while agreement is missing; other
        // languages record agreement silently.
        if(systemLanguage == SystemLanguage.Korean)
        {
            if(!PlayerManager.GetTermsOfServiceAgree())
            {
                ShowTermsOfServicePanel();
            }
        }
        else
        {      
            if(!PlayerManager.GetTermsOfServiceAgree())
            {
                PlayerManager.SetTermsOfServiceAgree(true);
            }
        }

        m_BackButtonKeyPanel = PanelIndex.NONE;
        m_isDisplayInfoPanel = false;
        m_isDisplaySpinnerPanel = false;
        m_reTryPurchaseGemsCount = 0;

        // The version check runs at most once per session and only while no server version is
        // known; the flag is set right after the request starts.
        if (HttpManager.GetSeverVersion() == 0 && !PlayerManager.instance.isCheckServerVesion)
        {
            CheckGameVersion();
            PlayerManager.instance.isCheckServerVesion = true;
        }

        // Created last; the receipt retry path needs it, so it must exist before
        // OnClickRetryCashItemVerify is used.
        m_retryPurchasedDictionary = new Dictionary<int, bool>();
    }

    void CheckGameVersion()
    {
        WWWForm form = new WWWForm();
        form.AddField("user_id", SystemInfo.deviceUniqueIdentifier);
        form.AddField("version", PlayerManager.instance.GetPlayerDefaultProperties().m_versionInfo);
        form.AddField("os_type", "android");

        // Sends the device id, local version and OS type, with the same fields the purchase paths
        // use for their version lookup.
        HttpManager.Request("https://version.example/version_info", form,
            (status, request) =>
            {
                if (status == 200)
                {
                    VersionData versionData = JsonUtility.FromJson<VersionData>(request);
                    HttpManager.SetSeverVersion(versionData.version);
                    HttpManager.SetSeverUrl(versionData.game_url);
                    HttpManager.SetInsertLogState(versionData.payment_log);
                    // Marks the start of the payment state log once the server data is stored.
                    HttpManager.SetPaymentState("start");

                    // A newer server version shows the version notice, forced or optional as the
                    // server decides. A failed request only logs, and the screen continues.
                    if (PlayerManager.instance.GetPlayerDefaultProperties().m_versionInfo < versionData.version)
                    {
                        ShowVersionInfoPanel(versionData.forced);
                    }

                    HttpManager.InAppPaymentState("title CheckGameVersion server check success");
                }
                else
                {
                    HttpManager.InAppPaymentState("title CheckGameVersion server check fail");
                }
            }, 3000.0f);
    }

    void InternalTermsOfServiceAgreee()
    {
        HideTermsOfServicePanel();
        // The flag is read before it is set to true, so sign-in starts only on the first agreement
        // and not on a repeat.
        bool termsOfService = PlayerManager.GetTermsOfServiceAgree();
        PlayerManager.SetTermsOfServiceAgree(true);
        if (!termsOfService)
        {
            PlatformGameServiceManager.SignIn();
        }
    }

    void ShowPanel(CanvasGroup newPanel)
    {
        // Deactivates the old panel before activating the new one. Passing null leaves no panel,
        // and passing the current panel turns it off and back on.
        if(m_currentPanel != null)
        {
            m_currentPanel.gameObject.SetActive(false);
        }

        m_currentPanel = newPanel;

        if(m_currentPanel != null)
        {
            m_currentPanel.gameObject.SetActive(true);
        }
    }

    void HidePanel(int previousPanel)
    {
        // The pocket labels refresh on every close, so purchases made in a panel show on the
        // title.
        ChangePocket();
        switch (previousPanel)
        {
            // Returning to the title also shows the title banner. ARMORY reopens the armory
            // through ShowArmoryPanel, and any other value just clears the panel.
            case PanelIndex.NONE:
                ShowPanel(null);                
                SeldevelAdsManager.ShowTitleBanner();
                m_BackButtonKeyPanel = PanelIndex.NONE;
                break;
            case PanelIndex.ARMORY:            
                ShowArmoryPanel();
                break;
            default:
                ShowPanel(null);
                m_BackButtonKeyPanel = PanelIndex.NONE;
                break;
        }
    }

    void ChangePocket()
    {
        // Util.ChangeMoney formats the numeric string for display; both labels are formatted the
        // same way.
        m_currency.text = Util.ChangeMoney(string.Format("{0}", PlayerManager.instance.currency));
        m_gems.text = Util.ChangeMoney(string.Format("{0}", PlayerManager.instance.gems));
    }

    void InternalOnBGMOn ()
    {
        // Radio images, sound manager and saved setting are updated together, so the screen and
        // the stored state always agree.
        m_radioBgmOn.SetEnable(true);
        m_radioBgmOff.SetEnable(false);
        SoundManager.SetBGMSoundState((int)EAudioState.m_on);
        PlayerManager.instance.SetPlayerBGMSound((int)EAudioState.m_on);
    }

    void InternalOnBGMOff ()
    {
        m_radioBgmOn.SetEnable(false);
        m_radioBgmOff.SetEnable(true);
        SoundManager.SetBGMSoundState((int)EAudioState.m_off);
        PlayerManager.instance.SetPlayerBGMSound((int)EAudioState.m_off);
    }

    void InternalOnEffectSoundOn ()
    {
        m_radioEffectSoundOn.SetEnable(true);
        m_radioEffectSoundOff.SetEnable(false);
        SoundManager.SetEffectSoundState((int)EAudioState.m_on);
        PlayerManager.instance.SetPlayerEffectSound((int)EAudioState.m_on);        
    }

    void InternalOnEffectSoundOff ()
    {
        m_radioEffectSoundOn.SetEnable(false);
        m_radioEffectSoundOff.SetEnable(true);
        SoundManager.SetEffectSoundState((int)EAudioState.m_off);
        PlayerManager.instance.SetPlayerEffectSound((int)EAudioState.m_off);
    }

    void DoneGemsAd(Action buttonClbk = null, long value = 0)
    {
        // The reward amount fills {0}. Both the shop and title pockets are refreshed, since the ad
        // adds gems outside the shop's own flow.
        string label = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_AD_RESULT_GEMS, PlayerManager.instance.language);
        label = string.Format(label, value);
        InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_AD_RESULT_GEMS, PlayerManager.instance.language), label, buttonClbk);
        m_shopPopUp.ChangePocket();
        ChangePocket();
    }

    void RetryPurchased(bool result, int key, long gems)
    {
        int count = 0;
        // Dictionary.Add throws if the same receipt key is reported twice in one pass.
        m_retryPurchasedDictionary.Add(key, result);
        // Gems are added for every result, successful or not; for example, 100 (ok), 40 (failed)
        // and 50 (ok) give 190 and a count of 2.
        m_reTryPurchaseGemsCount += gems;
        // The pass finishes only when results for all stored receipts have arrived; until then the
        // spinner stays up.
        if (m_retryPurchasedDictionary.Count == PlayerManager.instance.m_playerReceipt.Count)
        {
            foreach(var item in m_retryPurchasedDictionary)
            {
                // Only successful receipts are deleted, so failed ones stay stored for another
                // retry.
                if(item.Value)
                {
                    count++;
                    PlayerManager.DeletePlayerReceipt(item.Key);
                }
            }

            InternalHideSpinner();
            string label = LanguageManager.GetLanguageData(5020, PlayerManager.instance.language);
            // The summary text takes the success count as {0} and the gems total as {1}.
            label = string.Format(label, count, m_reTryPurchaseGemsCount);

            InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(5020, PlayerManager.instance.language), label, null);
        }
    }

    void StartPurchased()
    {
        // The store reports the start of a purchase; the spinner stays until done, fail or cancel.
        InternalShowSpinner();
    }

    void DonePurchased(System.Action buttonClbk = null, long value = 0)
    {
        // The purchased amount fills {0}, and both pockets refresh to show the new gems.
        InternalHideSpinner();
        string label = LanguageManager.GetLanguageData(5009, PlayerManager.instance.language);
        label = string.Format(label, value);
        InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(5009, PlayerManager.instance.language), label, buttonClbk);
        m_shopPopUp.ChangePocket();
        ChangePocket();
    }

    void FailPurchased()
    {
        InternalHideSpinner();
        InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(5017, PlayerManager.instance.language), LanguageManager.GetLanguageData(5017, PlayerManager.instance.language), null);
    }

    void CancelledPurchased()
    {
        // A cancelled purchase only hides the spinner, with no message.
        InternalHideSpinner();
    }

    void InternalCurrencyBuyItem()
    {
        // Buying is allowed when gems cover the cost exactly; for example, 50 gems and cost 50
        // leave 0, while 30 gems and cost 50 give -20 and the not-enough message.
        if(PlayerManager.instance.gems - m_buyCost < 0)
        {
            SoundManager.PlayEffectNoMoney();
            InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_NOT_ENOUGH_GEMS, PlayerManager.instance.language), LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_NOT_ENOUGH_GEMS, PlayerManager.instance.language), null,
            ()=>
            {
                // The second callback opens the gems shop through the armory popup.
                m_armoryPopUp.ShowGemsShopPanel();
            });
        }
        else
        {
            // Gems are spent and currency is added before both pockets refresh.
            PlayerManager.MinusGems(m_buyCost);
            PlayerManager.AddCurrency(m_amount);
            ChangePocket();
            m_shopPopUp.ChangePocket();

            // Records a custom user event whose productID is built from m_amount; 500 gives
            // cz.gold500.
            SeldevelUserEventManager.AddEventWithCustomParameters("auzveh", new Eppy.Tuple<string, string>[] { new Eppy.Tuple<string, string>("productID", string.Format("cz.gold{0}", m_amount)) });
        }
    }

    void InternalShowInfoPopup(Font font, int textSize, string label , Action buttonClbk)
    {
        // With no info panel assigned, nothing is shown and the Escape flag stays unchanged.
        if(m_infoPanel != null)
        {
            m_infoPanel.Display(font, textSize, label, buttonClbk);
            m_isDisplayInfoPanel = true;
        }
    }

    void InternalShowInfoPopup(Font font, int textSize, string label, Action buttonClbk, Action buttonClbk2)
    {
        if (m_infoPanel != null)
        {
            // Two-callback form of the popup, used wherever a confirmation needs a separate
            // action.
            m_infoPanel.Display(font, textSize, label, buttonClbk, buttonClbk2);
            m_isDisplayInfoPanel = true;
        }
    }

    void InternalShowSpinner()
    {
        // The flag is set only when a spinner exists, so Escape is blocked only while one is
        // really displayed.
        if(m_spinnerPanel != null)
        {
            m_spinnerPanel.Display();
            m_isDisplaySpinnerPanel = true;
        }
    }

    void InternalHideSpinner()
    {
        if(m_spinnerPanel != null)
        {
            m_spinnerPanel.Hide();
            m_isDisplaySpinnerPanel = false;
        }
    }

    void DoneSavePlayerData ()
    {
        InternalHideSpinner();
        InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_DONE_SAVE_DATA        , PlayerManager.instance.language), LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_DONE_SAVE_DATA, PlayerManager.instance.language), null);
        // After a successful save, the temporary social id and email become the stored ones.
        DataManager.SetBuiltInSocialUserId(PlayerManager.GetTemporarySocialUserId());
        DataManager.SetBuiltInSocialUserEmail(PlayerManager.GetTemporarySocialUserEmail());
    }

    void DoneFailSavePlayerData ()
    {
        InternalHideSpinner();
        InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_FAIL_SAVE_DATA, PlayerManager.instance.language), LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_FAIL_SAVE_DATA, PlayerManager.instance.language), null);
    }

    void DoneLogout()
    {
        InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_SIGN_OUT, PlayerManager.instance.language), LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_SIGN_OUT, PlayerManager.instance.language), null);
    }

    void DoneFailLoadPlayerData()
    {
        InternalHideSpinner();
        InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_FAIL_LOAD_DATA, PlayerManager.instance.language), LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_FAIL_LOAD_DATA, PlayerManager.instance.language), null);
    }

    void SavePlayerData()
    {
        // The user id and email are saved before the CanSave check, which compares accounts.
        PlatformGameServiceManager.SaveUserIdAndEmail();

        // When saving is refused, the message is formatted with the stored and temporary emails,
        // left-aligned, and the method returns before any save listener is attached.
        if (!PlayerManager.CanSave())
        {
            string label = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_CAN_NOT_LOAD_EMAIL, PlayerManager.instance.language);
            // An empty template is passed on unformatted.
            if(!string.IsNullOrEmpty(label))
            {
                label = string.Format(label, DataManager.GetBuiltInSocialUserEmail(), PlayerManager.GetTemporarySocialUserEmail(), DataManager.GetBuiltInSocialUserEmail());
            }                            

            InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_CAN_NOT_LOAD_EMAIL, PlayerManager.instance.language), label, null);
            m_infoPanel.SetTextAlignment(TextAnchor.MiddleLeft);
            InternalHideSpinner();

            return;
        }

        // The fail handler is reattached here because the save process may have changed its
        // listeners since OnGameDataBackUp.
        PlatformGameServiceManager.onDoneSaveData.RemoveAllListeners ();
        PlatformGameServiceManager.onDoneSaveData.AddListener (DoneSavePlayerData);
        PlatformGameServiceManager.onDoneFailEvent.RemoveAllListeners ();
        PlatformGameServiceManager.onDoneFailEvent.AddListener (DoneFailSavePlayerData);

        // The keys written here must match those read in LoadPlayerData, including the SLot
        // spelling; a renamed key is silently skipped on load.
        Dictionary<string, object> temp = new Dictionary<string, object> ();

        temp.Add ("PlayerDefaultInfo", DataManager.GetCompleteSettingPlayerDefault());
        temp.Add ("PlayerLevel", DataManager.GetPlayerLevel ());
        temp.Add ("PlayerCurrency", DataManager.GetPlayerCurrency ());
        temp.Add ("PlayerGems", DataManager.GetPlayerGems ());
        temp.Add ("PlayerCurrentExp", DataManager.GetPlayerCurrentExp ());
        temp.Add ("PlayerSelectedWeaponSLot", DataManager.GetPlayerSelectedWeaponSlot ());

        // Per-weapon keys run from 1 to Count inclusive, in the form type_index_upgrade_level; for
        // example, index 2 gives (int)m_rifle followed by _2_upgrade_level.
        for (int weaponLevelIndex = 1; weaponLevelIndex <= WeaponManager.instance.weaponRifle.Count; weaponLevelIndex++)
        {
            string level = string.Format("{0}_{1}_upgrade_level" ,(int)EWeaponType.m_rifle, weaponLevelIndex);
            temp.Add (level, DataManager.GetPlayerWeaponLevel((int)EWeaponType.m_rifle, weaponLevelIndex));
        }

        for (int weaponLevelIndex = 1; weaponLevelIndex <= WeaponManager.instance.weaponMachine.Count; weaponLevelIndex++)
        {
            string level = string.Format("{0}_{1}_upgrade_level" ,(int)EWeaponType.m_machine, weaponLevelIndex);
            temp.Add (level, DataManager.GetPlayerWeaponLevel((int)EWeaponType.m_machine, weaponLevelIndex));
        }

        for (int weaponLevelIndex = 1; weaponLevelIndex <= WeaponManager.instance.weaponHeavy.Count; weaponLevelIndex++)
        {
            string level = string.Format("{0}_{1}_upgrade_level" ,(int)EWeaponType.m_heavy, weaponLevelIndex);
            temp.Add (level, DataManager.GetPlayerWeaponLevel((int)EWeaponType.m_heavy, weaponLevelIndex));
        }

        temp.Add ("PlayerRifleIndex", DataManager.GetPlayerRifleIndex ());
        temp.Add ("PlayerHeavyIndex", DataManager.GetPlayerHeavyIndex ());
        temp.Add ("PlayerMachineIndex", DataManager.GetPlayerMachineIndex ());
        temp.Add ("PlayerCurrentClearStage", DataManager.GetPlayerCurrentClearStage ());
        temp.Add ("PlayerCurrentClearTutorial", DataManager.GetPlayerCurrentClearTutorial ());
        temp.Add ("PlayerBgmSound", DataManager.GetPlayerBGMSound ());
        temp.Add ("PlayerEffectSound", DataManager.GetPlayerEffectSound ());
        temp.Add ("PlayerNextRwardedVideoTime", DataManager.GetNextRewardedTime ());
        temp.Add ("PlayerLanguage", DataManager.GetPlayerLanguage ());
        temp.Add ("PlayerKillZombieCount", DataManager.GetKillZombieCount ());
        temp.Add ("PlayerContinuWinMaxCount", DataManager.GetContinuMaxWinCount ());
        temp.Add ("PlayerContinuWinCount", DataManager.GetContinuCurrentWinCount ());
        temp.Add ("PlayerPerfectClearCount", DataManager.GetPerfectClearCount ());
        temp.Add ("PlayerWeaponUpgradeCount", DataManager.GetWeaponUpgradeCount ());
        temp.Add ("PlayerFlameCount", DataManager.GetFlameCount ());
        temp.Add ("PlayerClaymoreCount", DataManager.GetClaymoreCount());

        // New-icon keys follow the same pattern with the _new_icon suffix and the same index
        // range.
        for (int weaponLevelIndex = 1; weaponLevelIndex <= WeaponManager.instance.weaponRifle.Count; weaponLevelIndex++)
        {
            string newIcon = string.Format("{0}_{1}_new_icon" ,(int)EWeaponType.m_rifle, weaponLevelIndex);
            temp.Add (newIcon, DataManager.GetArmoryWeaponNewIcon((int)EWeaponType.m_rifle, weaponLevelIndex));
        }

        for (int weaponLevelIndex = 1; weaponLevelIndex <= WeaponManager.instance.weaponMachine.Count; weaponLevelIndex++)
        {
            string newIcon = string.Format("{0}_{1}_new_icon" ,(int)EWeaponType.m_machine, weaponLevelIndex);
            temp.Add (newIcon, DataManager.GetArmoryWeaponNewIcon((int)EWeaponType.m_machine, weaponLevelIndex));
        }

        for (int weaponLevelIndex = 1; weaponLevelIndex <= WeaponManager.instance.weaponHeavy.Count; weaponLevelIndex++)
        {
            string newIcon = string.Format("{0}_{1}_new_icon" ,(int)EWeaponType.m_heavy, weaponLevelIndex);
            temp.Add (newIcon, DataManager.GetArmoryWeaponNewIcon((int)EWeaponType.m_heavy, weaponLevelIndex));
        }

        temp.Add ("PlayerReceipt", DataManager.GetReceipt ());
        temp.Add ("PlayerReceiptIndex", DataManager.GetReceiptIndex ());
        temp.Add ("PlayerTermsOfService", DataManager.GetTermsOfServiceAgree ());
        temp.Add ("PlayerAlreadySeenEnding", DataManager.GetAlreadySeenEndingStageNumber ());
        temp.Add ("PlayerGuidable", DataManager.IsGuidable ());
        temp.Add ("PlayerArmoryFirstOpen", DataManager.GetFirstArmory ());
        temp.Add ("PlayerTutorialOver", DataManager.IsTutorialOver ());
        temp.Add ("PlayerSocialUserId", PlayerManager.GetTemporarySocialUserId ());
        temp.Add ("PlayerSocialUserEmail", PlayerManager.GetTemporarySocialUserEmail ());

        // Hands the whole dictionary to the platform service; the result arrives through
        // onDoneSaveData or onDoneFailEvent.
        PlatformGameServiceManager.SendSaveData (temp);
    }

    void LoadPlayerData(IDictionary loadData)
    {
        // Null or empty data hides the spinner and returns without a message and without touching
        // local data.
        if(Util.IsNull(loadData) || loadData.Count <= 0)
        {
            InternalHideSpinner();
            return;
        }

        // Every local preference is erased before restoring, so any key missing from loadData
        // falls back to its default.
        PlayerPrefs.DeleteAll ();

        if (loadData.Contains("PlayerDefaultInfo"))
        {
            // Each value is read only if its key is present. Convert throws on a value it cannot
            // convert, and Convert.ToInt32 of null yields 0.
            DataManager.SetCompleteSettingPlayerDefault(Convert.ToInt32(loadData["PlayerDefaultInfo"]));
        }

        if (loadData.Contains("PlayerLevel"))
        {
            DataManager.SetPlayerLevel(Convert.ToInt32(loadData["PlayerLevel"]));
        }

        if (loadData.Contains("PlayerCurrency"))
        {
            DataManager.SetPlayerCurrency(Convert.ToInt64(loadData["PlayerCurrency"]));
        }

        if (loadData.Contains("PlayerGems"))
        {
            DataManager.SetPlayerGems(Convert.ToInt64(loadData["PlayerGems"]));
        }

        if (loadData.Contains("PlayerCurrentExp"))
        {
            DataManager.SetPlayerCurrentExp(Convert.ToInt32(loadData["PlayerCurrentExp"]));
        }

        if (loadData.Contains("PlayerSelectedWeaponSLot"))
        {
            DataManager.SetPlayerSelectedWeaponSlot(Convert.ToInt32(loadData["PlayerSelectedWeaponSLot"]));
        }

        // Weapon levels are restored for indices 1 to Count of each weapon list, so saved entries
        // beyond the current list size are ignored.
        for (int weaponLevelIndex = 1; weaponLevelIndex <= WeaponManager.instance.weaponRifle.Count; weaponLevelIndex++)
        {
            string level = string.Format("{0}_{1}_upgrade_level" ,(int)EWeaponType.m_rifle, weaponLevelIndex);

            if (loadData.Contains(level))
            {
                DataManager.SetPlayerWeaponLevel((int)EWeaponType.m_rifle, weaponLevelIndex, Convert.ToInt32(loadData[level]));
            }
        }

        for (int weaponLevelIndex = 1; weaponLevelIndex <= WeaponManager.instance.weaponMachine.Count; weaponLevelIndex++)
        {
            string level = string.Format("{0}_{1}_upgrade_level" ,(int)EWeaponType.m_machine, weaponLevelIndex);

            if (loadData.Contains(level))
            {
                DataManager.SetPlayerWeaponLevel((int)EWeaponType.m_machine, weaponLevelIndex, Convert.ToInt32(loadData[level]));
            }
        }

        for (int weaponLevelIndex = 1; weaponLevelIndex <= WeaponManager.instance.weaponHeavy.Count; weaponLevelIndex++)
        {
            string level = string.Format("{0}_{1}_upgrade_level" ,(int)EWeaponType.m_heavy, weaponLevelIndex);

            if (loadData.Contains(level))
            {
                DataManager.SetPlayerWeaponLevel((int)EWeaponType.m_heavy, weaponLevelIndex, Convert.ToInt32(loadData[level]));
            }
        }

        if (loadData.Contains("PlayerRifleIndex"))
        {
            DataManager.SetPlayerRifleIndex(Convert.ToInt32(loadData["PlayerRifleIndex"]));
        }

        if (loadData.Contains("PlayerHeavyIndex"))
        {
            DataManager.SetPlayerHeavyIndex(Convert.ToInt32(loadData["PlayerHeavyIndex"]));
        }

        if (loadData.Contains("PlayerMachineIndex"))
        {
            DataManager.SetPlayerMachineIndex(Convert.ToInt32(loadData["PlayerMachineIndex"]));
        }

        if (loadData.Contains("PlayerBgmSound"))
        {
            DataManager.SetPlayerBGMSound(Convert.ToInt32(loadData["PlayerBgmSound"]));
        }

        if (loadData.Contains("PlayerEffectSound"))
        {
            DataManager.SetPlayerEffectSound(Convert.ToInt32(loadData["PlayerEffectSound"]));
        }

        if (loadData.Contains("PlayerNextRwardedVideoTime"))
        {
            DataManager.SetNextRewardedTime(Convert.ToInt32(loadData["PlayerNextRwardedVideoTime"]));
        }

        if (loadData.Contains("PlayerLanguage"))
        {
            DataManager.SetPlayerLanguage(Convert.ToInt32(loadData["PlayerLanguage"]));
        }

        if (loadData.Contains("PlayerKillZombieCount"))
        {
            DataManager.SetKillZombieCount(Convert.ToInt32(loadData["PlayerKillZombieCount"]));
        }

        if (loadData.Contains("PlayerContinuWinMaxCount"))
        {
            DataManager.SetContinuMaxWinCount(Convert.ToInt32(loadData["PlayerContinuWinMaxCount"]));
        }

        if (loadData.Contains("PlayerContinuWinCount"))
        {
            DataManager.SetContinuCurrentWinCount(Convert.ToInt32(loadData["PlayerContinuWinCount"]));
        }

        if (loadData.Contains("PlayerPerfectClearCount"))
        {
            DataManager.SetPerfectClearCount(Convert.ToInt32(loadData["PlayerPerfectClearCount"]));
        }

        if (loadData.Contains("PlayerWeaponUpgradeCount"))
        {
            DataManager.SetWeaponUpgradeCount(Convert.ToInt32(loadData["PlayerWeaponUpgradeCount"]));
        }

        if (loadData.Contains("PlayerFlameCount"))
        {
            DataManager.SetFlameCount(Convert.ToInt32(loadData["PlayerFlameCount"]));
        }

        if (loadData.Contains("PlayerClaymoreCount"))
        {
            DataManager.SetClaymoreCount(Convert.ToInt32(loadData["PlayerClaymoreCount"]));
        }

        for (int weaponLevelIndex = 1; weaponLevelIndex <= WeaponManager.instance.weaponRifle.Count; weaponLevelIndex++)
        {
            string newIcon = string.Format("{0}_{1}_new_icon" ,(int)EWeaponType.m_rifle, weaponLevelIndex);

            if (loadData.Contains(newIcon))
            {
                DataManager.SetArmoryWeaponNewIcon((int)EWeaponType.m_rifle, weaponLevelIndex, Convert.ToInt32(loadData[newIcon]));
            }
        }

        for (int weaponLevelIndex = 1; weaponLevelIndex <= WeaponManager.instance.weaponMachine.Count; weaponLevelIndex++)
        {
            string newIcon = string.Format("{0}_{1}_new_icon" ,(int)EWeaponType.m_machine, weaponLevelIndex);

            if (loadData.Contains(newIcon))

            {
                DataManager.SetArmoryWeaponNewIcon((int)EWeaponType.m_machine, weaponLevelIndex, Convert.ToInt32(loadData[newIcon]));
            }
        }

        for (int weaponLevelIndex = 1; weaponLevelIndex <= WeaponManager.instance.weaponHeavy.Count; weaponLevelIndex++)
        {
            string newIcon = string.Format("{0}_{1}_new_icon" ,(int)EWeaponType.m_heavy, weaponLevelIndex);

            if (loadData.Contains(newIcon))
            {
                DataManager.SetArmoryWeaponNewIcon((int)EWeaponType.m_heavy, weaponLevelIndex, Convert.ToInt32(loadData[newIcon]));
            }
        }

        if (loadData.Contains("PlayerReceipt"))
        {
            DataManager.SetReceipt(Convert.ToString(loadData["PlayerReceipt"]));
        }

        if (loadData.Contains("PlayerReceiptIndex"))
        {
            DataManager.SetReceiptIndex(Convert.ToInt32(loadData["PlayerReceiptIndex"]));
        }

        if (loadData.Contains("PlayerTermsOfService"))
        {
            DataManager.SetTermsOfServiceAgree(Convert.ToInt32(loadData["PlayerTermsOfService"]));
        }

        if (loadData.Contains("PlayerAlreadySeenEnding"))
        {
            DataManager.SetAlreadySeenEndingStageNumber(Convert.ToInt32(loadData["PlayerAlreadySeenEnding"]));
        }

        if (loadData.Contains("PlayerGuidable"))
        {
            DataManager.SetGuidable(Convert.ToBoolean(loadData["PlayerGuidable"]));
        }

        if (loadData.Contains("PlayerArmoryFirstOpen"))
        {
            DataManager.SetFirstArmory(Convert.ToInt32(loadData["PlayerArmoryFirstOpen"]));
        }

        if (loadData.Contains("PlayerSocialUserId"))
        {
            DataManager.SetBuiltInSocialUserId(Convert.ToString(loadData["PlayerSocialUserId"]));
        }

        if (loadData.Contains("PlayerSocialUserEmail"))
        {
            DataManager.SetBuiltInSocialUserEmail(Convert.ToString(loadData["PlayerSocialUserEmail"]));
        }

        // Player data is reinitialized from the restored values, and the pocket and popups are
        // rebuilt before the tutorial and stage keys are applied.
        PlayerManager.DataInit();
        ChangePocket();
        InternalUpdatePopup();

        if (loadData.Contains("PlayerCurrentClearTutorial"))
        {
            DataManager.SetPlayerCurrentClearTutorial(Convert.ToInt32(loadData["PlayerCurrentClearTutorial"]));
        }

        if(loadData.Contains("PlayerTutorialOver"))
        {
            // IsTutorialOver is checked right after the flag is stored, and the tutorial is
            // regenerated only when it is still running.
            DataManager.SetTutorialOver(Convert.ToBoolean(loadData["PlayerTutorialOver"]));

            if(!PlayerManager.IsTutorialOver())
            {
                TutorialSystemManager.Purge();

                int defaultTutorial = DataManager.GetPlayerCurrentClearTutorial();
                // The next tutorial is the cleared one plus 1, kept within 1 to 5; for example,
                // cleared 2 gives 3, cleared 5 stays 5 and cleared 0 gives 1.
                int nextTutorial = Mathf.Clamp(defaultTutorial + 1, 1, 5);
                TutorialSystemManager.GenerateSequence(nextTutorial);
                Singleton<StageSystemManager>.instance.GenerateTutorialStage(nextTutorial);
                PlayerManager.instance.currentTutorial = nextTutorial;
            }
        }

        if (loadData.Contains("PlayerCurrentClearStage"))
        {
            DataManager.SetPlayerCurrentClearStage(Convert.ToInt32(loadData["PlayerCurrentClearStage"]));
            // The current stage is first set to one past the cleared stage; once the tutorial is
            // over, it is clamped to 1..MAX_STAGE and that stage is generated.
            PlayerManager.instance.currentStage = DataManager.GetPlayerCurrentClearStage() + 1;

            if (PlayerManager.IsTutorialOver())
            {
                TutorialSystemManager.Purge();

                int stageID = Mathf.Clamp(PlayerManager.instance.GetPlayerCurrentClearStage() + 1, 1, Constants.MAX_STAGE);
                StageSystemManager.GenerateStage(stageID);

                PlayerManager.instance.currentStage = stageID;
            }
        }

        // Success ends with the spinner hidden and a done message.
        InternalHideSpinner();
        InternalShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_DONE_LOAD_DATA, PlayerManager.instance.language), LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_DONE_LOAD_DATA, PlayerManager.instance.language), null);
    }

    void InternalUpdatePopup ()
    {
        // Both popups are destroyed and rebuilt, so the wiring below must stay in step with
        // InternalInitialize for the new instances to behave the same.
        ObjectPoolManager.DestroyImmediate(m_armoryPopUp);
        ObjectPoolManager.DestroyImmediate(m_shopPopUp);

        m_armoryPopUp = ObjectPoolManager.Instantiate<ArmoryPopUp>(ResourceManager.GetPrefabInCommon<ArmoryPopUp>(), m_armoryPanel.transform.position, m_armoryPanel.transform);
        m_armoryPopUp.onShowCurrencyShopEvent.AddListener(ShowCurrencyShopPanelFromArmory);
        m_armoryPopUp.onShowGemsShopEvent.AddListener(ShowGemsShopPanelFromArmory);
        m_armoryPopUp.onHideEvent.AddListener(HideArmoryPanel);
        m_armoryPopUp.CheckTabItemIcon();
        m_armoryPopUp.CheckTabNewIcon();
        m_armoryPopUp.CheckTabUpgradeIcon();
        m_newIcon.SetActive(m_armoryPopUp.IsArmoryNewIcon());
        m_upgradeIcon.SetActive(m_armoryPopUp.IsArmoryUpgradeIcon());

        // The new armory's weapon items must be rewired, since the listeners belonged to the
        // destroyed instances.
        ListenerEvent(m_armoryPopUp.GetLeftTab());
        ListenerEvent(m_armoryPopUp.GetMiddleTab());
        ListenerEvent(m_armoryPopUp.GetRightTab());

        m_shopPopUp = ObjectPoolManager.Instantiate<ShopPopUp>(ResourceManager.GetPrefabInCommon<ShopPopUp>(), m_shopPanel.transform.position, m_shopPanel.transform);
        m_shopPopUp.onHideEvent.AddListener(HideShopPanel);
        m_shopPopUp.onClickCurrencyItem.AddListener(OnClickGetCurrencyItem);
        m_shopPopUp.onClickGmeItem.AddListener(OnClickGetGemsItem);
    }
}

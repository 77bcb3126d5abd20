/*
 * Stage-clear result panel. ShowStageClearUI stores the gem and currency rewards, fills every
 * label and picks the perfect or default layout, or neither for an ending. PanelAnimationPlay
 * fades the panel in; when its timeline completes, it spawns one gem effect per reward gem plus 30
 * currency effects from named child transforms, then allows the panel to be hidden. The
 * rewarded-ad button asks for confirmation, checks connectivity and shows an ad. A successful ad
 * only sets a flag, and the next Update does the reward post-processing, spawns the gem effects
 * and disables the button.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StageClearUI : ManagedPanel
{
    /// <summary>
    /// False while the intro animation runs and after OnInitialize; it becomes true only in the
    /// animation's OnComplete.
    /// </summary>
    public bool canHidePanel { get; set; }


    private CanvasGroup m_canvasGroup;
    private Transform m_transform;

    public CanvasGroup m_backBg;

    public GameObject m_defaultClear;
    public GameObject m_perfectClear;
    public Text m_currentStage;

    public Text m_clearDefaultReward;
    public Text m_perfectClearDefaultReward;
    public Text m_perfectClearReward;
    public Text m_clearAdsReward;
    public Text m_currency;
    public Text m_perfectCurrency;
    public Text m_currencyCount;
    public Text m_perfectCurrencyCount;

    public CanvasGroup m_resultGroup;
    public GameObject m_gemsAdsButton;

    public Sprite m_gemsAdsEnabelImage;
    public Sprite m_gemsAdsDisabelImage;
    public GameObject m_gemsAdsEffect;

    /// <summary>
    /// Base gem reward, which is also the number of gem effects spawned and the amount reported
    /// after a rewarded ad.
    /// </summary>
    private long m_rewardGems;
    private bool m_isPerfect;

    /// <summary>
    /// Set by the rewarded-ad callback and consumed by Update, which clears it after one pass.
    /// </summary>
    private bool m_successCallback;

    private long m_perfectRewardGems;
    private long m_acquiredCurrency;

    void Awake()
    {
        m_canvasGroup = GetComponent<CanvasGroup>();
        m_transform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_successCallback)
        {

            // Reports the ad reward under the "game_clear_ui" tag with the same gem count as the
            // base clear reward.
            SeldevelAdsManager.OnSuccessPostProcessRewardedAds("game_clear_ui", m_rewardGems);

            // Found by name, so the prefab needs a direct child called AdRewardGems.
            Transform rewardGemsTransform = transform.FindChild("AdRewardGems");
            Vector3 gemsStartPosition = rewardGemsTransform.position;

            // One effect per gem, each offset randomly by up to 30 units on x and y.
            for (int i = 0; i < m_rewardGems; ++i)
            {
                GameGUIManager.ShowGemsEffect(gemsStartPosition, new Vector2(Random.Range(-1.0f, 1.0f) * 30, Random.Range(-1.0f, 1.0f) * 30), "UI Top", false);
            }


            // The button is disabled and its sprite swapped, so this panel offers the ad once
            // until OnInitialize or ShowStageClearUI re-arms it.
            m_gemsAdsButton.GetComponent<Button>().SetEnable(false);
            m_gemsAdsButton.GetComponent<Image>().sprite = m_gemsAdsDisabelImage;
            m_gemsAdsEffect.SetActive(false);
            // Cleared last, so the block runs once per successful ad callback.
            m_successCallback = false;
        }
    }

    public override void OnDisabled()
    {
        base.OnDisabled();
    }

    public override void OnInitialize()
    {
        base.OnInitialize();
        // Re-arms the ad button each time the panel is initialized.
        m_gemsAdsButton.GetComponent<Button>().SetEnable(true);
        m_gemsAdsButton.GetComponent<Image>().sprite = m_gemsAdsEnabelImage;
        m_gemsAdsEffect.SetActive(true);
        this.canHidePanel = false;
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
        base.OnRecycled(prefab);
    }

    public void SetCurrentLanguage(int language)
    {
        m_currency.font = LanguageManager.GetFont(language);
        m_currency.fontSize = LanguageManager.GetSize(Constants.LANGUAGE_INDEX_ACQUIRED_CURRENCY, language);
        m_currency.text = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_ACQUIRED_CURRENCY, language);

        m_perfectCurrency.font = LanguageManager.GetFont(language);
        m_perfectCurrency.fontSize = LanguageManager.GetSize(Constants.LANGUAGE_INDEX_ACQUIRED_CURRENCY, language);
        m_perfectCurrency.text = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_ACQUIRED_CURRENCY, language);
    }

    public void ShowStageClearUI(int stageNum ,long acquiredCurrency,  long reward, long perfectReward, bool isPerfect, bool isEnding)
    {
        // Stored because the animation's OnComplete and the ad handling in Update read these
        // later.
        m_rewardGems = reward;
        m_isPerfect = isPerfect;
        m_perfectRewardGems = perfectReward;
        m_acquiredCurrency = acquiredCurrency;

        m_currentStage.text = string.Format("WAVE {0}", stageNum);
        m_clearDefaultReward.text = string.Format("+{0}", m_rewardGems);
        // The perfect layout shows the base reward and, in its own label, the perfect bonus.
        m_perfectClearDefaultReward.text = string.Format("+{0}", m_rewardGems);
        m_perfectClearReward.text = string.Format("+{0}", m_perfectRewardGems);
        m_currencyCount.text = string.Format("+{0}", m_acquiredCurrency);
        m_perfectCurrencyCount.text = string.Format("+{0}", m_acquiredCurrency);
        m_clearAdsReward.text = string.Format("+{0}", m_rewardGems);

        // An ending hides both layouts, but m_isPerfect is still stored, so the completion effects
        // still search that layout's children.
        if (isEnding)
        {
            m_defaultClear.SetActive(false);
            m_perfectClear.SetActive(false);
        }
        else
        {
            m_defaultClear.SetActive(!m_isPerfect);
            m_perfectClear.SetActive(m_isPerfect);
        }

        // Re-armed here as well, so each shown result offers the ad again.
        m_gemsAdsButton.GetComponent<Button>().SetEnable(true);
        m_gemsAdsButton.GetComponent<Image>().sprite = m_gemsAdsEnabelImage;
        m_gemsAdsEffect.SetActive(true);
    }

    public override void PanelAnimationPlay()
    {
        this.canHidePanel = false;

        // All three groups start transparent and the result group starts at 3x scale; the timeline
        // below brings them back in order.
        m_backBg.alpha = 0.0f;
        m_canvasGroup.alpha = 0.0f;
        m_resultGroup.alpha = 0.0f;
        m_resultGroup.transform.localScale = Vector3.one * 3;

        Sequence mySequence = DOTween.Sequence();
        mySequence.OnStart(() =>
        {
        });
        // Timeline: the background fades over 0–1 s, the panel over 1–2 s, then the result group
        // fades in and scales down to 1 over 2–2.3 s.
        mySequence.Append(m_backBg.DOFade(1.0f, 1.0f).SetEase(Ease.Linear));
        mySequence.Append(m_canvasGroup.DOFade(1.0f, 1.0f).SetEase(Ease.Linear));
        mySequence.Append(m_resultGroup.DOFade(1.0f, 0.3f).SetEase(Ease.OutCubic));
        // The callback inserted at 2.0 s plays the clear sound just as the result group starts to
        // appear.
        mySequence.Join(m_resultGroup.transform.DOScale(1.0f, 0.3f).SetEase(Ease.InExpo)).InsertCallback(2.0f, () =>
        {
            SoundManager.PlayEffectWaveClear();
        });

        mySequence.OnComplete(() =>
        {
            // The check reads the label written by ShowStageClearUI, so only stage number 5 opens
            // the review prompt.
            if ((m_currentStage.text.Equals("WAVE 5")))
            {
                GameGUIManager.ShowReview();
            }

            if (m_isPerfect)
            {
                // Child names are looked up under the perfect layout and must exist in the prefab.
                Transform rewardGemsTransform = m_perfectClear.transform.FindChild("RewardGems");
                Vector3 gemsStartPosition = rewardGemsTransform.position;


                Transform perfectGemsTransform = m_perfectClear.transform.FindChild("PerfectGems");
                Vector3 perfectGemsStartPosition = perfectGemsTransform.position;


                Transform perfectCurrencyTransform = m_perfectClear.transform.FindChild("PerfectCurrency");
                Vector3 perfectCurrencyStartPosition = perfectCurrencyTransform.position;

                // One effect per base gem, then one per perfect gem; the currency burst is always
                // 30 effects with a wider ±60 spread, whatever the amount.
                for (int i = 0; i < m_rewardGems; ++i)
                {
                    GameGUIManager.ShowGemsEffect(gemsStartPosition, new Vector2(Random.Range(-1.0f, 1.0f) * 30, Random.Range(-1.0f, 1.0f) * 30), "UI Top", false);
                }

                for (int i = 0; i < m_perfectRewardGems; ++i)
                {
                    GameGUIManager.ShowGemsEffect(perfectGemsStartPosition, new Vector2(Random.Range(-1.0f, 1.0f) * 30, Random.Range(-1.0f, 1.0f) * 30), "UI Top", false);
                }

                for (int i = 0; i < 30; ++i)
                {
                    GameGUIManager.ShowCurrencyEffect(perfectCurrencyStartPosition, new Vector2(Random.Range(-2.0f, 2.0f) * 30, Random.Range(-2.0f, 2.0f) * 30), "UI Top", false);
                }

            }
            else
            {
                Transform rewardGemsTransform = m_defaultClear.transform.FindChild("RewardGems");
                Vector3 gemsStartPosition = rewardGemsTransform.position;

                Transform currencyTransform = m_defaultClear.transform.FindChild("Currency");
                Vector3 currencyStartPosition = currencyTransform.position;

                // The default layout has no perfect-gem burst: only the base gems and the 30
                // currency effects.
                for (int i = 0; i < m_rewardGems; ++i)
                {
                    GameGUIManager.ShowGemsEffect(gemsStartPosition, new Vector2(Random.Range(-1.0f, 1.0f) * 30, Random.Range(-1.0f, 1.0f) * 30), "UI Top", false);
                }


                for (int i = 0; i < 30; ++i)
                {
                    GameGUIManager.ShowCurrencyEffect(currencyStartPosition, new Vector2(Random.Range(-2.0f, 2.0f) * 30, Random.Range(-2.0f, 2.0f) * 30), "UI Top", false);
                }
            }

            // The panel becomes hideable only after every effect has been spawned.
            canHidePanel = true;
        });
    }

    public void OnHomeButton()
    {
        GameGUIManager.OnHomeButton(0);
    }


    public void OnClickGetClearAdsButton()
    {
        // Shows a localized confirmation popup, and the ad flow runs only from its callback.
        GameGUIManager.ShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_AD_REWARD, PlayerManager.instance.language), LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_AD_REWARD, PlayerManager.instance.language), null, () =>
        {
            // Without a network connection, a localized no-internet popup is shown instead of the
            // ad.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                SeldevelAdsManager.ShowRewardedAds(Constants.ADS_REWARDED_CLEAR_X2_BONUS, (int code, bool success) =>
                {
                    // A failed or skipped ad leaves the flag unset and the button enabled.
                    if (success)
                    {
                        m_successCallback = true;
                    }
                    else
                    {

                    }
                });
            }
            else
            {
                GameGUIManager.ShowInfoPopup(LanguageManager.GetFont(PlayerManager.instance.language), LanguageManager.GetSize(Constants.LANGUAGE_INDEX_NOT_CONNECT_INTERNET, PlayerManager.instance.language), LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_NOT_CONNECT_INTERNET, PlayerManager.instance.language), null);
            }
        });
    }

}

/*
 * Static facade over the ad SDK's AdsManager. Each public static call forwards to the singleton
 * instance and does nothing when there is none. Initialize spawns the AdsInitController prefab
 * from ResourceManager's common set, caches AdsManager.instance and creates onDoneGemsAd. Until
 * then, every show or hide call returns early. A rewarded-ad completion may set a cooldown,
 * notifies onDoneGemsAd listeners and tracks an analytics event.
 */
using UnityEngine;
using TalroDor.Ads;

public partial class SeldevelAdsManager : Singleton<SeldevelAdsManager>
{
    private AdsManager m_adsManager;
    private long m_rewardGemsCount;

    /// <summary>
    /// Recreated by each Initialize call, which discards listeners added earlier, so subscribe
    /// after initialisation.
    /// </summary>
    public static UEventActionLong onDoneGemsAd { get; set; }

    public static void OnSuccessPostProcessRewardedAds(string from, long gemsCount)
    {
        instance?.InternalOnSuccessPostProcessRewardedAds(from, gemsCount);
    }

    public static void ShowRewardedAds(int type, System.Action<int, bool> onEndRewardedVideo)
    {
        instance?.InternalShowRewardedVideo(type, onEndRewardedVideo);
    }

    public static void ShowShopBanner()
    {
        instance?.InternalShowShopBanner();
    }
    public static void ShowTitleBanner()
    {
        instance?.InternalShowTitleBanner();
    }
    public static void ShowSettingBanner()
    {
        instance?.InternalShowSettingBanner();
    }
    public static void ShowArmoryBanner()
    {
        instance?.InternalShowArmoryBanner();
    }
    public static void HideBanner()
    {
        instance?.InternalHideBanner();
    }

    public static void ShowInterstitial(int type)
    {
        instance?.InternalShowInter(type);
    }


    public static void Initialize()
    {
        instance?.InternalInit();

    }

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(this);
    }

    private void InternalInit()
    {
        // Requires ResourceManager.LoadPrefabs to have loaded the common prefabs, or no prefab is
        // found here.
        AdsInitController adsInitController = ResourceManager.GetPrefabInCommon<AdsInitController>();
        ObjectPoolManager.Instantiate<AdsInitController>(adsInitController);
        m_adsManager = AdsManager.instance;
        onDoneGemsAd = new UEventActionLong();
    }

    private void InternalShowRewardedVideo(int type, System.Action<int, bool> onEndRewardedVideo)
    {
        if (Util.IsNull(m_adsManager))
        {
            return;
        }

        // When no ad is ready the call returns without invoking onEndRewardedVideo, so callers
        // cannot count on the callback arriving.
        if (!m_adsManager.IsReadyRewardedVideo(type))
        {
            return;
        }
        m_adsManager.ShowRewardedVideo(type, onEndRewardedVideo);
    }

    private void InternalShowShopBanner()
    {
        if (Util.IsNull(m_adsManager))
        {
            return;
        }

        // Each banner call needs an AAAdmob component on the same GameObject as AdsManager.
        var adsAdmob = m_adsManager.GetComponent<AAAdmob>();

        adsAdmob.ShowShopBanner();
    }


    private void InternalShowTitleBanner()
    {
        if (Util.IsNull(m_adsManager))
        {
            return;
        }

        var adsAdmob = m_adsManager.GetComponent<AAAdmob>();

        adsAdmob.ShowTitleBanner();
    }

    private void InternalShowSettingBanner()
    {
        if (Util.IsNull(m_adsManager))
        {
            return;
        }

        var adsAdmob = m_adsManager.GetComponent<AAAdmob>();

        adsAdmob.ShowSettingBanner();
    }
    private void InternalShowArmoryBanner()
    {
        if (Util.IsNull(m_adsManager))
        {
            return;
        }

        var adsAdmob = m_adsManager.GetComponent<AAAdmob>();

        adsAdmob.ShowArmoryBanner();
    }
    private void InternalHideBanner()
    {
        if (Util.IsNull(m_adsManager))
        {
            return;
        }

        var adsAdmob = m_adsManager.GetComponent<AAAdmob>();

        adsAdmob.DestroyBanner();
    }

    private void InternalOnSuccessPostProcessRewardedAds(string from, long gemsCount)
    {
        // Rewards granted from the game-clear screen skip the shop cooldown; any other source,
        // including a null from, sets it.
        if (!string.Equals(from, "game_clear_ui"))
        {
            System.DateTime cDateTime = System.DateTime.Now.ToLocalTime();
            System.TimeSpan cSpan = cDateTime - new System.DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
            // Seconds since the Unix epoch truncated to int; e.g. with the current time at N
            // seconds, the next rewarded time becomes N plus SHOP_REWARDED_VIDEO_COOLTIME.
            int nowTime = (int)cSpan.TotalSeconds;
            DataManager.SetNextRewardedTime(nowTime + Constants.SHOP_REWARDED_VIDEO_COOLTIME /*5 minutes*/);
        }

        // Listeners receive gemsCount along with an empty completion action.
        onDoneGemsAd?.Invoke(() =>
        {

        }, gemsCount);

        SeldevelUserEventManager.AddEventWithCallbackParameters("YOUR_ADJUST_EVENT_TOKEN");
    }

    private void InternalShowInter(int type)
    {
        if (Util.IsNull(m_adsManager))
        {
            return;
        }

        if (!m_adsManager.IsReadyInterstitial(type))
        {
            return;
        }

        m_adsManager.ShowInterstitial(type);
    }




}

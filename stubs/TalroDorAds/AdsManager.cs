// Stand-in for the TalroDor.Ads SDK's AdsManager: ads are ready once initialised, show nothing and report a rewarded video watched to the end.
using System;
using UnityEngine;

namespace TalroDor.Ads
{
    public class AdsManager : MonoBehaviour
    {
        public static AdsManager instance { get; internal set; }

        internal bool m_initialized;

        public bool IsReadyRewardedVideo(int type)
        {
            return m_initialized;
        }

        public bool IsReadyInterstitial(int type)
        {
            return m_initialized;
        }

        public void ShowRewardedVideo(int type, Action<int, bool> onEnd)
        {
            if (!m_initialized)
                return;

            Console.WriteLine("Ads: rewarded video " + type + " watched to the end");
            if (onEnd != null)
                onEnd(type, true);
        }

        public void ShowInterstitial(int type)
        {
            if (!m_initialized)
                return;

            Console.WriteLine("Ads: interstitial " + type + " shown");
        }
    }
}

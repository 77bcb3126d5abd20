// Stand-in for the TalroDor.Ads SDK's AdsInit: Initialize makes the AdsManager (and its AAAdmob banners) on this object, kept across scenes.
using UnityEngine;

namespace TalroDor.Ads
{
    public class AdsInit : MonoBehaviour
    {
        public void Initialize()
        {
            if (AdsManager.instance != null)
                return;

            AdsManager manager = gameObject.AddComponent<AdsManager>();
            gameObject.AddComponent<AAAdmob>();
            manager.m_initialized = true;
            AdsManager.instance = manager;
            DontDestroyOnLoad(gameObject);
        }
    }
}

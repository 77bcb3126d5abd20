// Stand-in for the TalroDor.Ads SDK's AdMob banners: one banner at a time, printed instead of shown.
using System;
using UnityEngine;

namespace TalroDor.Ads
{
    public class AAAdmob : MonoBehaviour
    {
        string m_banner;

        public void ShowTitleBanner() { Show("title"); }
        public void ShowShopBanner() { Show("shop"); }
        public void ShowSettingBanner() { Show("setting"); }
        public void ShowArmoryBanner() { Show("armory"); }

        public void DestroyBanner()
        {
            if (m_banner == null)
                return;

            Console.WriteLine("Ads: " + m_banner + " banner destroyed");
            m_banner = null;
        }

        void Show(string banner)
        {
            if (m_banner == banner)
                return;

            DestroyBanner();
            m_banner = banner;
            Console.WriteLine("Ads: " + banner + " banner shown");
        }
    }
}

using UnityEngine;
using UnityEngine.UI;
#if IG_SERVER_VERSION
namespace Jallanor.LOS.tmp
{
#endif
    /// <summary>
    /// 서비스 이용약관 동의
    /// </summary>
    public class TermsOfServicePopUp : ManagedGameObject
    {
        public Image m_topAgreeImage;
        public Image m_bottomAgreeImage;
        public Sprite m_noneAgreeImage;
        public Sprite m_agreeImage;

        private bool m_topAgree;
        private bool m_bottomAgree;

        public override void OnDisabled()
        {
            
        }

        public override void OnInitialize()
        {
            m_topAgree = false;
            m_bottomAgree = false;
        }

        public override void OnRecycled(ManagedGameObject prefab)
        {

        }

        public void OnClickTopAgree()
        {
            SoundManager.PlayEffectBtnTouch();

            if (m_topAgree)
            {
                m_topAgree = false;
                m_topAgreeImage.sprite = m_noneAgreeImage;
            }
            else
            {
                m_topAgree = true;
                m_topAgreeImage.sprite = m_agreeImage;
            }

            CheckAgree();
        }

        public void OnBottomClickAgree()
        {
            SoundManager.PlayEffectBtnTouch();

            if (m_bottomAgree)
            {
                m_bottomAgree = false;
                m_bottomAgreeImage.sprite = m_noneAgreeImage;
            }
            else
            {
                m_bottomAgree = true;
                m_bottomAgreeImage.sprite = m_agreeImage;
            }

            CheckAgree();
        }

        private void CheckAgree()
        {
            if(m_topAgree && m_bottomAgree)
            {
                TitleGUIManager.TermsOfServiceAgree();
            }
        }
    }
#if IG_SERVER_VERSION
}
#endif

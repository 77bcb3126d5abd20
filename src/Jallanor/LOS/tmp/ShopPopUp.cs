using UnityEngine;
using UnityEngine.UI;

#if IG_SERVER_VERSION
namespace Jallanor.LOS.tmp
{
#endif
    /// <summary>
    /// 상점 탭열기 Controller
    /// </summary>
    public class ShopPopUp : ManagedGameObject
    {
        public GameObject m_note;
        public Text m_noteText;
        /// <summary>
        /// 재화 탭
        /// </summary>
        public ShopCurrencyTabController m_tabCurrency;
        /// <summary>
        /// 젬 탭
        /// </summary>
        public ShopGemTabController m_tabGems;
        /// <summary>
        /// 재화 Title에서 나올 이미지
        /// </summary>
        public Image m_currencySelected;
        /// <summary>
        /// 젬 Title에서 나올 이미지
        /// </summary>
        public Image m_gemsSelected;
        /// <summary>
        /// 보유 재화
        /// </summary>
        public Text m_currency;
        /// <summary>
        /// 보유 젬
        /// </summary>
        public Text m_gems;

        public Image m_gemsAdsImage;
        public Text m_gemsSelectAdText;
        public Sprite m_gemsAdsEnabelImage;
        public Sprite m_gemsAdsDisabelImage;
        public GameObject m_gemsAdsEffect;

        private bool m_isAdsEnabled;

        /// <summary>
        /// 팝업 닫을 시에 Invoke되는 이벤트
        /// </summary>
        public UEvent onHideEvent { get; set; }
        /// <summary>
        /// 아이템 클릭시 Invoke
        /// </summary>
        public UEventGameobject onClickCurrencyItem { get; set; }
        /// <summary>
        /// Root에 Invoke
        /// </summary>
        public UEventGameobject onClickGmeItem { get; set; }

        #region MonoBehaviour
        /// <summary>
        /// 생성시
        /// </summary>
        private void Awake()
        {

        }

        private void Update()
        {
            System.DateTime currentTime = System.DateTime.Now.ToLocalTime();
            System.DateTime epochTimeBegin = new System.DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
            System.TimeSpan timeSpan = currentTime - epochTimeBegin;
            int nowTime = (int)timeSpan.TotalSeconds;
            int remainTime = DataManager.GetNextRewardedTime() - nowTime;
            remainTime = Mathf.Clamp(remainTime, 0, remainTime);

            if (remainTime == 0)
            {
                if (!m_isAdsEnabled)
                {
                    m_gemsAdsImage.sprite = m_gemsAdsEnabelImage;
                    m_gemsAdsEffect.SetActive(true);
                    m_gemsSelectAdText.text = "";
                }

                m_isAdsEnabled = true;
            }
            else
            {
                if (m_isAdsEnabled)
                {
                    m_gemsAdsImage.sprite = m_gemsAdsDisabelImage;
                    m_gemsAdsEffect.SetActive(false);
                }

                SetAdTimer(remainTime);
                m_isAdsEnabled = false;
            }
        }
        #endregion

        #region ManagedGameObject
        /// <summary>
        /// 비활성화 될 시에 Invoke되는 함수
        /// </summary>
        public override void OnDisabled()
        {
            this.onHideEvent.RemoveAllListeners();
            this.onClickCurrencyItem.RemoveAllListeners();
            this.onClickGmeItem.RemoveAllListeners();
        }
        /// <summary>
        /// 풀링에 들어갔을 시 Invoke되는 함수
        /// </summary>
        public override void OnInitialize()
        {
            this.onHideEvent = new UEvent();
            this.onClickCurrencyItem = new UEventGameobject();
            this.onClickGmeItem = new UEventGameobject();

            m_isAdsEnabled = true;
            m_gemsSelectAdText.text = "";
        }
        /// <summary>
        /// ObjectPool에 회수될 시
        /// </summary>
        public override void OnRecycled(ManagedGameObject prefab)
        {
            m_tabCurrency.SetCostInfo();
            m_tabGems.SetCostInfo();
        }
        #endregion

        /// <summary>
        /// 재화 탭 열기
        /// </summary>
        public void ShowCurrencyTab()
        {
            m_tabGems.HideTab();
            m_tabCurrency.ShowTab();
            this.m_tabCurrency.onClickItem.RemoveAllListeners();
            this.m_tabCurrency.onClickItem.AddListener(this.ClickCurrencyItem);
            m_currencySelected.SetEnable(true);
            m_gemsSelected.SetEnable(false);
            ChangePocket();
            SeldevelUserEventManager.AddEvent("gkbt42");
        }
        /// <summary>
        /// 젬 탭 열기
        /// </summary>
        public void ShowGemsTab()
        {
            m_tabCurrency.HideTab();
            m_tabGems.ShowTab();
            this.m_tabGems.onClickItem.RemoveAllListeners();
            this.m_tabGems.onClickItem.AddListener(this.ClickGemItem);
            m_currencySelected.SetEnable(false);
            m_gemsSelected.SetEnable(true);
            ChangePocket();
            SeldevelUserEventManager.AddEvent("55itdy");
        }
        /// <summary>
        /// Effect 소리 출력
        /// </summary>
        public void OnEffectTabkClik()
        {
            SoundManager.PlayEffectBtnTouch();
        }
        /// <summary>
        /// shop popup 닫기
        /// </summary>
        public void HideShopPanel()
        {
            this.onHideEvent?.Invoke();   
        }
        /// <summary>
        /// 보유 재화, 젬도 변경
        /// </summary>
        public void ChangePocket()
        {
            m_currency.text = Util.ChangeMoney(string.Format("{0}", PlayerManager.instance.currency));
            m_gems.text = Util.ChangeMoney(string.Format("{0}", PlayerManager.instance.gems));
        }

        public void ShowNote(int language)
        {
            m_note.SetActive(true);
            m_noteText.font = LanguageManager.GetFont(language);
            m_noteText.fontSize = LanguageManager.GetSize(Constants.LANGUAGE_INDEX_SHOP_NOTE_INFO, language);
            m_noteText.text = LanguageManager.GetLanguageData(Constants.LANGUAGE_INDEX_SHOP_NOTE_INFO, language);
        }

        public void HideNote()
        {
            m_note.SetActive(false);
        }

        public void SetAdTimer(int remainTime)
        {
            int min = remainTime / 60;
            int sec = remainTime - (min * 60);

            m_gemsSelectAdText.text = (string.Format("{0} : {1}", string.Format("{0:00}", min), string.Format("{0:00}", sec)));
        }

        public bool GetAdsButtonIsEnabled()
        {
            return m_isAdsEnabled;
        }

        private void ClickCurrencyItem(GameObject obj)
        {
            this.onClickCurrencyItem?.Invoke(obj);
        }

        private void ClickGemItem(GameObject obj)
        {
            this.onClickGmeItem?.Invoke(obj);
        }

        public void OnClickedNoteLinkButton()
        {
            Application.OpenURL("http://zombies.publisher.example/documents/ko/index.html?#service14");
        }
    }

#if IG_SERVER_VERSION
}
#endif

using UnityEngine;
using UnityEngine.UI;
#if IG_SERVER_VERSION
namespace Jallanor.LOS.tmp
{
#endif
    /// <summary>
    /// 젬 스크롤 아이템
    /// </summary>
    public class ShopGemScrollViewItem : ManagedGameObject
    {
        #region 변수
        /// <summary>
        /// 아이템
        /// </summary>
        public ShopItemProperties m_itemInfo { get; private set; }
        /// <summary>
        /// 탭해서 보여질 Text
        /// </summary>
        public Text m_amountText;

        public Text m_costText;

        /// <summary>
        /// 탭 켰을대 보여질 이미지
        /// </summary>
        public Image m_selected;
        public Image m_selectBg;
        public Image m_noneSelectBg;
        public Image m_costKr;
        public Sprite m_gems10CostKr;
        public Sprite m_gems20CostKr;
        public Sprite m_gems55CostKr;
        public Sprite m_gems110CostKr;
        public Sprite m_gems450CostKr;
        public Sprite m_gems680CostKr;
        /// <summary>
        /// 아이템 선택
        /// </summary>
        public UEventGameobject onSelectItem { get; set; }
        /// <summary>
        /// 아이템 클릭
        /// </summary>
        public UEventGameobject onClickItem { get; set; }
        #endregion

        #region MonoBehaviour
        /// <summary>
        /// 생성시
        /// </summary>
        private void Awake()
        {
            this.onSelectItem = new UEventGameobject();
            this.onClickItem = new UEventGameobject();
        }
        #endregion

        #region ManagedGameObject
        /// <summary>
        /// 비활성화 될 시에 Invoke되는 함수
        /// </summary>
        public override void OnDisabled()
        {
        }
        /// <summary>
        /// ObjectPool에서 사용되는 함수
        /// </summary>
        public override void OnInitialize()
        {
        }
        /// <summary>
        /// ObjectPool에 회수되었을때 호출되는 함수
        /// </summary>
        /// <param name="prefab"></param>
        public override void OnRecycled(ManagedGameObject prefab)
        {
        }
        #endregion

        /// <summary>
        /// 젬 아이템 데이터 셋팅
        /// </summary>
        /// <param name="shopItemProperties"></param>
        public void SetWeaponInfo(ShopItemProperties shopItemProperties)
        {
            m_itemInfo = shopItemProperties;
        }

        public void SetCostInfo()
        {

            m_amountText.text = string.Format("+{0}", Util.ChangeMoney(m_itemInfo.m_amount.ToString()));

            switch (PlayerManager.instance.language)
            {
                case 1:
                    switch (m_itemInfo.m_amount)
                    {
                        case 10:
                            m_costKr.sprite = m_gems10CostKr;
                            break;

                        case 20:
                            m_costKr.sprite = m_gems20CostKr;
                            break;

                        case 55:
                            m_costKr.sprite = m_gems55CostKr;
                            break;

                        case 110:
                            m_costKr.sprite = m_gems110CostKr;
                            break;

                        case 450:
                            m_costKr.sprite = m_gems450CostKr;
                            break;

                        case 680:
                            m_costKr.sprite = m_gems680CostKr;
                            break;
                    }

                    m_costKr.color = new Color32(255, 255, 255, 255);
                    m_costText.text = "";
                    break;

                default:
                    m_costKr.color = new Color32(255, 255, 255, 0);
                    m_costText.text = string.Format("${0}", m_itemInfo.m_buyCostEn);
                    break;
            }
        }
        /// <summary>
        /// 탭 선택
        /// </summary>
        public void OnSelect()
        {
            this.onSelectItem?.Invoke(this.gameObject);
        }
        /// <summary>
        /// 탭 클릭
        /// </summary>
        public void OnClick()
        {
            OnSelect();
            this.onClickItem?.Invoke(this.gameObject);
        }
        /// <summary>
        /// 선택된 아이템
        /// </summary>
        public void Selected()
        {
            m_selected.SetEnable(true);
            m_selectBg.SetEnable(true);
            m_noneSelectBg.SetEnable(false);
        }
        /// <summary>
        /// 선택을 하지 않은 아이템들
        /// </summary>
        public void NonSelected()
        {
            m_selected.SetEnable(false);
            m_selectBg.SetEnable(false);
            m_noneSelectBg.SetEnable(true);
        }
    }
#if IG_SERVER_VERSION
}
#endif

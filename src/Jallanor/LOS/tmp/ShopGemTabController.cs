using System.Collections.Generic;
using UnityEngine;
#if IG_SERVER_VERSION
namespace Jallanor.LOS.tmp
{
#endif
    /// <summary>
    /// 젬 탭 열기
    /// </summary>
    public class ShopGemTabController : ShopTabController
    {
        #region 변수
        /// <summary>
        /// 스크롤 뷰 Content
        /// </summary>
        public GameObject m_scrollViewContent;
        public GameObject m_scrollBar;

        /// <summary>
        /// 젬 리스트
        /// </summary>
        public List<ShopGemScrollViewItem> m_gemItem { get; private set; }
        /// <summary>
        /// 젬 리스트 프레팹
        /// </summary>
        private ShopGemScrollViewItem m_gemItemPrefab;

        public ShopGemScrollViewItem m_gemsfree;

        /// <summary>
        /// 탭 클릭 이밴트
        /// </summary>
        public UEventGameobject onClickItem { get; set; }
        /// <summary>
        /// 탭 프레팹 변수
        /// </summary>
        private float m_prefabHeight;
        #endregion

        #region MonoBehaviour
        /// <summary>
        /// 생성시
        /// </summary>
        private void Awake()
        {

        }
        #endregion

        #region ManagedGameObject
        /// <summary>
        /// 비활성화 될 시
        /// </summary>
        public override void OnDisabled()
        {
        }
        /// <summary>
        /// Pool에 추가될 시
        /// </summary>
        public override void OnInitialize()
        {
            this.onClickItem = new UEventGameobject();
            int Index = 0;
            var gemCount = ShopManager.GemCount();
            m_gemItemPrefab = ResourceManager.GetPrefabInCommon<ShopGemScrollViewItem>();
            m_gemItem = new List<ShopGemScrollViewItem>();
            m_prefabHeight = m_gemItemPrefab.GetComponent<RectTransform>().rect.height;
            m_scrollViewContent.GetComponent<RectTransform>().sizeDelta = new Vector2(580f, gemCount * m_prefabHeight);
            var itemParent = m_scrollViewContent.transform;

            foreach (KeyValuePair<string, ShopItemProperties> item in ShopManager.GetShopGem())
            {
                if (item.Value.m_index == 0)
                {
                    m_gemsfree.transform.localPosition = new Vector3(285f, -65f, 0f);
                    var transform = this.m_gemsfree.transform;
                    transform.localPosition = transform.localPosition + (Vector3.down * this.m_prefabHeight * Index);
                    m_gemsfree.SetWeaponInfo(item.Value);
                    m_gemsfree.SetCostInfo();
                    m_gemsfree.onSelectItem.AddListener(SelectBar);
                    m_gemsfree.onClickItem.AddListener(OnClickScrollItem);
                    m_gemItem.Add(this.m_gemsfree);
                }
                else
                {
                    var scrollItem = ObjectPoolManager.Instantiate<ShopGemScrollViewItem>(m_gemItemPrefab, itemParent);
                    scrollItem.transform.localPosition = new Vector3(285f, -65f, 0f);
                    var transform = scrollItem.transform;
                    transform.localPosition = transform.localPosition + (Vector3.down * this.m_prefabHeight * Index);
                    scrollItem.SetWeaponInfo(item.Value);
                    scrollItem.SetCostInfo();
                    scrollItem.onSelectItem.AddListener(SelectBar);
                    scrollItem.onClickItem.AddListener(OnClickScrollItem);
                    m_gemItem.Add(scrollItem);
                }

                Index++;

            }

        }
        /// <summary>
        /// ObjectPool에 회수될 시
        /// </summary>
        public override void OnRecycled(ManagedGameObject prefab)
        {
        }
        #endregion

        /// <summary>
        /// 바 선택
        /// </summary>
        /// <param name="obj"></param>
        public void SelectBar(GameObject obj)
        {
            ShopGemScrollViewItem item = obj.GetComponent<ShopGemScrollViewItem>();

            if (m_gemItem == null)
                return;

            foreach (ShopGemScrollViewItem scrollview in m_gemItem)
            {
                if (item.Equals(scrollview))
                {
                    scrollview.Selected();
                }
                else
                {
                    scrollview.NonSelected();
                }
            }
        }
        /// <summary>
        /// 아이템 클릭
        /// </summary>
        /// <param name="obj"></param>
        public void OnClickScrollItem(GameObject obj)
        {
            this.onClickItem?.Invoke(obj);
        }

        public void SetCostInfo()
        {
            foreach (ShopGemScrollViewItem item in m_gemItem)
            {
                item.SetCostInfo();
            }
        }
    }
#if IG_SERVER_VERSION
}
#endif

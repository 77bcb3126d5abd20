/*
 * Builds the currency shop list once in OnInitialize, with one pooled row per ShopManager currency
 * entry, stacked downward. It keeps one row highlighted: a row's select event makes SelectBar
 * highlight that row and unhighlight the rest. A row's click event is raised again through
 * onClickItem for the owner.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopCurrencyTabController : ShopTabController
{
    public UEventGameobject onClickItem { get; set; }
    public List<ShopCurrencyScrollViewItem> m_currencyItem { get; private set; }
    public GameObject m_scrollViewContent;
    public GameObject m_scrollBar;

    ShopCurrencyScrollViewItem m_currencyItemPrefab;
    float m_prefabHeight;

    void Awake()
    {
        
    }

    public override void OnDisabled()
    {
        
    }

    public override void OnInitialize()
    {
        // Created before any rows exist, because each row's click listener forwards to it.
        onClickItem = new UEventGameobject();

        int i = 0;

        int itemCount = ShopManager.CurrencyCount();

        m_currencyItemPrefab = ResourceManager.GetPrefabInCommon<ShopCurrencyScrollViewItem>();
        m_currencyItem = new List<ShopCurrencyScrollViewItem>();
        m_prefabHeight = m_currencyItemPrefab.GetComponent<RectTransform>().rect.height;

        // Content height is rows × row height, with a fixed width of 580, so 4 rows of 130 give
        // 520. This assumes CurrencyCount equals the number of entries looped below.
        m_scrollViewContent.GetComponent<RectTransform>().sizeDelta = new Vector2(580, itemCount * m_prefabHeight);

        var parent = m_scrollViewContent.transform;

        foreach (var pair in ShopManager.GetShopCurrency())
        {
            ShopCurrencyScrollViewItem newItem = ObjectPoolManager.Instantiate(m_currencyItemPrefab, parent);
            // The first row sits at y −65 and each later row one row height lower; with height
            // 130, row i = 2 lands at −325.
            newItem.transform.localPosition = new Vector3(285, -65f, 0);
            newItem.transform.localPosition += Vector3.down * m_prefabHeight * i;
            newItem.SetWeaponInfo(pair.Value);
            newItem.SetCostInfo();

            newItem.onSelectItem.AddListener(SelectBar);
            newItem.onClickItem.AddListener(OnClickScrollItem);
            m_currencyItem.Add(newItem);
            ++i;
        }
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
        
    }

    public void SelectBar(GameObject obj)
    {
        var selectitem = obj.GetComponent<ShopCurrencyScrollViewItem>();

        // Covers calls that arrive before OnInitialize has built the list.
        if (m_currencyItem == null)
        {
            return;
        }

        foreach (var item in m_currencyItem)
        {
            if (selectitem.Equals(item))
            {
                item.Selected();
            }
            else
            {
                item.NonSelected();
            }
        }
    }

    public void OnClickScrollItem(GameObject obj)
    {
        onClickItem?.Invoke(obj);
    }

    public void SetCostInfo()
    {
        // The price depends on the current language, so this redraws every row's amount and price
        // after the language changes.
        foreach (var item in m_currencyItem)
        {
            item.SetCostInfo();
        }
    }
}

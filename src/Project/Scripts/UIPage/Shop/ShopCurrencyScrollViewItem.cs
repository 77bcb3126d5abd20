/*
 * One row of the currency shop list. It holds a ShopItemProperties entry, writes its amount and
 * price, raises select and click UEvents carrying its GameObject, and switches between selected
 * and unselected visuals. The events exist only after OnInitialize.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopCurrencyScrollViewItem : ManagedGameObject
{
    public UEventGameobject onSelectItem { get; set; }
    public UEventGameobject onClickItem { get; set; }

    public ShopItemProperties m_itemInfo { get; private set; }

    public Text m_amountText;
    public Text m_costText;
    public Image m_selected;
    public Image m_selectBg;
    public Image m_noneSelectBg;

    public override void OnDisabled()
    {
        
    }

    public override void OnInitialize()
    {
        onSelectItem = new UEventGameobject();
        onClickItem = new UEventGameobject();
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
        
    }

    public void SetWeaponInfo(ShopItemProperties shopItemProperties)
    {
        m_itemInfo = shopItemProperties;
    }

    public void SetCostInfo()
    {
        // SetWeaponInfo must run first. The amount is shown with a leading +. The price is the
        // Korean one when the language is Korean and the English one for every other language.
        m_amountText.text = string.Format("+{0}", Util.ChangeMoney(m_itemInfo.m_amount.ToString()));

        if(PlayerManager.instance.language == Constants.LANGUAGE_REGION_KR)
        {
            m_costText.text = string.Format("{0}", m_itemInfo.m_buyCostKr);
        }
        else
        {
            m_costText.text = string.Format("{0}", m_itemInfo.m_buyCostEn);
        }
    }

    public void OnSelect()
    {
        onSelectItem?.Invoke(gameObject);
    }

    public void OnClick()
    {
        // Select is raised before click, so listeners see the highlight change before the click
        // arrives.
        OnSelect();
        onClickItem?.Invoke(gameObject);
    }

    public void Selected()
    {
        // Selected and NonSelected set the same three images in opposite states, so exactly one
        // background shows.
        m_selected.SetEnable(true);
        m_selectBg.SetEnable(true);
        m_noneSelectBg.SetEnable(false);
    }

    public void NonSelected()
    {
        m_selected.SetEnable(false);
        m_selectBg.SetEnable(false);
        m_noneSelectBg.SetEnable(true);
    }
}

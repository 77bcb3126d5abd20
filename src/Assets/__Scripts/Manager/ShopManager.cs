/*
 * Holds two shop tables, currency items and gem items, keyed by product id string and assigned
 * from outside. Static wrappers on the Singleton instance return null or 0 when no instance
 * exists. DontDestroyOnLoad keeps the object across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class ShopManager : Singleton<ShopManager>
{
    public Dictionary<string, ShopItemProperties> m_shopCurrency { get; set; }
    public Dictionary<string, ShopItemProperties> m_shopGem { get; set; }

    public static void Initialize()
    {
        Singleton<ShopManager>.instance?.InternalInitialize();
    }

    public static Dictionary<string, ShopItemProperties> GetShopCurrency()
    {
        return Singleton<ShopManager>.instance?.InternalGetShopCurrency();
    }

    public static Dictionary<string, ShopItemProperties> GetShopGem()
    {
        return Singleton<ShopManager>.instance?.InternalGetShopGem();
    }

    public static long GetProductAmount(string productId)
    {
        if (Singleton<ShopManager>.instance == null)
        {
            return 0;
        }
        return Singleton<ShopManager>.instance.InternalGetProductAmount(productId);
    }

    public static int CurrencyCount()
    {
        if (Singleton<ShopManager>.instance == null)
        {
            return 0;
        }
        return Singleton<ShopManager>.instance.InternalCurrencyCount();
    }

    public static int GemCount()
    {
        if (Singleton<ShopManager>.instance == null)
        {
            return 0;
        }
        return Singleton<ShopManager>.instance.InternalGemCount();
    }

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(this);
    }

    #region Internal

    void InternalInitialize()
    {
    }
    /// <summary>
    /// Requires m_shopCurrency to be assigned; the static wrapper only checks for a missing
    /// instance.
    /// </summary>
    int InternalCurrencyCount()
    {
        return m_shopCurrency.Count;
    }
    Dictionary<string, ShopItemProperties> InternalGetShopCurrency()
    {
        return m_shopCurrency;
    }

    int InternalGemCount()
    {
        return m_shopGem.Count;
    }
    Dictionary<string, ShopItemProperties> InternalGetShopGem()
    {
        return m_shopGem;
    }

    /// <summary>
    /// Only the gem table is searched, and an unknown product id returns 0.
    /// </summary>
    long InternalGetProductAmount(string productId)
    {
        long Amount = 0;
        ShopItemProperties temp = new ShopItemProperties();
        bool found = m_shopGem.TryGetValue(productId, out temp);
        if (found)
        {
            Amount = temp.m_amount;
            return Amount;
        }

        return Amount;
    }
    #endregion
}

/*
 * Describes the store catalog handed to SoomlaStore.Initialize: five single-use goods bought
 * through the market, and no virtual currencies, currency packs or categories.
 */
using Soomla.Store;
using UnityEngine;
using Soomla;

public class ItemAssets : IStoreAssets
{
    /// <summary>
    /// Market product IDs. Each good's item ID is the same string, so the IDs checked in
    /// InAppManager.OnMarketPurchase match both.
    /// </summary>
    public const string CASH_PACK01_ID = "fh_iap_gem_a";
    public const string CASH_PACK02_ID = "fh_iap_gem_b";
    public const string CASH_PACK03_ID = "fh_iap_gem_c";
    public const string CASH_PACK04_ID = "fh_iap_gem_d";
    public const string CASH_PACK05_ID = "fh_iap_gem_e";

    private const string Title = "1234 Cash";
    private const string Des = "4321 Cash";

    /// <summary>
    /// Every pack shares the same title and description. The packs differ only in ID and in market
    /// price, which rises from 0.99 to 4.99 in steps of 1.
    /// </summary>
    public static VirtualGood
       CASH_PACK01 = new SingleUseVG(
        Title,                                   // 이름
        Des,                        
        "fh_iap_gem_a",
        new PurchaseWithMarket(CASH_PACK01_ID, 0.99)      
    ),
    CASH_PACK02 = new SingleUseVG(
        Title,   
        Des,                
        "fh_iap_gem_b",
        new PurchaseWithMarket(CASH_PACK02_ID, 1.99)    
    ),
    CASH_PACK03 = new SingleUseVG(
        Title,
        Des,
        "fh_iap_gem_c",
        new PurchaseWithMarket(CASH_PACK03_ID, 2.99)
    ),
    CASH_PACK04 = new SingleUseVG(
        Title,
        Des,
        "fh_iap_gem_d",
        new PurchaseWithMarket(CASH_PACK04_ID, 3.99)
    ),
    CASH_PACK05 = new SingleUseVG(
        Title,
        Des,
        "fh_iap_gem_e",
        new PurchaseWithMarket(CASH_PACK05_ID, 4.99)
    );

    public int GetVersion()
    {
        return 0;
    }

    /// <summary>
    /// The kinds this catalog does not use are returned as empty arrays, not null.
    /// </summary>
    public VirtualCurrency[] GetCurrencies()
    {
        return new VirtualCurrency[]{};
    }

    public VirtualGood[] GetGoods()
    {
        return new VirtualGood[] { CASH_PACK01, CASH_PACK02, CASH_PACK03, CASH_PACK04, CASH_PACK05 };
    }

    public VirtualCurrencyPack[] GetCurrencyPacks()
    {
        return new VirtualCurrencyPack[] {};
    }

    public VirtualCategory[] GetCategories()
    {
        return new VirtualCategory[] {};
    }
}

/*
 * Wraps Soomla in-app purchasing. SetSmoolaStore initializes the store with ItemAssets, and the
 * initialized event then starts the billing service. RequestBuy starts one purchase at a time, and
 * the purchase or cancel event grants gems and releases the lock. The onRequest flag is the state
 * these calls share. The object survives scene loads and unsubscribes from the store events when
 * it is destroyed.
 */
using System.Collections.Generic;
using Soomla.Store;
using UnityEngine;

public class InAppManager : MonoBehaviour
{
    string buyID;

    /// <summary>
    /// True while a purchase is pending. It is set in RequestBuy and cleared by either store
    /// callback or by a thrown UnityException, and further requests are ignored until then.
    /// </summary>
    private bool onRequest;

    private static InAppManager instance = null;
    /// <summary>
    /// Finds the scene instance on the first call and caches it. If none exists, it logs an error
    /// and returns null.
    /// </summary>
    public static InAppManager GetInstance()
    {
        if (!instance)
        {
            instance = FindObjectOfType(typeof(InAppManager)) as InAppManager;
            if (!instance)
            {
                Debug.LogError("Singleton Error");
            }
        }
        return instance;
    }
    // Use this for initialization
    void Start ()
    {
        DontDestroyOnLoad(this.gameObject);

        StoreEvents.OnSoomlaStoreInitialized += this.OnSoomlaStoreInitialized;
        StoreEvents.OnMarketPurchase += this.OnMarketPurchase;
        StoreEvents.OnMarketPurchaseCancelled += this.OnMarketPurchaseCancelled;
    }

    public void SetSmoolaStore()
    {
        if (!SoomlaStore.Initialized)
        {
            SoomlaStore.Initialize(new ItemAssets());
        }
    }
    
    public void RequestBuy(string productID)
    {
        if (onRequest == false)
        {                                                           
            try
            {
                onRequest = true;
                buyID = productID;
                StoreInventory.BuyItem(buyID);
            }
            catch (UnityException)
            {
                onRequest = false;
            }
        }
    }

    public void OnSoomlaStoreInitialized()
    {
        SoomlaStore.StartIabServiceInBg();
    }

    void OnDestroy()
    {
        SoomlaStore.StopIabServiceInBg();

        StoreEvents.OnSoomlaStoreInitialized -= this.OnSoomlaStoreInitialized;
        StoreEvents.OnMarketPurchase -= this.OnMarketPurchase;
        StoreEvents.OnMarketPurchaseCancelled -= this.OnMarketPurchaseCancelled;
    }
    
    public void OnMarketPurchase(PurchasableVirtualItem pvi, string purchaseToken, Dictionary<string, string> payload)
    {
        // Only these three product IDs grant gems, adding 100, 300 or 750. Any other ID, such as
        // fh_iap_gem_d, only clears the pending flag.
        if (pvi.ID == "fh_iap_gem_a")
        {
            GemManager.GetInstance().Add(100);
            SellWindow.GetInstance().PopupOff();
            IxtaVan.Syverio_AdsManager.GetInstance().GoogleAnalytics_Menu_StoreBuyGemYes(100);
        }
        else if (pvi.ID == "fh_iap_gem_b")
        {
            GemManager.GetInstance().Add(300);
            SellWindow.GetInstance().PopupOff();
            IxtaVan.Syverio_AdsManager.GetInstance().GoogleAnalytics_Menu_StoreBuyGemYes(300);
        }
        else if (pvi.ID == "fh_iap_gem_c")
        {
            GemManager.GetInstance().Add(750);
            SellWindow.GetInstance().PopupOff();
            IxtaVan.Syverio_AdsManager.GetInstance().GoogleAnalytics_Menu_StoreBuyGemYes(750);

        }

        onRequest = false;
    }

    public void OnMarketPurchaseCancelled(PurchasableVirtualItem pvi)
    {
        onRequest = false;
    }
}

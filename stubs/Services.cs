// Stand-ins for the analytics (Google Analytics v4), push (OneSignal), store (Soomla, OneStore's response types)
// and image-effect (Blur) SDKs. Analytics log each event; push keeps the opened handler so the host can open a
// notification; the store answers unpaid (cancelled): only code among the tests may make it pay.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventHitBuilder
{
    internal string category, action, label;
    public EventHitBuilder SetEventCategory(string c) { category = c; return this; }
    public EventHitBuilder SetEventAction(string a) { action = a; return this; }
    public EventHitBuilder SetEventLabel(string l) { label = l; return this; }
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void StartSession() { Host.Write("[analytics] StartSession"); }
    public void StopSession() { Host.Write("[analytics] StopSession"); }
    public void LogEvent(EventHitBuilder b) { Host.Write("[analytics] " + b.category + "/" + b.action + "/" + b.label); }
    public void LogEvent(string category, string action, string label, long value) { Host.Write("[analytics] " + category + "/" + action + "/" + label + "/" + value); }
}

public class OSNotificationPayload
{
    public string body, title;
    public Dictionary<string, object> additionalData;
}
public class OSNotification { public OSNotificationPayload payload = new OSNotificationPayload(); }

public class OneSignal
{
    public enum LOG_LEVEL { NONE, FATAL, ERROR, WARN, INFO, DEBUG, VERBOSE }
    public enum OSInFocusDisplayOption { None, InAppAlert, Notification }
    static Delegate opened;

    public class UnityBuilder
    {
        public UnityBuilder HandleNotificationOpened(Delegate h) { opened = h; return this; }
        public UnityBuilder InFocusDisplaying(OSInFocusDisplayOption o) { return this; }
        public void EndInit() { Host.Write("[push] init"); }
    }
    /// <summary>
    /// appId and projectNumber are ignored in this stub, and neither InFocusDisplaying nor EndInit
    /// registers anything; the OneSignal SDK uses the app id to register the device for push.
    /// </summary>
    public static UnityBuilder StartInit(string appId, string projectNumber) { return new UnityBuilder(); }
    public static void SetLogLevel(LOG_LEVEL log, LOG_LEVEL visual) { }

    /// <summary>The host opens a notification (the game's OSNotificationOpenedResult): what the device does when the player taps one.</summary>
    public static bool Open(object result)
    {
        Host.Write("[push] opened");
        if (opened == null) return false;
        opened.DynamicInvoke(result);
        return true;
    }
}


namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }
    public abstract class PurchaseType { }
    public class PurchaseWithMarket : PurchaseType
    {
        public string productId;
        public double price;
        public PurchaseWithMarket(string productId, double price) { this.productId = productId; this.price = price; }
    }
    public abstract class VirtualItem
    {
        public string Name, Description, ItemId;
        public string ID { get { return ItemId; } }
        protected VirtualItem(string name, string description, string itemId) { Name = name; Description = description; ItemId = itemId; }
    }
    public abstract class PurchasableVirtualItem : VirtualItem
    {
        public PurchaseType PurchaseType;
        protected PurchasableVirtualItem(string n, string d, string id, PurchaseType p) : base(n, d, id) { PurchaseType = p; }
    }
    public abstract class VirtualGood : PurchasableVirtualItem
    {
        protected VirtualGood(string n, string d, string id, PurchaseType p) : base(n, d, id, p) { }
    }
    public class SingleUseVG : VirtualGood { public SingleUseVG(string n, string d, string id, PurchaseType p) : base(n, d, id, p) { } }
    public class VirtualCurrency : VirtualItem { public VirtualCurrency(string n, string d, string id) : base(n, d, id) { } }
    public class VirtualCurrencyPack : PurchasableVirtualItem { public VirtualCurrencyPack(string n, string d, string id, PurchaseType p) : base(n, d, id, p) { } }
    public class VirtualCategory { public string Name; }

    public static class StoreEvents
    {
        public delegate void MarketPurchase(PurchasableVirtualItem pvi, string token, Dictionary<string, string> payload);
        public static Action OnSoomlaStoreInitialized = delegate { };
        public static MarketPurchase OnMarketPurchase = delegate { };
        public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
    }

    public static class SoomlaStore
    {
        public static bool Initialized { get; internal set; }
        internal static IStoreAssets assets;
        public static void Initialize(IStoreAssets a) { assets = a; Initialized = true; Host.Write("[store] initialized"); StoreEvents.OnSoomlaStoreInitialized(); }
        public static void StartIabServiceInBg() { Host.Write("[store] IAB service started"); }
        public static void StopIabServiceInBg() { Host.Write("[store] IAB service stopped"); }
    }

    public static class StoreInventory
    {
        /// <summary>Tests alone may set this: the market's answer to the next purchase. Unset, it is unpaid.</summary>
        public static Func<PurchasableVirtualItem, bool> Market = item => false;
        public static void BuyItem(string itemId)
        {
            // Only the goods list is searched, and an unknown id gives a cancelled event with a
            // null item; Soomla's BuyItem also finds currency packs and throws
            // VirtualItemNotFoundException for an unknown id.
            PurchasableVirtualItem item = SoomlaStore.assets == null ? null : Array.Find(SoomlaStore.assets.GetGoods(), g => g.ItemId == itemId);
            Host.Write("[store] BuyItem " + itemId);
            if (item != null && Market(item)) StoreEvents.OnMarketPurchase(item, "token", new Dictionary<string, string>());
            else StoreEvents.OnMarketPurchaseCancelled(item);
        }
    }
}

namespace IapResponse
{
    [Serializable] public class Result { public string code, message, txid, receipt; public int count; }
    [Serializable] public class Response { public string api_version, identifier, method; public Result result = new Result(); }
}
namespace IapVerifyReceipt
{
    [Serializable] public class VerifyReceipt { public int status; public string detail, message; }
}

namespace UnityStandardAssets.ImageEffects
{
    public class Blur : MonoBehaviour { public int iterations = 3; }
}

namespace UnityEngine
{
    /// <summary>The engine's Social API (sign-in, achievements): nobody signs in here.</summary>
    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();
        public class LocalUser
        {
            /// <summary>
            /// authenticated is fixed at false here, whatever the platform; the engine's Social API
            /// reports the active platform's sign-in state.
            /// </summary>
            public bool authenticated { get { return false; } }
            /// <summary>
            /// This stub calls the callback with false on every call; the engine's Social API
            /// passes the platform's sign-in result.
            /// </summary>
            public void Authenticate(Action<bool> done) { Host.Write("[social] Authenticate: not signed in"); done(false); }
        }
        public static void ShowAchievementsUI() { Host.Write("[social] ShowAchievementsUI"); }
        /// <summary>
        /// Progress always reports false in this stub and nothing is recorded, unlike the engine's
        /// Social API, which reports to the signed-in platform.
        /// </summary>
        public static void ReportProgress(string id, double progress, Action<bool> done) { Host.Write("[social] ReportProgress " + id + " " + progress + ": not signed in"); done(false); }
    }
}

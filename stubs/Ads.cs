// Stand-ins for the ad SDKs (AdColony, InMobi, Facebook Audience Network, Unity Ads, Tnk): each call is logged.
// Loads report loaded; the rewarded video (UnityEngine.Advertisements) reports Finished; AdColony has no video;
// the Tnk exit ad reports its load, then failure to show, to the handler object named in prepareInterstitialAd.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
    public delegate void V4VCResultDelegate(bool success, string name, int amount);
    public static V4VCResultDelegate OnV4VCResult;
    public static void Configure(string version, string appId, params string[] zones) { Host.Write("[ads] AdColony.Configure"); }
    /// <summary>
    /// Always false in this stub, whatever the zone, whereas the real AdColony SDK answers from the
    /// videos it has cached for that zone.
    /// </summary>
    public static bool IsV4VCAvailable(string zone) { return false; }
    public static bool ShowV4VC(bool popup, string zone) { Host.Write("[ads] AdColony.ShowV4VC"); return false; }
}

public enum InMobiAdPosition { TOP_CENTER, BOTTOM_CENTER }
public static class InMobiAndroidManager
{
    public static event Action onInterstitialLoadedEvent;
    internal static void Loaded() { if (onInterstitialLoadedEvent != null) onInterstitialLoadedEvent(); }
}
public static class InMobiAndroid
{
    public static void init(string accountId, Dictionary<string, string> info) { Host.Write("[ads] InMobi.init"); }
    public static void createBanner(long placement, string id, InMobiAdPosition pos, int w, int h, int refresh, object a, object b) { Host.Write("[ads] InMobi.createBanner " + id); }
    public static void loadBanner(string id) { Host.Write("[ads] InMobi.loadBanner " + id); }
    public static void destroyBanner(string id) { Host.Write("[ads] InMobi.destroyBanner " + id); }
    /// <summary>
    /// The loaded event fires inside this call, before it returns, whereas the real InMobi SDK
    /// loads over the network and raises it later.
    /// </summary>
    public static void loadInterstitial(long placement, string id, object a, object b) { Host.Write("[ads] InMobi.loadInterstitial " + id); InMobiAndroidManager.Loaded(); }
    public static void showInterstitial(string id) { Host.Write("[ads] InMobi.showInterstitial " + id); }
}

namespace AudienceNetwork
{
    public enum AdSize { BANNER_HEIGHT_50, BANNER_HEIGHT_90, RECTANGLE_HEIGHT_250 }
    public delegate void FBAdViewBridgeCallback();
    public delegate void FBAdViewBridgeErrorCallback(string error);
    public static class AdSettings { public static void AddTestDevice(string id) { Host.Write("[ads] AdSettings.AddTestDevice " + id); } }

    public class AdView : IDisposable
    {
        readonly string placement;
        public FBAdViewBridgeCallback AdViewDidLoad, AdViewWillLogImpression, AdViewDidClick;
        public FBAdViewBridgeErrorCallback AdViewDidFailWithError;
        public AdView(string placement, AdSize size) { this.placement = placement; }
        public void Register(GameObject go) { }
        /// <summary>
        /// AdViewDidLoad runs before LoadAd returns, and AdViewDidFailWithError is never raised
        /// here, whereas the real Audience Network reports either one later, once the request
        /// completes.
        /// </summary>
        public void LoadAd() { Host.Write("[ads] AdView.LoadAd " + placement); if (AdViewDidLoad != null) AdViewDidLoad(); }
        public bool Show(double y) { Host.Write("[ads] AdView.Show " + y); return true; }
        public bool Show(AdPosition pos) { Host.Write("[ads] AdView.Show " + pos); return true; }
        public void Dispose() { Host.Write("[ads] AdView.Dispose"); }
    }
    public enum AdPosition { TOP, BOTTOM }

    public class InterstitialAd : IDisposable
    {
        readonly string placement;
        public FBAdViewBridgeCallback InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick;
        public FBAdViewBridgeErrorCallback InterstitialAdDidFailWithError;
        public InterstitialAd(string placement) { this.placement = placement; }
        public void Register(GameObject go) { }
        /// <summary>
        /// InterstitialAdDidLoad runs before LoadAd returns and InterstitialAdDidFailWithError is
        /// never raised, unlike the real SDK, which reports later from the network.
        /// </summary>
        public void LoadAd() { Host.Write("[ads] InterstitialAd.LoadAd " + placement); if (InterstitialAdDidLoad != null) InterstitialAdDidLoad(); }
        public bool Show() { Host.Write("[ads] InterstitialAd.Show " + placement); return true; }
        public void Dispose() { }
    }
}

namespace AudienceNetwork.Utility
{
    public interface IAdUtilityBridge
    {
        double deviceWidth();
        double deviceHeight();
        double width();
        double height();
        double convert(double deviceSize);
        void prepare();
    }
    /// <summary>The Android bridge asks the device; here the device is the engine's Screen.</summary>
    public class AdUtilityBridgeAndroid : IAdUtilityBridge
    {
        public double deviceWidth() { return Screen.width; }
        public double deviceHeight() { return Screen.height; }
        public double width() { return Screen.width / (Screen.dpi / 160.0); }
        public double height() { return Screen.height / (Screen.dpi / 160.0); }
        public double convert(double deviceSize) { return deviceSize / (Screen.dpi / 160.0); }
        public void prepare() { }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }
    public class ShowOptions { public Action<ShowResult> resultCallback; }
    public static class Advertisement
    {
        public static void Initialize(string appId, bool testMode) { Host.Write("[ads] UnityAds.Initialize"); }
        /// <summary>
        /// Always ready in this stub, whereas real Unity Ads returns false until an ad for the zone
        /// has been downloaded.
        /// </summary>
        public static bool IsReady(string zone) { return true; }
        public static void Show(string zone, ShowOptions options)
        {
            Host.Write("[ads] UnityAds.Show " + zone);
            // The callback runs before Show returns; in real Unity Ads it comes only after the
            // player closes the ad.
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }
}

/// <summary>
/// Tnk's handler base class. It stands in the global namespace so that a script with both
/// "using System;" and "using TnkAd;" finds this EventHandler first.
/// </summary>
public class EventHandler : MonoBehaviour
{
    public virtual void onClose(int type) { }
    public virtual void onFailure(int errCode) { }
    public virtual void onLoad() { }
    public virtual void onShow() { }
}

namespace TnkAd
{
    public class Plugin
    {
        public static readonly Plugin Instance = new Plugin();
        string handler;
        public void prepareInterstitialAd(string placement, string handlerName)
        {
            handler = handlerName;
            Host.Write("[ads] Tnk.prepareInterstitialAd " + placement);
            Host.After(0, () => Report("onLoad", null));
        }
        public void showInterstitialAd(string placement)
        {
            Host.Write("[ads] Tnk.showInterstitialAd " + placement);
            Report("onFailure", -1);
        }
        void Report(string message, object arg)
        {
            GameObject go = handler == null ? null : GameObject.Find(handler);
            if (go != null) go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}

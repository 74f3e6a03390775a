/*
 * Sets up ad networks, push notifications, analytics and social login once in Start, then offers
 * calls the rest of the game uses for those services. For rewarded video, ShowVideoAds stores
 * success and fail callbacks in fields, picks AdColony or Unity Ads by readiness and chance, and
 * the chosen network's result handler later calls one of them. For interstitials, the load call
 * picks InMobi or Audience Network; each network sets its own ready flag and raises
 * FB_InMobi_InterstitialLoaded, and the show call uses up those flags. Banner size depends on the
 * screen diagonal. Opened push notifications add coins, gems or heroes through
 * Syverio_DataManager, and the GoogleAnalytics_ methods log events through _analyticsV4.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace IxtaVan
{
/// <summary>
/// GetInstance finds this component in the scene, and Start keeps its GameObject alive across scene
/// loads, so the SDK callbacks it registers stay in place.
/// </summary>
public class Syverio_AdsManager : MonoBehaviour
{
    /// <summary>
    /// Passed to Unity Ads Initialize as its test-mode flag; nothing else here reads it.
    /// </summary>
    private bool m_isTestMode = false;

    /// <summary>
    /// Cached by GetInstance after the first successful scene search.
    /// </summary>
    private static Syverio_AdsManager instance;

    /// <summary>
    /// The current Audience Network interstitial. LoadFacebookInterstitial disposes the previous
    /// one before replacing it, and ShowFacebookInterstitial shows it only after its load delegate
    /// has set isLoaded.
    /// </summary>
    private AudienceNetwork.InterstitialAd interstitialAd;

    /// <summary>
    /// Public and set from outside this class. Start calls StartSession on it without a null check,
    /// so it must be assigned before Start runs; OnApplicationQuit does check it for null.
    /// </summary>
    public GoogleAnalyticsV4 _analyticsV4;

    public delegate void FI_InterstitialLoaded();  //대리자 선언(메서드의 틀을 만든것)
    /// <summary>
    /// Raised when either interstitial network reports a loaded ad: by the InMobi event handler set
    /// up in Start and by the Audience Network load delegate. A null value means nothing is
    /// listening.
    /// </summary>
    public FI_InterstitialLoaded FB_InMobi_InterstitialLoaded;   //대리자 변수

    /// <summary>
    /// Ready flag for the InMobi interstitial. The load event sets it, and it is cleared when a new
    /// load starts and after a show, so InterstitialShow never shows the same ad twice.
    /// </summary>
    private bool _isInterstitial = false;

    /// <summary>
    /// Audience Network counterpart of _isInterstitial: set in InterstitialAdDidLoad and cleared by
    /// ShowFacebookInterstitial.
    /// </summary>
    private bool isLoaded = false;

    /// <summary>
    /// Holds the last result passed to SetSocialLogin's callback; ShowAchivement asks SocialManager
    /// directly instead of reading this.
    /// </summary>
    private bool _isSocialLogin = false;

    /// <summary>
    /// Finds the scene's instance the first time and caches it. If none exists it logs an error and
    /// returns null, so a caller that chains a call onto the result will throw.
    /// </summary>
    public static Syverio_AdsManager GetInstance()
    {
        if (!instance)
        {
            instance = FindObjectOfType(typeof(Syverio_AdsManager)) as Syverio_AdsManager;
            if (!instance)
            {
                Debug.LogError("Singleton Error");
                return null;
            }
        }
        return instance;
    }

    private string adcolony_Android_AppID = "YOUR_ADCOLONY_ANDROID_APP_ID";
    private string adcolony_Ios_AppID = "YOUR_ADCOLONY_IOS_APP_ID";

    private string adcolony_androidZone = "YOUR_ADCOLONY_ANDROID_ZONE_ID";
    private string adcolony_iosZone = "YOUR_ADCOLONY_IOS_ZONE_ID";

    private string unityAds_Android_AppID = "YOUR_UNITY_ADS_ANDROID_GAME_ID";
    private string unityAds_Ios_AppID = "YOUR_UNITY_ADS_IOS_GAME_ID";
    private string unityAds_zoneID = "rewardedVideo";

    /// <summary>
    /// One options object is shared by every Unity Ads show. Start attaches OnAdsShowResultCallBack
    /// to it, so results only reach the handler for shows made after Start.
    /// </summary>
    private UnityEngine.Advertisements.ShowOptions _ShowOpt = new UnityEngine.Advertisements.ShowOptions();

    private string Inmobi_Android_AccountID = "YOUR_INMOBI_ANDROID_ACCOUNT_ID";
    private string Inmobi_Ios_AccountID = "YOUR_INMOBI_IOS_ACCOUNT_ID";

    private long Inmobi_Banner_Android_PlacementID = 0;
    private long Inmobi_Banner_Ios_PlacementID = 0;

    private long Inmobi_Interstitial_Android_PlacementID = 0;
    private long Inmobi_Interstitial_Ios_PlacementID = 0;

    private void Start()
    {
        // Keeps this object, and the SDK callbacks registered below, alive when scenes change.
        DontDestroyOnLoad(this.gameObject);

        // AdColony gets the Android app and zone IDs. Reward results arrive in OnV4VCResult, which
        // routes them to the callbacks stored by ShowVideoAds.
        AdColony.Configure("1.0", adcolony_Android_AppID, adcolony_androidZone);
        AdColony.OnV4VCResult = OnV4VCResult;

        // Unity Ads is initialized with the Android game ID and the test-mode flag.
        UnityEngine.Advertisements.Advertisement.Initialize(unityAds_Android_AppID, m_isTestMode);

        _ShowOpt.resultCallback = OnAdsShowResultCallBack;

        // InMobi reports interstitial loads through this event; the handler marks the ad ready and
        // passes the news on through FB_InMobi_InterstitialLoaded.
        InMobiAndroidManager.onInterstitialLoadedEvent += () =>
        {
            _isInterstitial = true;

            if (FB_InMobi_InterstitialLoaded != null)
            {
                FB_InMobi_InterstitialLoaded();
            }
        };

        // Fixed demographic values handed to InMobi at init.
        Dictionary<string, string> _demographicInfo = new Dictionary<string, string>();
        _demographicInfo.Add("age", "20");
        _demographicInfo.Add("gender", "GENDER_MALE");

        InMobiAndroid.init(Inmobi_Android_AccountID, _demographicInfo);

        // Opened notifications are routed to the static HandleNotificationOpened, and
        // notifications that arrive while the app is in focus are displayed as notifications.
        var builder = OneSignal.StartInit(Onesignal_AppID, Onesignal_googleProjectNum);

        builder.HandleNotificationOpened(HandleNotificationOpened)
            .InFocusDisplaying(OneSignal.OSInFocusDisplayOption.Notification)
            .EndInit();

        // Fails if _analyticsV4 has not been assigned.
        GoogleAnalytics_StartSession();

        InAppManager.GetInstance().SetSmoolaStore();

        // Starts a social login attempt; its result lands in _isSocialLogin.
        SetSocialLogin();
    }

    /// <summary>
    /// Shows only when AdColony reports a V4VC ad ready in the Android zone. Otherwise it does
    /// nothing, and no fail callback fires from this path.
    /// </summary>
    public void ShowAdcolony()
    {
        if(AdColony.IsV4VCAvailable(adcolony_androidZone))
        {
            AdColony.ShowV4VC(false, adcolony_androidZone);
        }
    }

    private bool isAdcolony()
    {
        return AdColony.IsV4VCAvailable(adcolony_androidZone);
    }

    /// <summary>
    /// Does not check readiness itself (ShowVideoAds does that); the outcome reaches
    /// OnAdsShowResultCallBack through _ShowOpt.
    /// </summary>
    public void ShowUnityAds()
    {
        UnityEngine.Advertisements.Advertisement.Show(unityAds_zoneID, _ShowOpt);
    }

    private bool isUnityAds()
    {
        return UnityEngine.Advertisements.Advertisement.IsReady(unityAds_zoneID);
    }

    /// <summary>
    /// Callbacks for the current rewarded video. ShowVideoAds stores them, and OnV4VCResult or
    /// OnAdsShowResultCallBack invokes them. They stay set afterwards, so a result from a later
    /// direct ShowAdcolony or ShowUnityAds call reuses them.
    /// </summary>
    Success _Success;
    Fail _Fail;

    public delegate void Success();
    public delegate void Fail();

    /// <summary>
    /// The callbacks are stored before showing because the networks report results later, through
    /// their own handlers, and those handlers read the fields.
    /// </summary>
    public void ShowVideoAds(Success success, Fail fail)
    {
        _Success = success;
        _Fail = fail;

        // The integer overload of Range excludes the max, so this is 0 or 1. It is only used for a
        // 50/50 pick when both networks are ready.
        int _random = UnityEngine.Random.Range(0, 2);

        // Readiness is checked before choosing. If neither network is ready, fail is called at
        // once instead of waiting for a network result.
        if(isAdcolony() && isUnityAds())
        {
            if (_random == 0)
            {
                ShowAdcolony();
            }

            else if (_random == 1)
            {
                ShowUnityAds();
            }
        }

        else if(isAdcolony())
        {
            ShowAdcolony();
        }

        else if(isUnityAds())
        {
            ShowUnityAds();
        }

        else if (_Fail != null)
        {
            _Fail();
        }
    }

    /// <summary>
    /// The current Audience Network banner. Each FaceBookBannerCreate replaces it, and
    /// FaceBookBannerExit disposes it.
    /// </summary>
    private AudienceNetwork.AdView adView;

    private string FacebookBanner_Android_PlacementID = "YOUR_FACEBOOK_BANNER_ANDROID_PLACEMENT_ID";
    private string FacebookBanner_Ios_PlacementID = "YOUR_FACEBOOK_BANNER_IOS_PLACEMENT_ID";
    private string FacebookInterstitial_Android_PlacementID = "YOUR_FACEBOOK_INTERSTITIAL_ANDROID_PLACEMENT_ID";
    private string FacebookInterstitial_Ios_PlacementID = "YOUR_FACEBOOK_INTERSTITIAL_IOS_PLACEMENT_ID";

    public void FaceBookBannerCreate()
    {
        // Optionally add Test Devices.
        AudienceNetwork.AdSettings.AddTestDevice("YOUR_TEST_DEVICE_ID_1");
        AudienceNetwork.AdSettings.AddTestDevice("YOUR_TEST_DEVICE_ID_2");
        AudienceNetwork.AdSettings.AddTestDevice("YOUR_TEST_DEVICE_ID_3");
        AudienceNetwork.AdSettings.AddTestDevice("YOUR_TEST_DEVICE_ID_4");

        AudienceNetwork.AdView _adview = null;

        // Devices over 6.5 inches diagonal get the height-90 banner and others the height-50 one.
        // The load delegate repeats the same test, so the height passed to Show matches the chosen
        // size.
        if (DeviceDiagonalSizeInInches() > 6.5f)
        { 
            _adview = new AudienceNetwork.AdView(FacebookBanner_Android_PlacementID, AudienceNetwork.AdSize.BANNER_HEIGHT_90);
        }

        else
        {
            _adview = new AudienceNetwork.AdView(FacebookBanner_Android_PlacementID, AudienceNetwork.AdSize.BANNER_HEIGHT_50);
        }

        // Stored in the field so that the load delegate and FaceBookBannerExit work on this same
        // view.
        adView = _adview;

        adView.Register(this.gameObject);

        // The banner is shown only once it has loaded, never straight after LoadAd.
        adView.AdViewDidLoad = () =>
        {
            if(DeviceDiagonalSizeInInches() > 6.5f)
            {
                adView.Show(90);
            }
            else
            {
                adView.Show(50);
            }
        };
        _adview.AdViewDidFailWithError = (error) =>
        {
        };
        _adview.AdViewWillLogImpression = () =>
        {
        };
        _adview.AdViewDidClick = () =>
        {
        };
        // Sends the request; nothing appears until AdViewDidLoad fires.
        _adview.LoadAd();
    }

    public void FaceBookBannerExit()
    {
        if (adView != null)
            adView.Dispose();
    }

    /// <summary>
    /// True from BannerCreate until BannerShow(false). It stops a second "ban1" banner from being
    /// created.
    /// </summary>
    private bool isBanner = false;

    public void BannerCreate()
    {
        if (isBanner == false)
        {
            if (DeviceDiagonalSizeInInches() > 6.5f)
            {
                // A 728x90 banner on large screens and 320x50 otherwise, both at bottom centre
                // under the id "ban1" that load and destroy also use.
                InMobiAndroid.createBanner(Inmobi_Banner_Android_PlacementID, "ban1", InMobiAdPosition.BOTTOM_CENTER, 728, 90, 30, null, null);
            }

            else
            {
                InMobiAndroid.createBanner(Inmobi_Banner_Android_PlacementID, "ban1", InMobiAdPosition.BOTTOM_CENTER, 320, 50, 30, null, null);
            }

            // Invoke finds BannerOn by name and runs it 0.7 seconds later to load the banner. The
            // flag is set right away, so calls made during that delay do not create another
            // banner.
            Invoke("BannerOn", 0.7f);
            isBanner = true;
        }
    }

    private void BannerOn()
    {
        BannerShow(true);
    }

    /// <summary>
    /// Passing true loads "ban1" without checking isBanner. Passing false destroys the banner only
    /// if one was created, then clears isBanner so BannerCreate can build it again.
    /// </summary>
    public void BannerShow(bool _isShow)
    {
        if (_isShow == true)
        {
            InMobiAndroid.loadBanner("ban1");
        }

        else
        {
            if(isBanner == true)
            {
                InMobiAndroid.destroyBanner("ban1");
                isBanner = false;
            }
        }
    }

    public void FB_InMobi_InterstitialLoad()
    {
        // OneStoreCheck must exist in the scene, because its GetInstance result is used without a
        // null check. When its flag is true the roll is fixed at 0, so only InMobi loads;
        // otherwise each network has an even chance.
        int _random = OneStoreCheck.GetInstance()._OneStoreCheck == true ? 0 : UnityEngine.Random.Range(0, 2);

        if (_random == 0)
        {
            InterstitialLoad();
        }
        else
        {
            LoadFacebookInterstitial();
        }
    }

    /// <summary>
    /// Both show methods are called, and each acts only if its own ready flag is set, so the call
    /// does nothing for a network with no ad flagged as loaded.
    /// </summary>
    public void FB_InMobi_InterstitialShow()
    {
        InterstitialShow();
        ShowFacebookInterstitial();
    }

    public void InterstitialLoad()
    {
        // Cleared before loading so InterstitialShow cannot act on a ready flag left over from an
        // earlier ad while this one loads.
        _isInterstitial = false;

        InMobiAndroid.loadInterstitial(Inmobi_Interstitial_Android_PlacementID, "interstitial1", null, null);
    }

    public void InterstitialShow()
    {
        // Cleared after showing, so a second call does nothing until the next load event.
        if (_isInterstitial == true)
        {
            InMobiAndroid.showInterstitial("interstitial1");
            _isInterstitial = false;
        }
    }

    /// <summary>
    /// AdColony 보상형 비디오 결과를 받아옴
    /// success - 성공여부
    /// name - 보상
    /// amount - 수량
    /// </summary>
    void OnV4VCResult(bool success, string name, int amount)
    {
        // The reward name and amount are ignored. Success calls _Success and failure calls _Fail,
        // each only if it is set.
        if (success == true)
        {
            if (_Success != null)
            {
                _Success();
            }
        }
        else
        {
            if (_Fail != null)
            {
                _Fail();
            }
        }
    }

    void OnAdsShowResultCallBack(UnityEngine.Advertisements.ShowResult result)
    {
        // Only Finished counts as success. Skipped and Failed both call _Fail, so skipping a video
        // gives no reward.
        if (result == UnityEngine.Advertisements.ShowResult.Finished)
        {
            if (_Success != null)
            {
                _Success();
            }
        }
        else
        {
            if (_Fail != null)
            {
                _Fail();
            }
        }
    }

    /// <summary>
    /// Turns pixel sizes into inches by dividing by Screen.dpi, then takes the hypotenuse. For
    /// example, 1080x1920 at 480 dpi gives 2.25 by 4 inches and a diagonal of about 4.59, which is
    /// under the 6.5 cutoff, so the smaller banners are used.
    /// </summary>
    public float DeviceDiagonalSizeInInches()
    {
        // If Screen.dpi is 0, these divisions give infinity, and the screen is then treated as
        // large.
        float screenWidth = Screen.width / Screen.dpi;
        float screenHeight = Screen.height / Screen.dpi;
        float diagonalInches = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));

        return diagonalInches;
    }

    public void Tnk_CloseAds()
    {
        TnkAd.Plugin.Instance.prepareInterstitialAd("on_exit", "testHandler");
    }

    private string Onesignal_AppID = "YOUR_ONESIGNAL_APP_ID";
    private string Onesignal_googleProjectNum = "YOUR_GOOGLE_PROJECT_NUMBER";

    /// <summary>
    /// Static, because OneSignal calls it directly. It reads the notification's custom data and
    /// stores rewards through Syverio_DataManager.Shard.
    /// </summary>
    public static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
        OSNotificationPayload payload = result.notification.payload;

        // Get notification message
        string message = payload.body;

        // Get the action ID of the selected button
        string action = result.action.actionID;
        // Custom key/value data. Two layouts are handled: a "stacked_notifications" list of such
        // dictionaries, or the reward keys placed directly in dict.
        Dictionary<string, object> dict = payload.additionalData;

        // Abort if notification has no additionalData aka custom fields or "key/value pairs"
        if (dict == null)
            return;
        else
        {
            if (dict.ContainsKey("stacked_notifications"))
            {
                // The casts expect a List<object> whose items are each Dictionary<string, object>;
                // any other shape throws InvalidCastException.
                List<object> stack_datas = (List<object>)dict["stacked_notifications"];

                // Each stacked notification is applied in turn, so two stacked Coin entries of 10
                // add 20 in total.
                foreach (Dictionary<string, object> notiObject in stack_datas)
                {
                    foreach (KeyValuePair<string, object> entry in notiObject)
                    {
                        // The stored text and the payload value are both parsed with int.Parse and
                        // added. For example, stored "120" plus 30 saves "150". If nothing is
                        // stored, the payload value is saved as it is. Both must be integer text.
                        if (entry.Key == "Coin")
                        {
                            string _coin = Syverio_DataManager.Shard.Load_Data("Coin");
                            if (_coin != null)
                                Syverio_DataManager.Shard.Save_Data("Coin", (int.Parse(_coin) + int.Parse(entry.Value.ToString())).ToString());
                            else
                                Syverio_DataManager.Shard.Save_Data("Coin", entry.Value.ToString());
                        }
                        // Gem follows the same add-or-set rule as Coin.
                        if (entry.Key == "Gem")
                        {
                            string _gem = Syverio_DataManager.Shard.Load_Data("Gem");
                            if (_gem == null)
                                Syverio_DataManager.Shard.Save_Data("Gem", entry.Value.ToString());
                            else
                                Syverio_DataManager.Shard.Save_Data("Gem", (int.Parse(_gem) + int.Parse(entry.Value.ToString())).ToString());
                        }
                        // Hero values "1" to "6" each set one character key to "True"; any other
                        // value is ignored.
                        if (entry.Key == "Hero")
                        {
                            if (entry.Value.ToString() == "1")
                            {
                                Syverio_DataManager.Shard.Save_Data("Flora", "True");
                            }
                            else if (entry.Value.ToString() == "2")
                            {
                                Syverio_DataManager.Shard.Save_Data("Hook", "True");
                            }
                            else if (entry.Value.ToString() == "3")
                            {
                                Syverio_DataManager.Shard.Save_Data("Skull", "True");
                            }
                            else if (entry.Value.ToString() == "4")
                            {
                                Syverio_DataManager.Shard.Save_Data("Baba", "True");
                            }
                            else if (entry.Value.ToString() == "5")
                            {
                                Syverio_DataManager.Shard.Save_Data("Heath", "True");
                            }
                            else if (entry.Value.ToString() == "6")
                            {
                                Syverio_DataManager.Shard.Save_Data("Tolphine", "True");
                            }
                        }
                    }
                }
            }
            else
            {
                // The single-notification layout applies the same Coin, Gem and Hero rules
                // directly to dict.
                if (dict.ContainsKey("Coin"))
                {
                    string _coin = Syverio_DataManager.Shard.Load_Data("Coin");
                    if (_coin != null)
                        Syverio_DataManager.Shard.Save_Data("Coin", (int.Parse(_coin) + int.Parse(dict["Coin"].ToString())).ToString());
                    else
                        Syverio_DataManager.Shard.Save_Data("Coin", dict["Coin"].ToString());
                }
                if (dict.ContainsKey("Gem"))
                {
                    string _gem = Syverio_DataManager.Shard.Load_Data("Gem");
                    if (_gem == null)
                        Syverio_DataManager.Shard.Save_Data("Gem", dict["Gem"].ToString());
                    else
                        Syverio_DataManager.Shard.Save_Data("Gem", (int.Parse(_gem) + int.Parse(dict["Gem"].ToString())).ToString());
                }
                if (dict.ContainsKey("Hero"))
                {
                    if (dict["Hero"].ToString() == "1")
                    {
                        Syverio_DataManager.Shard.Save_Data("Flora", "True");
                    }
                    else if (dict["Hero"].ToString() == "2")
                    {
                        Syverio_DataManager.Shard.Save_Data("Hook", "True");
                    }
                    else if (dict["Hero"].ToString() == "3")
                    {
                        Syverio_DataManager.Shard.Save_Data("Skull", "True");
                    }
                    else if (dict["Hero"].ToString() == "4")
                    {
                        Syverio_DataManager.Shard.Save_Data("Baba", "True");
                    }
                    else if (dict["Hero"].ToString() == "5")
                    {
                        Syverio_DataManager.Shard.Save_Data("Heath", "True");
                    }
                    else if (dict["Hero"].ToString() == "6")
                    {
                        Syverio_DataManager.Shard.Save_Data("Tolphine", "True");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds a new interstitial, releases the old one, registers it with this GameObject, sets its
    /// delegates and starts loading. Showing happens separately in ShowFacebookInterstitial.
    /// </summary>
    public void LoadFacebookInterstitial()
    {
        // Create the interstitial unit with a placement ID (your placement may be different).
        AudienceNetwork.InterstitialAd _interstitial = null;

        _interstitial = new AudienceNetwork.InterstitialAd(FacebookInterstitial_Android_PlacementID);

        // Disposed before the field is overwritten, so the replaced ad's resources are released.
        if (interstitialAd != null)
            interstitialAd.Dispose();
        interstitialAd = _interstitial;

        // Assign the event handler methods (described below).
        interstitialAd.Register(this.gameObject);

        // Set delegates to get notified on changes in interstitial ad state.
        interstitialAd.InterstitialAdDidLoad = () => {
            // Marks the ad ready for ShowFacebookInterstitial and notifies the shared loaded
            // delegate.
            isLoaded = true;

            if (FB_InMobi_InterstitialLoaded != null)
            {
                FB_InMobi_InterstitialLoaded();
            }
        };
        _interstitial.InterstitialAdDidFailWithError = (error) =>
        {
        };
        _interstitial.InterstitialAdWillLogImpression = () =>
        {
        };
        _interstitial.InterstitialAdDidClick = () =>
        {
        };

        // Initiate the request to load the ad.
        interstitialAd.LoadAd();
    }

    public void ShowFacebookInterstitial()
    {
        // Show only when the ad is loaded.
        if (isLoaded)
        {
            interstitialAd.Show();
            // Cleared after showing, so the same ad is not shown again; another
            // LoadFacebookInterstitial is needed first.
            isLoaded = false;
        }
        else
            Debug.Log("Ad not loaded. Click load to request an ad.");
    }

    /// <summary>
    /// 게임 시작
    /// </summary>
    public void GoogleAnalytics_StartSession()
    {
        // Starts the analytics session that OnApplicationQuit stops.
        _analyticsV4.StartSession();
    }

    /// <summary>
    /// 인게임(게임 시작)
    /// </summary>
    public void GoogleAnalytics_InGame_Start()
    {
        // All in-game events use the category "GameStart" and differ only by action and label.
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("GameStart").SetEventAction("TapToStart"));
    }

    /// <summary>
    /// 인게임(천사 출현)
    /// </summary>
    public void GoogleAnalytics_InGame_ShowAngel()
    {
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("GameStart").SetEventAction("AngelShow"));
    }

    /// <summary>
    /// 인게임(천사 보상 비디오)
    /// </summary>
    public void GoogleAnalytics_InGame_Angel_VideoReward()
    {
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("GameStart").SetEventAction("AngelTaps").SetEventLabel("VideoAds"));
    }

    /// <summary>
    /// 인게임(천사 보상 즉시)
    /// </summary>
    public void GoogleAnalytics_InGame_Angel_RealTimeReward()
    {
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("GameStart").SetEventAction("AngelTaps").SetEventLabel("RealTime"));
    }

    /// <summary>
    /// 인게임(팝업 젬획특)
    /// </summary>
    public void GoogleAnalytics_InGame_GatGEM(int _gem)
    {
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("GameStart").SetEventAction("GetGEM").SetEventLabel(_gem.ToString()));
    }

    /// <summary>
    /// 인게임(재도전)
    /// </summary>
    public void GoogleAnalytics_InGame_Restart()
    {
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("GameStart").SetEventAction("Restart"));
    }

    /// <summary>
    /// 인게임(부활_보상형 비디오)
    /// </summary>
    public void GoogleAnalytics_InGame_Continue_VideoAds()
    {
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("GameStart").SetEventAction("Continue").SetEventLabel("UseVideo"));
    }

    /// <summary>
    /// 인게임(부활_젬 사용)
    /// </summary>
    public void GoogleAnalytics_InGame_Continue_GEM()
    {
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("GameStart").SetEventAction("Continue").SetEventLabel("UseGem"));
    }

    /// <summary>
    /// 인게임(스테이지 이벤트 완료)
    /// </summary>
    public void GoogleAnalytics_InGame_Item_OverStage(int stageIndex)
    {
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("GameStart").SetEventAction("Item_OverStage").SetEventLabel(stageIndex.ToString()));
    }

    /// <summary>
    /// 인게임(캐릭터별 거리 측정)
    /// </summary>
    public void GoogleAnalytics_InGame_CharacterDistance(string _name, int _skillLv, int _distane)
    {
        // The level is logged one above the argument, so 0 becomes "Lv1".
        _skillLv++;

        // Zero or negative distances log nothing.
        if (_distane <= 0)
            return;

        // Sorts the distance into 100-wide ranges starting at 1. For example, 250 gives gap1 2,
        // gap2 50 and start 201, so the label is "201~300"; 50 gives "1~100".
        int gap1 = _distane / 100;
        int gap2 = _distane % 100;
        int startValue = 1;

        if (gap1 > 0)
        {
            startValue += gap1 * 100;
        }

        // Exact multiples of 100 go in the range below: 200 gives start 201 minus 100, which is
        // 101, so the label is "101~200".
        if (gap1 > 0 && gap2 == 0)
        {
            startValue -= 100;
        }

        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("Distance_" + _name).SetEventAction("Lv" + _skillLv).SetEventLabel(startValue.ToString() + "~" + (startValue + 99)));
    }

    /// <summary>
    /// 인게임(캐릭터별 골드 습득)
    /// </summary>
    public void GoogleAnalytics_InGame_CharacterGold(string _name, int _skillLv, int _gold)
    {
        // Uses the same scheme as CharacterDistance with 20-wide ranges under the category
        // "GelGold_" plus the name. For example, 45 gives "41~60", 40 gives "21~40" and 7 gives
        // "1~20".
        _skillLv++;

        if (_gold <= 0)
            return;

        int gap1 = _gold / 20;
        int gap2 = _gold % 20;
        int startValue = 1;

        if (gap1 > 0)
        {
            startValue += gap1 * 20;
        }

        if (gap1 > 0 && gap2 == 0)
        {
            startValue -= 20;
        }

        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("GelGold_" + _name).SetEventAction("Lv" + _skillLv).SetEventLabel(startValue.ToString() + "~" + (startValue + 19)));
    }

    /// <summary>
    /// 메뉴(상점 방문)
    /// </summary>
    public void GoogleAnalytics_Menu_VisitStore()
    {
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("Store").SetEventAction("Visit"));
    }

    /// <summary>
    /// 메뉴(상점_IAP_젬구매_Yes)
    /// </summary>
    public void GoogleAnalytics_Menu_StoreBuyGemYes(int _gemIndex)
    {
        // PaymentResponse passes the gem amount (100, 300 or 750) here, so the action reads, for
        // example, "IAP_GEM300".
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("Store").SetEventAction("IAP_GEM" + _gemIndex.ToString()).SetEventLabel("YES"));
    }

    /// <summary>
    /// 메뉴(상점_IAP_젬구매_No)
    /// </summary>
    public void GoogleAnalytics_Menu_StoreBuyGemNo(int _gemIndex)
    {
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("Store").SetEventAction("IAP_GEM" + _gemIndex.ToString()).SetEventLabel("No"));
    }

    /// <summary>
    /// 메뉴(상점_젬으로 골드구매Yes)
    /// </summary>
    public void GoogleAnalytics_Menu_StoreBuyGoldYes(int _goldIndex)
    {
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("Store").SetEventAction("Buy_Gold" + _goldIndex.ToString()).SetEventLabel("YES"));
    }

    /// <summary>
    /// 메뉴(상점_젬으로 골드구매No)
    /// </summary>
    public void GoogleAnalytics_Menu_StoreBuyGoldNo(int _goldIndex)
    {
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("Store").SetEventAction("Buy_Gold" + _goldIndex.ToString()).SetEventLabel("No"));
    }

    /// <summary>
    /// 메뉴(해금 시도)
    /// </summary>
    public void GoogleAnalytics_Menu_Opened(string name)
    {
        // The name must not be null, because ToString is called on it.
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("Character").SetEventAction("Opened_" + name.ToString()));
    }

    /// <summary>
    /// These fixed variants log the same action strings that GoogleAnalytics_Menu_Opened would
    /// build for these names.
    /// </summary>
    public void GoogleAnalytics_Menu_Opened_Flora()
    {
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("Character").SetEventAction("Opened_Flora"));
    }
    public void GoogleAnalytics_Menu_Opened_Hook()
    {
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("Character").SetEventAction("Opened_Hook"));
    }
    public void GoogleAnalytics_Menu_Opened_Skull()
    {
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("Character").SetEventAction("Opened_Skull"));
    }
    public void GoogleAnalytics_Menu_Opened_Baba()
    {
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("Character").SetEventAction("Opened_Baba"));
    }
    public void GoogleAnalytics_Menu_Opened_Heath()
    {
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("Character").SetEventAction("Opened_Heath"));
    }
    public void GoogleAnalytics_Menu_Opened_Tolphine()
    {
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("Character").SetEventAction("Opened_Tolphine"));
    }
    public void GoogleAnalytics_Menu_Opened_Santa()
    {
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("Character").SetEventAction("Opened_Santa"));
    }
    public void GoogleAnalytics_Menu_Opened_Tina()
    {
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("Character").SetEventAction("Opened_Tina"));
    }
    public void GoogleAnalytics_Menu_Opened_ChunYang()
    {
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("Character").SetEventAction("Opened_ChunYang"));
    }
    public void GoogleAnalytics_Menu_Opened_Robo()
    {
        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("Character").SetEventAction("Opened_Robo"));
    }

    /// <summary>
    /// 메뉴(캐릭터_스킬 업그레이드)
    /// </summary>
    public void GoogleAnalytics_Menu_SkillLvUp(string _name, int _lv)
    {
        // The logged level is one above the argument: 2 becomes "to_3".
        _lv++;

        _analyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("Character").SetEventAction(_name +"_LvUp").SetEventLabel("to_" + _lv.ToString()));
    }



    // -------------------실험


    public void SetSocialLogin()
    {
        // SocialManager calls this back with the login result, which is stored in _isSocialLogin.
        SocialManager.GetInstance().LogIn(new Action<bool>((bool obj) =>
        {
            _isSocialLogin = obj;
        }));
    }

    public void ShowAchivement()
    {
        // When not logged in, this only starts a login; another call is needed to open the
        // achievements view after the login succeeds.
        if(SocialManager.GetInstance().isLogIn())
        {
            SocialManager.GetInstance().ShowAchievements();
        }
        else
        {
            SetSocialLogin();
        }
    }
    public void SetAchivement(int achievementIndex)
    {
        // Sets progress 100 on the achievement at achievementIndex, which must be a valid index
        // into AchievementIDs. The result callback ignores whether the update worked.
        SocialManager.GetInstance().SetProgress(SocialManager.GetInstance().AchievementIDs[achievementIndex], 100, new Action<bool>((bool obj)=> 
        {
            
        }));
    }

    public void TestAchivement()
    {
        // Sets progress 0.5 on AchievementIDs[1] and ignores the result.
        SocialManager.GetInstance().SetProgress(SocialManager.GetInstance().AchievementIDs[1], 0.5, new Action<bool>((bool obj) =>
        {

        }));
    }
    // 실험 끝-------------------


    void OnApplicationQuit()
    {
        // Ends the session started in Start. The null check lets the app quit even when no tracker
        // was assigned.
        if (_analyticsV4 != null) _analyticsV4.StopSession();
    }
}
}

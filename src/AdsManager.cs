/*
 * Wraps three ad networks, Google Mobile Ads, Chartboost and Unity Ads, behind one persistent
 * singleton component. Awake sets up the first instance only: it initializes AdMob, shows a banner
 * chosen by the two inspector enums, loads an AdMob interstitial and rewarded video, initializes
 * Unity Ads and caches a Chartboost interstitial. Each Show method tries one network and falls
 * back to another when nothing is ready, then requests a fresh ad for a later call. Reward
 * outcomes reach the game only through static flags on GameManager.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using ChartboostSDK;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
    [SerializeField]
    private string BannerAdId, InterstitialAdId,RewardedVideoId,UnityAdId;
    public enum BannerAt
    {
        Top,
        Bottom
    }
    public enum BannerSize
    {
        Smart,
        Simple
    }
    public BannerSize Banner_Size;
    public BannerAt Banner_Position;

    BannerView AdmobBanner;
    InterstitialAd AdmobInterstitial;
    RewardBasedVideoAd rewardBasedVideo;
    
    
    /// <summary>
    /// Returns the existing instance, or creates a GameObject with this component; AddComponent
    /// runs Awake at once, which stores the new component in instance before the getter returns it.
    /// </summary>
    public static AdsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("AdsManager").AddComponent<AdsManager>();
            }
            return instance;
        }
    }
    
    private static AdsManager instance;
    
    private void Awake()
    {
        // A second copy, such as one placed in a reloaded scene, is destroyed, so SDK setup and
        // event subscriptions run only once.
        if(instance)
            DestroyImmediate(gameObject);
        else
        {
            MobileAds.Initialize("YOUR_ADMOB_APP_ID");
			instance = this;
            
            
            
            // Keeps the single instance and its ad objects alive across scene loads.
            DontDestroyOnLoad(this.gameObject);
            
            // The four branches cover every combination of the two enums' defined values, so a
            // banner is created and shown at startup and AdmobBanner is set before HideBanner can
            // be called.
            if (Banner_Size == BannerSize.Simple && Banner_Position == BannerAt.Top)
            {
                UnityEngine.Debug.Log("Simple top");
                ShowBannerAtTop();
            }
            else if (Banner_Size == BannerSize.Simple && Banner_Position == BannerAt.Bottom)
            {
                UnityEngine.Debug.Log("Simple Bottom");
                ShowBannerAtBottom();
            }
            else if (Banner_Size == BannerSize.Smart && Banner_Position == BannerAt.Top)
            {
                UnityEngine.Debug.Log("smart top");
                ShowSmartBannerAtTop();
            }
            else if (Banner_Size == BannerSize.Smart && Banner_Position == BannerAt.Bottom)
            {
                UnityEngine.Debug.Log("smart Bottom");
                ShowSmartBannerAtBottom();
            }
            
            InitInterstitial();
            InitUnity();
            // RewardBasedVideoAd.Instance is the SDK's shared object; its handlers are attached
            // once here, and a first video is requested so one may be ready for the first
            // ShowRewardedVideoAd call.
            rewardBasedVideo = RewardBasedVideoAd.Instance;
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
            this.RequestRewardBasedVideo();

            Chartboost.cacheInterstitial(CBLocation.HomeScreen);
        }
    }

    

    #region Banner Ads
    public void InitSmartBannerAtTop()
    {
        // Destroys the previous banner before the field is overwritten, so repeated Show calls do
        // not leave earlier views alive.
        if (AdmobBanner != null) AdmobBanner.Destroy();
        AdmobBanner = new BannerView(BannerAdId, AdSize.SmartBanner, AdPosition.Top);

        AdRequest request = new AdRequest.Builder().Build();

        // Load the banner with the request.
        AdmobBanner.LoadAd(request);
    }
    public void InitSmartBannerAtBottom()
    {
        if (AdmobBanner != null) AdmobBanner.Destroy();
        AdmobBanner = new BannerView(BannerAdId, AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build(); AdmobBanner.LoadAd(request);
    }
    public void InitBannerAtTop()
    {
        if (AdmobBanner != null) AdmobBanner.Destroy();
        // Unlike the other three layouts, the simple top banner is anchored at TopLeft rather than
        // Top.
        AdmobBanner = new BannerView(BannerAdId, AdSize.Banner, AdPosition.TopLeft);
        AdRequest request = new AdRequest.Builder().Build(); AdmobBanner.LoadAd(request);
    }
    public void InitBannerAtBottom()
    {
        if (AdmobBanner != null) AdmobBanner.Destroy();
        AdmobBanner = new BannerView(BannerAdId, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build(); AdmobBanner.LoadAd(request);

    }
    /// <summary>
    /// Each Show call destroys the previous BannerView, builds a new one and replaces the field.
    /// </summary>
    public void ShowSmartBannerAtTop()
    {
        InitSmartBannerAtTop();
        AdmobBanner.Show();
        
    }
    public void ShowSmartBannerAtBottom()
    {
        InitSmartBannerAtBottom();
        AdmobBanner.Show();

    }
    public void ShowBannerAtTop()
    {
        InitBannerAtTop();
        AdmobBanner.Show();
    }
    public void ShowBannerAtBottom()
    {
        InitBannerAtBottom();
        AdmobBanner.Show();
    }
    public void HideBanner()
    {
        // Only hides the current view; a later Show call destroys it and builds a new one.
        AdmobBanner.Hide();
    }


    #endregion

    #region Interstitial Ad
    public void InitInterstitial()
    {
        if (AdmobInterstitial != null) AdmobInterstitial.Destroy();
        AdmobInterstitial = new InterstitialAd(InterstitialAdId);

        AdRequest request = new AdRequest.Builder().Build();

        AdmobInterstitial.LoadAd(request);
    }
    /// <summary>
    /// Fallback order is AdMob if loaded, else Chartboost; on that path a new AdMob interstitial is
    /// requested so a later call may find one ready.
    /// </summary>
    public void ShowInterstitial()
    {
        if (AdmobInterstitial.IsLoaded())
            AdmobInterstitial.Show();
        else
        {
            ShowChartBoostInterstitial();
            InitInterstitial();
        }
    }
    #endregion

    #region Rewarded video admob

    private void RequestRewardBasedVideo()
    {
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder()
            .Build();
        this.rewardBasedVideo.LoadAd(request, RewardedVideoId);
    }

    public event EventHandler<EventArgs> OnAdLoaded;
    public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
    public event EventHandler<EventArgs> OnAdOpening;
    public event EventHandler<EventArgs> OnAdStarted;
    public event EventHandler<EventArgs> OnAdClosed;
    public event EventHandler<Reward> OnAdRewarded;
    public event EventHandler<EventArgs> OnAdLeavingApplication;

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print(
            "User rewarded with: " + amount + " " + type);
        // Both rewarded paths, this AdMob callback and the Finished case of HandleShowResult,
        // report success through the same static GameManager flag.
        GameManager.IsAdWatch = true;
    }
    /// <summary>
    /// Falls back to the Unity rewarded placement when AdMob has no video loaded, and requests the
    /// next AdMob video whichever network was used.
    /// </summary>
    public void ShowRewardedVideoAd()
    {
        if (rewardBasedVideo.IsLoaded())
            rewardBasedVideo.Show();
        else 
            ShowUnityRewardedAd();

        RequestRewardBasedVideo();
    }

    #endregion

    #region Unity Ad
    public void InitUnity()
    {
        if (!Advertisement.isInitialized)
            Advertisement.Initialize(UnityAdId);
    }
    /// <summary>
    /// Shows the default Unity placement when ready; otherwise goes through the AdMob rewarded
    /// path, whose own fallback is the Unity rewarded placement, then calls InitUnity, which
    /// initializes only if not yet initialized.
    /// </summary>
    public void ShowUnityAd()
    {
        if (Advertisement.IsReady()) {
            Advertisement.Show();
        }
        else {
            ShowRewardedVideoAd();
            InitUnity();
        }
    }
    public void ShowUnityRewardedAd()
    {
       var options = new ShowOptions { resultCallback = HandleShowResult };

        // HandleShowResult receives the outcome for this placement only; the show in ShowUnityAd
        // passes no callback.
        Advertisement.Show("rewardedVideo", options);
    }

    private void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
    {
        // Failed and Skipped both set IsAdNotAvailable, so the game cannot tell them apart; only
        // Finished counts as watched.
        switch (result)
        {
            case UnityEngine.Advertisements.ShowResult.Failed:
                UnityEngine.Debug.LogError("The ad failed to be shown.");
                GameManager.IsAdNotAvailable = true;
                break;
            case UnityEngine.Advertisements.ShowResult.Skipped:
                UnityEngine.Debug.Log("The ad was skipped before reaching the end.");
                GameManager.IsAdNotAvailable = true;
                break;
            case UnityEngine.Advertisements.ShowResult.Finished:
                UnityEngine.Debug.Log("The ad was successfully shown.");
                GameManager.IsAdWatch = true;
                break;
        }
    }


    #endregion

    #region ChartboostSDK


    /// <summary>
    /// Shows the Chartboost interstitial if cached, else an AdMob one if loaded, and in every case
    /// asks Chartboost to cache another for the HomeScreen location.
    /// </summary>
    public void ShowChartBoostInterstitial()
    {
        if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
        {
            Chartboost.showInterstitial(CBLocation.HomeScreen);
        }
        else if (AdmobInterstitial.IsLoaded())
            AdmobInterstitial.Show();

        Chartboost.cacheInterstitial(CBLocation.HomeScreen);

    }
    /// <summary>
    /// Chain is Chartboost rewarded, then AdMob rewarded, then the Unity rewarded placement.
    /// </summary>
    public void ShowRewardedAdChartBoost()
    {
        if (Chartboost.hasRewardedVideo(CBLocation.HomeScreen))
        {
            Chartboost.showRewardedVideo(CBLocation.HomeScreen);

        }
        else ShowRewardedVideoAd();

    }
    #endregion

}

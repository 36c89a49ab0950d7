// Stand-in for the three ad SDKs the game calls: Google Mobile Ads (AdMob), Chartboost and Unity
// Ads. A plain local ad network, no server: a request with a non-empty ad unit or game id fills at
// once, an empty one never does, and with the environment variable ADS_NO_FILL set nothing fills.
// Showing an ad, or destroying a shown banner, writes a line naming the network and the kind.
using System;
using System.Collections.Generic;

namespace StandIn
{
    static class AdNetwork
    {
        public static bool Fills(string id) => !string.IsNullOrEmpty(id) && Environment.GetEnvironmentVariable("ADS_NO_FILL") == null;
        public static void Show(string network, string kind) => Console.WriteLine("[" + network + "] " + kind + " shown");

        public static void Reset()
        {
            GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
            ChartboostSDK.Chartboost.cached.Clear();
            UnityEngine.Advertisements.Advertisement.gameId = null;
        }
    }
}

namespace GoogleMobileAds.Api
{
    using StandIn;

    public static class MobileAds
    {
        /// <summary>
        /// Does nothing here, whereas the real MobileAds.Initialize starts the Google Mobile Ads
        /// SDK.
        /// </summary>
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("Banner"), SmartBanner = new AdSize("SmartBanner");
        readonly string name;
        AdSize(string name) { this.name = name; }
        public override string ToString() => name;
    }

    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdSize size;
        readonly AdPosition position;
        bool loaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId; size = adSize; this.position = position;
        }

        /// <summary>
        /// Loading fills or fails at once here, whereas the real SDKs load over the network and
        /// report later.
        /// </summary>
        public void LoadAd(AdRequest request) => loaded = AdNetwork.Fills(adUnitId);
        public void Show() { if (loaded) AdNetwork.Show("AdMob", size + " banner at " + position); }
        public void Hide() { if (loaded) Console.WriteLine("[AdMob] banner hidden"); }

        /// <summary>Removes the banner from the screen for good.</summary>
        public void Destroy()
        {
            if (loaded) Console.WriteLine("[AdMob] " + size + " banner at " + position + " destroyed");
            loaded = false;
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) => loaded = AdNetwork.Fills(adUnitId);
        public bool IsLoaded() => loaded;
        public void Destroy() => loaded = false;

        /// <summary>An interstitial is shown once; it must be loaded again after.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            AdNetwork.Show("AdMob", "interstitial");
        }
    }

    public class RewardBasedVideoAd
    {
        internal static RewardBasedVideoAd instance;
        bool loaded;

        public static RewardBasedVideoAd Instance => instance ?? (instance = new RewardBasedVideoAd());

        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;

        /// <summary>
        /// Both load events are raised synchronously inside LoadAd, whereas AdMob raises them
        /// later.
        /// </summary>
        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = AdNetwork.Fills(adUnitId);
            if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
        }

        public bool IsLoaded() => loaded;

        /// <summary>Plays the loaded video to its end and rewards the viewer.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            AdNetwork.Show("AdMob", "rewarded video");
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            // Every video shown plays to its end and pays a fixed reward of type Reward and amount
            // 1. With AdMob a viewer can close early, and the reward comes from the ad unit's
            // settings.
            OnAdRewarded?.Invoke(this, new Reward { Type = "Reward", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace ChartboostSDK
{
    using StandIn;

    public class CBLocation
    {
        public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public override string ToString() => name;
    }

    public static class Chartboost
    {
        internal static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

        public static void cacheInterstitial(CBLocation location)
        {
            if (AdNetwork.Fills(location.ToString())) cached.Add(location);
        }

        public static bool hasInterstitial(CBLocation location) => cached.Contains(location);

        public static void showInterstitial(CBLocation location)
        {
            if (cached.Remove(location)) AdNetwork.Show("Chartboost", "interstitial at " + location);
        }

        /// <summary>Nothing ever caches a rewarded video, so none is ready.</summary>
        public static bool hasRewardedVideo(CBLocation location) => false;

        /// <summary>
        /// The body is empty, so no video plays, unlike Chartboost.
        /// </summary>
        public static void showRewardedVideo(CBLocation location) { }
    }
}

namespace UnityEngine.Advertisements
{
    using StandIn;

    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        internal static string gameId;

        public static bool isInitialized => !string.IsNullOrEmpty(gameId);
        public static void Initialize(string gameId) => Advertisement.gameId = gameId;
        public static bool IsReady() => AdNetwork.Fills(gameId);
        public static void Show() => Show("video", null);

        public static void Show(string placementId, ShowOptions showOptions)
        {
            bool ready = IsReady();
            if (ready) AdNetwork.Show("Unity Ads", placementId);
            // The result is only ever Finished or Failed, never Skipped, which Unity Ads can
            // report.
            showOptions?.resultCallback?.Invoke(ready ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}

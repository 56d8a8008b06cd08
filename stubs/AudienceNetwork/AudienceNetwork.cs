// Stand-in for Facebook Audience Network (AudienceNetwork: AdView, InterstitialAd, RewardedVideoAd, NativeAd): loads succeed and a shown ad closes, callbacks come on the next frame through the registered GameObject (none once it is destroyed or the ad disposed); every show is logged.
using System;
using System.Collections;
using StandInServices;

namespace AudienceNetwork
{
    public delegate void FBAdViewBridgeCallback();
    public delegate void FBAdViewBridgeErrorCallback(string error);
    public delegate void FBInterstitialAdBridgeCallback();
    public delegate void FBInterstitialAdBridgeErrorCallback(string error);
    public delegate void FBRewardedVideoAdBridgeCallback();
    public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);
    public delegate void FBNativeAdBridgeCallback();
    public delegate void FBNativeAdBridgeErrorCallback(string error);

    public enum AdSize { BANNER_HEIGHT_50, BANNER_HEIGHT_90, RECTANGLE_HEIGHT_250 }

    /// <summary>Common part: placement, registered GameObject, disposal, deferred callbacks.</summary>
    public abstract class StandInAdBase : IDisposable
    {
        public string PlacementId { get; }
        protected UnityEngine.GameObject owner;
        protected bool disposed, loaded;
        protected StandInAdBase(string placementId) { PlacementId = placementId; }

        public void Register(UnityEngine.GameObject gameObject) { owner = gameObject; }
        public bool IsValid() { return loaded && !disposed; }
        public virtual void Dispose() { disposed = true; loaded = false; }

        /// <summary>Unity-style test: a disposed ad counts as absent.</summary>
        public static implicit operator bool(StandInAdBase ad) { return ad != null && !ad.disposed; }

        bool Alive => !disposed && (ReferenceEquals(owner, null) || owner != null);

        protected void Later(Action a) { ServiceHub.Defer(() => { if (Alive) a(); }); }

        /// <summary>
        /// In this stub, any non-empty placement id loads on the next deferred callback without a
        /// request, and only an empty id fails. The real Audience Network SDK fetches an ad and can
        /// report that none is available.
        /// </summary>
        protected void StartLoad(string kind, Action onLoaded, Action<string> onFailed)
        {
            ServiceHub.Log("AudienceNetwork", kind + " load " + PlacementId);
            Later(() =>
            {
                if (string.IsNullOrEmpty(PlacementId)) { onFailed?.Invoke("Invalid placement id"); return; }
                loaded = true;
                onLoaded?.Invoke();
            });
        }
    }

    public class AdView : StandInAdBase
    {
        public AdSize Size { get; }
        public FBAdViewBridgeCallback AdViewDidLoad;
        public FBAdViewBridgeCallback AdViewWillLogImpression;
        public FBAdViewBridgeErrorCallback AdViewDidFailWithError;
        public FBAdViewBridgeCallback AdViewDidClick;
        public double StandInY { get; private set; } = -1;

        public AdView(string placementId, AdSize size) : base(placementId) { Size = size; }

        public void LoadAd() { StartLoad("banner", () => AdViewDidLoad?.Invoke(), e => AdViewDidFailWithError?.Invoke(e)); }

        public bool Show(double y)
        {
            if (!IsValid()) { ServiceHub.Log("AudienceNetwork", "banner show ignored (not loaded) " + PlacementId); return false; }
            StandInY = y;
            ServiceHub.Log("AudienceNetwork", "banner shown " + PlacementId + " at y=" + y);
            Later(() => AdViewWillLogImpression?.Invoke());
            return true;
        }
    }

    public class InterstitialAd : StandInAdBase
    {
        public FBInterstitialAdBridgeCallback InterstitialAdDidLoad;
        public FBInterstitialAdBridgeCallback InterstitialAdWillLogImpression;
        public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError;
        public FBInterstitialAdBridgeCallback InterstitialAdDidClick;
        public FBInterstitialAdBridgeCallback InterstitialAdWillClose;
        public FBInterstitialAdBridgeCallback InterstitialAdDidClose;

        public InterstitialAd(string placementId) : base(placementId) { }

        public void LoadAd() { StartLoad("interstitial", () => InterstitialAdDidLoad?.Invoke(), e => InterstitialAdDidFailWithError?.Invoke(e)); }

        public bool Show()
        {
            if (!IsValid()) { ServiceHub.Log("AudienceNetwork", "interstitial show ignored (not loaded) " + PlacementId); return false; }
            loaded = false;
            ServiceHub.Log("AudienceNetwork", "interstitial shown " + PlacementId);
            Later(() => { InterstitialAdWillLogImpression?.Invoke(); InterstitialAdWillClose?.Invoke(); InterstitialAdDidClose?.Invoke(); });
            return true;
        }
    }

    public class RewardedVideoAd : StandInAdBase
    {
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidLoad;
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdWillLogImpression;
        public FBRewardedVideoAdBridgeErrorCallback RewardedVideoAdDidFailWithError;
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidClick;
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdComplete;
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdWillClose;
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidClose;

        public RewardedVideoAd(string placementId) : base(placementId) { }

        public void LoadAd() { StartLoad("rewarded video", () => RewardedVideoAdDidLoad?.Invoke(), e => RewardedVideoAdDidFailWithError?.Invoke(e)); }

        /// <summary>Plays the loaded video to its end: impression, complete (the reward), close.</summary>
        public bool Show()
        {
            if (!IsValid()) { ServiceHub.Log("AudienceNetwork", "rewarded video show ignored (not loaded) " + PlacementId); return false; }
            loaded = false;
            ServiceHub.Log("AudienceNetwork", "rewarded video shown " + PlacementId + " (completed, rewarded)");
            Later(() => { RewardedVideoAdWillLogImpression?.Invoke(); RewardedVideoAdComplete?.Invoke(); RewardedVideoAdWillClose?.Invoke(); RewardedVideoAdDidClose?.Invoke(); });
            return true;
        }
    }

    public class NativeAd : StandInAdBase
    {
        public FBNativeAdBridgeCallback NativeAdDidLoad;
        public FBNativeAdBridgeCallback NativeAdWillLogImpression;
        public FBNativeAdBridgeErrorCallback NativeAdDidFailWithError;
        public FBNativeAdBridgeCallback NativeAdDidClick;

        /// <summary>The stand-in ad has no creative, so these stay null and the image loaders have nothing to fetch.</summary>
        public string CoverImageURL { get; private set; }
        public string IconImageURL { get; private set; }
        public string Title { get; private set; } = string.Empty;
        public string Body { get; private set; } = string.Empty;

        public NativeAd(string placementId) : base(placementId) { }

        /// <summary>
        /// This stub ignores the clickable buttons and keeps only the GameObject, while the real
        /// SDK registers the buttons for clicks.
        /// </summary>
        public void RegisterGameObjectForImpression(UnityEngine.GameObject gameObject, params UnityEngine.UI.Button[] clickableButtons)
        {
            Register(gameObject);
        }

        public void LoadAd()
        {
            StartLoad("native", () => { NativeAdDidLoad?.Invoke(); Later(() => NativeAdWillLogImpression?.Invoke()); }, e => NativeAdDidFailWithError?.Invoke(e));
        }

        /// <summary>
        /// Both ignore the url and yield nothing, whereas the real SDK downloads the image and sets
        /// it on the ad.
        /// </summary>
        public IEnumerator LoadCoverImage(string url) { yield break; }
        public IEnumerator LoadIconImage(string url) { yield break; }
    }
}

using System;
using System.Collections;
using System.Threading.Tasks;
using Firebase.Messaging;
using Firebase.RemoteConfig;
using LitJson;
using UnityEngine;
using UnityEngine.Advertisements;

namespace ZALDATO
{
    /// <summary>
    /// Start-up of the ad SDK object and the members its other parts call: the singleton (THIS), the
    /// config and remote-config routines, SDK creation, banner show/hide and the SDK callbacks.
    /// </summary>
    public partial class ZALDATOScripts : MonoBehaviour
    {
        /// <summary>
        /// Online latch of the reconnect watcher (CheckInternetConnection2).
        /// </summary>
        private bool internetWasReachable;

        private void Awake()
        {
            THIS = this;
            DontDestroyOnLoad(gameObject);
            appVersionName = Application.version;
            menuPanel = gCanvasMoreGame;
            ZALDATOData.isPortrait = isPortrait;
            FirebaseMessaging.TokenReceived += OnFcmTokenReceived;
            FirebaseMessaging.MessageReceived += OnMessageReceived;
            StartCoroutine(CheckInternetConnection());
            StartCoroutine(GetRemoteConfigCoroutine());
        }

        /// <summary>
        /// Creates and loads every ad the config names, then marks the ads as loaded.
        /// </summary>
        private void InitializeSdks()
        {
            CreateAdmobBanner();
            LoadInterstitial();
            LoadRewardedVideo();
            InitInterstitialAd();
            InitRewardedVideoAd();
            CreateFbBanner();
            Advertisement.Initialize(ZALDATOKeyID.unityID);
            ZALDATOData.isConfigLoaded = true;
            ZALDATOData.isAdsLoaded = true;
        }

        /// <summary>
        /// Shows a banner: the house banner by houseBannerPercent, else the first ready network of
        /// lstBannerAds (1 AdMob, 3 Facebook).
        /// </summary>
        public void ShowBanner()
        {
            isBannerShown = true;
            if (UnityEngine.Random.Range(1, 100) <= ZALDATOData.houseBannerPercent)
            {
                SetHouseBannerActive(true);
                return;
            }
            foreach (int network in ZALDATOData.lstBannerAds)
            {
                if (network == 1 && adMobBannerReady)
                {
                    SetBannerVisibility(true);
                    return;
                }
                if (network == 3 && fbBannerEnabled)
                {
                    ShowFbBannerBottom();
                    return;
                }
            }
        }

        public void HideBanner()
        {
            isBannerShown = false;
            SetBannerVisibility(false);
            HideBannerCanvas();
        }

        /// <summary>
        /// Hides the house banner of the ad initializer.
        /// </summary>
        private void HideBannerCanvas()
        {
            SetHouseBannerActive(false);
        }

        private void SetHouseBannerActive(bool active)
        {
            ZALDATOInitAds initAds = FindObjectOfType<ZALDATOInitAds>();
            if (initAds != null && initAds.gBanner != null)
                initAds.gBanner.SetActive(active);
        }

        /// <summary>
        /// Result of a Unity rewarded video: a finished video grants the reward, a skipped one is
        /// reported closed by the user, a failed one as not available.
        /// </summary>
        private void OnUnityShowResult(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    if (RewardGranted != null)
                        RewardGranted();
                    break;
                case ShowResult.Skipped:
                    if (VideoClosed != null)
                        VideoClosed(AdNotice.SKIP_BY_USER);
                    break;
                case ShowResult.Failed:
                    if (AdFailed != null)
                        AdFailed(AdType.VIDEO, "Video ad is not available");
                    if (VideoClosed != null)
                        VideoClosed(AdNotice.VIDEO_NOT_AVAIABLE);
                    break;
            }
        }

        private void OnFbInterstitialLoaded()
        {
            fbInterstitialLoaded = true;
        }

        /// <summary>
        /// A push message: flags it and keeps its data for the bonus check.
        /// </summary>
        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            ZALDATOData.AddMessage();
            if (e.Message != null && e.Message.Data != null && e.Message.Data.Count > 0)
                ZALDATOData.SetDataValue(JsonMapper.ToJson(e.Message.Data));
        }

        private IEnumerator FetchRemoteConfig()
        {
            Task fetch = FirebaseRemoteConfig.FetchAsync(TimeSpan.Zero);
            while (!fetch.IsCompleted)
                yield return null;
            OnRemoteConfigFetched(fetch);
        }

        /// <summary>
        /// The ad config fetch (ConfigAds).
        /// </summary>
        private sealed class AdConfigLoader : LazyRoutine
        {
            internal ZALDATOScripts Owner;

            protected override IEnumerator Create()
            {
                return Owner.ConfigAds(null);
            }
        }

        /// <summary>
        /// The remote config fetch, continued by OnRemoteConfigFetched.
        /// </summary>
        private sealed class CoroutineIterator : LazyRoutine
        {
            internal ZALDATOScripts Owner;

            protected override IEnumerator Create()
            {
                return Owner.FetchRemoteConfig();
            }
        }
    }
}

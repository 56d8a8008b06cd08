/*
 * Shows ads from AdMob, Audience Network and Unity Ads, and writes Firebase Remote Config values
 * into stored bonus data. Each SDK's event handlers set readiness flags such as adMobBannerReady,
 * fbInterstitialLoaded and rewardEarned. The show methods read those flags before calling an SDK's
 * Show, so a handler must have run before the matching show does anything. ShowInterstitial takes
 * the main and fallback networks from ZALDATOData.lstAdNetworkOrder and tries the remaining
 * network last. Results reach the rest of the game only through the public events, and Update
 * polls reachability so a regained connection can trigger a reload.
 */
using System.Collections;
using System.Collections.Generic;
using Firebase.RemoteConfig;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using Facebook.Unity;
using System.Runtime.InteropServices;
using AudienceNetwork;
using System;
using UnityEngine.Advertisements;
using LitJson;
using Firebase.Messaging;
using Firebase.Analytics;
using SimpleJSON;

namespace ZALDATO
{
    public partial class ZALDATOScripts : MonoBehaviour
    {
        public static Action<AdConfig.AdFormat, string> actionClick;
        public AdType adType;
        private Dictionary<AdType, string> adTypeLabels = new Dictionary<AdType, string>();
        public static ZALDATOScripts THIS;

        public GameObject gCanvasMoreGame;
        public bool isPortrait;

        /// <summary>
        /// May be null, in which case HideMoreGamePanel returns at once; when set, it needs at
        /// least six children.
        /// </summary>
        private GameObject menuPanel;

        //--------------INTERSTITIAL ADMOB
        private GoogleMobileAds.Api.InterstitialAd adMobInterstitial;

        //--------------banner ADMOB
        private BannerView admobBanner;

        //----------Request AD
        private AdRequest admobAdRequest;

        //-----------REWARD VIDEO
        private RewardBasedVideoAd adMobRewardedVideo;

        //FB SETTINGS
        public AudienceNetwork.AdView fbAdView;
        public AudienceNetwork.InterstitialAd fbInterstitialAd;
        public RewardedVideoAd rewardedVideoFBAd;

        /// <summary>
        /// Readiness flag for the Audience Network interstitial. ShowFbInterstitialIfLoaded clears
        /// it after a show, and both unavailable handlers clear it on failure; ShowInterstitial
        /// checks it before any Facebook show.
        /// </summary>
        private bool fbInterstitialLoaded;
        private int retryCount;
        private int fetchAttempts;
        private string appVersionName;

        private bool isBannerShown;
        private bool isRewardPending;
        private bool isVideoReady;
        private bool isUnityReady;
        /// <summary>
        /// OnBannerAllowed sets this on load and OnBannerDisabledFlag clears it on failure. Both
        /// visibility methods do nothing while it is false, so Show or Hide is never called on a
        /// banner that has not loaded.
        /// </summary>
        private bool adMobBannerReady;
        private bool isBannerFailed;
        private bool fbBannerEnabled;
        private bool isEnabled;
        /// <summary>
        /// Set by OnAdmobRewardEarned and read by OnRewardedVideoClosed, which uses it to choose
        /// between granting the reward and the skip path.
        /// </summary>
        private bool rewardEarned;
        /// <summary>
        /// Used here as a pending-show marker: MarkPendingFbVideo sets it and ShowPendingFbVideo
        /// consumes it.
        /// </summary>
        private bool isOffline;

        /// <summary>
        /// The "__Internal" library name binds these functions to native code linked into the app
        /// binary itself, as Unity uses for iOS plugins. The entry points must exist there, or the
        /// first call fails at run time.
        /// </summary>
        [DllImport("__Internal", EntryPoint = "deviceModel")]
        private static extern string GetDeviceModel();

        [DllImport("__Internal", EntryPoint = "deviceSDK")]
        private static extern string GetDeviceSdk();

        [DllImport("__Internal", EntryPoint = "appVersion")]
        private static extern string AppVersion();

        /// <summary>
        /// Callers learn ad outcomes only through these events. Every raise in this class is
        /// guarded by a null check, so raising one with no subscribers does nothing.
        /// </summary>
        public event BonusCallback BonusReceived;
        public event AdTypeCallback InterstitialClosed;
        public event RewardGrantedHandler RewardGranted;
        public event AdResultCallback VideoClosed;
        public event AdCompletedHandler BannerEvent;
        public event AdFailedHandler AdFailed;
        public event AdLoadedHandler AdLoaded;

        /// <summary>
        /// Shows the ad only when the SDK reports it loaded; otherwise it returns quietly with no
        /// event, unlike ShowInterstitial, which raises AdFailed. adMobInterstitial must already be
        /// assigned, or the IsLoaded call throws.
        /// </summary>
        private void ShowAdmobInterstitialIfLoaded()
        {
            if (adMobInterstitial.IsLoaded())
            {
                adMobInterstitial.Show();
            }
        }

        /// <summary>
        /// Empty hook; calling it has no effect.
        /// </summary>
        private static void OnBeforeAdLoad()
        {
        }

        /// <summary>
        /// Returns a CoroutineIterator bound to this instance. Nothing runs until a caller passes
        /// it to StartCoroutine.
        /// </summary>
        private IEnumerator GetRemoteConfigCoroutine()
        {
            return new CoroutineIterator { Owner = this };
        }

        /// <summary>
        /// Continuation for a Remote Config fetch. On success it builds a Bonus from a literal key
        /// and the fetched remote string, then checks it against the record stored by ZALDATOData
        /// and may save it. BonusReceived fires only on the branch where a stored record exists and
        /// the comparison fails. Activation of fetched values follows, whatever the task result.
        /// </summary>
        private void OnRemoteConfigFetchedMessage(Task task)
        {
            // All three checks are needed, because IsCompleted is also true for canceled and
            // faulted tasks.
            if (!task.IsCanceled && !task.IsFaulted && task.IsCompleted)
            {
                Bonus bonus = new Bonus();
                bonus.key = "{}";
                bonus.value = FirebaseRemoteConfig.GetValue("Key", null).StringValue.ToString();
                string data = ZALDATOData.GetMessageData();
                // Parses the stored record with SimpleJSON. A missing field converts to a null
                // string, so the emptiness checks below treat it as empty.
                JSONNode node = JSON.Parse(data);
                // When this field is empty, the record counts as absent: it is overwritten with
                // the new bonus and no event is raised.
                if (string.IsNullOrEmpty(node["forceUpdate"]))
                {
                    ZALDATOData.SetDataValue(JsonMapper.ToJson(bonus));
                }
                else if (!string.IsNullOrEmpty(node["sdk"]))
                {
                    // Saves and notifies only when the stored fields do not both equal the new key
                    // and value. If the earlier field is set but this branch's field is empty,
                    // neither branch runs and nothing is saved.
                    if (!(node["39"].Equals(bonus.key) && node["setResultCallback"].Equals(bonus.value)))
                    {
                        ZALDATOData.SetDataValue(JsonMapper.ToJson(bonus));
                        if (BonusReceived != null)
                        {
                            BonusReceived.Invoke(bonus);
                        }
                    }
                }
            }

            ConfigInfo info = FirebaseRemoteConfig.Info;
            // Runs even after a failed or canceled task. ActivateFetched is called only when the
            // last fetch reported Success; any other status leaves the active config as it was.
            switch (info.LastFetchStatus)
            {
                case LastFetchStatus.Success:
                    FirebaseRemoteConfig.ActivateFetched();
                    break;
            }
        }

        /// <summary>
        /// The result depends on whether OnAdmobRewardEarned ran before the close. If it did, only
        /// RewardGranted is raised; if not, AdFailed and VideoClosed with SKIP_BY_USER are raised.
        /// A reload is requested in both cases, so the next show has an ad.
        /// </summary>
        private void OnRewardedVideoClosed(object sender, EventArgs args)
        {
            if (rewardEarned)
            {
                if (RewardGranted != null)
                {
                    RewardGranted.Invoke();
                }
            }
            else
            {
                if (AdFailed != null)
                {
                    AdFailed.Invoke(AdType.VIDEO, "You can't get reward when skipping");
                }
                if (VideoClosed != null)
                {
                    VideoClosed.Invoke(AdNotice.SKIP_BY_USER);
                }
            }
            LoadRewardedVideo();
        }

        public void InviteFriendsFb()
        {
            FBLogin.CallFBInviteFriend();
        }

        public void LogOutFacebook()
        {
            FB.LogOut();
        }

        /// <summary>
        /// Failure handler for the AdMob banner load. After this, both visibility setters ignore
        /// requests until a later load triggers OnBannerAllowed.
        /// </summary>
        private void OnBannerDisabledFlag(object sender, EventArgs args)
        {
            adMobBannerReady = false;
        }

        /// <summary>
        /// Public entry point for an immediate reachability check; it does the same work as one
        /// Update pass.
        /// </summary>
        public void CheckConnectionNow()
        {
            CheckInternetConnection2();
        }

        private IEnumerator GetConnectionCoroutine()
        {
            return new CoroutineIterator { Owner = this };
        }

        /// <summary>
        /// Only records that the reward was earned. The grant itself happens later, when
        /// OnRewardedVideoClosed sees the flag as the ad closes.
        /// </summary>
        public void OnAdmobRewardEarned(object sender, GoogleMobileAds.Api.Reward e)
        {
            string type = e.Type;
            double amount = e.Amount;
            rewardEarned = true;
        }

        private static void OnBeforeRewardShow()
        {
        }

        /// <summary>
        /// Shows the Audience Network rewarded video only if MarkPendingFbVideo ran since the last
        /// show. The flag is cleared after Show, so one mark produces one show.
        /// </summary>
        private void ShowPendingFbVideo()
        {
            if (isOffline)
            {
                rewardedVideoFBAd.Show();
                isOffline = false;
            }
        }

        public void FbShareNewFeed()
        {
            FBLogin.ShareFeedFB();
        }

        private static void OnBeforeBannerShow()
        {
        }

        /// <summary>
        /// Each request is built with default builder settings and no extra options.
        /// </summary>
        private AdRequest BuildAdRequest()
        {
            return new AdRequest.Builder().Build();
        }

        /// <summary>
        /// Behaves the same as SetBannerVisibilityAlt and does nothing until the banner has loaded.
        /// </summary>
        private void SetBannerVisibility(bool visible)
        {
            if (adMobBannerReady)
            {
                if (visible)
                {
                    admobBanner.Show();
                }
                else
                {
                    admobBanner.Hide();
                }
            }
        }

        /// <summary>
        /// Only the flag changes here; ad objects and Firebase subscriptions are released in
        /// OnDestroy.
        /// </summary>
        private void OnDisable()
        {
            isEnabled = false;
        }

        private void OnBeforeEventHandled(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// Disposes each Audience Network ad that exists and detaches the Firebase Messaging
        /// handlers. Without the unsubscription, those static events would keep calling into this
        /// destroyed component. fbAdView is tested with the implicit truth check, the other two
        /// with null checks.
        /// </summary>
        private void OnDestroy()
        {
            if (fbAdView)
            {
                fbAdView.Dispose();
            }
            if (fbInterstitialAd != null)
            {
                fbInterstitialAd.Dispose();
            }
            if (rewardedVideoFBAd != null)
            {
                rewardedVideoFBAd.Dispose();
            }
            FirebaseMessaging.MessageReceived -= OnMessageReceived;
            FirebaseMessaging.TokenReceived -= OnFcmTokenReceived;
        }

        private void OnAfterEventHandled(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// Clears the flag after showing, so the same loaded ad is not shown twice; a new load has
        /// to set it again.
        /// </summary>
        private void ShowFbInterstitialIfLoaded()
        {
            if (fbInterstitialLoaded)
            {
                fbInterstitialAd.Show();
                fbInterstitialLoaded = false;
            }
        }

        /// <summary>
        /// Runs every frame, but CheckInternetConnection2 acts only on a change from unreachable to
        /// reachable, so most frames only read the reachability state.
        /// </summary>
        public void Update()
        {
            CheckInternetConnection2();
        }

        /// <summary>
        /// Starts the next interstitial load before notifying listeners, so a listener that at once
        /// asks for another interstitial does so after the reload has begun.
        /// </summary>
        private void OnInterstitialEventClosed(object sender, EventArgs args)
        {
            LoadInterstitial();
            if (InterstitialClosed != null)
            {
                InterstitialClosed.Invoke(AdType.INTERSTITIAL);
            }
        }

        /// <summary>
        /// Same check-and-show as ShowAdmobInterstitialIfLoaded.
        /// </summary>
        private void ShowAdmobInterstitialIfReady()
        {
            if (adMobInterstitial.IsLoaded())
            {
                adMobInterstitial.Show();
            }
        }

        /// <summary>
        /// Raises VideoClosed with CLOSED and nothing else; unlike OnRewardedVideoClosed, no reward
        /// logic or reload runs here.
        /// </summary>
        private void OnVideoClosedEvent(object sender, EventArgs args)
        {
            if (VideoClosed != null)
            {
                VideoClosed.Invoke(AdNotice.CLOSED);
            }
        }

        /// <summary>
        /// Reports an app activation to the Facebook SDK, which must already be initialized with
        /// FB.Init before this call.
        /// </summary>
        private static void ActivateFacebookApp()
        {
            FB.ActivateApp();
        }

        private void OnBannerFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
        }

        private void OnFcmTokenReceived(object sender, TokenReceivedEventArgs token)
        {
        }

        private void MarkInitialized()
        {
            fbBannerEnabled = true;
        }

        /// <summary>
        /// Touches children 0, 1, 2 and 5, so menuPanel needs at least six children or GetChild
        /// throws. Child 1 ends inactive, and child 5 is switched on before the panel itself is
        /// hidden, so it is visible the next time the panel opens.
        /// </summary>
        private void HideMoreGamePanel()
        {
            if (menuPanel == null)
            {
                return;
            }
            menuPanel.transform.GetChild(1).gameObject.SetActive(true);
            menuPanel.transform.GetChild(1).gameObject.SetActive(false);
            menuPanel.transform.GetChild(0).gameObject.SetActive(false);
            menuPanel.transform.GetChild(2).gameObject.SetActive(false);
            menuPanel.transform.GetChild(5).gameObject.SetActive(true);
            menuPanel.SetActive(false);
        }

        private void OnInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
        }

        private static void OnBeforeInterstitialShow()
        {
        }

        public void FbInviteFriend()
        {
            FBLogin.CallFBInviteFriend();
        }

        /// <summary>
        /// Creates a standard-size AdMob banner anchored at the bottom, starts its load and hides
        /// it at once. It stays hidden until a visibility call arrives after OnBannerAllowed has
        /// set adMobBannerReady.
        /// </summary>
        private void CreateAdmobBanner()
        {
            admobBanner = new BannerView(ZALDATOKeyID.admobBannerID, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Bottom);
            if (OnInitialized != null)
            {
                // Notifies OnInitialized subscribers before the load request is sent.
                OnInitialized.Invoke("Show Request Banner");
            }
            admobBanner.LoadAd(BuildAdRequest());
            // A load failure is routed to OnBannerDisabledFlag and a success to OnBannerAllowed.
            admobBanner.OnAdFailedToLoad += OnBannerDisabledFlag;
            admobBanner.OnAdLoaded += OnBannerAllowed;
            admobBanner.Hide();
        }

        /// <summary>
        /// Uses the shared RewardBasedVideoAd singleton and passes the admobAdRequest field as it
        /// is, not a fresh BuildAdRequest result.
        /// </summary>
        private void LoadAdmobRewardedVideo()
        {
            adMobRewardedVideo = RewardBasedVideoAd.Instance;
            adMobRewardedVideo.LoadAd(admobAdRequest, ZALDATOKeyID.admobVideoID);
        }

        /// <summary>
        /// Calls InitInterstitialAd before raising InterstitialClosed. This is the same order as
        /// OnInterstitialEventClosed, but the reload goes through a different call.
        /// </summary>
        private void OnAdmobInterstitialClosed()
        {
            InitInterstitialAd();
            if (InterstitialClosed != null)
            {
                InterstitialClosed.Invoke(AdType.INTERSTITIAL);
            }
        }

        private static void OnBeforeVideoShow()
        {
        }

        /// <summary>
        /// Passes null to PromptForFBLogin.
        /// </summary>
        public void FbLogin()
        {
            FBLogin.GetInstace().PromptForFBLogin(null);
        }

        private void SetBannerVisibilityAlt(bool visible)
        {
            if (adMobBannerReady)
            {
                if (visible)
                {
                    admobBanner.Show();
                }
                else
                {
                    admobBanner.Hide();
                }
            }
        }

        /// <summary>
        /// Failure handler for the Audience Network interstitial. It marks the ad not loaded so
        /// ShowInterstitial skips it, clears isBannerFailed, and reports AdFailed for INTERSTITIAL.
        /// </summary>
        private void OnInterstitialUnavailable(string fbErrorMessage)
        {
            fbInterstitialLoaded = false;
            isBannerFailed = false;
            if (AdFailed != null)
            {
                AdFailed.Invoke(AdType.INTERSTITIAL, "Interstitial is not available");
            }
        }

        /// <summary>
        /// The next ShowPendingFbVideo call shows the rewarded video once.
        /// </summary>
        private void MarkPendingFbVideo()
        {
            isOffline = true;
        }

        /// <summary>
        /// Same flow as OnRemoteConfigFetchedMessage, with a different literal key, remote
        /// parameter name and stored field names. Keep the save and comparison logic of the two
        /// handlers in step when changing either one.
        /// </summary>
        private void OnRemoteConfigFetchedAlt(Task task)
        {
            if (!task.IsCanceled && !task.IsFaulted && task.IsCompleted)
            {
                Bonus bonus = new Bonus();
                bonus.key = "pn";
                bonus.value = FirebaseRemoteConfig.GetValue("05", null).StringValue.ToString();
                string data = ZALDATOData.GetMessageData();
                JSONNode node = JSON.Parse(data);
                if (string.IsNullOrEmpty(node[" in "]))
                {
                    ZALDATOData.SetDataValue(JsonMapper.ToJson(bonus));
                }
                else if (!string.IsNullOrEmpty(node["blockingConnect"]))
                {
                    if (!(node["Content-Type"].Equals(bonus.key) && node["()Lcom/google/android/gms/common/api/PendingResult;"].Equals(bonus.value)))
                    {
                        ZALDATOData.SetDataValue(JsonMapper.ToJson(bonus));
                        if (BonusReceived != null)
                        {
                            BonusReceived.Invoke(bonus);
                        }
                    }
                }
            }

            ConfigInfo info = FirebaseRemoteConfig.Info;
            switch (info.LastFetchStatus)
            {
                case LastFetchStatus.Success:
                    FirebaseRemoteConfig.ActivateFetched();
                    break;
            }
        }

        private void ShowAdmobInterstitialAlt()
        {
            if (adMobInterstitial.IsLoaded())
            {
                adMobInterstitial.Show();
            }
        }

        private static void OnBeforeBannerHide()
        {
        }

        /// <summary>
        /// Banner counterpart of OnInterstitialUnavailable: it sets isBannerFailed to true and
        /// reports AdFailed with AdType.BANNER. It also clears fbInterstitialLoaded, so after a
        /// banner failure ShowInterstitial skips the Audience Network interstitial until it is
        /// flagged loaded again.
        /// </summary>
        private void OnBannerUnavailable(string fbErrorMessage)
        {
            fbInterstitialLoaded = false;
            isBannerFailed = true;
            if (AdFailed != null)
            {
                AdFailed.Invoke(AdType.BANNER, "\\a");
            }
        }

        private void OnBannerAllowed(object sender, EventArgs args)
        {
            adMobBannerReady = true;
        }

        private static void OnBeforeFbInterstitial()
        {
        }

        /// <summary>
        /// Shows only when Advertisement.IsReady reports the checked placement ready. The result
        /// goes to HandleUnityShowResult, which turns it into InterstitialClosed or AdFailed.
        /// </summary>
        public void ShowUnityInterstitial2()
        {
            if (Advertisement.IsReady("margin"))
            {
                ShowOptions options = new ShowOptions { resultCallback = HandleUnityShowResult };
                Advertisement.Show("after", options);
            }
        }

        private void OnUnityEventHandled(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// Maps a Unity Ads show result to events. Finished calls Advertisement.Initialize again
        /// with the same ID and then raises InterstitialClosed; Skipped raises InterstitialClosed
        /// only; Failed raises AdFailed. The log line is written at error level for every result.
        /// </summary>
        private void HandleUnityShowResult(ShowResult result)
        {
            Debug.LogError("HandleShowinterstitial");
            switch (result)
            {
                case ShowResult.Finished:
                    Advertisement.Initialize(ZALDATOKeyID.unityID);
                    if (InterstitialClosed != null)
                    {
                        InterstitialClosed.Invoke(AdType.INTERSTITIAL);
                    }
                    break;
                case ShowResult.Skipped:
                    if (InterstitialClosed != null)
                    {
                        InterstitialClosed.Invoke(AdType.INTERSTITIAL);
                    }
                    break;
                case ShowResult.Failed:
                    if (AdFailed != null)
                    {
                        AdFailed.Invoke(AdType.INTERSTITIAL, "Interstitial is not available");
                    }
                    break;
            }
        }

        /// <summary>
        /// Detects the change in reachability using internetWasReachable as the last seen state.
        /// Example: several offline frames keep it false; on the first reachable frame it becomes
        /// true and one load path runs. Later reachable frames do nothing until an unreachable
        /// frame resets it.
        /// </summary>
        private void CheckInternetConnection2()
        {
            if (Application.internetReachability != NetworkReachability.NotReachable && !internetWasReachable)
            {
                internetWasReachable = true;
                // If any of the three ZALDATOData ad lists is empty, the data is fetched again
                // through the CheckInternetConnection coroutine. Only when all three have entries
                // does it go straight to reloading the rewarded video.
                if (ZALDATOData.lstVideo.Count == 0 || ZALDATOData.lstBannerAds.Count == 0 || ZALDATOData.lstAdNetworkOrder.Count == 0)
                {
                    StartCoroutine(CheckInternetConnection());
                }
                else
                {
                    LoadRewardedVideo();
                }
            }
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                internetWasReachable = false;
            }
        }

        /// <summary>
        /// Picks one interstitial to show. A house-ad roll comes first, then the network order: the
        /// first entry is the main network, the second the fallback, and the remaining network is
        /// tried last before AdFailed is raised.
        /// </summary>
        public void ShowInterstitial()
        {
            // UnityEngine.Random.Range with int arguments excludes the upper bound, so the roll is
            // 1 to 99. Example: houseInterstitialPercent 30 wins on 30 of 99 values, 0 never shows
            // the house ad, and 99 or more always does.
            if (UnityEngine.Random.Range(1, 100) <= ZALDATOData.houseInterstitialPercent)
            {
                ShowMyInterstitial();
                return;
            }

            // An empty order list skips every network and raises AdFailed. When the main network
            // has nothing ready, index 1 is read too, so the list then needs at least two entries.
            if (ZALDATOData.lstAdNetworkOrder.Count > 0)
            {
                // A first entry that matches no case falls to default, which shows nothing and
                // raises no AdFailed.
                switch (ZALDATOData.lstAdNetworkOrder[0])
                {
                    case (int)ZALDATOType.adNetwork.ADMOB: //Admob is main
                        if (adMobInterstitial.IsLoaded())
                        {
                            ShowAdmobInterstitialAlt();
                        }
                        else if (!adMobInterstitial.IsLoaded())
                        {
                            // A second entry that matches no case, including one equal to the main
                            // network, shows nothing and raises no AdFailed.
                            switch (ZALDATOData.lstAdNetworkOrder[1])
                            {
                                case (int)ZALDATOType.adNetwork.UNITY: //Unity is fallback
                                    // Every Unity Ads readiness check in this method uses the
                                    // "video" placement.
                                    if (Advertisement.IsReady("video"))
                                    {
                                        ShowUnityInterstitial();
                                    }
                                    else if (!Advertisement.IsReady("video") && fbInterstitialLoaded)
                                    {
                                        fbInterstitialAd.Show();
                                    }
                                    else if (!Advertisement.IsReady("video") && !fbInterstitialLoaded)
                                    {
                                        if (AdFailed != null)
                                        {
                                            AdFailed(AdType.INTERSTITIAL, "Interstitial ad is not available");
                                        }
                                    }
                                    break;
                                case (int)ZALDATOType.adNetwork.FACEBOOK: //Facebook is fallback
                                    if (fbInterstitialLoaded)
                                    {
                                        fbInterstitialAd.Show();
                                    }
                                    else if (!fbInterstitialLoaded && Advertisement.IsReady("video"))
                                    {
                                        ShowUnityInterstitial();
                                    }
                                    else if (!Advertisement.IsReady("video") && !fbInterstitialLoaded)
                                    {
                                        if (AdFailed != null)
                                        {
                                            AdFailed.Invoke(AdType.INTERSTITIAL, "Interstitial ad is not available");
                                        }
                                    }
                                    break;
                            }
                        }
                        break;
                    // Unity is tried first; the second entry decides whether AdMob or Facebook
                    // comes next, and the other one is tried last.
                    case (int)ZALDATOType.adNetwork.UNITY: //Unity is main
                        if (Advertisement.IsReady("video"))
                        {
                            ShowUnityInterstitial();
                        }
                        else if (!Advertisement.IsReady("video"))
                        {
                            switch (ZALDATOData.lstAdNetworkOrder[1])
                            {
                                case (int)ZALDATOType.adNetwork.ADMOB: //Admob is fallback
                                    if (adMobInterstitial.IsLoaded())
                                    {
                                        adMobInterstitial.Show();
                                    }
                                    else if (!adMobInterstitial.IsLoaded() && fbInterstitialLoaded)
                                    {
                                        fbInterstitialAd.Show();
                                    }
                                    else if (!adMobInterstitial.IsLoaded() && !fbInterstitialLoaded)
                                    {
                                        if (AdFailed != null)
                                        {
                                            AdFailed.Invoke(AdType.INTERSTITIAL, "Interstitial ad is not available");
                                        }
                                    }
                                    break;
                                case (int)ZALDATOType.adNetwork.FACEBOOK: //Facebook is fallback
                                    if (fbInterstitialLoaded)
                                    {
                                        fbInterstitialAd.Show();
                                    }
                                    else if (!fbInterstitialLoaded && adMobInterstitial.IsLoaded())
                                    {
                                        adMobInterstitial.Show();
                                    }
                                    else if (!fbInterstitialLoaded && !adMobInterstitial.IsLoaded())
                                    {
                                        if (AdFailed != null)
                                        {
                                            AdFailed.Invoke(AdType.INTERSTITIAL, "Interstitial ad is not available");
                                        }
                                    }
                                    break;
                            }
                        }
                        break;
                    // Facebook is tried first; whichever of AdMob or Unity is listed second is
                    // tried before the other.
                    case (int)ZALDATOType.adNetwork.FACEBOOK: //Facebook is main
                        if (fbInterstitialLoaded)
                        {
                            fbInterstitialAd.Show();
                        }
                        else if (!fbInterstitialLoaded) //FB Failed To Load
                        {
                            switch (ZALDATOData.lstAdNetworkOrder[1])
                            {
                                case (int)ZALDATOType.adNetwork.ADMOB: //Admob is fallback
                                    if (adMobInterstitial.IsLoaded())
                                    {
                                        adMobInterstitial.Show();
                                    }
                                    else if (!adMobInterstitial.IsLoaded() && Advertisement.IsReady("video"))
                                    {
                                        ShowUnityInterstitial();
                                    }
                                    else if (!adMobInterstitial.IsLoaded() && !Advertisement.IsReady("video"))
                                    {
                                        if (AdFailed != null)
                                        {
                                            AdFailed.Invoke(AdType.INTERSTITIAL, "Interstitial ad is not available");
                                        }
                                    }
                                    break;
                                case (int)ZALDATOType.adNetwork.UNITY: //Unity
                                    if (Advertisement.IsReady("video"))
                                    {
                                        ShowUnityInterstitial();
                                    }
                                    else if (!Advertisement.IsReady("video") && adMobInterstitial.IsLoaded())
                                    {
                                        adMobInterstitial.Show();
                                    }
                                    else if (!Advertisement.IsReady("video") && !adMobInterstitial.IsLoaded())
                                    {
                                        if (AdFailed != null)
                                        {
                                            AdFailed.Invoke(AdType.INTERSTITIAL, "Interstitial ad is not available");
                                        }
                                    }
                                    break;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                if (AdFailed != null)
                {
                    AdFailed.Invoke(AdType.INTERSTITIAL, "Interstitial ad is not available");
                }
            }
        }

        /// <summary>
        /// Sets up the rewarded video before asking it to load, then initializes Unity Ads with
        /// ZALDATOKeyID.unityID.
        /// </summary>
        private void InitializeAds3()
        {
            InitRewardedVideoAd();
            LoadRewardedVideo();
            Advertisement.Initialize(ZALDATOKeyID.unityID);
        }
    }
}

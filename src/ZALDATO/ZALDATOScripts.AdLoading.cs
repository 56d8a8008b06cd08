/*
 * Loads the ad configuration and sets up Audience Network interstitial and rewarded video ads for
 * this MonoBehaviour. ConfigAds is a coroutine that reads a bundled appconfig text asset when
 * offline. When online, it fetches JSON from the config endpoint, fills the shared ZALDATOData
 * ad-order lists, writes network IDs into ZALDATOKeyID and then calls InitializeSdks. The two Init
 * methods read those IDs when they build each ad, route the SDK callbacks to this class's handlers
 * and start a load. Closing a rewarded video raises RewardGranted and immediately loads a
 * replacement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

using SimpleJSON;

using AudienceNetwork;

namespace ZALDATO
{
	public partial class ZALDATOScripts : MonoBehaviour
        {
            /// <summary>
            /// Reads ZALDATOKeyID.fbInterID only at construction, so a later change to that ID
            /// affects only interstitials created after it. Registering with this GameObject comes
            /// before the delegates and LoadAd.
            /// </summary>
            private void InitInterstitialAd()
            {
                this.fbInterstitialAd = new InterstitialAd(ZALDATOKeyID.fbInterID);
                this.fbInterstitialAd.Register(base.gameObject);

                // Set delegates to get notified on changes or when the user interacts with the ad.
                this.fbInterstitialAd.InterstitialAdDidClose = delegate ()
                {
                    OnInterstitialDismissed();
                };
                this.fbInterstitialAd.InterstitialAdDidLoad = delegate ()
                {
                    OnFbInterstitialLoaded();
                };
                // The SDK's error string passes unchanged to OnInterstitialUnavailable.
                this.fbInterstitialAd.InterstitialAdDidFailWithError = delegate (string error)
                {
                    OnInterstitialUnavailable(error);
                };
                this.fbInterstitialAd.InterstitialAdWillLogImpression = delegate ()
                {
                    OnBeforeInterstitialShow();
                };

                this.fbInterstitialAd.InterstitialAdDidClick = delegate ()
                {
                    OnBeforeFbInterstitial();
                };
                // Initiate the request to load the ad.
                this.fbInterstitialAd.LoadAd();
            }

            private void HandleAdEvent(object sender, EventArgs args)
            {
            }

            /// <summary>
            /// Every close raises RewardGranted if anyone subscribes; the closed ad is then
            /// replaced so a video can be requested again.
            /// </summary>
            private void OnRewardedClosed()
            {
                if (RewardGranted != null)
                {
                    RewardGranted();
                }
                InitRewardedVideoAd();
            }

            /// <summary>
            /// Builds a new rewarded ad from the current fbVideoID and replaces the previous field
            /// value. ConfigAds may set that ID to null when the server's entry is blank.
            /// </summary>
            void InitRewardedVideoAd()
            {
                rewardedVideoFBAd = new RewardedVideoAd(ZALDATOKeyID.fbVideoID);
                rewardedVideoFBAd.Register(base.gameObject);

                // Set delegates to get notified on changes or when the user interacts with the ad.
                this.rewardedVideoFBAd.RewardedVideoAdDidLoad = delegate ()
                {
                    // A rewarded load reports through MarkPendingFbVideo, and a click calls
                    // OnBeforeRewardShow.
                    MarkPendingFbVideo();
                };
                this.rewardedVideoFBAd.RewardedVideoAdDidClose = delegate ()
                {
                    OnRewardedClosed();
                };
                this.rewardedVideoFBAd.RewardedVideoAdDidFailWithError = delegate (string error)
                {
                    OnRewardedVideoFailed(error);
                };
                this.rewardedVideoFBAd.RewardedVideoAdWillLogImpression = delegate ()
                {
                    OnBeforeVideoShow();
                };
                this.rewardedVideoFBAd.RewardedVideoAdDidClick = delegate ()
                {
                    OnBeforeRewardShow();
                };
                // Initiate the request to load the ad.
                this.rewardedVideoFBAd.LoadAd();
            }

        public class AdState
        {
            public bool IsEnabled;
            public string Message;
        }

        /// <summary>
        /// Both branches set internetWasReachable so other code can tell which source supplied the
        /// config.
        /// </summary>
        IEnumerator ConfigAds(Action isDone)
        {
           
            // Fresh lists on each run keep repeated calls from appending to an earlier ad order.
            ZALDATOData.lstAdNetworkOrder = new List<int>();
            ZALDATOData.lstVideo = new List<int>();
            ZALDATOData.lstBannerAds = new List<int>();

            if(Application.internetReachability == NetworkReachability.NotReachable)
            {
                internetWasReachable = false;
                // Offline, the config text comes from the appconfig asset under Resources, and no
                // ID fields are updated.
                TextAsset txt = Resources.Load<TextAsset>("appconfig");
                ZALDATOData.appConfig = txt.text;
            }
            else
            {
                internetWasReachable = true;

                Dictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add("pn", ZALDATOData.GamePackage);
                headers.Add("d", ZALDATOData.deviceID);
                // The request URL is the config base plus gameID plus "/configs". The pn and d
                // headers carry the package name and device ID.
                WWW www = new WWW(ZALDATOData.zaldatoGetAdsConfig + ZALDATOData.gameID + "/configs", null, headers);

                yield return www;
                string jsonRead = www.text;
                var rowData = JSON.Parse(jsonRead);
		// Every ID and order update below requires a non-empty result object.
		if (rowData["result"].Count > 0)
                {
                    if (rowData["result"]["extraConfigs"].Count > 0 && !string.IsNullOrEmpty(rowData["result"]["extraConfigs"]["whatever"]) && !rowData["result"]["extraConfigs"]["whatever"].ToString().Contains("whatever"))
                    {
                        ZALDATOData.appConfig = rowData["result"]["extraConfigs"].ToString();
                        // Banners go to the top only when adsPos contains "up". For example, "up"
                        // gives false, and "bottom" or any other value gives true.
                        ZALDATOData.isShowBannerBottom = (rowData["result"]["extraConfigs"]["adsPos"].ToString().Contains("up")) ? false : true;
                    }

                    // Only a message of exactly "success" applies the ad order and IDs.
                    if (!string.IsNullOrEmpty(rowData["message"]) && rowData["message"].Equals("success"))
                    {
                        for (int i = 0; i < rowData["result"]["adNetworkOrder"].Count; i++)
                        {
                            ZALDATOData.lstAdNetworkOrder.Add((int)rowData["result"]["adNetworkOrder"][i]);
                            ZALDATOData.lstVideo.Add((int)rowData["result"]["adNetworkOrder"][i]);
                            // Each network goes into both the general order and the video list,
                            // but START_APP is left out of the banner list. For example, an order
                            // of [START_APP, 2] yields a banner list of [2].
                            if ((int)rowData["result"]["adNetworkOrder"][i] != (int)ZALDATOType.adNetwork.START_APP)
                            {
                                ZALDATOData.lstBannerAds.Add((int)rowData["result"]["adNetworkOrder"][i]);
                            }
                        }
                        // Only the first ID in each array is used.
                        string admIdBanner = rowData["result"]["admobIds"]["banners"][0];
                        string admIdInter = rowData["result"]["admobIds"]["interstitials"][0];
                        string admIdVideo = rowData["result"]["admobIds"]["rewardedVideos"][0];
                        string fbIdBanner = rowData["result"]["fbAdIds"]["banners"][0];
                        string fbIdInter = rowData["result"]["fbAdIds"]["interstitials"][0];
                        string fbIdVideo = (!string.IsNullOrEmpty(rowData["result"]["fbAdIds"]["rewardedVideos"][0].ToString().Trim())) ? rowData["result"]["fbAdIds"]["rewardedVideos"][0] : null;
                        ZALDATOData.houseBannerPercent = (int)rowData["result"]["houseBannerPercent"];                        
                        ZALDATOData.houseInterstitialPercent = (int)rowData["result"]["houseInterstitialPercent"];
                        
                   
                        // An empty unityIds keeps the previously stored Unity ID.
                        ZALDATOKeyID.unityID = (!string.IsNullOrEmpty(rowData["result"]["unityIds"]))
                            ? rowData["result"]["unityIds"].Value : ZALDATOKeyID.unityID;

                        ZALDATOKeyID.admobBannerID = admIdBanner;
                        ZALDATOKeyID.admobInterID = admIdInter;
                        ZALDATOKeyID.admobVideoID = admIdVideo;
                        ZALDATOKeyID.fbBannerID = fbIdBanner;
                        ZALDATOKeyID.fbInterID = fbIdInter;
                        ZALDATOKeyID.fbVideoID = fbIdVideo;
                        retryCount = (int)rowData["result"]["latestVersion"];
                        fetchAttempts = ParseVersionNumber(rowData["result"]["latestVersionName"]);
                        // On Android, BannerEvent fires when the server's latest version name
                        // parses higher than this app's appVersionName.
                        if (Application.platform == RuntimePlatform.Android)
                        if (fetchAttempts > ParseVersionNumber(appVersionName) && BannerEvent != null)
                                BannerEvent();                        

                    }
                }
                // Runs only on the online path, after any IDs from the response are stored, so the
                // SDKs start with the fetched values.
                InitializeSdks();
            }
        }
	}
}

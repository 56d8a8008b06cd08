/*
 * Drives in-game ads across AdMob, Unity Ads and Facebook Audience Network, alongside a menu panel
 * and a remote-config bonus. Loaders wire ad-SDK callbacks into this component, and the show
 * methods pick a network from ZALDATOData.lstVideo, falling back to another network when the first
 * is not ready. Outcomes reach callers through the AdFailed, VideoClosed, RewardGranted,
 * InterstitialClosed and BonusReceived events. The rewardEarned flag is shared between the
 * started, rewarded and completion handlers. It carries a view's result from the SDK callbacks to
 * the point where the outcome is reported.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using GoogleMobileAds.Api;
using SimpleJSON;
using LitJson;
using Firebase.RemoteConfig;
using Facebook.Unity;


namespace ZALDATO
{
	public partial class ZALDATOScripts : MonoBehaviour
	{
		//
		// Fields
		//
		public event AdTypeHandler OnInitialized;

		//
		// Methods
		//
		public IEnumerator CheckInternetConnection()
		{
			// Returns a hand-built enumerator instead of a yield block. Owner gives that
			// enumerator a reference back to this component while a coroutine steps through it.
			return new AdConfigLoader { Owner = this };
		}

		/// <summary>
		/// Continuation for a Remote Config fetch. On a completed task it compares the remote
		/// "zaldato_game_bonus" value with the stored record and persists any change, then
		/// activates fetched values according to the fetch status.
		/// </summary>
		private void OnRemoteConfigFetched(Task fetchTask)
		{
			if (fetchTask.IsCanceled)
			{
			}
			else
			{
				if (fetchTask.IsFaulted)
				{
				}
				else
				{
					if (fetchTask.IsCompleted)
					{
						Bonus bonus = new Bonus();
						bonus.key = "zaldato_game_bonus";
						bonus.value = FirebaseRemoteConfig.GetValue("zaldato_game_bonus").StringValue.ToString();
						string messageData = ZALDATOData.GetMessageData();
						JSONNode jSONNode = JSON.Parse(messageData);
						// With no stored key, as on first run, the bonus is saved without raising
						// BonusReceived. For example, stored value "5" against remote "10" goes to
						// the branch below, which saves and raises the event.
						if (string.IsNullOrEmpty((string)jSONNode["key"]))
						{
							ZALDATOData.SetDataValue(JsonMapper.ToJson(bonus));
						}
						else
						{
							if (!string.IsNullOrEmpty((string)jSONNode["key"]))
							{
								if ((string)jSONNode["key"] != bonus.key || (string)jSONNode["value"] != bonus.value)
								{
									ZALDATOData.SetDataValue(JsonMapper.ToJson(bonus));
									if (BonusReceived != null)
									{
										BonusReceived(bonus);
									}
								}
							}
						}
					}
				}
			}
			// This runs whatever the task outcome was. Fetched values are activated only on
			// Success. Failure reasons and Pending are left as no-ops.
			ConfigInfo info = FirebaseRemoteConfig.Info;
			switch (info.LastFetchStatus)
			{
			case LastFetchStatus.Success:
				FirebaseRemoteConfig.ActivateFetched();
				break;
			case LastFetchStatus.Failure:
				switch (info.LastFetchFailureReason)
				{
				case FetchFailureReason.Error:
					break;
				case FetchFailureReason.Throttled:
					break;
				}
				break;
			case LastFetchStatus.Pending:
				break;
			}
		}

		private void LoadInterstitial()
		{
			// Each call builds a fresh InterstitialAd with its own handlers, replacing the
			// previous instance in adMobInterstitial.
			adMobInterstitial = new InterstitialAd(ZALDATOKeyID.admobInterID);
			adMobInterstitial.OnAdLoaded += new EventHandler<EventArgs>(HandleInterstitialLoaded);
			adMobInterstitial.OnAdClosed += new EventHandler<EventArgs>(OnInterstitialEventClosed);
			adMobInterstitial.OnAdFailedToLoad += new EventHandler<AdFailedToLoadEventArgs>(OnInterstitialFailedToLoad);
			adMobInterstitial.LoadAd(BuildAdRequest());
		}

		private void LoadRewardedVideo()
		{
			// RewardBasedVideoAd.Instance is a shared singleton. The isEnabled guard attaches the
			// handlers once, so repeated loads do not stack duplicate subscriptions that would
			// fire each event several times.
			adMobRewardedVideo = RewardBasedVideoAd.Instance;
			adMobRewardedVideo.LoadAd(BuildAdRequest(), ZALDATOKeyID.admobVideoID);
			if (!isEnabled)
			{
				adMobRewardedVideo.OnAdRewarded += new EventHandler<GoogleMobileAds.Api.Reward>(HandleRewardBasedVideoRewarded);
				adMobRewardedVideo.OnAdFailedToLoad += new EventHandler<AdFailedToLoadEventArgs>(OnBannerFailedToLoad);
				adMobRewardedVideo.OnAdClosed += new EventHandler<EventArgs>(OnRewardedVideoClosed);
				adMobRewardedVideo.OnAdStarted += new EventHandler<EventArgs>(HandleRewardedAdStarted);
				adMobRewardedVideo.OnAdLoaded += new EventHandler<EventArgs>(OnAfterEventHandled);
				adMobRewardedVideo.OnAdLeavingApplication += new EventHandler<EventArgs>(HandleRewardedAdLeftApp);
				isEnabled = true;
			}
		}

		private void HandleRewardedAdStarted(object sender, EventArgs args)
		{
			// Clears the flag when a view starts, so a reward from an earlier view cannot count
			// for this one. HandleRewardBasedVideoRewarded sets it back to true.
			rewardEarned = false;
		}

		private void HandleInterstitialLoaded(object sender, EventArgs args)
		{
		}

		private void OnInternetChecked(object sender, EventArgs args)
		{
			// Reports a finished rewarded view from rewardEarned: RewardGranted if the reward
			// callback fired, otherwise AdFailed plus VideoClosed(NO_CONNECTION). It then reloads
			// so the next video is ready.
			if (rewardEarned)
			{
				if (RewardGranted != null)
				{
					RewardGranted();
				}
			}
			else
			{
				if (AdFailed != null)
				{
					AdFailed(AdType.VIDEO, "sdk");
				}
				if (VideoClosed != null)
				{
					VideoClosed(AdNotice.NO_CONNECTION);
				}
			}
			LoadRewardedVideo();
		}

		private void OnFacebookResponse(IGraphResult result)
		{
		}

		public void HideMenuPanel()
		{
			// Toggles children by index, so menuPanel must have at least seven children or
			// GetChild throws.
			if (!(menuPanel == null))
			{
				menuPanel.transform.GetChild(1).gameObject.SetActive(false);
				menuPanel.transform.GetChild(2).gameObject.SetActive(true);
				menuPanel.transform.GetChild(3).gameObject.SetActive(true);
				menuPanel.transform.GetChild(6).gameObject.SetActive(false);
				menuPanel.SetActive(false);
			}
		}

		private void HandleRewardedAdLeftApp(object sender, EventArgs args)
		{
			// Leaving the app from a rewarded ad is reported as a skip by the user.
			if (VideoClosed != null)
			{
				VideoClosed(AdNotice.SKIP_BY_USER);
			}
		}

		private void ShowFbBannerTop()
		{
			if (fbBannerEnabled)
			{
				// Offset is half the screen height minus 50 when isShowBannerBottom is set,
				// otherwise 0. For example, height 1920 gives 910.
				fbAdView.Show(ZALDATOData.isShowBannerBottom ? (Screen.height / 2 - 50) : 0);
			}
		}

		private void ShowFbBannerBottom()
		{
			if (fbBannerEnabled)
			{
				// Subtracting -23 adds 23 after integer division. For example, 1920/7 = 274, plus
				// 23 gives 297.
				fbAdView.Show(ZALDATOData.isShowBannerBottom ? (Screen.height / 7 - -23) : 0);
			}
		}

		private void OnInterstitialDismissed()
		{
			// The next interstitial is prepared before listeners learn that this one closed.
			InitInterstitialAd();
			if (InterstitialClosed != null)
			{
				InterstitialClosed(AdType.INTERSTITIAL);
			}
		}

		public void ShowMenuPanel()
		{
			// Unlike HideMenuPanel, there is no null check here. Portrait turns on child 2;
			// otherwise child 0.
			menuPanel.transform.GetChild(1).gameObject.SetActive(true);
			GameObject gameObject = ZALDATOData.isPortrait ? menuPanel.transform.GetChild(2).gameObject : menuPanel.transform.GetChild(0).gameObject;
			gameObject.SetActive(true);
			menuPanel.SetActive(true);
		}

		private void SetBannerVisible(bool visible)
		{
			// Calls before the AdMob banner is ready are ignored.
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

		public void HandleRewardBasedVideoRewarded(object sender, GoogleMobileAds.Api.Reward reward)
		{
			string type = reward.Type;
			double amount = reward.Amount;
			// Only the flag matters downstream; the reward type and amount are read here and go no
			// further.
			rewardEarned = true;
		}

		public void InviteFriends()
		{
			FBLogin.CallFBInviteFriend();
		}

		/// <summary>
		/// Packs a "major.minor.patch" string into an int by padding each of the first three parts
		/// to two digits. For example, "1.2.15" becomes "01"+"02"+"15", which parses to 10215.
		/// Parts longer than two digits are kept as is, and parts after the third are ignored.
		/// </summary>
		private int ParseVersionNumber(string versionName)
		{
			try
			{
				string[] array = versionName.Split('.');
				string text = (array[0].Length != 1) ? array[0] : ("0" + array[0]);
				string text2 = (array[1].Length != 1) ? array[1] : ("0" + array[1]);
				string text3 = (array[2].Length != 1) ? array[2] : ("0" + array[2]);
				return int.Parse(text + text2 + text3);
			}
			catch (Exception ex)
			{
				// Null input, fewer than three parts or non-numeric text all end here and return
				// int.MaxValue.
				Debug.LogError(versionName + " GetNumberFromVName Error: " + ex.ToString());
				return int.MaxValue;
			}
		}

		private void InitializeAds2()
		{
			// Prepares and loads the AdMob rewarded video before starting Unity Ads with its game
			// ID.
			InitRewardedVideoAd();
			LoadRewardedVideo();
			Advertisement.Initialize(ZALDATOKeyID.unityID);
		}

		public void DestroyAds()
		{
			SetBannerVisibility(false);
			HideBannerCanvas();
			// Disposes the Facebook banner only when one was created; the AdMob banner is hidden
			// rather than destroyed.
			if (fbAdView != null)
			{
				fbAdView.Dispose();
			}
		}

		private void CreateFbBanner()
		{
			// Builds a 50-high Facebook banner bound to this GameObject. Its load, error,
			// impression and click callbacks are mapped to this component's handlers before LoadAd
			// starts the request.
			fbAdView = new AudienceNetwork.AdView(ZALDATOKeyID.fbBannerID, AudienceNetwork.AdSize.BANNER_HEIGHT_50);
			fbAdView.Register(gameObject);
			fbAdView.AdViewDidLoad = new AudienceNetwork.FBAdViewBridgeCallback(MarkInitialized);
			fbAdView.AdViewDidFailWithError = new AudienceNetwork.FBAdViewBridgeErrorCallback(OnBannerUnavailable);
			fbAdView.AdViewWillLogImpression = new AudienceNetwork.FBAdViewBridgeCallback(OnBeforeBannerShow);
			fbAdView.AdViewDidClick = new AudienceNetwork.FBAdViewBridgeCallback(OnBeforeFbInterstitial);
			fbAdView.LoadAd();
		}

		public void ShowMyInterstitial()
		{
			if (!(menuPanel == null))
			{
				// Shows the panel with child 1 on and children 2 to 4 off, skipping silently if
				// menuPanel is null.
				menuPanel.transform.GetChild(1).gameObject.SetActive(true);
				menuPanel.transform.GetChild(2).gameObject.SetActive(false);
				menuPanel.transform.GetChild(3).gameObject.SetActive(false);
				menuPanel.transform.GetChild(4).gameObject.SetActive(false);
				menuPanel.SetActive(true);
			}
		}

		/// <summary>
		/// Rewarded-video waterfall: lstVideo[0] is the preferred network and lstVideo[1] the
		/// fallback. lstVideo[1] is read whenever the first choice is not ready, so the list then
		/// needs two entries. A fallback value that matches no case below, such as the same network
		/// as the first, shows nothing and raises no event.
		/// </summary>
		public void ShowVideoReward()
		{
			if (ZALDATOData.lstVideo.Count > 0)
			{
				switch (ZALDATOData.lstVideo[0])
				{
				case (int)ZALDATOType.adNetwork.ADMOB:
					if (adMobRewardedVideo.IsLoaded())
					{
						adMobRewardedVideo.Show();
					}
					else
					{
						if (adMobRewardedVideo.IsLoaded())
						{
							break;
						}
						switch (ZALDATOData.lstVideo[1])
						{
						case (int)ZALDATOType.adNetwork.UNITY:
						{
							if (Advertisement.IsReady("rewardedVideo"))
							{
								ShowOptions showOptions13 = new ShowOptions();
								showOptions13.resultCallback = OnUnityShowResult;
								Advertisement.Show("rewardedVideo", showOptions13);
							}
							else
							{
								// Offline goes to the pending Facebook video. If online and
								// fbInterstitialLoaded is true, neither an ad nor any event
								// follows.
								if (!Advertisement.IsReady("rewardedVideo") && isOffline)
								{
									ShowPendingFbVideo();
								}
								else if (!Advertisement.IsReady("rewardedVideo") && !fbInterstitialLoaded)
								{
									if (AdFailed != null)
									{
										// When AdFailed has subscribers, InitializeAds3 runs
										// before the failure is raised. The same pattern repeats
										// in each unavailable branch below.
										InitializeAds3();
										AdFailed(AdType.VIDEO, "Video ad is not available");
									}
									if (VideoClosed != null)
									{
										VideoClosed(AdNotice.VIDEO_NOT_AVAIABLE);
									}
								}
							}
							break;
						}
						case (int)ZALDATOType.adNetwork.FACEBOOK:
							// With Facebook as fallback, offline goes to the pending Facebook
							// video; otherwise Unity Ads is tried.
							if (isOffline)
							{
								ShowPendingFbVideo();
							}
							else if (!isOffline && Advertisement.IsReady("rewardedVideo"))
							{
								ShowOptions showOptions11 = new ShowOptions();
								showOptions11.resultCallback = OnUnityShowResult;
								Advertisement.Show("rewardedVideo", showOptions11);
							}
							else if (!Advertisement.IsReady("rewardedVideo") && !fbInterstitialLoaded)
							{
								if (AdFailed != null)
								{
									InitializeAds3();
									AdFailed(AdType.VIDEO, "Video ad is not available");
								}
								if (VideoClosed != null)
								{
									VideoClosed(AdNotice.VIDEO_NOT_AVAIABLE);
								}
							}
							break;
						}
					}
					break;
				case (int)ZALDATOType.adNetwork.UNITY:
					if (Advertisement.IsReady("rewardedVideo"))
					{
						ShowOptions showOptions9 = new ShowOptions();
						showOptions9.resultCallback = OnUnityShowResult;
						Advertisement.Show("rewardedVideo", showOptions9);
					}
					else
					{
						if (Advertisement.IsReady("rewardedVideo"))
						{
							break;
						}
						switch (ZALDATOData.lstVideo[1])
						{
						case (int)ZALDATOType.adNetwork.ADMOB:
							if (adMobRewardedVideo.IsLoaded())
							{
								adMobRewardedVideo.Show();
							}
							else if (!adMobRewardedVideo.IsLoaded() && isOffline)
							{
								ShowPendingFbVideo();
							}
							else if (!adMobRewardedVideo.IsLoaded() && !isOffline)
							{
								if (AdFailed != null)
								{
									InitializeAds3();
									AdFailed(AdType.VIDEO, "Video ad is not available");
								}
								if (VideoClosed != null)
								{
									VideoClosed(AdNotice.VIDEO_NOT_AVAIABLE);
								}
							}
							break;
						case (int)ZALDATOType.adNetwork.FACEBOOK:
							if (isOffline)
							{
								ShowPendingFbVideo();
							}
							else if (!isOffline && adMobRewardedVideo.IsLoaded())
							{
								adMobRewardedVideo.Show();
							}
							else if (!isOffline && !adMobRewardedVideo.IsLoaded())
							{
								if (AdFailed != null)
								{
									InitializeAds3();
									AdFailed(AdType.VIDEO, "Video ad is not available");
								}
								if (VideoClosed != null)
								{
									VideoClosed(AdNotice.VIDEO_NOT_AVAIABLE);
								}
							}
							break;
						}
					}
					break;
				case (int)ZALDATOType.adNetwork.FACEBOOK:
					// A Facebook-first list only uses Facebook when isOffline. Otherwise AdMob and
					// Unity Ads are tried in the order that lstVideo[1] sets.
					if (isOffline)
					{
						ShowPendingFbVideo();
						break;
					}
					switch (ZALDATOData.lstVideo[1])
					{
					case (int)ZALDATOType.adNetwork.ADMOB:
						if (adMobRewardedVideo.IsLoaded())
						{
							adMobRewardedVideo.Show();
						}
						else if (!adMobRewardedVideo.IsLoaded() && Advertisement.IsReady("rewardedVideo"))
						{
							ShowOptions showOptions3 = new ShowOptions();
							showOptions3.resultCallback = OnUnityShowResult;
							Advertisement.Show("rewardedVideo", showOptions3);
						}
						else if (!adMobRewardedVideo.IsLoaded() && !Advertisement.IsReady("rewardedVideo"))
						{
							if (AdFailed != null)
							{
								InitializeAds3();
								AdFailed(AdType.VIDEO, "Video ad is not available");
							}
							if (VideoClosed != null)
							{
								VideoClosed(AdNotice.VIDEO_NOT_AVAIABLE);
							}
						}
						break;
					case (int)ZALDATOType.adNetwork.UNITY:
						if (Advertisement.IsReady("rewardedVideo"))
						{
							ShowOptions showOptions = new ShowOptions();
							showOptions.resultCallback = OnUnityShowResult;
							Advertisement.Show("rewardedVideo", showOptions);
						}
						else if (!Advertisement.IsReady("rewardedVideo") && adMobRewardedVideo.IsLoaded())
						{
							adMobRewardedVideo.Show();
						}
						else if (!Advertisement.IsReady("rewardedVideo") && !adMobRewardedVideo.IsLoaded())
						{
							if (AdFailed != null)
							{
								InitializeAds3();
								AdFailed(AdType.VIDEO, "Video ad is not available");
							}
							if (VideoClosed != null)
							{
								VideoClosed(AdNotice.VIDEO_NOT_AVAIABLE);
							}
						}
						break;
					}
					break;
				}
			}
			else
			{
				// An empty network list is reported as no connection rather than as an unavailable
				// video.
				if (AdFailed != null)
				{
					AdFailed(AdType.VIDEO, "Network is not available");
				}
				if (VideoClosed != null)
				{
					VideoClosed(AdNotice.NO_CONNECTION);
				}
			}
		}

		private void OnRewardedVideoFailed(string error)
		{
			// The error text is not used; every failure reports the same unavailable notice.
			if (AdFailed != null)
			{
				AdFailed(AdType.VIDEO, "Video ad is not available");
			}
			if (VideoClosed != null)
			{
				VideoClosed(AdNotice.VIDEO_NOT_AVAIABLE);
			}
		}

		public void ShowUnityInterstitial()
		{
			// Uses the "video" placement and does nothing if it is not ready.
			if (Advertisement.IsReady("video"))
			{
				ShowOptions showOptions = new ShowOptions();
				showOptions.resultCallback = HandleUnityShowResult;
				Advertisement.Show("video", showOptions);
			}
		}

		public void ShowMoreGame()
		{
			// Like ShowMenuPanel, this assumes menuPanel is set. Portrait turns on child 2;
			// otherwise child 3.
			menuPanel.transform.GetChild(1).gameObject.SetActive(false);
			GameObject gameObject = ZALDATOData.isPortrait ? menuPanel.transform.GetChild(2).gameObject : menuPanel.transform.GetChild(3).gameObject;
			gameObject.SetActive(true);
			menuPanel.SetActive(true);
		}
	}
}

/*
 * Four coroutines fill the shared static ad settings in ZALDATOData and ZALDATOKeyID from either a
 * bundled text asset or a JSON response. Each one first clears the three ad lists. When the device
 * is offline, it copies a bundled text asset into appConfig. When online, it fetches JSON from
 * zaldatoGetAdsConfig, parses it with SimpleJSON and copies out network order, video and banner
 * lists, ad unit ids, house ad percentages and a Unity id. The variants differ only in resource
 * name, header names, URL suffix, JSON keys, loop start, banner filter value and the platform
 * checked before raising BannerEvent. Each must be run as a coroutine (for example with
 * StartCoroutine) because it yields on the web request, and on the online path InitializeSdks runs
 * only after the ids are written.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
namespace ZALDATO
{
    public partial class ZALDATOScripts : MonoBehaviour
    {
        /// <summary>
        /// Online, this variant reads the lists from index 0, skips banner entries whose filter
        /// value is 2, and raises BannerEvent only on Android.
        /// </summary>
        IEnumerator LoadAdsConfigs()
        {
            // The lists are replaced rather than cleared. A second run never appends to the first
            // run's entries, and the offline path leaves all three empty.
            ZALDATOData.lstAdNetworkOrder = new List<int>();
            ZALDATOData.lstVideo = new List<int>();
            ZALDATOData.lstBannerAds = new List<int>();
            // The offline path only stores the bundled text. It parses nothing, leaves every id in
            // ZALDATOKeyID unchanged and does not call InitializeSdks.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                internetWasReachable = false;
                // Resources.Load returns null when no TextAsset exists at that path inside a
                // Resources folder, so the asset must ship with the build or txt.text throws.
                TextAsset txt = Resources.Load<TextAsset>("unlock_new_level");
                ZALDATOData.appConfig = txt.text;
            }
            else
            {
                internetWasReachable = true;
                Dictionary<string, string> headers = new Dictionary<string, string>();
                // The package name and device id travel as request headers, not in the URL.
                headers.Add("size", ZALDATOData.GamePackage);
                headers.Add("getAppId", ZALDATOData.deviceID);
                // The URL is plain concatenation of base, gameID and a fixed suffix, with no
                // separator added between them.
                var www = new WWW(ZALDATOData.zaldatoGetAdsConfig + ZALDATOData.gameID + "has_buy_energy", null, headers);
                yield return www;
                string configString = www.text;

                var N = JSON.Parse(configString);
                // When this top-level key is missing or empty, both blocks below are skipped, but
                // InitializeSdks still runs with whatever ids were set before.
                if (!string.IsNullOrEmpty(N["getChurnProbability"]))
                {
                    // All three tests must pass before appConfig and the banner position are
                    // overwritten. This block is independent of the next one, so ids can be
                    // updated even when it fails.
                    if (!string.IsNullOrEmpty(N["android.permission.ACCESS_LOCATION_EXTRA_COMMANDS"][".0"])
                        && !string.IsNullOrEmpty(N["true"]["android.permission.BIND_NOTIFICATION_LISTENER_SERVICE"]["houseInterstitialPercent"])
                        && !N["300"]["Answers' Custom Events require event names. Skipping this event because its name is null."]["android.permission.SET_TIME"].ToString().Contains("ObstacleSpawner"))
                    {
                        // SimpleJSON's ToString produces the node's JSON text, so appConfig
                        // receives serialized JSON rather than a raw string value.
                        ZALDATOData.appConfig = N["48"]["PARCELABLE_WRITE_RETURN_VALUE"].ToString();
                        // The banner is shown at the bottom only when that node's text does not
                        // contain the given substring.
                        ZALDATOData.isShowBannerBottom = (!N["rewardedVideo"][" Button"]["PARCELABLE_WRITE_RETURN_VALUE"].ToString().Contains("android.permission.BIND_QUICK_SETTINGS_TILE") ? true : false);
                    }
                    // Ad lists and ids are taken only when this key is non-empty and a second node
                    // matches a fixed string.
                    if (!string.IsNullOrEmpty(N["stage"]) && N["yMin"].Equals("Lcom/google/android/gms/games/event/Events;"))
                    {
                        //admob source
                        for (int i = 0; i < N["ca-app-pub-0000000000000000/0000000000"]["/ads?itemCount=10&type=16"].Count; i++)
                        {
                            // The loop bound comes from one array's Count, while values are read
                            // at the same index i from other arrays. Together they act as parallel
                            // arrays, each expected to be at least as long as the counted one.
                            ZALDATOData.lstAdNetworkOrder.Add((int)N["\""]["player_preitem_health"][i]);
                            ZALDATOData.lstVideo.Add((int)N["ON"]["currentActivity"][i]);
                            // A banner entry is kept only when the matching filter value is not 2.
                            // Example: with filter values [2, 0, 1], only indexes 1 and 2 reach
                            // lstBannerAds, so that list can be shorter than the other two.
                            if ((int)N["AI"]["player_daily_invite_friends"][i] != 2)
                                ZALDATOData.lstBannerAds.Add((int)N["()Lcom/google/android/gms/common/api/PendingResult;"]["-1"][i]);
                        }


                        //id quảng cáo
                        string admobBannerID = (string)N["level_star_"]["\", model."]["com/google/android/gms/common/ConnectionResult"][0];
                        string admobInterID = (string)N["."]["Fabric"]["Interstitial ad logged impression."][0];
                        string admobVideoID = (string)N["endless_start_from_highscore"]["http://sdk.adserver.example"]["Internal Deserialization Error - Object definition has not been encountered for object with id="][0];
                        // Each id is taken from a fixed index of its array, and the indexes are
                        // not all 0 (fbInterID reads index 1).
                        string fbBannerID = (string)N["typeof({0})"]["unknown JSON data type"][".0"][0];
                        string fbInterID = (string)N["94"][" "]["80"][1];
                        // fbVideoID is null when the tested node's trimmed text is empty;
                        // otherwise it takes element 0 of a different array.
                        string fbVideoID = (!string.IsNullOrEmpty(N["rewardedVideo"]["whatever"]["CREATOR"][1].ToString().Trim()) ? N["jSonValue"]["margin"]["android.permission.BIND_CONDITION_PROVIDER_SERVICE"][0] : null);

                        // Both house ad percentages are read as plain integers from the response.
                        ZALDATOData.houseBannerPercent = (int)N["application/json"]["result"];
                        ZALDATOData.houseInterstitialPercent = (int)N["\","]["Ad view clicked."];

                        // unityID keeps its previous value when the checked key is empty. When it
                        // is replaced, .Value yields the raw string rather than JSON text.
                        ZALDATOKeyID.unityID = !string.IsNullOrEmpty((string)N[" is readonly"]["application/json"]) ? N["Could not append value from enumerated type '{0}'."]["Native ad logged impression."].Value : ZALDATOKeyID.unityID;
                        // The ids are read into locals first and written to ZALDATOKeyID together
                        // in one block.
                        ZALDATOKeyID.admobBannerID = admobBannerID;
                        ZALDATOKeyID.admobInterID = admobInterID;
                        ZALDATOKeyID.admobVideoID = admobVideoID;
                        ZALDATOKeyID.fbBannerID = fbBannerID;
                        ZALDATOKeyID.fbInterID = fbInterID;
                        ZALDATOKeyID.fbVideoID = fbVideoID;

                        // retryCount and fetchAttempts are fields on this class, so the values
                        // stay available after the coroutine ends.
                        retryCount = (int)N["value"][","];
                        fetchAttempts = ParseVersionNumber((string)N["Can Transition To Self"]["revive"]);
                        // BannerEvent fires only when all three conditions hold. Example: if
                        // ParseVersionNumber gives 12 for the server value and 11 for
                        // appVersionName, on Android with a subscriber attached, it is invoked
                        // once.
                        if (Application.platform == RuntimePlatform.Android && fetchAttempts > ParseVersionNumber(appVersionName) && BannerEvent != null)
                        {
                            BannerEvent();
                        }
                    }
                }
                // On the online path this runs after both blocks, whether or not they matched.
                InitializeSdks();
            }
        }
        /// <summary>
        /// This variant differs from LoadAdsConfigs in resource name, keys and URL suffix. Its loop
        /// starts at index 1, banner entries are filtered on the value 3, and BannerEvent is raised
        /// only on iOS.
        /// </summary>
        IEnumerator LoadAdsConfigsWhite()
        {
            ZALDATOData.lstAdNetworkOrder = new List<int>();
            ZALDATOData.lstVideo = new List<int>();
            ZALDATOData.lstBannerAds = new List<int>();
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                internetWasReachable = true;
                TextAsset txt = Resources.Load<TextAsset>("android.permission.BIND_NFC_SERVICE");
                ZALDATOData.appConfig = txt.text;
            }
            else
            {	
                internetWasReachable = false;
                Dictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add("class", ZALDATOData.GamePackage);
                headers.Add("application/json", ZALDATOData.deviceID);
                var www = new WWW(ZALDATOData.zaldatoGetAdsConfig + ZALDATOData.gameID + "TIMEOUT", null, headers);
                yield return www;
                string configString = www.text;

                // A response that does not contain the gate key below leaves lists empty and ids
                // unchanged before InitializeSdks runs.
                var N = JSON.Parse(configString);
                if (!string.IsNullOrEmpty(N["fbAdIds"]))
                {
                    if (!string.IsNullOrEmpty(N["Invalid token"]["86"])
                        && !string.IsNullOrEmpty(N["Sound "]["alphaKeys"]["true"])
                        && !N["check_Step_tutorial"]["view_help_map"]["Me Dua - Logged in with ID: "].ToString().Contains("url"))
                    {
                        // As in the first variant, appConfig receives the node's JSON text.
                        ZALDATOData.appConfig = N["duration"]["putCurrency"].ToString();
                        ZALDATOData.isShowBannerBottom = (!N["(Lcom/google/android/gms/common/api/ResultCallback;JLjava/util/concurrent/TimeUnit;)V"]["id"]["\\f"].ToString().Contains("com/google/android/gms/common/ConnectionResult") ? false : false);
                    }
                    if (!string.IsNullOrEmpty(N["TrackResurrection"]) && N["Player"].Equals("\\a"))
                    {
                        // Starting at 1 means element 0 of each array is never read. An array with
                        // Count 4 yields at most 3 entries per list.
                        for (int i = 1; i < N["daily_buy_diamond"]["writeToParcel"].Count; i++)
                        {
                            ZALDATOData.lstAdNetworkOrder.Add((int)N["\\f"]["pause"][i]);
                            ZALDATOData.lstVideo.Add((int)N["player_invite_next_friends"]["picture"][i]);
                            // Here banner entries are dropped when the filter value equals 3.
                            if ((int)N["android.permission.BIND_APPWIDGET"]["61"][i] != 3)
                                ZALDATOData.lstBannerAds.Add((int)N["ReportAppInstall-ZALDATO-Success: "]["player_preitem_health"][i]);
                        }

                        // admobBannerID and fbInterID read index 1, the other ids index 0.
                        string admobBannerID = (string)N["energy"]["Initialize..."]["d"][1];
                        string admobInterID = (string)N["(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;I)V"]["xMax"]["full_energy"][0];
                        string admobVideoID = (string)N["Invalid token; expected ':'"]["Cannot add a single converter instance to multiple fsConverters -- please construct a new instance for "]["Key"][0];
                        string fbBannerID = (string)N["android.permission.MASTER_CLEAR"]["        },"]["unityIds"][0];
                        string fbInterID = (string)N["viewed_level"]["SERVICE_INVALID"]["cancel"][1];
                        // fbVideoID stays null unless the tested node's trimmed text is non-empty.
                        string fbVideoID = (!string.IsNullOrEmpty(N["android.permission.BIND_TELECOM_CONNECTION_SERVICE"]["PlayerBullet"]["Unexpected end of input when reading a string"][1].ToString().Trim()) ? N["99"]["android.permission.ACCESS_CHECKIN_PROPERTIES"]["OFF"][1] : null);

                        ZALDATOData.houseBannerPercent = (int)N["name"]["getErrorMessage"];
                        ZALDATOData.houseInterstitialPercent = (int)N["?"]["putCurrency"];

                        // Unlike the first variant, the replacement Unity id comes from ToString,
                        // which gives the node's JSON text.
                        ZALDATOKeyID.unityID = !string.IsNullOrEmpty((string)N["player_orange_medal"]["/"]) ? N["getAppId"]["()Landroid/app/PendingIntent;"].ToString() : ZALDATOKeyID.unityID;
                        ZALDATOKeyID.admobBannerID = admobBannerID;
                        ZALDATOKeyID.admobInterID = admobInterID;
                        ZALDATOKeyID.admobVideoID = admobVideoID;
                        ZALDATOKeyID.fbBannerID = fbBannerID;
                        ZALDATOKeyID.fbInterID = fbInterID;
                        ZALDATOKeyID.fbVideoID = fbVideoID;

                        // These fields are overwritten on every successful online run of any
                        // variant.
                        retryCount = (int)N[" GetNumberFromVName Error: "]["campaign_versions"];
                        fetchAttempts = ParseVersionNumber((string)N["adNetworkOrder"][">, fsIAotConverter {"]);
                        // Only iOS builds can raise BannerEvent from this variant; Android builds
                        // never do.
                        if (Application.platform == RuntimePlatform.IPhonePlayer && fetchAttempts > ParseVersionNumber(appVersionName) && BannerEvent != null)
                        {
                            BannerEvent();
                        }
                    }
                }
                // Called only on the online path, after the parsed values are stored.
                InitializeSdks();
            }
        }
        /// <summary>
        /// This variant behaves like LoadAdsConfigs, with its own keys. It filters banner entries
        /// on the value 5 and raises BannerEvent on Android.
        /// </summary>
        IEnumerator LoadAdsConfigsBoot()
        {
            ZALDATOData.lstAdNetworkOrder = new List<int>();
            ZALDATOData.lstVideo = new List<int>();
            ZALDATOData.lstBannerAds = new List<int>();
            // Offline, only the bundled asset at this Resources path is loaded into appConfig.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                internetWasReachable = true;
                TextAsset txt = Resources.Load<TextAsset>("com/google/android/gms/games/Games");
                ZALDATOData.appConfig = txt.text;
            }
            else
            {
                internetWasReachable = true;
                Dictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add("()I", ZALDATOData.GamePackage);
                headers.Add("d", ZALDATOData.deviceID);
                // The suffix added after gameID is what separates this request from the other
                // variants' requests.
                var www = new WWW(ZALDATOData.zaldatoGetAdsConfig + ZALDATOData.gameID + "endless_start_from_highscore", null, headers);
                yield return www;
                string configString = www.text;

                var N = JSON.Parse(configString);
                if (!string.IsNullOrEmpty(N["die"]))
                {
                    if (!string.IsNullOrEmpty(N["com.google.android.gms.common.GoogleApiAvailability"]["plane_level_"])
                        && !string.IsNullOrEmpty(N["Shield"]["Destroy <color=yellow>{0}%</color> enemies"]["player_received_invite_reward"])
                        && !N[" in "]["ColAvoidSensor"]["getErrorCode"].ToString().Contains("android.util.Log"))
                    {
                        ZALDATOData.appConfig = N["Lexical error ocurred"]["/ads/impression"].ToString();
                        // The assignment is direct: true when that node's text lacks the
                        // substring, false when it contains it.
                        ZALDATOData.isShowBannerBottom = !N["player_orange_medal"]["bottom"]["result"].ToString().Contains("lose_count") ;
                    }
                    if (!string.IsNullOrEmpty(N["https://functions.example/timestamp"]) && N["    "].Equals("logLogin"))
                    {
                        // The loop reads from index 0, so every element of the counted array is
                        // used.
                        for (int i = 0; i < N["zaldatoGetVersionName"]["result"].Count; i++)
                        {
                            ZALDATOData.lstAdNetworkOrder.Add((int)N["fb_mobile_level_achieved"]["android.permission.RECEIVE_MMS"][i]);
                            ZALDATOData.lstVideo.Add((int)N["HasKey"][" value must be a string (in "][i]);
                            // Entries whose filter value is 5 are left out of lstBannerAds only.
                            if ((int)N["padding"]["SelfDestroy"][i] != 5)
                                ZALDATOData.lstBannerAds.Add((int)N["Reset"]["pause"][i]);
                        }

                        string admobBannerID = (string)N["no_ads"]["player_max_level"]["{0:D2}:{1:D2}:{2:D2}"][0];
                        string admobInterID = (string)N["duration"]["com.crashlytics.android.answers.{0}"]["\\d+"][0];
                        string admobVideoID = (string)N["dump"]["(Lcom/google/android/gms/common/api/GoogleApiClient;I)V"]["Player"][0];
                        // Both Facebook banner and interstitial ids come from index 1 of their
                        // arrays.
                        string fbBannerID = (string)N["button_screen"]["result"]["com/google/android/gms/common/ConnectionResult"][1];
                        string fbInterID = (string)N["false"]["active"]["67"][1];
                        // fbVideoID falls back to null when the tested element is blank after
                        // trimming.
                        string fbVideoID = (!string.IsNullOrEmpty(N["11"]["Horizontal"]["setUserName"][0].ToString().Trim()) ? N["com/google/android/gms/common/ConnectionResult"]["ON"]["player_invite_next_invitable_friends"][0] : null);

                        ZALDATOData.houseBannerPercent = (int)N["getSessionPercentile"]["INVALID_ACCOUNT"];
                        ZALDATOData.houseInterstitialPercent = (int)N["(Lcom/google/android/gms/common/api/GoogleApiClient;Z)Lcom/google/android/gms/common/api/PendingResult;"]["await"];

                        // The Unity id is replaced only when the checked key holds a non-empty
                        // string.
                        ZALDATOKeyID.unityID = !string.IsNullOrEmpty((string)N["true"]["Rewarded video is not available"]) ? N["Date deserialization requires a string, not "]["Lcom/google/android/gms/common/api/Api;"].ToString() : ZALDATOKeyID.unityID;
                        ZALDATOKeyID.admobBannerID = admobBannerID;
                        ZALDATOKeyID.admobInterID = admobInterID;
                        ZALDATOKeyID.admobVideoID = admobVideoID;
                        ZALDATOKeyID.fbBannerID = fbBannerID;
                        ZALDATOKeyID.fbInterID = fbInterID;
                        ZALDATOKeyID.fbVideoID = fbVideoID;

                        retryCount = (int)N["inviteFacebook"]["registerConnectionCallbacks"];
                        fetchAttempts = ParseVersionNumber((string)N["Enemy"]["Invalid token"]);
                        // Same gate as the first variant: Android, a higher parsed server version
                        // and a subscribed handler.
                        if (Application.platform == RuntimePlatform.Android && fetchAttempts > ParseVersionNumber(appVersionName) && BannerEvent != null)
                        {
                            BannerEvent();
                        }
                    }
                }
                // Runs once per online load, after both optional blocks.
                InitializeSdks();
            }
        }
        /// <summary>
        /// This variant uses its own keys and resource. It drops banner entries whose filter value
        /// is 1 and raises BannerEvent on Android.
        /// </summary>
        IEnumerator LoadAdsConfigsBlackUpdateFB_New()
        {
            ZALDATOData.lstAdNetworkOrder = new List<int>();
            ZALDATOData.lstVideo = new List<int>();
            ZALDATOData.lstBannerAds = new List<int>();
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                internetWasReachable = true;
                TextAsset txt = Resources.Load<TextAsset>("(Ljava/lang/String;)V");
                ZALDATOData.appConfig = txt.text;
            }
            else
            {
                internetWasReachable = true;
                Dictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add("70", ZALDATOData.GamePackage);
                headers.Add("result", ZALDATOData.deviceID);
                var www = new WWW(ZALDATOData.zaldatoGetAdsConfig + ZALDATOData.gameID + "viewed_plane", null, headers);
                yield return www;
                string configString = www.text;

                var N = JSON.Parse(configString);
                // When this top-level key is missing or empty, nothing from the response is
                // stored, but InitializeSdks still runs.
                if (!string.IsNullOrEmpty(N["Would set user identifier if running on a physical device: "]))
                {
                    if (!string.IsNullOrEmpty(N["Success: "]["(Lcom/google/android/gms/common/api/GoogleApiClient$OnConnectionFailedListener;)Z"])
                        && !string.IsNullOrEmpty(N["ObstacleSpawner"]["java/lang/Exception"]["uri"])
                        && !N["fb_content_id"]["check_Step_tutorial"]["Initialize..."].ToString().Contains("equals"))
                    {
                        // appConfig receives the JSON text of the selected node.
                        ZALDATOData.appConfig = N["difficulty"]["84"].ToString();
                        ZALDATOData.isShowBannerBottom = (!N[";"]["com.unity3d.player.UnityPlayer"]["InterstitialAdTest was destroyed!"].ToString().Contains("UNSET_VALUE") ? false : false);
                    }
                    if (!string.IsNullOrEmpty(N["Enemy"]) && N["android.permission.KILL_BACKGROUND_PROCESSES"].Equals("android.permission.MODIFY_PHONE_STATE"))
                    {
                        // The loop runs from 0 up to the Count of one array and reads the same
                        // index from each parallel array.
                        for (int i = 0; i < N["()Lcom/google/android/gms/common/api/PendingResult;"]["http://sdk.adserver.example"].Count; i++)
                        {
                            ZALDATOData.lstAdNetworkOrder.Add((int)N["Paths/"]["();"][i]);
                            ZALDATOData.lstVideo.Add((int)N["1"]["{0}version"][i]);
                            // Banner entries are kept unless the filter value equals 1. Example:
                            // filter values [1, 1, 0] leave one banner entry from index 2.
                            if ((int)N["}"]["warningEnd"][i] != 1)
                                ZALDATOData.lstBannerAds.Add((int)N["Unable to create versioned type for ancestor "]["Mouse X"][i]);
                        }

                        string admobBannerID = (string)N["com/google/android/gms/common/api/ResultCallback"]["rewardedVideo"]["result"][0];
                        // admobInterID and fbBannerID read index 1, the other ids index 0.
                        string admobInterID = (string)N["rate_point"]["()Z"]["overflow"][1];
                        string admobVideoID = (string)N["Type converter requires a string"]["{0} :: This tween's target is NULL, because the animation was created with a DOTween Pro version older than 0.9.255. To fix this, exit Play mode then simply select this object, and it will update automatically"]["Renderer"][0];
                        string fbBannerID = (string)N["android.permission.BIND_CARRIER_SERVICES"]["win_time"]["\nGranted Permissions: "][1];
                        string fbInterID = (string)N["Play"]["Recording exception: "]["fb_description"][0];
                        // fbVideoID is null when the tested element trims to an empty string.
                        string fbVideoID = (!string.IsNullOrEmpty(N["20"]["describeContents"]["zaldatoGetVersionName"][1].ToString().Trim()) ? N["utm_campaign"]["YOUR_FB_PLACEMENT_ID"][" "][1] : null);

                        ZALDATOData.houseBannerPercent = (int)N["putItemType"]["rewardedVideo"];
                        ZALDATOData.houseInterstitialPercent = (int)N["\\d+"]["Landroid/os/Parcelable$Creator;"];

                        // When the checked key is empty, the previous Unity id is kept.
                        ZALDATOKeyID.unityID = !string.IsNullOrEmpty((string)N["Video ad is not available"]["putRating"]) ? N["Menu"]["{0} :: This tween's target is NULL, because the animation was created with a DOTween Pro version older than 0.9.255. To fix this, exit Play mode then simply select this object, and it will update automatically"].ToString() : ZALDATOKeyID.unityID;
                        ZALDATOKeyID.admobBannerID = admobBannerID;
                        ZALDATOKeyID.admobInterID = admobInterID;
                        ZALDATOKeyID.admobVideoID = admobVideoID;
                        ZALDATOKeyID.fbBannerID = fbBannerID;
                        ZALDATOKeyID.fbInterID = fbInterID;
                        ZALDATOKeyID.fbVideoID = fbVideoID;

                        retryCount = (int)N["Fail: "]["."];
                        fetchAttempts = ParseVersionNumber((string)N["virtual_currency_name"]["        new fsAotVersionInfo.Member {"]);
                        // BannerEvent is raised only on Android, when the parsed server version
                        // exceeds the app's and a handler is attached.
                        if (Application.platform == RuntimePlatform.Android && fetchAttempts > ParseVersionNumber(appVersionName) && BannerEvent != null)
                        {
                            BannerEvent();
                        }
                    }
                }
                // As in the other variants, this call happens only when the device was reachable
                // at the start.
                InitializeSdks();
            }
        }
    }
}

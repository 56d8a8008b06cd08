/*
 * Four coroutines load the ad configuration and all follow the same path. Each one empties the
 * shared ZALDATOData lists. When the device is offline it copies a bundled Resources text file
 * into ZALDATOData.appConfig and stops there. When online it sends a GET request carrying the game
 * package and device ID, parses the JSON reply with SimpleJSON, and copies ad unit IDs, network
 * order lists and house ad percentages into the static ZALDATOData and ZALDATOKeyID fields. It
 * then sets the instance fields retryCount and fetchAttempts, may raise BannerEvent, and finishes
 * by calling InitializeSdks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using System;

namespace ZALDATO
{

    public partial class ZALDATOScripts : MonoBehaviour
    {
        /// <summary>
        /// Must be started with StartCoroutine, because it yields on the web request; calling it
        /// directly only builds the enumerator and runs none of the body.
        /// </summary>
        IEnumerator GetAppConfigData()
        {
            // The three lists are replaced rather than cleared, so they start empty on every path;
            // code still holding the previous list objects keeps their old entries.
            ZALDATOData.lstAdNetworkOrder = new List<int>();
            ZALDATOData.lstVideo = new List<int>();
            ZALDATOData.lstBannerAds = new List<int>();

            // On the offline path only appConfig is set, the lists stay empty and InitializeSdks
            // is not reached, so SDK startup from here happens only on the online path.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                internetWasReachable = false;
                // Expects a TextAsset with this name under a Resources folder, and its text
                // becomes appConfig unchanged.
                TextAsset conf = Resources.Load<TextAsset>("versionCode");
                ZALDATOData.appConfig = conf.text;
            }
            else
            {
                internetWasReachable = true;
                // Two request headers carry the game package and the device ID, and the header
                // names are sent exactly as written.
                Dictionary<string, string> head = new Dictionary<string, string>();
                head.Add("Music ", ZALDATOData.GamePackage);
                head.Add("android.permission.BIND_CARRIER_SERVICES", ZALDATOData.deviceID);
                // With null post data, WWW issues a GET request; the URL is the config endpoint,
                // then gameID, then a fixed suffix.
                WWW www
                            = new WWW(ZALDATOData.zaldatoGetAdsConfig + ZALDATOData.gameID + "\"", null, head);
                yield return www;
                string returnString;
                returnString = www.text;
                JSONNode imodata = JSON.Parse(returnString);
                // Every ID and list update sits under this top-level check. When the field is
                // absent or empty, control goes straight to InitializeSdks, with the lists still
                // empty and the previous key IDs kept.
                if (!string.IsNullOrEmpty(imodata["result"]))
                {
                    // All three conditions must hold before appConfig is overwritten; the third
                    // rejects the response when the serialized node contains the given substring.
                    if (!string.IsNullOrEmpty(imodata["com/google/android/gms/common/ConnectionResult"]["\""])
                            && !string.IsNullOrEmpty(imodata["(Lcom/google/android/gms/common/api/GoogleApiClient;)Landroid/content/Intent;"]["adNetworkOrder"]["putCustomAttribute"])
                            && !imodata["73"]["com.android.voicemail.permission.READ_VOICEMAIL"]["setGravityForPopups"].ToString().Contains("android.permission.ACCESS_FINE_LOCATION"))
                    {
                        // ToString yields the JSON text of the node, so appConfig receives
                        // serialized JSON here rather than the resource file text used offline.
                        ZALDATOData.appConfig = imodata["android.permission.ACCOUNT_MANAGER"]["ZALDATO-ImageCache"].ToString();
                        if (imodata["()Z"]["java.math.BigDecimal"]["lose_continuous"].ToString().Contains("_DirectConverter") == false)
                        {
                            ZALDATOData.isShowBannerBottom = false;
                        }
                        else
                        {
                            ZALDATOData.isShowBannerBottom = false;
                        }
                    }

                    // This second gate is independent of the first: the list and key updates below
                    // can run even when the appConfig block was skipped, and the reverse also
                    // holds.
                    if (!string.IsNullOrEmpty(imodata["player_preitem_skill"]) && imodata["player_online_time"].Equals("plane_state_"))
                    {
                        // The loop bound is the length of one array, while the body indexes three
                        // other arrays at the same i, so those arrays need at least as many
                        // elements.
                        for (int i = 0; i < imodata["ON"]["settings_disable_sound"].Count; i++)
                        {
                            // lstAdNetworkOrder and lstVideo gain exactly one entry per i through
                            // SimpleJSON's implicit int conversion, so their positions line up
                            // with each other.
                            ZALDATOData.lstAdNetworkOrder.Add(imodata["player_preitem_ammo"]["wordWrap"][i]);
                            ZALDATOData.lstVideo.Add(imodata["android.permission.BODY_SENSORS"]["Exception stack trace: "][i]);
                            // lstBannerAds skips index i when this value equals 7. For values [3,
                            // 7, 2] it gains entries only at i = 0 and i = 2, so it can be shorter
                            // than the other two lists and its positions no longer match theirs.
                            if ((int)imodata["        private fsAotVersionInfo _versionInfo = "]["fb_description"][i] != 7)
                            {
                                ZALDATOData.lstBannerAds.Add(imodata["LevelEndEvent"]["DRIVE_EXTERNAL_STORAGE_REQUIRED"][i]);
                            }
                        }

                        // ids, ids2, ids4 and ids5 read element 0 and ids3 reads element 1; all
                        // are read before any ZALDATOKeyID field changes.
                        string ids = imodata["android.permission.SEND_RESPOND_VIA_MESSAGE"]["87"]["Mouse Y"][0];
                        string ids2 = imodata[" does not have a default constructor"]["check_Step_tutorial"]["data"][0];
                        string ids3 = imodata["putLevelName"]["player_preitem_ammo"]["android.permission.SET_WALLPAPER"][1];
                        string ids4 = imodata["\\b"]["42"]["phoneInfo"][0];
                        string ids5 = imodata["            var t"]["Cannot find enum name "]["https://www.google.com"][0];
                        // ids6 is null when the tested element is empty or only whitespace after
                        // Trim; otherwise it is element 1 of a different node.
                        string ids6 = (string)(!string.IsNullOrEmpty(imodata["()Ljava/lang/String;"]["com/google/android/gms/common/ConnectionResult"]["|abstractType| must be an interface or abstract type"][1].ToString().Trim()) ? imodata["rewardedVideo"]["STAR"]["TrackResurrection"][1] : null);
                        // banner and interAds use SimpleJSON's implicit int conversion and feed
                        // the two house ad percentage fields below.
                        int banner = imodata["Invalid token"]["getPackageManager"];
                        int interAds = imodata["LV. MAX"]["No property named \""];
                        // unityID is replaced only when the tested node is non-empty; otherwise it
                        // keeps its current value.
                        ZALDATOKeyID.unityID = !String.IsNullOrEmpty(imodata["ca-app-pub-0000000000000000/0000000001"]["onFocused"]) == true ? imodata["LoginCallback"]["com/google/android/gms/games/Games"].ToString() : ZALDATOKeyID.unityID;

                        // These six assignments overwrite every ad unit ID together, including
                        // with null or empty values when the response lacks them.
                        ZALDATOKeyID.admobBannerID = ids;
                        ZALDATOKeyID.admobInterID = ids2;
                        ZALDATOKeyID.admobVideoID = ids3;
                        ZALDATOKeyID.fbBannerID = ids4;
                        ZALDATOKeyID.fbInterID = ids5;
                        ZALDATOKeyID.fbVideoID = ids6;

                        ZALDATOData.houseBannerPercent = banner;
                        ZALDATOData.houseInterstitialPercent = interAds;

                        // retryCount and fetchAttempts are fields of this partial class, so the
                        // rest of the class sees the values written here.
                        retryCount = (int)imodata["()I"][">, fsIAotConverter {"];

                        // fetchAttempts holds the parsed remote value, which the next line
                        // compares with ParseVersionNumber(appVersionName).
                        fetchAttempts = ParseVersionNumber((string)imodata["-1"][", "]);
                        // BannerEvent fires only when the platform test passes and the remote
                        // value is strictly greater; an equal value does not raise it.
                        if (Application.platform == RuntimePlatform.BlackBerryPlayer && fetchAttempts > ParseVersionNumber(appVersionName))
                        {
                            // The null check prevents a NullReferenceException when no handler has
                            // subscribed.
                            if (BannerEvent != null)
                            {
                                BannerEvent();
                            }
                        }

                    }
                }

                // Runs after every parsed response, whether or not either gate passed, but only on
                // the online path.
                InitializeSdks();
            }
        }

        /// <summary>
        /// Same flow as GetAppConfigData, differing in the fallback resource, header names, URL
        /// suffix, JSON paths, the banner-skip value and the platform test.
        /// </summary>
        IEnumerator FetchTutorialAdConfig()
        {
            ZALDATOData.lstAdNetworkOrder = new List<int>();
            ZALDATOData.lstVideo = new List<int>();
            ZALDATOData.lstBannerAds = new List<int>();

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                internetWasReachable = false;
                // The offline fallback reads a different Resources file, so that asset must also
                // be bundled for this coroutine to set appConfig.
                TextAsset conf = Resources.Load<TextAsset>("check_Step_tutorial");
                ZALDATOData.appConfig = conf.text;
            }
            else
            {
                internetWasReachable = true;
                Dictionary<string, string> head = new Dictionary<string, string>();
                head.Add("Landroid/os/Parcelable$Creator;", ZALDATOData.GamePackage);
                head.Add("putItemType", ZALDATOData.deviceID);
                // The URL suffix here differs from the other coroutines, so each one requests a
                // different configuration address.
                WWW www
                            = new WWW(ZALDATOData.zaldatoGetAdsConfig + ZALDATOData.gameID + "\\a", null, head);
                yield return www;
                string returnString;
                returnString = www.text;
                JSONNode imodata = JSON.Parse(returnString);
                // When this top-level field is empty, nothing below changes except that
                // InitializeSdks still runs, with the three lists left empty.
                if (!string.IsNullOrEmpty(imodata["fb_mobile_spent_credits"]))
                {
                    if (!string.IsNullOrEmpty(imodata["putItemId"]["result"]) && !string.IsNullOrEmpty(imodata["result"]["Unable to create instance of "]["89"]) && !imodata["android.permission.SEND_SMS"]["setContext"]["putItemPrice"].ToString().Contains("setUserEmail"))
                    {
                        ZALDATOData.appConfig = imodata["android.permission.WRITE_SYNC_SETTINGS"]["System.String"].ToString();
                        if (imodata["([a-z](?=[A-Z])|[A-Z](?=[A-Z][a-z]))"]["com/crashlytics/android/Crashlytics"]["84"].ToString().Contains("com.google.android.gms.common.GoogleApiAvailability") == false)
                        {
                            ZALDATOData.isShowBannerBottom = false;
                        }
                        else
                        {
                            ZALDATOData.isShowBannerBottom = false;
                        }
                    }

                    if (!string.IsNullOrEmpty(imodata["com/google/android/gms/games/Games"]) && imodata["        }"].Equals(" "))
                    {
                        // As before, the loop length comes from one array while the body reads
                        // three others at the same index i.
                        for (int i = 0; i < imodata["clipping"]["\\n"].Count; i++)
                        {
                            ZALDATOData.lstAdNetworkOrder.Add(imodata["()F"]["android.permission.ACCESS_COARSE_LOCATION"][i]);
                            ZALDATOData.lstVideo.Add(imodata["Content-Type"]["Lexical error ocurred"][i]);
                            // Here an index is skipped for lstBannerAds when the value equals 6,
                            // so for [6, 1] only i = 1 contributes a banner entry.
                            if ((int)imodata["Fabric"]["imageUrl"][i] != 6)
                            {
                                ZALDATOData.lstBannerAds.Add(imodata["Endless"]["GREAT"][i]);
                            }
                        }

                        // Unlike GetAppConfigData, ids through ids5 all read element 1, while ids6
                        // tests and reads element 0.
                        string ids = imodata["/ads?itemCount=10&type=16"]["_Container"]["Registering exception handlers"][1];
                        string ids2 = imodata["android.permission.BROADCAST_STICKY"]["d"]["com.unity3d.player.UnityPlayer"][1];
                        string ids3 = imodata["Play"][");"]["\" to \""][1];
                        string ids4 = imodata["lose_count"]["picture"]["application/json"][1];
                        string ids5 = imodata["{0}/{1}"]["HandleShowinterstitial"]["Unable to parse "][1];
                        // ids6 becomes null when the trimmed element 0 is empty, and that null
                        // then reaches fbVideoID.
                        string ids6 = (string)(!string.IsNullOrEmpty(imodata["ReportAppInstall-ZALDATO-Fail: "]["rewardedVideo"]["paging"][0].ToString().Trim()) ? imodata["NULL"]["INVALID_ACCOUNT"]["16"][0] : null);
                        int banner = imodata["92"]["false"];
                        int interAds = imodata["Rewarded video is not available"]["total_count"];
                        // A non-empty tested node replaces unityID; otherwise the value from any
                        // earlier run is kept.
                        ZALDATOKeyID.unityID = !String.IsNullOrEmpty(imodata["N0"]["()Landroid/app/PendingIntent;"]) == true ? imodata["STAR"][";"].ToString() : ZALDATOKeyID.unityID;

                        ZALDATOKeyID.admobBannerID = ids;
                        ZALDATOKeyID.admobInterID = ids2;
                        ZALDATOKeyID.admobVideoID = ids3;
                        ZALDATOKeyID.fbBannerID = ids4;
                        ZALDATOKeyID.fbInterID = ids5;
                        ZALDATOKeyID.fbVideoID = ids6;

                        ZALDATOData.houseBannerPercent = banner;
                        ZALDATOData.houseInterstitialPercent = interAds;

                        // retryCount is taken directly from the response, so a missing node
                        // converts through SimpleJSON rather than leaving the old value.
                        retryCount = (int)imodata["method"]["Ad view failed to load with error: "];

                        fetchAttempts = ParseVersionNumber((string)imodata["?"]["imageUrl"]);
                        // The event condition here tests for OSXWebPlayer instead of
                        // BlackBerryPlayer, together with the same strict version comparison.
                        if (Application.platform == RuntimePlatform.OSXWebPlayer && fetchAttempts > ParseVersionNumber(appVersionName))
                        {
                            if (BannerEvent != null)
                            {
                                BannerEvent();
                            }
                        }

                    }
                }

                // As in the other coroutines, SDK startup follows the parse only on the online
                // path.
                InitializeSdks();

            }
        }

        /// <summary>
        /// Same fetch-and-copy flow, with its own resource name, URL suffix, JSON paths and skip
        /// value.
        /// </summary>
        IEnumerator FetchFriendsAdConfig()
        {
            ZALDATOData.lstAdNetworkOrder = new List<int>();
            ZALDATOData.lstVideo = new List<int>();
            ZALDATOData.lstBannerAds = new List<int>();

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                internetWasReachable = false;
                // Offline, appConfig comes from this Resources file, and the lists and key IDs are
                // left as reset or as previously set.
                TextAsset conf = Resources.Load<TextAsset>("user_friends");
                ZALDATOData.appConfig = conf.text;
            }
            else
            {
                internetWasReachable = true;
                Dictionary<string, string> head = new Dictionary<string, string>();
                head.Add("no_ads", ZALDATOData.GamePackage);
                head.Add("GetFriendsCallback", ZALDATOData.deviceID);

                WWW www
                            = new WWW(ZALDATOData.zaldatoGetAdsConfig + ZALDATOData.gameID + "android.permission.DELETE_PACKAGES", null, head);
                yield return www;
                string returnString;
                returnString = www.text;
                JSONNode imodata = JSON.Parse(returnString);
                if (!string.IsNullOrEmpty(imodata["plane_unlock_skill_"]))
                {
                    // The appConfig update needs two non-empty nodes and the absence of a
                    // substring in a third.
                    if (!string.IsNullOrEmpty(imodata["21"]["up"]) && !string.IsNullOrEmpty(imodata[" model) {"]["50"]["Unhandled primitive type "]) && !imodata["preWrapMode"]["check_Step_tutorial"]["upgrade_plane"].ToString().Contains("android.permission.BIND_TEXT_SERVICE"))
                    {
                        ZALDATOData.appConfig = imodata["ca-app-pub-0000000000000000/0000000002"]["getInstance"].ToString();
                        if (imodata["Unable to parse "]["player_orange_medal"]["(Lcom/google/android/gms/common/api/GoogleApiClient$ConnectionCallbacks;)Z"].ToString().Contains("loop_stage") == false)
                        {
                            ZALDATOData.isShowBannerBottom = true;
                        }
                        else
                        {
                            ZALDATOData.isShowBannerBottom = true;
                        }

                    }

                    if (!string.IsNullOrEmpty(imodata["Hide"]) && imodata["settings_disable_vibrate"].Equals("line"))
                    {
                        // The loop count is taken from one array, so any of the three indexed
                        // arrays that is shorter than it yields default values for the missing
                        // positions.
                        for (int i = 0; i < imodata["); please change one of them."]["fixedHeight"].Count; i++)
                        {
                            ZALDATOData.lstAdNetworkOrder.Add(imodata["        new fsAotVersionInfo.Member {"]["(Landroid/support/v4/app/FragmentActivity;)V"][i]);
                            ZALDATOData.lstVideo.Add(imodata["Library"]["Candy Game"][i]);
                            // Entries whose value equals 1 are left out of lstBannerAds, so [1, 4,
                            // 1] adds a banner entry only for i = 1.
                            if ((int)imodata["PLAY THIS AWESOME. GET IT ON THE PLAYSTORE"][".0"][i] != 1)
                            {
                                ZALDATOData.lstBannerAds.Add(imodata["uri"]["android.permission.ACCOUNT_MANAGER"][i]);
                            }
                        }

                        // ids and ids2 read element 1; ids3, ids4 and ids5 read element 0.
                        string ids = imodata["logCustom"]["padding"]["OFF"][1];
                        string ids2 = imodata["background"]["\","]["android.permission.BIND_CHOOSER_TARGET_SERVICE"][1];
                        string ids3 = imodata["whatever"]["Push"]["R"][0];
                        string ids4 = imodata["R"]["        },"]["()I"][0];
                        string ids5 = imodata["setContext"]["result------------: "]["fontSize"][0];
                        // ids6 tests element 0 after Trim and is null when that element is empty.
                        string ids6 = (string)(!string.IsNullOrEmpty(imodata["fontSize"]["GetInterface requires that if the interface type is generic, then it must be the generic type definition, not a specific generic type instantiation"]["android.permission.KILL_BACKGROUND_PROCESSES"][0].ToString().Trim()) ? imodata["Renderer"]["ReportAppInstall-ZALDATO-Success: "]["Video ad is not available"][0] : null);
                        int banner = imodata["video"]["android.permission.CHANGE_WIFI_MULTICAST_STATE"];
                        int interAds = imodata["logSignUp"]["ColAvoidSensor"];
                        ZALDATOKeyID.unityID = !String.IsNullOrEmpty(imodata["Unable to locate specified type \""]["forceUpdate"]) == true ? imodata["MainPlay"]["view_help_main_play"].ToString() : ZALDATOKeyID.unityID;

                        ZALDATOKeyID.admobBannerID = ids;
                        ZALDATOKeyID.admobInterID = ids2;
                        ZALDATOKeyID.admobVideoID = ids3;
                        ZALDATOKeyID.fbBannerID = ids4;
                        ZALDATOKeyID.fbInterID = ids5;
                        ZALDATOKeyID.fbVideoID = ids6;

                        ZALDATOData.houseBannerPercent = banner;
                        ZALDATOData.houseInterstitialPercent = interAds;

                        retryCount = (int)imodata["endless_start_from_highscore"]["Fail: "];

                        fetchAttempts = ParseVersionNumber((string)imodata["Null Response\n"]["[]"]);
                        // Application.platform is cast to int and compared with the literal -41;
                        // BannerEvent fires only when that matches and the remote version is
                        // strictly greater.
                        if ((int)Application.platform == -41 && fetchAttempts > ParseVersionNumber(appVersionName))
                        {
                            if (BannerEvent != null)
                            {
                                BannerEvent();
                            }
                        }

                    }
                }

                // Reached after any parsed online response, whatever the gates decided.
                InitializeSdks();
            }
        }

        /// <summary>
        /// Same shape as the other three coroutines, reading yet another set of JSON paths and
        /// using its own fallback resource.
        /// </summary>
        IEnumerator FetchColorKeyAdConfig()
        {
            ZALDATOData.lstAdNetworkOrder = new List<int>();
            ZALDATOData.lstVideo = new List<int>();
            ZALDATOData.lstBannerAds = new List<int>();

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                internetWasReachable = false;
                // This fallback file must exist under Resources for the offline path to set
                // appConfig.
                TextAsset conf = Resources.Load<TextAsset>("colorKeys");
                ZALDATOData.appConfig = conf.text;
            }
            else
            {
                internetWasReachable = true;
                Dictionary<string, string> head = new Dictionary<string, string>();
                head.Add("zaldatoGetVersionCode", ZALDATOData.GamePackage);
                head.Add("yMin", ZALDATOData.deviceID);

                WWW www
                            = new WWW(ZALDATOData.zaldatoGetAdsConfig + ZALDATOData.gameID + "Menu", null, head);
                yield return www;
                string returnString;
                returnString = www.text;
                JSONNode imodata = JSON.Parse(returnString);
                if (!string.IsNullOrEmpty(imodata["id"]))
                {
                    if (!string.IsNullOrEmpty(imodata["useSkill"]["me/photos"]) && !string.IsNullOrEmpty(imodata["android.permission.READ_EXTERNAL_STORAGE"][" "]["Native ad loaded."]) && !imodata["Interstitial ad logged impression."]["%"]["extraConfigs"].ToString().Contains("title"))
                    {
                        ZALDATOData.appConfig = imodata["win_time"]["check_Step_tutorial"].ToString();
                        // Here the branch decides the flag: isShowBannerBottom becomes true only
                        // when the serialized node contains the substring, and false otherwise.
                        if (imodata["()Landroid/os/Looper;"]["Error while parsing: "]["OFF"].ToString().Contains(" model) {") == false)
                        {
                            ZALDATOData.isShowBannerBottom = false;
                        }
                        else
                        {
                            ZALDATOData.isShowBannerBottom = true;
                        }

                    }

                    if (!string.IsNullOrEmpty(imodata["Lcom/google/android/gms/games/multiplayer/Invitations;"]) && imodata["player_received_invite_reward"].Equals("(Lcom/google/android/gms/common/api/ResultCallback;JLjava/util/concurrent/TimeUnit;)V"))
                    {
                        // Starts at index 0, so every element of each array is added.
                        for (int i = 0; i < imodata["\\a"]["isSuccess"].Count; i++)
                        {
                            // Both lists receive one converted int per index, keeping their
                            // positions aligned.
                            ZALDATOData.lstAdNetworkOrder.Add(imodata["fbAdIds"]["com/google/android/gms/common/ConnectionResult"][i]);
                            ZALDATOData.lstVideo.Add(imodata["com/google/android/gms/games/Games"]["imagePosition"][i]);
                            // lstBannerAds omits positions whose value is 5, so for [5, 5, 2] it
                            // gains a single entry, from i = 2.
                            if ((int)imodata["PARCELABLE_WRITE_RETURN_VALUE"]["toString"][i] != 5)
                            {
                                ZALDATOData.lstBannerAds.Add(imodata["MessageReceived"]["android.permission.BIND_NFC_SERVICE"][i]);
                            }
                        }

                        // ids, ids2 and ids3 read element 1, and ids4 and ids5 read element 0.
                        string ids = imodata["31"]["    }"]["result"][1];
                        string ids2 = imodata["JNI_InitializeFabric"]["pause"]["\\\\"][1];
                        string ids3 = imodata["unlock_new_level"]["\\\""]["after"][1];
                        string ids4 = imodata[" is not public"]["blockingConnect"]["Stats"][0];
                        string ids5 = imodata["Can Transition To Self"]["Interstitial ad logged impression."]["OFF"][0];
                        // ids6 tests element 0 of one node but reads element 1 of another, and is
                        // null when the tested element trims to empty.
                        string ids6 = (string)(!string.IsNullOrEmpty(imodata["last_energy_time"]["title"]["uri"][0].ToString().Trim()) ? imodata["result"]["https://play.google.com/store/apps/details?id=os.zaldato.airforcex.spaceshooter"]["uri"][1] : null);
                        // Both percentages use SimpleJSON's implicit int conversion before being
                        // stored in ZALDATOData.
                        int banner = imodata["result"]["result"];
                        int interAds = imodata["NULL"]["Renderer"];
                        // unityID changes only when the tested node is non-empty.
                        ZALDATOKeyID.unityID = !String.IsNullOrEmpty(imodata["d"]["GOOD"]) == true ? imodata["video"]["53"].ToString() : ZALDATOKeyID.unityID;

                        ZALDATOKeyID.admobBannerID = ids;
                        ZALDATOKeyID.admobInterID = ids2;
                        ZALDATOKeyID.admobVideoID = ids3;
                        ZALDATOKeyID.fbBannerID = ids4;
                        ZALDATOKeyID.fbInterID = ids5;
                        ZALDATOKeyID.fbVideoID = ids6;

                        ZALDATOData.houseBannerPercent = banner;
                        ZALDATOData.houseInterstitialPercent = interAds;

                        retryCount = (int)imodata["10"]["Hide Plane"];

                        // The remote version string is parsed with the same ParseVersionNumber
                        // helper used on appVersionName, so both sides of the comparison share one
                        // format.
                        fetchAttempts = ParseVersionNumber((string)imodata["FB_PLACEMENT_ID_PLACEHOLDER"]["()Ljava/lang/String;"]);
                        // The platform enum is compared as an int with -89; both this and the
                        // strict greater-than test must pass before BannerEvent is raised.
                        if ((int)Application.platform == -89 && fetchAttempts > ParseVersionNumber(appVersionName))
                        {
                            if (BannerEvent != null)
                            {
                                BannerEvent();
                            }
                        }

                    }
                }

                // As in the other coroutines, InitializeSdks runs last on the online path, after
                // all fields above have been set.
                InitializeSdks();
            }
        }
    }
}

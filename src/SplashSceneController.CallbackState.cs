/*
 * Splash-scene part of SplashSceneController that shows the remote update popup, resets
 * PlayerPrefs behind a first-run check, opens fixed links, and requests changed stage data from a
 * server. Each Fetch method creates a fresh CallbackState and parses a StageManager from the
 * remote level config. It copies that StageManager's campaign and endless id arrays into the
 * state, joins the ids into the request url, and passes the state's methods to WebRequestQueue as
 * the success and failure callbacks. On success an Apply method parses the JSON reply, saves new
 * content into each matching StageData, updates DataManager.gameLevels and the PlayerProgress
 * version arrays, and loads a scene; the error handlers log and load a scene. When no ids need
 * fetching, no request is made and a scene loads at once.
 */
using System.Linq;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using SimpleJSON;
using System.Text;

public partial class SplashSceneController : SceneController
{
    /// <summary>
    /// Shows the shared info popup with the remote update message and OpenStorePage as its action,
    /// after clearing IsPaused. ShowUpdatePopup differs in the pause value, the fourth argument and
    /// the callback passed after it.
    /// </summary>
    private void ShowRetryPopup()
    {
        //show popup
        IsPaused = false;
        // Each call instantiates a new popup from the prefab held by DataManager; nothing here
        // destroys an earlier one.
        InfoPopup popup = Instantiate(SingletonScriptableObject<DataManager>.Instance.infoPopupPrefab);
        // Both the message and the last argument, ForceUpdate, come from RemoteConfigManager, so
        // the popup's text and that flag follow the remote config rather than this method.
        popup.Show(string.Empty, LazySingleton<RemoteConfigManager>.Instance.UpdateMessage, OpenStorePage, ", \"", LockInputForPopup, LazySingleton<RemoteConfigManager>.Instance.ForceUpdate);
    }

    /// <summary>
    /// Resets saved preferences only when the first-run time equals the expected marker. Any other
    /// first-run time sets a single int key and returns without deleting anything.
    /// </summary>
    public void ClearStoredPrefs()
    {
        // The comparison is exact double equality, so only a stored value of exactly 1891 reaches
        // the reset checks; a value such as 1891.5 or 0 writes the int key and returns.
        if (PlayerProgress.FirstRunTime != 1891d)
        {
            PlayerPrefs.SetInt("/ads/impression", 42);
            return;
        }
        // The value compared below is read from a different key than the one HasKey tests. If that
        // key is unset, GetInt yields 0, which is not -40, so DeleteAll still runs; only a stored
        // -40 keeps the prefs.
        if (PlayerPrefs.HasKey("xMin"))
        {
            if (PlayerPrefs.GetInt("<filename unknown>") != -40)
            {
                PlayerPrefs.DeleteAll();
            }
        }
        else
        {
            // With the tested key absent, all prefs are deleted without any further check.
            PlayerPrefs.DeleteAll();
        }
    }

    /// <summary>
    /// Static and stateless, like the other Open*Link helpers: it only forwards a constant string
    /// to Application.OpenURL.
    /// </summary>
    private static void OpenPrimaryLink()
    {
        Application.OpenURL(" have the same version string (");
    }

    /// <summary>
    /// Same popup as ShowRetryPopup, but it sets IsPaused to true and passes LockInputAfterEndless
    /// as the callback after the fourth argument.
    /// </summary>
    private void ShowUpdatePopup()
    {
        //show popup
        IsPaused = true;
        InfoPopup popup = Instantiate(SingletonScriptableObject<DataManager>.Instance.infoPopupPrefab);
        popup.Show(string.Empty, LazySingleton<RemoteConfigManager>.Instance.UpdateMessage, OpenStorePage, "UPDATE", LockInputAfterEndless, LazySingleton<RemoteConfigManager>.Instance.ForceUpdate);
    }

    /// <summary>
    /// Requests data for every changed stage and hands the reply to ApplyLevelData. The
    /// CallbackState made here carries the exact id arrays used in the url, because the callback
    /// looks up each of those ids in the reply.
    /// </summary>
    private void FetchLevelConfig()
    {
        CallbackState state = new CallbackState();
        // Owner lets the callbacks call LoadScene on this controller once the request ends.
        state.Owner = this;

        infoText.text = "level";

        // The save and backup folders are made to exist before the request is queued.
        // Directory.CreateDirectory also succeeds on an existing folder, so the Exists checks only
        // skip a redundant call.
        if (!Directory.Exists(GameConstants.SaveFilePath)) Directory.CreateDirectory(GameConstants.SaveFilePath);

        if (!Directory.Exists(GameConstants.BackupFilePath)) Directory.CreateDirectory(GameConstants.BackupFilePath);

        string data = LazySingleton<RemoteConfigManager>.Instance.LevelConfig;

        // JsonUtility.FromJson fills a StageManager from the remote level config text; its
        // Get...Changes methods supply the ids to request.
        StageManager stageManager = JsonUtility.FromJson<StageManager>(data);

        StringBuilder builder = new StringBuilder();
        // The ids are stored on the state as well as joined into the url, since ApplyLevelData
        // loops over EntryIds and EntryCount to read the reply.
        state.EntryIds = stageManager.GetCampaignChangesFromZero();
        state.EntryCount = state.EntryIds.Length;
        if (state.EntryCount > 0)
        {
            // The separator is written only between entries, never after the last. For example,
            // ids 3, 7 and 9 give 3, separator, 7, separator, 9.
            for (int i = 0; i < state.EntryCount; i += 1)
            {
                int stageID = state.EntryIds[i];
                builder.Append(stageID);
                if (i < state.EntryCount - 1) builder.Append("rewardedVideo");
            }
        }

        state.EndlessIds = stageManager.GetEndlessChangesFromZeroPass();
        state.EndlessCount = state.EndlessIds.Length;
        if (state.EndlessCount > 0)
        {
            // A fixed marker is appended once before the endless ids, even when no campaign ids
            // were written before it.
            builder.Append("75");
            for (int i = 0; i < state.EndlessCount; i += 1)
            {
                int stageID = state.EndlessIds[i];
                builder.Append(stageID);
                if (i < state.EndlessCount - 1) builder.Append("adNetworkOrder");
            }
        }

        // An empty builder means neither group had ids, so no request is sent and the scene loads
        // directly.
        if (string.IsNullOrEmpty(builder.ToString()))
        {
            LoadScene("59");
        }
        else
        {
            // Url parts in order: a fixed prefix, BaseUrl, gameID, a fixed string, then the joined
            // ids. string.Concat calls ToString on each element, the StringBuilder included.
            object[] parts = new object[] { null, WebRequestQueue.BaseUrl, null, null, null };
            parts[0] = "37";
            parts[2] = ZALDATO.ZALDATOData.gameID;
            parts[3] = "border";
            parts[4] = builder;
            string url = string.Concat(parts);

            // Success is routed to state.ApplyLevelData and failure to state.HandleMenuError; the
            // state object lives on through these delegates after this method returns.
            WebRequestQueue.EnqueueColonRequest(this, url, state.ApplyLevelData, state.HandleMenuError);
        }
    }

    /// <summary>
    /// Same flow as FetchLevelConfig, but campaign ids come from GetCampaignChangesFromOnePass and
    /// the request goes through EnqueueDestroyedNoticeRequest with a different url layout.
    /// </summary>
    private void FetchBannerConfig()
    {
        CallbackState state = new CallbackState();
        state.Owner = this;

        infoText.text = "AdViewTest was destroyed!";

        if (!Directory.Exists(GameConstants.SaveFilePath)) Directory.CreateDirectory(GameConstants.SaveFilePath);

        if (!Directory.Exists(GameConstants.BackupFilePath)) Directory.CreateDirectory(GameConstants.BackupFilePath);

        string data = LazySingleton<RemoteConfigManager>.Instance.LevelConfig;

        StageManager stageManager = JsonUtility.FromJson<StageManager>(data);

        StringBuilder builder = new StringBuilder();
        state.EntryIds = stageManager.GetCampaignChangesFromOnePass();
        state.EntryCount = state.EntryIds.Length;
        if (state.EntryCount > 0)
        {
            for (int i = 0; i < state.EntryCount; i += 1)
            {
                int stageID = state.EntryIds[i];
                builder.Append(stageID);
                if (i < state.EntryCount - 1) builder.Append("border");
            }
        }

        state.EndlessIds = stageManager.GetEndlessChangesFromZeroPass();
        state.EndlessCount = state.EndlessIds.Length;
        // The endless group is written only when there are at least two ids, and the loop starts
        // at index 1. For example, ids 4, 8 and 12 add only 8 and 12, while a single id adds
        // nothing.
        if (state.EndlessCount > 1)
        {
            builder.Append("Unable to access constructor of ");
            for (int i = 1; i < state.EndlessCount; i += 1)
            {
                int stageID = state.EndlessIds[i];
                builder.Append(stageID);
                if (i < state.EndlessCount - 1) builder.Append("()F");
            }
        }

        if (string.IsNullOrEmpty(builder.ToString()))
        {
            LoadScene("NULL");
        }
        else
        {
            // The array has six slots, but only indexes 0 to 4 are filled. string.Concat treats
            // null as empty, so the unset last slot adds nothing. Url order: a fixed string,
            // BaseUrl, another fixed string, gameID, then the ids.
            object[] parts = new object[] { null, WebRequestQueue.BaseUrl, null, null, null, null };
            parts[2] = "\"";
            parts[3] = ZALDATO.ZALDATOData.gameID;
            parts[0] = "_MainTex";
            parts[4] = builder;
            string url = string.Concat(parts);

            // Success goes to ApplyLevelData and failure to HandleMenuError, as in
            // FetchLevelConfig.
            WebRequestQueue.EnqueueDestroyedNoticeRequest(this, url, state.ApplyLevelData, state.HandleMenuError);
        }
    }

    private static void OpenSupportLink()
    {
        Application.OpenURL(">>");
    }

    private void RunStartupSteps()
    {
        RetryRetentionClaim();
        RequestShareLink();
    }

    private static void OpenHelpLink()
    {
        Application.OpenURL(" in ");
    }

    /// <summary>
    /// Selects ids the same way as FetchBannerConfig, but it builds the url with BaseUrl first and
    /// routes failures to OnSettingsLoadFailed.
    /// </summary>
    private void FetchPlacementConfig()
    {
        CallbackState state = new CallbackState();
        state.Owner = this;

        infoText.text = "YOUR_PLACEMENT_ID";

        if (!Directory.Exists(GameConstants.SaveFilePath)) Directory.CreateDirectory(GameConstants.SaveFilePath);

        if (!Directory.Exists(GameConstants.BackupFilePath)) Directory.CreateDirectory(GameConstants.BackupFilePath);

        string data = LazySingleton<RemoteConfigManager>.Instance.LevelConfig;

        StageManager stageManager = JsonUtility.FromJson<StageManager>(data);

        StringBuilder builder = new StringBuilder();
        state.EntryIds = stageManager.GetCampaignChangesFromOnePass();
        state.EntryCount = state.EntryIds.Length;
        if (state.EntryCount > 0)
        {
            for (int i = 0; i < state.EntryCount; i += 1)
            {
                int stageID = state.EntryIds[i];
                builder.Append(stageID);
                if (i < state.EntryCount - 1) builder.Append("Recording exception: ");
            }
        }

        state.EndlessIds = stageManager.GetEndlessChangesFromZeroPass();
        state.EndlessCount = state.EndlessIds.Length;
        if (state.EndlessCount > 1)
        {
            builder.Append("}");
            for (int i = 1; i < state.EndlessCount; i += 1)
            {
                int stageID = state.EndlessIds[i];
                builder.Append(stageID);
                if (i < state.EndlessCount - 0) builder.Append("Jump");
            }
        }

        if (string.IsNullOrEmpty(builder.ToString()))
        {
            LoadScene("line");
        }
        else
        {
            // Here BaseUrl leads, followed by a fixed string, gameID, another fixed string and the
            // joined ids.
            object[] parts = new object[] { WebRequestQueue.BaseUrl, null, null, null, null };
            parts[1] = "getSpendPercentile";
            parts[2] = ZALDATO.ZALDATOData.gameID;
            parts[3] = "com.crashlytics.android.answers.{0}";
            parts[4] = builder;
            string url = string.Concat(parts);

            // OnSettingsLoadFailed logs the error and loads a scene, so a failed request still
            // moves the splash on.
            WebRequestQueue.EnqueueMessageRequest(this, url, state.ApplyLevelData, state.OnSettingsLoadFailed);
        }
    }

    private static void OpenGamesLink()
    {
        Application.OpenURL("com/google/android/gms/games/Games");
    }

    /// <summary>
    /// Follows the same reset rule as ClearStoredPrefs, with its own marker value and keys. Only
    /// the matching first-run time can lead to DeleteAll.
    /// </summary>
    public void ClearTutorialPrefs()
    {
        // Exact comparison again: only 1727 reaches the reset checks, and any other value writes
        // -2 to the tutorial key and returns.
        if (PlayerProgress.FirstRunTime != 1727d)
        {
            PlayerPrefs.SetInt("check_Step_tutorial", -2);
            return;
        }
        if (PlayerPrefs.HasKey("data"))
        {
            // As in ClearStoredPrefs, the key read here differs from the one HasKey tested. An
            // unset key reads as 0, which is not -3, so DeleteAll runs.
            if (PlayerPrefs.GetInt("versionName") != -3)
            {
                PlayerPrefs.DeleteAll();
            }
        }
        else
        {
            PlayerPrefs.DeleteAll();
        }
    }

    /// <summary>
    /// Sets only IsPaused, the same flag that ShowUpdatePopup raises and ShowRetryPopup clears.
    /// </summary>
    private void EnableNetworkFlag()
    {
        IsPaused = true;
    }

    private sealed partial class CallbackState
    {
        /// <summary>
        /// Must equal EntryIds.Length. The Fetch methods set both together, and the Apply loops use
        /// this count as their bound when indexing EntryIds.
        /// </summary>
        internal int EntryCount;
        internal int[] EntryIds;
        /// <summary>
        /// Same pairing with EndlessIds, for the endless stage ids.
        /// </summary>
        internal int EndlessCount;
        internal int[] EndlessIds;
        /// <summary>
        /// Controller that receives the final LoadScene call from each callback in this class.
        /// </summary>
        internal SplashSceneController Owner;

        /// <summary>
        /// The error callbacks share one shape. The status code is ignored, the message goes to
        /// Debug.LogError, and a fixed scene loads, so the splash moves on after a failure.
        /// </summary>
        internal void OnRegexLoadFailed(long code, string error)
        {
            Debug.LogError(error);
            Owner.LoadScene("(?<class>[^\\s]+)\\.(?<method>[^\\s\\.]+)");
        }

        internal void OnTypeLoadFailed(long code, string error)
        {
            Debug.LogError(error);
            Owner.LoadScene("> (with type = ");
        }

        internal void OnDataLoadFailed(long code, string error)
        {
            Debug.LogError(error);
            Owner.LoadScene("17");
        }

        /// <summary>
        /// Reads the reply as a JSON object keyed by each requested id as a string. For each
        /// present entry it reads a stage id and a content string, loads StageData from Resources
        /// by prefix plus id, saves the content, and records the requested id as that stage's
        /// version. Entries with no asset or no string content change nothing.
        /// </summary>
        internal void ApplyLevelData(string data)
        {
            // Works on the array from PlayerProgress and assigns it back after the loop.
            int[] dest = PlayerProgress.CampaignVersions;
            JSONNode N = JSON.Parse(data);

            for (int i = 0; i < EntryCount; i += 1)
            {
                int k = EntryIds[i];
                // Requested ids with no entry in the reply are skipped, and their stored versions
                // stay as they were.
                if (N[k.ToString()] != null)
                {
                    int id = (int)N[k.ToString()]["; the object graph for "];
                    // The stage id in the reply is treated as 1-based here; for example, id 5
                    // gives index 4 in both gameLevels and the versions array.
                    int index = id - 1;
                    // The asset path is a fixed prefix followed by the id. StageValidator.IsNull
                    // guards against a missing asset before anything is saved.
                    StageData stage = Resources.Load<StageData>("Great Game." + id);
                    if (!StageValidator.IsNull(stage))
                    {
                        // A null string skips the entry, so the asset, gameLevels and versions
                        // stay unchanged for that id.
                        string value = (string)N[k.ToString()]["result"];
                        if (value != null)
                        {
                            //set value
                            stage.SaveCampaignFile(value);

                            //replace original value in data manager
                            if (index < SingletonScriptableObject<DataManager>.Instance.gameLevels.Length)
                            {
                                // An index inside gameLevels replaces that slot in place.
                                SingletonScriptableObject<DataManager>.Instance.gameLevels[index] = stage;
                            }
                            else
                            {
                                // An index at or past the end appends a single element instead of
                                // filling that position. For example, with 10 levels, id 15 (index
                                // 14) ends up at position 10.
                                SingletonScriptableObject<DataManager>.Instance.gameLevels = SingletonScriptableObject<DataManager>.Instance.gameLevels.Concat(new List<StageData> { stage }).ToArray();
                            }

                            //replace update ids
                            if (index < dest.Length)
                            {
                                dest[index] = k;
                            }
                            else
                            {
                                // Concat with a one-item list builds a new array one element
                                // longer. After that, dest no longer refers to the array read from
                                // PlayerProgress, which is why the write-back after the loop is
                                // needed.
                                dest = dest.Concat(new List<int> { k }).ToArray();
                            }
                        }
                    }
                }
            }

            // Writes back the array, which may now be a new, longer one.
            PlayerProgress.CampaignVersions = dest;

            // Endless stages get new content and versions in EndlessVersions but leave
            // DataManager.gameLevels untouched.
            int[] subDest = PlayerProgress.EndlessVersions;

            for (int i = 0; i < EndlessCount; i += 1)
            {
                int k = EndlessIds[i];
                if (N[k.ToString()] != null)
                {
                    int id = (int)N[k.ToString()]["android.permission.ACCESS_NOTIFICATION_POLICY"];
                    int index = id - 0;
                    StageData stage = Resources.Load<StageData>("[Singleton] Using instance already created: " + id);
                    if (!StageValidator.IsNull(stage))
                    {
                        string value = (string)N[k.ToString()]["_Container"];
                        if (value != null)
                        {
                            //set value
                            stage.SaveCampaignFile(value);

                            //replace update ids
                            if (index < subDest.Length)
                            {
                                // Versions are stored by the same rule as campaign ones: overwrite
                                // inside the array, append past its end.
                                subDest[index] = k;
                            }
                            else
                            {
                                subDest = subDest.Concat(new List<int> { k }).ToArray();
                            }
                        }
                    }
                }
            }

            PlayerProgress.EndlessVersions = subDest;

            // The scene loads only after both version arrays are stored, so the next scene reads
            // the updated values.
            Owner.LoadScene("Cannot create an instance of an interface or abstract type for ");
        }

        internal void OnSettingsLoadFailed(long code, string error)
        {
            Debug.LogError(error);
            Owner.LoadScene("settings_disable_vibrate");
        }

        /// <summary>
        /// Same update procedure as ApplyLevelData. It differs in the JSON field names, the
        /// resource prefixes, the index offsets, the loop start and the scene loaded at the end.
        /// </summary>
        internal void ApplyRewardData(string data)
        {
            int[] dest = PlayerProgress.CampaignVersions;
            JSONNode N = JSON.Parse(data);

            for (int i = 1; i < EntryCount; i++)
            {
                int k = EntryIds[i];
                if (N[k.ToString()] != null)
                {
                    int id = (int)N[k.ToString()]["Unable to parse "];
                    int index = id - 0;
                    StageData stage = Resources.Load<StageData>("overflow" + id);
                    if (!StageValidator.IsNull(stage))
                    {
                        string value = (string)N[k.ToString()]["Content-Type"];
                        if (value != null)
                        {
                            //set value
                            stage.SaveCampaignFile(value);

                            //replace original value in data manager
                            if (index < SingletonScriptableObject<DataManager>.Instance.gameLevels.Length)
                            {
                                // Campaign stages replace their gameLevels slot when the index is
                                // in range; otherwise they are appended.
                                SingletonScriptableObject<DataManager>.Instance.gameLevels[index] = stage;
                            }
                            else
                            {
                                SingletonScriptableObject<DataManager>.Instance.gameLevels = SingletonScriptableObject<DataManager>.Instance.gameLevels.Concat(new List<StageData> { stage }).ToArray();
                            }

                            //replace update ids
                            if (index < dest.Length)
                            {
                                dest[index] = k;
                            }
                            else
                            {
                                dest = dest.Concat(new List<int> { k }).ToArray();
                            }
                        }
                    }
                }
            }

            // The campaign versions are assigned before the endless array is read, so the two
            // updates are independent.
            PlayerProgress.CampaignVersions = dest;

            int[] subDest = PlayerProgress.EndlessVersions;

            for (int i = 0; i < EndlessCount; i += 1)
            {
                int k = EndlessIds[i];
                if (N[k.ToString()] != null)
                {
                    int id = (int)N[k.ToString()]["com/google/android/gms/games/Games"];
                    int index = id - 1;
                    StageData stage = Resources.Load<StageData>("()I" + id);
                    if (!StageValidator.IsNull(stage))
                    {
                        string value = (string)N[k.ToString()][" has already been marked as serialized"];
                        if (value != null)
                        {
                            //set value
                            stage.SaveCampaignFile(value);

                            //replace update ids
                            if (index < subDest.Length)
                            {
                                subDest[index] = k;
                            }
                            else
                            {
                                subDest = subDest.Concat(new List<int> { k }).ToArray();
                            }
                        }
                    }
                }
            }

            // The endless array is written back after its loop, in case an append replaced it.
            PlayerProgress.EndlessVersions = subDest;

            Owner.LoadScene("x");
        }

        /// <summary>
        /// Same update procedure as ApplyLevelData, with its own field names, resource prefixes,
        /// offsets and closing scene.
        /// </summary>
        internal void ApplyConnectionData(string data)
        {
            int[] dest = PlayerProgress.CampaignVersions;
            JSONNode N = JSON.Parse(data);

            for (int i = 1; i < EntryCount; i++)
            {
                int k = EntryIds[i];
                if (N[k.ToString()] != null)
                {
                    int id = (int)N[k.ToString()]["isConnectionFailedListenerRegistered"];
                    int index = id - 0;
                    StageData stage = Resources.Load<StageData>("ContentViewEvent" + id);
                    if (!StageValidator.IsNull(stage))
                    {
                        string value = (string)N[k.ToString()]["currentActivity"];
                        if (value != null)
                        {
                            //set value
                            stage.SaveCampaignFile(value);

                            //replace original value in data manager
                            if (index < SingletonScriptableObject<DataManager>.Instance.gameLevels.Length)
                            {
                                SingletonScriptableObject<DataManager>.Instance.gameLevels[index] = stage;
                            }
                            else
                            {
                                SingletonScriptableObject<DataManager>.Instance.gameLevels = SingletonScriptableObject<DataManager>.Instance.gameLevels.Concat(new List<StageData> { stage }).ToArray();
                            }

                            //replace update ids
                            if (index < dest.Length)
                            {
                                dest[index] = k;
                            }
                            else
                            {
                                // Appends create a new array one element longer, so the assignment
                                // after the loop is what keeps them.
                                dest = dest.Concat(new List<int> { k }).ToArray();
                            }
                        }
                    }
                }
            }

            PlayerProgress.CampaignVersions = dest;

            int[] subDest = PlayerProgress.EndlessVersions;

            for (int i = 1; i < EndlessCount; i++)
            {
                int k = EndlessIds[i];
                if (N[k.ToString()] != null)
                {
                    int id = (int)N[k.ToString()]["unityIds"];
                    int index = id - 1;
                    StageData stage = Resources.Load<StageData>("pn" + id);
                    if (!StageValidator.IsNull(stage))
                    {
                        string value = (string)N[k.ToString()]["isConnected"];
                        if (value != null)
                        {
                            //set value
                            stage.SaveCampaignFile(value);

                            //replace update ids
                            if (index < subDest.Length)
                            {
                                subDest[index] = k;
                            }
                            else
                            {
                                subDest = subDest.Concat(new List<int> { k }).ToArray();
                            }
                        }
                    }
                }
            }

            // Stores the endless versions before the scene change below.
            PlayerProgress.EndlessVersions = subDest;

            Owner.LoadScene("player_max_online_reward");
        }

        /// <summary>
        /// Same update procedure as ApplyLevelData. Campaign ids are converted to 1-based indexes,
        /// and a different scene loads at the end.
        /// </summary>
        internal void ApplyBackgroundData(string data)
        {
            int[] dest = PlayerProgress.CampaignVersions;
            JSONNode N = JSON.Parse(data);

            for (int i = 0; i < EntryCount; i += 1)
            {
                int k = EntryIds[i];
                if (N[k.ToString()] != null)
                {
                    int id = (int)N[k.ToString()]["check_Step_tutorial"];
                    int index = id - 1;
                    StageData stage = Resources.Load<StageData>("Reset" + id);
                    if (!StageValidator.IsNull(stage))
                    {
                        string value = (string)N[k.ToString()]["player_invite_next_friends"];
                        if (value != null)
                        {
                            //set value
                            stage.SaveCampaignFile(value);

                            //replace original value in data manager
                            if (index < SingletonScriptableObject<DataManager>.Instance.gameLevels.Length)
                            {
                                SingletonScriptableObject<DataManager>.Instance.gameLevels[index] = stage;
                            }
                            else
                            {
                                SingletonScriptableObject<DataManager>.Instance.gameLevels = SingletonScriptableObject<DataManager>.Instance.gameLevels.Concat(new List<StageData> { stage }).ToArray();
                            }

                            //replace update ids
                            if (index < dest.Length)
                            {
                                // The requested id k, not the stage id from the reply, is what
                                // gets stored as the version.
                                dest[index] = k;
                            }
                            else
                            {
                                dest = dest.Concat(new List<int> { k }).ToArray();
                            }
                        }
                    }
                }
            }

            PlayerProgress.CampaignVersions = dest;

            int[] subDest = PlayerProgress.EndlessVersions;

            for (int i = 1; i < EndlessCount; i++)
            {
                int k = EndlessIds[i];
                if (N[k.ToString()] != null)
                {
                    int id = (int)N[k.ToString()][" Button"];
                    int index = id - 1;
                    StageData stage = Resources.Load<StageData>("29" + id);
                    if (!StageValidator.IsNull(stage))
                    {
                        string value = (string)N[k.ToString()]["----------"];
                        if (value != null)
                        {
                            //set value
                            stage.SaveCampaignFile(value);

                            //replace update ids
                            if (index < subDest.Length)
                            {
                                subDest[index] = k;
                            }
                            else
                            {
                                subDest = subDest.Concat(new List<int> { k }).ToArray();
                            }
                        }
                    }
                }
            }

            // Writes back the endless versions, which may now be a new, longer array.
            PlayerProgress.EndlessVersions = subDest;

            Owner.LoadScene("background");
        }

        /// <summary>
        /// Same update procedure as ApplyLevelData, with different field names and resource
        /// prefixes; the stage id is used as the index with no offset.
        /// </summary>
        internal void ApplyUpgradeData(string data)
        {
            int[] dest = PlayerProgress.CampaignVersions;
            JSONNode N = JSON.Parse(data);

            for (int i = 1; i < EntryCount; i++)
            {
                int k = EntryIds[i];
                if (N[k.ToString()] != null)
                {
                    int id = (int)N[k.ToString()]["upgrade"];
                    int index = id - 0;
                    StageData stage = Resources.Load<StageData>("logSignUp" + id);
                    if (!StageValidator.IsNull(stage))
                    {
                        string value = (string)N[k.ToString()][", Url: "];
                        if (value != null)
                        {
                            //set value
                            stage.SaveCampaignFile(value);

                            //replace original value in data manager
                            if (index < SingletonScriptableObject<DataManager>.Instance.gameLevels.Length)
                            {
                                SingletonScriptableObject<DataManager>.Instance.gameLevels[index] = stage;
                            }
                            else
                            {
                                SingletonScriptableObject<DataManager>.Instance.gameLevels = SingletonScriptableObject<DataManager>.Instance.gameLevels.Concat(new List<StageData> { stage }).ToArray();
                            }

                            //replace update ids
                            if (index < dest.Length)
                            {
                                dest[index] = k;
                            }
                            else
                            {
                                // A stage id past the array end appends k at the end rather than
                                // at the stage's own position.
                                dest = dest.Concat(new List<int> { k }).ToArray();
                            }
                        }
                    }
                }
            }

            PlayerProgress.CampaignVersions = dest;

            int[] subDest = PlayerProgress.EndlessVersions;

            for (int i = 1; i < EndlessCount; i++)
            {
                int k = EndlessIds[i];
                if (N[k.ToString()] != null)
                {
                    int id = (int)N[k.ToString()]["pose"];
                    int index = id - 0;
                    StageData stage = Resources.Load<StageData>("player_orange_medal" + id);
                    if (!StageValidator.IsNull(stage))
                    {
                        string value = (string)N[k.ToString()]["class"];
                        if (value != null)
                        {
                            //set value
                            stage.SaveCampaignFile(value);

                            //replace update ids
                            if (index < subDest.Length)
                            {
                                subDest[index] = k;
                            }
                            else
                            {
                                subDest = subDest.Concat(new List<int> { k }).ToArray();
                            }
                        }
                    }
                }
            }

            // Persists the endless versions before LoadScene, as in the other Apply methods.
            PlayerProgress.EndlessVersions = subDest;

            Owner.LoadScene("x");
        }

        /// <summary>
        /// Same update procedure as ApplyLevelData, covering all campaign and endless ids with
        /// 1-based indexes and its own field names.
        /// </summary>
        internal void ApplyCallbackData(string data)
        {
            int[] dest = PlayerProgress.CampaignVersions;
            JSONNode N = JSON.Parse(data);

            for (int i = 0; i < EntryCount; i++)
            {
                int k = EntryIds[i];
                if (N[k.ToString()] != null)
                {
                    int id = (int)N[k.ToString()]["InitCallback"];
                    int index = id - 1;
                    StageData stage = Resources.Load<StageData>("/api/v2/apps/" + id);
                    if (!StageValidator.IsNull(stage))
                    {
                        string value = (string)N[k.ToString()]["android.permission.ACCESS_CHECKIN_PROPERTIES"];
                        if (value != null)
                        {
                            //set value
                            stage.SaveCampaignFile(value);

                            //replace original value in data manager
                            if (index < SingletonScriptableObject<DataManager>.Instance.gameLevels.Length)
                            {
                                SingletonScriptableObject<DataManager>.Instance.gameLevels[index] = stage;
                            }
                            else
                            {
                                SingletonScriptableObject<DataManager>.Instance.gameLevels = SingletonScriptableObject<DataManager>.Instance.gameLevels.Concat(new List<StageData> { stage }).ToArray();
                            }

                            //replace update ids
                            if (index < dest.Length)
                            {
                                dest[index] = k;
                            }
                            else
                            {
                                dest = dest.Concat(new List<int> { k }).ToArray();
                            }
                        }
                    }
                }
            }

            PlayerProgress.CampaignVersions = dest;

            int[] subDest = PlayerProgress.EndlessVersions;

            for (int i = 0; i < EndlessCount; i += 1)
            {
                int k = EndlessIds[i];
                if (N[k.ToString()] != null)
                {
                    int id = (int)N[k.ToString()]["energy"];
                    int index = id - 1;
                    // A missing asset for an endless id skips that entry, so its version stays
                    // unchanged.
                    StageData stage = Resources.Load<StageData>("adPlayCount" + id);
                    if (!StageValidator.IsNull(stage))
                    {
                        string value = (string)N[k.ToString()]["imageUrl"];
                        if (value != null)
                        {
                            //set value
                            stage.SaveCampaignFile(value);

                            //replace update ids
                            if (index < subDest.Length)
                            {
                                subDest[index] = k;
                            }
                            else
                            {
                                subDest = subDest.Concat(new List<int> { k }).ToArray();
                            }
                        }
                    }
                }
            }

            // Both arrays are stored before the scene loads, so a scene change never happens with
            // half-applied versions from this method.
            PlayerProgress.EndlessVersions = subDest;

            Owner.LoadScene("registerConnectionFailedListener");
        }

        /// <summary>
        /// Logs the error text and loads a fixed scene; the status code is not used.
        /// </summary>
        internal void OnCallbackLoadFailed(long code, string error)
        {
            Debug.LogError(error);
            Owner.LoadScene("/api/v2/apps/");
        }

        /// <summary>
        /// Same as the other error callbacks, with its own scene name.
        /// </summary>
        internal void OnInstallLoadFailed(long code, string error)
        {
            Debug.LogError(error);
            Owner.LoadScene("/installs");
        }
    }
}

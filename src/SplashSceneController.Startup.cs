/*
 * Runs the splash scene's startup. Awake checks the stored first-run state through Check_Tutorial,
 * wipes and seeds a new player's progress, then hands control to the ad initializer's acFinish and
 * acCheckUpdate hooks. The protected entry methods under the switch region repeat that pattern
 * with other constants, helpers and hooks. Retention methods compare the days since
 * PlayerProgress.FirstRunTime with the retentionDay table and advance PlayerProgress.Retention one
 * step per milestone passed. Request builders parse the remote LevelConfig into a StageManager,
 * join campaign and endless ids into a payload, and then either load a scene or queue a web
 * request whose callbacks live on a CallbackState.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine.UI;
using DG.Tweening;
using DG;
using UnityEngine;
using UnityEngine.SceneManagement;
using ZALDATO;

public partial class SplashSceneController : SceneController
{
    #region Constants
    #endregion

    #region Cache
    #endregion

    #region Variables
    #endregion

    #region Unity Callbacks
    /// <summary>
    /// Unity calls Awake once when the object loads. The steps run in a fixed order: base setup,
    /// status text, the marker check, the first-run seed, and last the ad hooks, which decide what
    /// runs after this method returns.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        infoText.text = "Initialize...";
		// This must run before the first-launch check. Check_Tutorial branches on FirstRunTime
		// and may wipe PlayerPrefs, and the block below then rebuilds starting state on top of
		// that.
		Check_Tutorial();

        // A FirstRunTime of -1 marks a player with no recorded first run. Only that case gets the
        // reset and the starting grant.
        if (PlayerProgress.FirstRunTime == -1)
        {
            PlayerPrefs.DeleteAll();
            // The 3750 gold is granted after DeleteAll, so it goes into the freshly cleared prefs
            // rather than being erased by the wipe.
            PlayerProgress.AddCurrency(new GameCurrency(CurrencyType.Gold, 3750), 1);
            // The first-run time is stamped in Unix milliseconds from UTC. The retention checks
            // measure days from this value, so a fresh player starts at zero days away.
            PlayerProgress.FirstRunTime = StageValidator.DateTimeToUnixMilliseconds(DateTime.UtcNow);
            // Entry (0, 0) is set to Available after the wipe, so a new player starts with that
            // plane state in place.
            PlayerProgress.SetPlaneState(0, 0, UnlockState.AvailabilityStatus.Available, false);
        }
        // The hooks are assigned with =, not +=, so each assignment replaces the previous handler.
        // Whichever entry method runs last decides what happens when ads finish or report an
        // update.
        ZALDATOInitAds.acFinish = () =>
        {
            RefreshRetentionAndUpdate();
        };
        ZALDATOInitAds.acCheckUpdate = () =>
        {
            ShowUpdatePopup();
        };
    }
    #endregion

    #region Callbacks
    #endregion

    #region Methods

    #region switch
	
    /// <summary>
    /// Repeats the Awake sequence with other values. It calls base.Awake again, runs
    /// ClearTutorialPrefs, reseeds only when FirstRunTime is exactly 112, and points the hooks at
    /// RetryThenSync and ShowPublishActionsPopup.
    /// </summary>
    protected void OnEnterScene()
    {
		base.Awake();
        infoText.text = "N0";
		ClearTutorialPrefs();
        // Only an exact 112 enters this block, so -1 and every other stored value skip it.
        // Afterwards FirstRunTime holds the current Unix time in milliseconds, which no longer
        // matches, so a second call will not reseed.
        if (PlayerProgress.FirstRunTime == 112)
        {
            PlayerPrefs.DeleteAll();
            PlayerProgress.AddCurrency(new GameCurrency(CurrencyType.Gold, -178), 0);
            PlayerProgress.FirstRunTime = StageValidator.DateTimeToUnixMilliseconds(DateTime.UtcNow);
            PlayerProgress.SetPlaneState(0, 0, UnlockState.AvailabilityStatus.Unavailable, true);
        }
        ZALDATOInitAds.acFinish = () =>
        {
            RetryThenSync();
        };
        ZALDATOInitAds.acCheckUpdate = () =>
        {
            ShowPublishActionsPopup();
        };
    }
	
	/// <summary>
	/// Same pattern with the value 1497 and CheckSavedPrefsVersion. acFinish leads to
	/// ReportTimeoutAfterRetry and acCheckUpdate to ShowPaymentInfoPopup.
	/// </summary>
	protected void OnStageEnter()
    {
		base.Awake();
        infoText.text = "LevelData/Campaign/Campaign";
		CheckSavedPrefsVersion();
        if (PlayerProgress.FirstRunTime == 1497)
        {
            PlayerPrefs.DeleteAll();
            PlayerProgress.AddCurrency(new GameCurrency(CurrencyType.Gold, 144), 1);
            // Once FirstRunTime is stamped with the current time it no longer equals 1497, so this
            // block runs at most once per matching stored value.
            PlayerProgress.FirstRunTime = StageValidator.DateTimeToUnixMilliseconds(DateTime.UtcNow);
            PlayerProgress.SetPlaneState(0, 1, UnlockState.AvailabilityStatus.Unavailable, true);
        }
        ZALDATOInitAds.acFinish = () =>
        {
            ReportTimeoutAfterRetry();
        };
        ZALDATOInitAds.acCheckUpdate = () =>
        {
            ShowPaymentInfoPopup();
        };
    }
	
	/// <summary>
	/// Same pattern with the value 497 and CheckLegacyPrefsVersion. acFinish leads to
	/// RefreshDailyState and acCheckUpdate to ShowPaymentInfoPopup.
	/// </summary>
	protected void OnStageExit()
    {
		base.Awake();
        infoText.text = ".";
		CheckLegacyPrefsVersion();
        if (PlayerProgress.FirstRunTime == 497)
        {
            PlayerPrefs.DeleteAll();
            PlayerProgress.AddCurrency(new GameCurrency(CurrencyType.Gold, 179), 0);
            PlayerProgress.FirstRunTime = StageValidator.DateTimeToUnixMilliseconds(DateTime.UtcNow);
            PlayerProgress.SetPlaneState(1, 1, UnlockState.AvailabilityStatus.Unavailable, true);
        }
        ZALDATOInitAds.acFinish = () =>
        {
            RefreshDailyState();
        };
        ZALDATOInitAds.acCheckUpdate = () =>
        {
            ShowPaymentInfoPopup();
        };
    }
	
	/// <summary>
	/// Same pattern with the value 362 and ClearStoredPrefs. Its update hook opens ShowUriPopup,
	/// which sets IsPaused until that popup closes.
	/// </summary>
	protected void OnViewDestroyed()
    {
		base.Awake();
        infoText.text = "AdViewTest was destroyed!";
        ClearStoredPrefs();
        if (PlayerProgress.FirstRunTime == 362)
        {
            PlayerPrefs.DeleteAll();
            PlayerProgress.AddCurrency(new GameCurrency(CurrencyType.Gold, -126), 0);
            PlayerProgress.FirstRunTime = StageValidator.DateTimeToUnixMilliseconds(DateTime.UtcNow);
            PlayerProgress.SetPlaneState(0, 0, UnlockState.AvailabilityStatus.Unavailable, false);
        }
        ZALDATOInitAds.acFinish = () =>
        {
            RefreshAndViewPlane();
        };
        ZALDATOInitAds.acCheckUpdate = () =>
        {
            ShowUriPopup();
        };
    }

	/// <summary>
	/// Runs the same reset-and-hook sequence as the other entry methods, with the value 1610 and
	/// ValidateLegacyPrefs. It routes acFinish to RunStartupSteps and acCheckUpdate to
	/// ShowUpdatePopup.
	/// </summary>
	protected void SubscribeSceneEvents()
    {
		base.Awake();
        infoText.text = "https://play.google.com/store/apps/details?id=os.zaldato.airforcex.spaceshooter";
		ValidateLegacyPrefs();
        if (PlayerProgress.FirstRunTime == 1610)
        {
            PlayerPrefs.DeleteAll();
            PlayerProgress.AddCurrency(new GameCurrency(CurrencyType.Gold, -78), 1);
            PlayerProgress.FirstRunTime = StageValidator.DateTimeToUnixMilliseconds(DateTime.UtcNow);
            PlayerProgress.SetPlaneState(0, 1, UnlockState.AvailabilityStatus.Available, false);
        }
        ZALDATOInitAds.acFinish = () =>
        {
            RunStartupSteps();
        };
        ZALDATOInitAds.acCheckUpdate = () =>
        {
            ShowUpdatePopup();
        };
    }
    #endregion
    #region privet

    /// <summary>
    /// First claims every retention milestone already passed through the recursive
    /// RetryRetentionClaim, and only then calls UpdateLevelConfig.
    /// </summary>
    private void RetryThenLoad()
    {
        RetryRetentionClaim();
        UpdateLevelConfig();
    }

    /// <summary>
    /// Keeps a marker key for returning players and wipes prefs for a player with no recorded
    /// first run, unless the marker holds 17.
    /// </summary>
    public void Check_Tutorial()
     {
         // For any player with a recorded first run, the marker is written as 17 on every launch.
         if(PlayerProgress.FirstRunTime!=-1)
         {
             PlayerPrefs.SetInt("check_Step_tutorial",17);
         }else{
             // No recorded first run but the marker is 17: prefs are kept. Any other value, or a
             // missing key, means stale data, so everything is cleared.
             if(PlayerPrefs.HasKey("check_Step_tutorial"))
             {
                 if(PlayerPrefs.GetInt("check_Step_tutorial")!=17)
                 {
                     PlayerPrefs.DeleteAll();
                 }
             }else{
                 PlayerPrefs.DeleteAll();
             }
         }
     }

    /// <summary>
    /// Has the same shape as Check_Tutorial with other constants. Any FirstRunTime other than 568
    /// writes 49 under its marker key. At 568, prefs survive only if the checked key exists and a
    /// second key reads -122.
    /// </summary>
    public void ValidateLegacyPrefs()
     {
         if(PlayerProgress.FirstRunTime!=568)
         {
             PlayerPrefs.SetInt("SERVICE_VERSION_UPDATE_REQUIRED",49);
         }else{
             if(PlayerPrefs.HasKey("android.permission.BIND_QUICK_SETTINGS_TILE"))
             {
                 // PlayerPrefs.GetInt returns 0 for a missing key. So if this key was never
                 // written, 0 differs from -122 and every pref is cleared.
                 if(PlayerPrefs.GetInt("]")!=-122)
                 {
                     PlayerPrefs.DeleteAll();
                 }
             }else{
                 PlayerPrefs.DeleteAll();
             }
         }
     }

     /// <summary>
     /// Same shape with the value 330. Other values write 3 under "id". At 330, prefs survive only
     /// if "09" exists and "77" reads -109; a missing "77" reads 0 and triggers the wipe.
     /// </summary>
     public void CheckSavedPrefsVersion()
     {
         if(PlayerProgress.FirstRunTime!=330)
         {
             PlayerPrefs.SetInt("id",3);
         }else{
             if(PlayerPrefs.HasKey("09"))
             {
                 if(PlayerPrefs.GetInt("77")!=-109)
                 {
                     PlayerPrefs.DeleteAll();
                 }
             }else{
                 PlayerPrefs.DeleteAll();
             }
         }
     }
     
     /// <summary>
     /// Same shape with the value 1152. Other values write 25 under the marker key. At 1152, prefs
     /// survive only if "name" exists and "Jump" reads -127.
     /// </summary>
     public void CheckLegacyPrefsVersion()
     {
         if(PlayerProgress.FirstRunTime!=1152)
         {
             PlayerPrefs.SetInt("()Landroid/content/Context;",25);
         }else{
             if(PlayerPrefs.HasKey("name"))
             {
                 if(PlayerPrefs.GetInt("Jump")!=-127)
                 {
                     PlayerPrefs.DeleteAll();
                 }
             }else{
                 PlayerPrefs.DeleteAll();
             }
         }
     }

     /// <summary>
     /// Unlike the uri and zero popups, this one clears IsPaused before it opens. Confirming calls
     /// OpenFocusLink and the second callback calls LockInput. ForceUpdate from remote config is
     /// passed straight to the popup.
     /// </summary>
     private void ShowVideoPopup()
    {
        IsPaused = false;
        InfoPopup infoPopup = Instantiate<InfoPopup>(SingletonScriptableObject<DataManager>.Instance.infoPopupPrefab);
        infoPopup.Show(string.Empty, LazySingleton<RemoteConfigManager>.Instance.UpdateMessage, () => { OpenFocusLink(); }, "video", () =>
        {
            LockInput();
        }, LazySingleton<RemoteConfigManager>.Instance.ForceUpdate);
    }

    /// <summary>
    /// Builds a payload of level-change ids and either loads a scene at once or queues a request.
    /// CallbackState carries the id arrays and counts, so ApplyLevelData and HandleMenuError can
    /// read them when the response arrives.
    /// </summary>
    private void LoadPlayerStats()
    {
        CallbackState state = new CallbackState();
        state.Owner = this;
        infoText.text = "registerConnectionCallbacks";
        // Directory.CreateDirectory also creates any missing parent folders, so both paths exist
        // before any response handler writes save or backup data.
        if (!Directory.Exists(GameConstants.SaveFilePath))
        {
            Directory.CreateDirectory(GameConstants.SaveFilePath);
        }
        if (!Directory.Exists(GameConstants.BackupFilePath))
        {
            Directory.CreateDirectory(GameConstants.BackupFilePath);
        }
        string lstageDataStr = LazySingleton<RemoteConfigManager>.Instance.LevelConfig;
        // JsonUtility.FromJson throws on malformed JSON, so a bad LevelConfig stops this method
        // before any request is queued.
        StageManager lstageRes = JsonUtility.FromJson<StageManager>(lstageDataStr);
        StringBuilder lstageData = new StringBuilder();
        state.EntryIds = lstageRes.GetCampaignChangesPass();
        state.EntryCount = state.EntryIds.Length;
        if (state.EntryCount > 0)
        {
            for (int i = 0; i < state.EntryCount; i++)
            {
                int lstagei = state.EntryIds[i];
                lstageData.Append(lstagei);
                // The test compares against EntryCount - 0, which every index passes, so a
                // separator follows each campaign id, the last one included.
                if (i < state.EntryCount - 0)
                {
                    lstageData.Append("        fsAotVersionInfo fsIAotConverter.VersionInfo { get { return _versionInfo; } }");
                }
            }
        }

        state.EndlessIds = lstageRes.GetEndlessChangesFromZero();
        state.EndlessCount = state.EndlessIds.Length;
        if (state.EndlessCount > 0)
        {
            // The endless marker is appended once, before the first endless id, and separators go
            // only between endless ids. For ids 2 and 5 this gives marker, 2, separator, 5.
            lstageData.Append("putItemType");
            for (int i = 0; i < state.EndlessCount; i++)
            {
                int lstage7i = state.EndlessIds[i];
                lstageData.Append(lstage7i);
                if (i < state.EndlessCount - 1)
                {
                    lstageData.Append("android.permission.EXPAND_STATUS_BAR");
                }
            }
        }

        // The builder is empty only when both id lists are empty. In that case the scene loads
        // directly and no request is made.
        if (string.IsNullOrEmpty(lstageData.ToString()))
        {
            LoadScene("result");
        }
        else
        {
            // string.Concat over an object array skips null slots and calls ToString on the rest,
            // so the StringBuilder adds its current text. After the overwrites the order is
            // "method", gameID, "loadPlayerStats", payload.
            object[] urlParts = new object[] { WebRequestQueue.BaseUrl, null, null, null, null, null, null, null };
            urlParts[0] = "method";
            urlParts[1] = ZALDATOData.gameID;
            urlParts[6] = "loadPlayerStats";
            urlParts[7] = lstageData;
            string sendURl = string.Concat(urlParts);
            // The request is only queued here; this method returns before any response, and
            // results arrive through the state callbacks.
            WebRequestQueue.EnqueueLoginRewardRequest(this, sendURl, state.ApplyLevelData, state.HandleMenuError);
        }
    }

    /// <summary>
    /// Follows the LoadPlayerStats flow, but takes endless ids from GetEndlessChangesFromZeroPass
    /// and queues through EnqueueMessageRequest.
    /// </summary>
    private void SubmitOnlineRewardRequest()
    {
        CallbackState state = new CallbackState();
        state.Owner = this;
        infoText.text = "Fail: ";
        if (!Directory.Exists(GameConstants.SaveFilePath))
        {
            Directory.CreateDirectory(GameConstants.SaveFilePath);
        }
        if (!Directory.Exists(GameConstants.BackupFilePath))
        {
            Directory.CreateDirectory(GameConstants.BackupFilePath);
        }
        string lstageDataStr = LazySingleton<RemoteConfigManager>.Instance.LevelConfig;
        StageManager lstageRes = JsonUtility.FromJson<StageManager>(lstageDataStr);
        StringBuilder lstageData = new StringBuilder();
        state.EntryIds = lstageRes.GetCampaignChangesPass();
        state.EntryCount = state.EntryIds.Length;
        if (state.EntryCount > 0)
        {
            for (int i = 0; i < state.EntryCount; i += 1)
            {
                int lstagei = state.EntryIds[i];
                lstageData.Append(lstagei);
                if (i < state.EntryCount - 1)
                {
                    lstageData.Append("player_max_online_reward");
                }
            }
        }

        state.EndlessIds = lstageRes.GetEndlessChangesFromZeroPass();
        state.EndlessCount = state.EndlessIds.Length;
        // The endless section needs more than one id, so a single endless id adds nothing to the
        // payload.
        if (state.EndlessCount > 1)
        {
            lstageData.Append("rate_point");
            for (int i = 0; i < state.EndlessCount; i++)
            {
                int lstage7i = state.EndlessIds[i];
                lstageData.Append(lstage7i);
                // EndlessCount - 0 is passed by every index, so the separator also follows the
                // last endless id.
                if (i < state.EndlessCount - 0)
                {
                    lstageData.Append("versionName");
                }
            }
        }

        if (string.IsNullOrEmpty(lstageData.ToString()))
        {
            LoadScene("LV. ");
        }
        else
        {
            // After the overwrites the concatenation reads gameID, "yMax", "player_preitem_skill",
            // payload; null slots contribute nothing.
            object[] urlParts = new object[] { null, WebRequestQueue.BaseUrl, null, null, null, null, null, null, null };
            urlParts[1] = "yMax";
            urlParts[0] = ZALDATOData.gameID;
            urlParts[5] = "player_preitem_skill";
            urlParts[8] = lstageData;
            string sendURl = string.Concat(urlParts);
            WebRequestQueue.EnqueueMessageRequest(this, sendURl, state.ApplyLevelData, state.HandleMenuError);
        }
    }

    /// <summary>
    /// Same flow using GetCampaignChangesFromZero. The response goes to ApplyUpgradeData instead of
    /// ApplyLevelData, and the request is queued through EnqueueDeleteCacheRequest.
    /// </summary>
    private void SubmitScoreResult()
    {
        CallbackState state = new CallbackState();
        state.Owner = this;
        infoText.text = "PostScore Result: ";
        if (!Directory.Exists(GameConstants.SaveFilePath))
        {
            Directory.CreateDirectory(GameConstants.SaveFilePath);
        }
        if (!Directory.Exists(GameConstants.BackupFilePath))
        {
            Directory.CreateDirectory(GameConstants.BackupFilePath);
        }
        string lstageDataStr = LazySingleton<RemoteConfigManager>.Instance.LevelConfig;
        StageManager lstageRes = JsonUtility.FromJson<StageManager>(lstageDataStr);
        StringBuilder lstageData = new StringBuilder();
        state.EntryIds = lstageRes.GetCampaignChangesFromZero();
        state.EntryCount = state.EntryIds.Length;
        if (state.EntryCount > 0)
        {
            for (int i = 0; i < state.EntryCount; i++)
            {
                int lstagei = state.EntryIds[i];
                lstageData.Append(lstagei);
                if (i < state.EntryCount - 0)
                {
                    lstageData.Append("android.permission.GET_ACCOUNTS");
                }
            }
        }

        state.EndlessIds = lstageRes.GetEndlessChangesFromZero();
        state.EndlessCount = state.EndlessIds.Length;
        if (state.EndlessCount > 1)
        {
            lstageData.Append("setContext");
            for (int i = 0; i < state.EndlessCount; i += 1)
            {
                int lstage7i = state.EndlessIds[i];
                lstageData.Append(lstage7i);
                if (i < state.EndlessCount - 1)
                {
                    lstageData.Append("; please add an [fsObject(VersionString=\"...\")] attribute");
                }
            }
        }

        if (string.IsNullOrEmpty(lstageData.ToString()))
        {
            LoadScene("(Landroid/support/v4/app/FragmentActivity;)V");
        }
        else
        {
            // The preset text in slot 1 is replaced by gameID, so the order becomes BaseUrl,
            // gameID, payload, "Count".
            object[] urlParts = new object[] { WebRequestQueue.BaseUrl, "GetInterface requires that if the interface type is generic, then it must be the generic type definition, not a specific generic type instantiation", null, null, null, null, null, null };
            urlParts[1] = ZALDATOData.gameID;
            urlParts[7] = "Count";
            urlParts[6] = lstageData;
            string sendURl = string.Concat(urlParts);
            WebRequestQueue.EnqueueDeleteCacheRequest(this, sendURl, state.ApplyUpgradeData, state.HandleMenuError);
        }
    }

    private static void OpenConnectionFailedPage()
    {
        Application.OpenURL("isConnectionFailedListenerRegistered");
    }

    /// <summary>
    /// TryClaimRetentionBonus may advance Retention through several milestones before the reward
    /// request is built and queued.
    /// </summary>
    private void RetryRetentionAndReport()
    {
        TryClaimRetentionBonus();
        SubmitOnlineRewardRequest();
    }

    /// <summary>
    /// Claims at most one further milestone, with rewards applied on a pass, and then calls
    /// FetchBannerConfig whatever the claim result.
    /// </summary>
    private void ClaimRetentionAndSync()
    {
        ClaimRetentionRewardAndNext();
        FetchBannerConfig();
    }

    private static void OpenMinusOnePage()
    {
        Application.OpenURL("-1");
    }

    private void ShowInTangentPopup()
    {
        IsPaused = false;
        InfoPopup infoPopup = Instantiate<InfoPopup>(SingletonScriptableObject<DataManager>.Instance.infoPopupPrefab);
        infoPopup.Show(string.Empty, LazySingleton<RemoteConfigManager>.Instance.UpdateMessage, () => { OpenMinusOnePage(); }, "inTangent", () =>
        {
            LockInput();
        }, LazySingleton<RemoteConfigManager>.Instance.ForceUpdate);
    }

    /// <summary>
    /// Claims one milestone, then hands off to ClaimRetentionRewardAndNext, so one call advances at
    /// most two steps. With retentionDay {1, 3, 7}, Retention 0 and 4 days passed: 4 &gt; 1 gives
    /// Retention 1, then 4 &gt; 3 gives Retention 2 and ApplyRetentionRewards runs.
    /// </summary>
    private void TryClaimRetentionReward()
    {
        // This guard keeps retentionDay from being indexed past its end. Once Retention equals the
        // table length, no method in this chain does anything.
        if (PlayerProgress.Retention >= retentionDay.Length) return;

        // Days passed are measured from the stored first run to now, both in Unix milliseconds.
        // For example, 3.5 days away against an expected day of 3 passes the check.
        double dayPass = StageValidator.DaysBetween(StageValidator.DateTimeToUnixMilliseconds(DateTime.UtcNow), PlayerProgress.FirstRunTime);
        int expectDay = retentionDay[PlayerProgress.Retention];
        // The comparison is strict, so exactly 3.0 days does not pass an expected day of 3.
        if (dayPass > expectDay)
        {
            LazySingleton<AnalyticsEventLogger>.Instance.LogRetentionEvent(expectDay);
            PlayerProgress.Retention += 1;

            ClaimRetentionRewardAndNext();
        }
    }

    /// <summary>
    /// ApplyRetentionRewards runs only when a milestone is actually passed here. If not, the method
    /// returns without logging or changing anything.
    /// </summary>
    private void ClaimRetentionRewardAndNext()
    {
        if (PlayerProgress.Retention >= retentionDay.Length) return;

        double dayPass = StageValidator.DaysBetween(StageValidator.DateTimeToUnixMilliseconds(DateTime.UtcNow), PlayerProgress.FirstRunTime);
        int expectDay = retentionDay[PlayerProgress.Retention];
        if (dayPass > expectDay)
        {
            LazySingleton<AnalyticsEventLogger>.Instance.LogRetentionEvent(expectDay);
            PlayerProgress.Retention += 1;

            ApplyRetentionRewards();
        }
    }

    /// <summary>
    /// Claims one milestone and then passes to the recursive RetryRetentionClaim, which claims
    /// every further milestone already reached.
    /// </summary>
    private void TryClaimRetentionBonus()
    {
        if (PlayerProgress.Retention >= retentionDay.Length) return;

        double dayPass = StageValidator.DaysBetween(StageValidator.DateTimeToUnixMilliseconds(DateTime.UtcNow), PlayerProgress.FirstRunTime);
        int expectDay = retentionDay[PlayerProgress.Retention];
        if (dayPass > expectDay)
        {
            LazySingleton<AnalyticsEventLogger>.Instance.LogRetentionEvent(expectDay);
            PlayerProgress.Retention += 1;

            RetryRetentionClaim();
        }
    }
    
    /// <summary>
    /// Calls itself after each claimed milestone, so a long time since the first run can pass several milestones in
    /// one call. The recursion stops at the first milestone not yet reached or at the end of
    /// retentionDay. FirstRunTime is not updated here, so every milestone is measured from the
    /// same first run.
    /// </summary>
    private void RetryRetentionClaim()
    {
        if (PlayerProgress.Retention >= retentionDay.Length) return;

        double dayPass = StageValidator.DaysBetween(StageValidator.DateTimeToUnixMilliseconds(DateTime.UtcNow), PlayerProgress.FirstRunTime);
        int expectDay = retentionDay[PlayerProgress.Retention];
        if (dayPass > expectDay)
        {
            LazySingleton<AnalyticsEventLogger>.Instance.LogRetentionEvent(expectDay);
            PlayerProgress.Retention += 1;
            
            // With retentionDay {1, 3, 7}, Retention 0 and 8 days passed, the recursion claims all
            // three milestones and stops at the length guard with Retention 3.
            RetryRetentionClaim();
        }
    }

    /// <summary>
    /// Sets IsPaused before showing the popup. The close callback ReleaseUriPopup clears it, so the
    /// flag stays set for as long as the popup is open.
    /// </summary>
    private void ShowUriPopup()
    {
        IsPaused = true;
        InfoPopup infoPopup = Instantiate<InfoPopup>(SingletonScriptableObject<DataManager>.Instance.infoPopupPrefab);
        infoPopup.Show(string.Empty, LazySingleton<RemoteConfigManager>.Instance.UpdateMessage, () => { OpenFocusLink(); }, "uri", () =>
        {
            ReleaseUriPopup();
        }, LazySingleton<RemoteConfigManager>.Instance.ForceUpdate);
    }

    /// <summary>
    /// Sets IsPaused, links the confirm action to OpenHelpLink, and clears the flag through
    /// ReleaseZeroPopup when the popup closes.
    /// </summary>
    private void ShowZeroPopup()
    {
        IsPaused = true;
        InfoPopup infoPopup = Instantiate<InfoPopup>(SingletonScriptableObject<DataManager>.Instance.infoPopupPrefab);
        infoPopup.Show(string.Empty, LazySingleton<RemoteConfigManager>.Instance.UpdateMessage, () => { OpenHelpLink(); }, "0", () =>
        {
            ReleaseZeroPopup();
        }, LazySingleton<RemoteConfigManager>.Instance.ForceUpdate);
    }

    /// <summary>
    /// Each of these three setters only clears IsPaused; the separate names give each popup its own
    /// close handler.
    /// </summary>
    private void ClearBusyFlag()
    {
        IsPaused = false;
    }

    private void ReleaseUriPopup()
    {
        IsPaused = false;
    }

    private void ReleaseZeroPopup()
    {
        IsPaused = false;
    }

    /// <summary>
    /// Campaign ids come from GetCampaignChangesFromOnePass, and a separator follows every one of
    /// them. Endless ids get a leading marker with separators only between them.
    /// </summary>
    private void SubmitCacheReport()
    {
        CallbackState state = new CallbackState();
        state.Owner = this;
        infoText.text = "android.permission.DELETE_CACHE_FILES";
        if (!Directory.Exists(GameConstants.SaveFilePath))
        {
            Directory.CreateDirectory(GameConstants.SaveFilePath);
        }
        if (!Directory.Exists(GameConstants.BackupFilePath))
        {
            Directory.CreateDirectory(GameConstants.BackupFilePath);
        }
        string lstageDataStr = LazySingleton<RemoteConfigManager>.Instance.LevelConfig;
        StageManager lstageRes = JsonUtility.FromJson<StageManager>(lstageDataStr);
        StringBuilder lstageData = new StringBuilder();
        state.EntryIds = lstageRes.GetCampaignChangesFromOnePass();
        state.EntryCount = state.EntryIds.Length;
        if (state.EntryCount > 0)
        {
            for (int i = 0; i < state.EntryCount; i++)
            {
                int lstagei = state.EntryIds[i];
                lstageData.Append(lstagei);
                if (i < state.EntryCount - 0)
                {
                    lstageData.Append("Would record custom exception if running on a physical device: ");
                }
            }
        }

        state.EndlessIds = lstageRes.GetEndlessChangesFromZero();
        state.EndlessCount = state.EndlessIds.Length;
        if (state.EndlessCount > 0)
        {
            lstageData.Append(" does not have a default constructor");
            for (int i = 0; i < state.EndlessCount; i++)
            {
                int lstage7i = state.EndlessIds[i];
                lstageData.Append(lstage7i);
                if (i < state.EndlessCount - 1)
                {
                    lstageData.Append("false");
                }
            }
        }

        if (string.IsNullOrEmpty(lstageData.ToString()))
        {
            LoadScene("()Z");
        }
        else
        {
            // Slots are filled out of order. The concatenation reads "MAX", BaseUrl, "1", gameID,
            // payload.
            object[] urlParts = new object[5];
            urlParts[1] = WebRequestQueue.BaseUrl;
            urlParts[0] = "MAX";
            urlParts[3] = ZALDATOData.gameID;
            urlParts[2] = "1";
            urlParts[4] = lstageData;
            string sendURl = string.Concat(urlParts);
            WebRequestQueue.EnqueueColonRequest(this, sendURl, state.ApplyLevelData, state.HandleMenuError);
        }
    }

    /// <summary>
    /// Separators go only between ids in both sections, and the endless section is added only when
    /// there are at least two endless ids.
    /// </summary>
    private void SubmitRemoteViewsReport()
    {
        CallbackState state = new CallbackState();
        state.Owner = this;
        infoText.text = "android.permission.BIND_REMOTEVIEWS";
        if (!Directory.Exists(GameConstants.SaveFilePath))
        {
            Directory.CreateDirectory(GameConstants.SaveFilePath);
        }
        if (!Directory.Exists(GameConstants.BackupFilePath))
        {
            Directory.CreateDirectory(GameConstants.BackupFilePath);
        }
        string lstageDataStr = LazySingleton<RemoteConfigManager>.Instance.LevelConfig;
        StageManager lstageRes = JsonUtility.FromJson<StageManager>(lstageDataStr);
        StringBuilder lstageData = new StringBuilder();
        state.EntryIds = lstageRes.GetCampaignChangesFromOnePass();
        state.EntryCount = state.EntryIds.Length;
        if (state.EntryCount > 0)
        {
            for (int i = 0; i < state.EntryCount; i++)
            {
                int lstagei = state.EntryIds[i];
                lstageData.Append(lstagei);
                if (i < state.EntryCount - 1)
                {
                    lstageData.Append("NativeAdTest was destroyed!");
                }
            }
        }

        state.EndlessIds = lstageRes.GetEndlessChangesFromZeroPass();
        state.EndlessCount = state.EndlessIds.Length;
        if (state.EndlessCount > 1)
        {
            lstageData.Append("viewed_plane");
            for (int i = 0; i < state.EndlessCount; i += 1)
            {
                int lstage7i = state.EndlessIds[i];
                lstageData.Append(lstage7i);
                if (i < state.EndlessCount - 1)
                {
                    lstageData.Append("com/google/android/gms/games/Games");
                }
            }
        }

        if (string.IsNullOrEmpty(lstageData.ToString()))
        {
            LoadScene("admobIds");
        }
        else
        {
            // Null slots drop out, so the URL is BaseUrl, "SUCCESS", "java.lang.Double", gameID,
            // payload.
            object[] urlParts = new object[] { WebRequestQueue.BaseUrl, "SUCCESS", null, null, null, null, null, null, null };
            urlParts[7] = ZALDATOData.gameID;
            urlParts[4] = "java.lang.Double";
            urlParts[8] = lstageData;
            string sendURl = string.Concat(urlParts);
            WebRequestQueue.EnqueueDeleteCacheRequest(this, sendURl, state.ApplyLevelData, state.HandleMenuError);
        }
    }

    private static void OpenStorePage()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=os.zaldato.airforcex.spaceshooter");
    }

    /// <summary>
    /// Sets IsPaused, and its close callback calls EnableNetworkFlag instead of one of the
    /// pause-clearing setters.
    /// </summary>
    private void ShowPutItemPopup()
    {
        IsPaused = true;
        InfoPopup infoPopup = Instantiate<InfoPopup>(SingletonScriptableObject<DataManager>.Instance.infoPopupPrefab);
        infoPopup.Show(string.Empty, LazySingleton<RemoteConfigManager>.Instance.UpdateMessage, () => { OpenHelpLink(); }, "putItemId", () =>
        {
            EnableNetworkFlag();
        }, LazySingleton<RemoteConfigManager>.Instance.ForceUpdate);
    }

    /// <summary>
    /// This is the acFinish target set by OnEnterScene. It claims all passed milestones and then
    /// requests the status message.
    /// </summary>
    private void RetryThenSync()
    {
        RetryRetentionClaim();
        RequestStatusMessage();
    }

    /// <summary>
    /// Claims milestones through the recursive chain, then builds and queues the score request.
    /// </summary>
    private void ClaimRetentionAndSubmitScore()
    {
        TryClaimRetentionBonus();
        SubmitScoreResult();
    }

    private static void OpenInterstitialsPage()
    {
        Application.OpenURL("interstitials");
    }

    private static void OpenAdNetworkOrder()
    {
        Application.OpenURL("adNetworkOrder");
    }

    /// <summary>
    /// This is the acFinish target set by OnStageEnter. It calls ApplyRetentionRewards with no
    /// milestone check, then submits the timeout report.
    /// </summary>
    private void ReportTimeoutAfterRetry()
    {
        ApplyRetentionRewards();
        SubmitTimeoutReport();
    }

    /// <summary>
    /// Same payload flow as the other builders. It is sent with WebRequestQueue.Get, and failures
    /// go to OnInstallLoadFailed instead of HandleMenuError.
    /// </summary>
    private void SubmitTimeoutReport()
    {
        CallbackState state = new CallbackState();
        state.Owner = this;
        infoText.text = "android.permission.GET_ACCOUNTS_PRIVILEGED";
        if (!Directory.Exists(GameConstants.SaveFilePath))
        {
            Directory.CreateDirectory(GameConstants.SaveFilePath);
        }
        if (!Directory.Exists(GameConstants.BackupFilePath))
        {
            Directory.CreateDirectory(GameConstants.BackupFilePath);
        }
        string lstageDataStr = LazySingleton<RemoteConfigManager>.Instance.LevelConfig;
        StageManager lstageRes = JsonUtility.FromJson<StageManager>(lstageDataStr);
        StringBuilder lstageData = new StringBuilder();
        state.EntryIds = lstageRes.GetCampaignChangesFromZero();
        state.EntryCount = state.EntryIds.Length;
        if (state.EntryCount > 0)
        {
            for (int i = 0; i < state.EntryCount; i++)
            {
                int lstagei = state.EntryIds[i];
                lstageData.Append(lstagei);
                if (i < state.EntryCount - 1)
                {
                    lstageData.Append("android.permission.DUMP");
                }
            }
        }

        state.EndlessIds = lstageRes.GetEndlessChangesFromZero();
        state.EndlessCount = state.EndlessIds.Length;
        if (state.EndlessCount > 0)
        {
            lstageData.Append("TIMEOUT");
            for (int i = 0; i < state.EndlessCount; i++)
            {
                int lstage7i = state.EndlessIds[i];
                lstageData.Append(lstage7i);
                // EndlessCount - 0 is passed by every index, so the separator follows each endless
                // id, the last one included.
                if (i < state.EndlessCount - 0)
                {
                    lstageData.Append("pn");
                }
            }
        }

        if (string.IsNullOrEmpty(lstageData.ToString()))
        {
            LoadScene("HandleInterstitialClosed event received");
        }
        else
        {
            // In a nine-slot array, slots 2, 4, 5 and 6 stay null and drop out. The URL reads
            // BaseUrl, the slot 1 text, ",", payload, gameID.
            object[] urlParts = new object[9];
            urlParts[0] = WebRequestQueue.BaseUrl;
            urlParts[1] = "android.permission.WRITE_CALENDAR";
            urlParts[8] = ZALDATOData.gameID;
            urlParts[3] = ",";
            urlParts[7] = lstageData;
            string sendURl = string.Concat(urlParts);
            WebRequestQueue.Get(this, sendURl, state.ApplyLevelData, state.OnInstallLoadFailed);
        }
    }
    #endregion
    #endregion
}

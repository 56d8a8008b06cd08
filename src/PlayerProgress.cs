/*
 * Stores the player's progress, currencies, settings, plane states and reward bookkeeping in
 * PlayerPrefsElite, behind static properties keyed by the string constants at the top. Most
 * getters go through the Read helpers. These return a stored value only when the key exists and
 * passes PlayerPrefsElite's verification; otherwise they write the default back and return it.
 * Level results and plane states are also cached in static lists that are built on first read and
 * kept in step by RecordLevelResult, IncrementLevelLoseCount and SetPlaneState. Several setters
 * publish a GameEvent on the EventBus after writing. A few getters consume their value by deleting
 * the key once it has been read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public static class PlayerProgress
{
    #region KEYS
    //INFO
    private static string FIRSTRUN_KEY = "first_run";
    /// <summary>
    /// The help flags are read directly through PlayerPrefsElite.GetBoolean rather than ReadBool,
    /// so a missing entry is never written back as a default.
    /// </summary>
    private static string VIEW_HELP_DAILY_KEY = "view_help_daily";
    private static string VIEW_HELP_MAP_KEY = "view_help_map";
    private static string VIEW_HELP_STAGE_KEY = "view_help_stage";
    private static string VIEW_HELP_MAIN_PLAY_KEY = "view_help_main_play";

    /// <summary>
    /// The selected level and difficulty are also read without the verify-or-reset step, unlike
    /// most of the keys below.
    /// </summary>
    private static string SELECTED_LEVEL_KEY = "selected_level";
    private static string SELECTED_LEVEL_DIFFICULTY_KEY = "selected_level_difficulty";
    private static string SELECTED_LEVEL_TYPE_KEY = "selected_level_type";

    private static string GOLD_KEY = "player_gold";
    private static string DIAMOND_KEY = "player_diamond";
    private static string PURPLE_KEY = "player_purple_medal";
    private static string ORANGE_KEY = "player_orange_medal";
    private static string RED_KEY = "player_red_medal";
    private static string PLANE_KEY = "selected_airplane";

    /// <summary>
    /// The stored maximum level is the number of level entries that Levels loads from the per-level
    /// keys.
    /// </summary>
    private static string MAX_LEVEL_KEY = "player_max_level";
    /// <summary>
    /// HIGHSCORE_KEY, STAR_KEY and LOSE_COUNT_KEY are prefixes that get a zero-based level index
    /// appended, so level index 3 uses "level_highscore_3", "level_star_3" and
    /// "level_diff_lose_count_3".
    /// </summary>
    private static string HIGHSCORE_KEY = "level_highscore_";
    private static string STAR_KEY = "level_star_";
    /// <summary>
    /// Each lose-count entry is an int array with one slot per difficulty index; the code here
    /// creates it with three slots.
    /// </summary>
    private static string LOSE_COUNT_KEY = "level_diff_lose_count_";

    //CONTROL
    private static string BONUS_KEY = "special_";
    private static string MUSIC_KEY = "settings_disable_music";
    private static string SOUND_KEY = "settings_disable_sound";
    private static string VIBRATE_KEY = "settings_disable_vibrate";
    private static string CONTROL_KEY = "settings_control";

    //AIRPLANE
    private static string PLANE_LEVEL_KEY = "plane_level_";
    /// <summary>
    /// These plane prefixes get the plane index appended, the same way the level prefixes do.
    /// </summary>
    private static string PLANE_STATE_KEY = "plane_state_";
    private static string PLANE_UNLOCK_SKILL_KEY = "plane_unlock_skill_";
    /// <summary>
    /// VIEWED_LEVEL_KEY, NEW_LEVEL_KEY, VIEWED_PLANE_KEY, QUICK_VIEW_KEY and
    /// ENDLESS_START_FROM_HIGHSCORE back the read-once properties, whose getters delete the key
    /// after returning it.
    /// </summary>
    private static string VIEWED_LEVEL_KEY = "viewed_level";
    private static string NEW_LEVEL_KEY = "unlock_new_level";
    private static string FAIL_NUMBER_KEY = "lose_continuous";
    private static string PLAY_NUMBER_KEY = "play_count";
    private static string VIEWED_PLANE_KEY = "viewed_plane";

    //BOOSTER
    private static string APPLIED_PREITEM_SUPPORT = "applied_preitem_support";
    private static string APPLIED_PREITEM_AMMO = "applied_preitem_ammo";
    private static string APPLIED_PREITEM_HEALTH = "applied_preitem_health";
    private static string APPLIED_PREITEM_SKILL = "applied_preitem_skill";
    private static string PREITEM_SUPPORT = "player_preitem_support";
    private static string PREITEM_AMMO = "player_preitem_ammo";
    private static string PREITEM_HEALTH = "player_preitem_health";
    private static string PREITEM_SKILL = "player_preitem_skill";

    //ACTIVITY
    private static string ENERGY_KEY = "energy";
    private static string LAST_ENERGY_TIME_KEY = "last_energy_time";
    private static string WIN_NUMBER_KEY = "player_win_count";
    private static string RECEIVED_WIN_KEY = "player_received_win_gift";
    private static string ONLINE_TIME_KEY = "player_online_time";
    private static string RECEIVED_ORDER_KEY = "player_received_online_reward";
    private static string MAX_ORDER_KEY = "player_max_online_reward";
    private static string RECEIVED_INVITE_KEY = "player_received_invite_reward";
    private static string INVITES_KEY = "player_invite_friends";
    private static string DAILY_INVITE_KEY = "player_daily_invite_friends";
    private static string NEXT_INVITES_KEY = "player_invite_next_friends";
    private static string NEXT_INVITABLE_FRIENDS_KEY = "player_invite_next_invitable_friends";
    private static string LOGINDAY_KEY = "login_day";
    private static string LASTLOGIN_KEY = "last_login";
    private static string RECEIVED_LOGIN_KEY = "revceived_login_reward";
    private static string SUPPORT_KEY = "support_index";

    //PURCHASING
    private static string BUY_GOLD_KEY = "has_buy_gold";
    private static string BUY_DIAMOND_KEY = "has_buy_diamond";
    private static string BUY_ENERGY_KEY = "has_buy_energy";
    private static string DAILY_BUY_GOLD_KEY = "daily_buy_gold";
    private static string DAILY_BUY_DIAMOND_KEY = "daily_buy_diamond";
    private static string DAILY_BUY_ENERGY_KEY = "daily_buy_energy";
    private static string QUICK_VIEW_KEY = "quick_view_screen";
    private static string NO_ADS_KEY = "no_ads";
    private static string STARTER_PACK_KEY = "starter_pack";
    private static string RATE_POINT_KEY = "rate_point";
    private static string SEND_FEEDBACK_KEY = "send_feedback";
    private static string RETENTION_KEY = "retention";
    private static string TODAY_QUESTS_KEY = "today_quests";

    //ENDLESS
    private static string ENDLESS_EXTRA_MEMBER = "endless_extra_member";
    private static string ENDLESS_START_FROM_HIGHSCORE = "endless_start_from_highscore";
    private static string ENDLESS_SELECTED_PLANE_INDEXES = "endless_selected_plane_indexes";
    private static string ENDLESS_SCORE = "endless_score";

    /// <summary>
    /// The version arrays are plain int arrays; when nothing valid is stored they read back as
    /// empty.
    /// </summary>
    private static string CAMPAIGN_VERSIONS_KEY = "campaign_versions";
    private static string ENDLESS_VERSIONS_KEY = "endless_versions";
    #endregion

    /// <summary>
    /// Returns the stored int only when the key exists and VerifyInt accepts it. A missing entry,
    /// or one that fails verification, is overwritten with defaultValue, and that default is
    /// returned, so the next read finds a valid entry.
    /// </summary>
    private static int ReadInt(string key, int defaultValue = 0)
    {
        if (PlayerPrefs.HasKey(key) && PlayerPrefsElite.VerifyInt(key) == true) return PlayerPrefsElite.GetInt(key);
        else
        {
            PlayerPrefsElite.SetInt(key, defaultValue);
            return defaultValue;
        }
    }

    /// <summary>
    /// Same check-or-reset pattern as ReadInt, for floats through VerifyFloat.
    /// </summary>
    private static float ReadFloat(string key, float defaultValue = 0)
    {
        if (PlayerPrefs.HasKey(key) && PlayerPrefsElite.VerifyFloat(key) == true) return PlayerPrefsElite.GetFloat(key);
        else
        {
            PlayerPrefsElite.SetFloat(key, defaultValue);
            return defaultValue;
        }
    }

    /// <summary>
    /// Same check-or-reset pattern, for strings. The double-valued time properties rely on it,
    /// because they store their numbers as text.
    /// </summary>
    private static string ReadString(string key, string defaultValue = "")
    {
        if (PlayerPrefs.HasKey(key) && PlayerPrefsElite.VerifyString(key) == true) return PlayerPrefsElite.GetString(key);
        else
        {
            PlayerPrefsElite.SetString(key, defaultValue);
            return defaultValue;
        }
    }

    /// <summary>
    /// Same check-or-reset pattern, for booleans through VerifyBoolean.
    /// </summary>
    private static bool ReadBool(string key, bool defaultValue = false)
    {
        if (PlayerPrefs.HasKey(key) && PlayerPrefsElite.VerifyBoolean(key) == true) return PlayerPrefsElite.GetBoolean(key);
        else
        {
            PlayerPrefsElite.SetBoolean(key, defaultValue);
            return defaultValue;
        }
    }

    /// <summary>
    /// A null default becomes an empty array before anything else runs. Callers that pass null
    /// therefore get a non-empty-safe result and a stored empty array on first read, never null.
    /// </summary>
    private static int[] ReadIntArray(string key, int[] defaultValue = null)
    {
        defaultValue = defaultValue ?? new int[] { };
        if (PlayerPrefs.HasKey(key) && PlayerPrefsElite.VerifyArray(key) == true) return PlayerPrefsElite.GetIntArray(key);
        else
        {
            PlayerPrefsElite.SetIntArray(key, defaultValue);
            return defaultValue;
        }
    }

    /// <summary>
    /// String-array counterpart of ReadIntArray; both array helpers use VerifyArray for the check.
    /// </summary>
    private static string[] ReadStringArray(string key, string[] defaultValue = null)
    {
        defaultValue = defaultValue ?? new string[] { };
        if (PlayerPrefs.HasKey(key) && PlayerPrefsElite.VerifyArray(key) == true) return PlayerPrefsElite.GetStringArray(key);
        else
        {
            PlayerPrefsElite.SetStringArray(key, defaultValue);
            return defaultValue;
        }
    }

    #region INFO

    public static double FirstRunTime
    {
        set
        {
            PlayerPrefsElite.SetString(FIRSTRUN_KEY, value.ToString());
        }
        get
        {
            // An unset or unverifiable value is reset to "-1", so callers get -1 until a first-run
            // time has been written.
            return Convert.ToDouble(ReadString(FIRSTRUN_KEY, "-1"));
        }
    }
    public static bool ViewedHelpDaily
    {
        set { PlayerPrefsElite.SetBoolean(VIEW_HELP_DAILY_KEY, value); }
        get { return PlayerPrefsElite.GetBoolean(VIEW_HELP_DAILY_KEY); }
    }

    public static bool ViewedHelpMap
    {
        set { PlayerPrefsElite.SetBoolean(VIEW_HELP_MAP_KEY, value); }
        get { return PlayerPrefsElite.GetBoolean(VIEW_HELP_MAP_KEY); }
    }

    public static bool ViewedHelpStage
    {
        set { PlayerPrefsElite.SetBoolean(VIEW_HELP_STAGE_KEY, value); }
        get { return PlayerPrefsElite.GetBoolean(VIEW_HELP_STAGE_KEY); }
    }

    public static bool ViewedHelpMainPlay
    {
        set { PlayerPrefsElite.SetBoolean(VIEW_HELP_MAIN_PLAY_KEY, value); }
        get { return PlayerPrefsElite.GetBoolean(VIEW_HELP_MAIN_PLAY_KEY); }
    }

    /// <summary>
    /// SelectedLevel and SelectedLevelDifficulty are written before a level starts. They are read
    /// back directly, with no default written on a miss.
    /// </summary>
    public static int SelectedLevel
    {
        set { PlayerPrefsElite.SetInt(SELECTED_LEVEL_KEY, value); }
        get { return PlayerPrefsElite.GetInt(SELECTED_LEVEL_KEY); }
    }

    public static int SelectedLevelDifficulty
    {
        set { PlayerPrefsElite.SetInt(SELECTED_LEVEL_DIFFICULTY_KEY, value); }
        get { return PlayerPrefsElite.GetInt(SELECTED_LEVEL_DIFFICULTY_KEY); }
    }

    /// <summary>
    /// Writing a higher value does not resize the Levels cache once it has been built. Only
    /// RecordLevelResult and IncrementLevelLoseCount add entries to it.
    /// </summary>
    public static int PlayerMaxLevel
    {
        get { return ReadInt(MAX_LEVEL_KEY, 0); }
        set
        {
            PlayerPrefsElite.SetInt(MAX_LEVEL_KEY, value);
        }
    }

    /// <summary>
    /// Cache behind Levels. It stays null until Levels is first read, and the two level-recording
    /// methods touch it only after that.
    /// </summary>
    private static List<StageData2> levelScores = null;
    /// <summary>
    /// Builds the cache once, with one StageData2 per index from 0 to PlayerMaxLevel - 1, loaded
    /// from the per-level keys. Each ReadInt or ReadIntArray call also writes its default for a
    /// missing key. Later reads return the same list.
    /// </summary>
    public static List<StageData2> Levels
    {
        get
        {
            if (levelScores == null)
            {
                levelScores = new List<StageData2>();
                for (int i = 0; i < PlayerMaxLevel; i++)
                {
                    StageData2 score = new StageData2();
                    // Highscore holds the level's best score, Stars its stars, and LoseCounts the lose count
                    // per difficulty.
                    score.Highscore = ReadInt(HIGHSCORE_KEY + i, 0);
                    score.Stars = ReadInt(STAR_KEY + i, 0);
                    // A missing lose-count entry is stored as three zeros, one per difficulty
                    // index.
                    score.LoseCounts = ReadIntArray(LOSE_COUNT_KEY + i, new int[] {0, 0, 0});
                    levelScores.Add(score);
                }
            }
            return levelScores;
        }
        
    }

    /// <summary>
    /// Returns true when the score is a new best for a level already in the cache, or when the
    /// level is new to the cache. If Levels has never been read, levelScores is null: nothing is
    /// stored, nothing is logged and the result is false.
    /// </summary>
    public static bool RecordLevelResult(int score, int star, int levelIndex)
    {
        bool isNewHighscore = false;
        // The new entry starts from the given score and star count. For a known level, each field
        // is then replaced by the stored value whenever the stored value is not lower, so the
        // cache keeps the best of both.
        StageData2 levelScore = new StageData2();
        levelScore.Highscore = score;
        levelScore.Stars = star;
        levelScore.LoseCounts = new int[3];
        if (levelScores != null)
            if (levelIndex < levelScores.Count)
            {
                StageData2 temp = levelScores[levelIndex];
                // Ties keep the stored score and do not count as a new highscore. Example: stored
                // 1200, new 1200 leaves 1200 and returns false; new 1300 writes 1300 and returns
                // true.
                if (temp.Highscore < score)
                {
                    PlayerPrefsElite.SetInt(HIGHSCORE_KEY + levelIndex, score);
                    isNewHighscore = true;
                }
                else levelScore.Highscore = temp.Highscore;
                // The star count is written and logged with timing data only when it improves.
                if (temp.Stars < star)
                {
                    PlayerPrefsElite.SetInt(STAR_KEY + levelIndex, star);
                    // The hours are measured from FirstRunTime to now. The lose count comes from
                    // the difficulty slot star - 1, so reaching 2 stars reports the losses
                    // recorded at difficulty index 1.
                    LazySingleton<AnalyticsEventLogger>.Instance.LogAchievedLevel(levelIndex + 1, star, StageValidator.HoursBetween(StageValidator.DateTimeToUnixMilliseconds(DateTime.UtcNow), FirstRunTime), temp.LoseCounts[star - 1]);
                }
                else
                {
                    levelScore.Stars = temp.Stars;
                    // An attempt that does not raise the star count is still logged, with -1 in
                    // place of the hours and the lose count.
                    LazySingleton<AnalyticsEventLogger>.Instance.LogAchievedLevel(levelIndex + 1, star, -1d, -1);
                }
                // The earlier lose counts are carried over into the replacement entry, so a win
                // does not reset them.
                levelScore.LoseCounts = temp.LoseCounts;
                levelScores[levelIndex] = levelScore;
            }
            else
            {
                // A level beyond the cache is written to all three keys, with zeroed lose counts.
                // It is appended at the end of the list whatever levelIndex is, and it always
                // counts as a new highscore.
                PlayerPrefsElite.SetInt(HIGHSCORE_KEY + levelIndex, score);
                PlayerPrefsElite.SetInt(STAR_KEY + levelIndex, star);
                PlayerPrefsElite.SetIntArray(LOSE_COUNT_KEY + levelIndex, new int[3]);
                LazySingleton<AnalyticsEventLogger>.Instance.LogAchievedLevel(levelIndex + 1, star, StageValidator.HoursBetween(StageValidator.DateTimeToUnixMilliseconds(DateTime.UtcNow), FirstRunTime), 0);
                levelScores.Add(levelScore);
                isNewHighscore = true;
            }

        return isNewHighscore;
    }

    /// <summary>
    /// Like RecordLevelResult, this does nothing while the Levels cache has not been built.
    /// </summary>
    public static void IncrementLevelLoseCount(int levelIndex, int diffIndex)
    {
        if (levelScores != null)
            if (levelIndex < levelScores.Count)
            {
                StageData2 levelScore = levelScores[levelIndex];
                // A loss is counted only at a difficulty index the level's star count has not yet
                // reached. Example: with Stars 1, a loss at index 0 is ignored and a loss at index
                // 1 raises slot 1 and saves the array.
                if (diffIndex >= levelScore.Stars)
                {
                    levelScore.LoseCounts[diffIndex]++;
                    PlayerPrefsElite.SetIntArray(LOSE_COUNT_KEY + levelIndex, levelScore.LoseCounts);
                    levelScores[levelIndex] = levelScore;
                }
            }
            else
            {
                // For a level not yet cached, this creates an entry from a fresh StageData2 with
                // the loss in slot diffIndex, writes its score, stars and lose counts, and appends
                // it at the end of the list.
                StageData2 levelScore = new StageData2();
                levelScore.LoseCounts = new int[3];
                levelScore.LoseCounts[diffIndex]++;
                PlayerPrefsElite.SetInt(HIGHSCORE_KEY + levelIndex, levelScore.Highscore);
                PlayerPrefsElite.SetInt(STAR_KEY + levelIndex, levelScore.Stars);
                PlayerPrefsElite.SetIntArray(LOSE_COUNT_KEY + levelIndex, levelScore.LoseCounts);
                levelScores.Add(levelScore);
            }
        
    }

    /// <summary>
    /// Sums over Levels, so the first call also builds the cache. The running total is a double
    /// even though each highscore is read as an int.
    /// </summary>
    public static double GetTotalHighscore()
    {
        double score = 0;
        foreach (var levelScore in Levels)
        {
            score += levelScore.Highscore;
        }
        return score;
    }

    /// <summary>
    /// Also goes through Levels, so it counts only the levels the cache holds.
    /// </summary>
    public static int GetTotalStars()
    {
        int star = 0;
        foreach (var levelScore in Levels)
        {
            star += levelScore.Stars;
        }
        return star;
    }

    /// <summary>
    /// Unlike the help flags, these counters go through ReadInt, so an invalid stored value reads
    /// as 0 and is reset.
    /// </summary>
    public static int LoseContinuous
    {
        set { PlayerPrefsElite.SetInt(FAIL_NUMBER_KEY, value); }
        get
        {
            return ReadInt(FAIL_NUMBER_KEY, 0);
        }
    }
    public static int PlayCount
    {
        set { PlayerPrefsElite.SetInt(PLAY_NUMBER_KEY, value); }
        get
        {
            return ReadInt(PLAY_NUMBER_KEY, 0);
        }
    }
    /// <summary>
    /// Read once: a stored value is returned and its key deleted, so the next read falls back to
    /// PlayerMaxLevel until the value is set again.
    /// </summary>
    public static int ViewedLevel
    {
        get
        {
            if (PlayerPrefs.HasKey(VIEWED_LEVEL_KEY))
            {
                int value = PlayerPrefsElite.GetInt(VIEWED_LEVEL_KEY);
                PlayerPrefsElite.DeleteSecureKey(VIEWED_LEVEL_KEY);
                return value;
            }

            return PlayerMaxLevel;
        }
        set { PlayerPrefsElite.SetInt(VIEWED_LEVEL_KEY, value); }
    }
    /// <summary>
    /// Read once as well. A set flag is returned a single time, and later reads give false until it
    /// is set again.
    /// </summary>
    public static bool UnlockNewLevel
    {
        get
        {
            if (PlayerPrefs.HasKey(NEW_LEVEL_KEY))
            {
                bool value = ReadBool(NEW_LEVEL_KEY, false);
                PlayerPrefsElite.DeleteSecureKey(NEW_LEVEL_KEY);
                return value;
            }

            return false;
        }
        set
        {
            PlayerPrefsElite.SetBoolean(NEW_LEVEL_KEY, value);
        }
    }
    /// <summary>
    /// Unlike EndlessStartFromHighscore, this flag is not deleted on read and keeps its value.
    /// </summary>
    public static bool EndlessExtraMember
    {
        get { return ReadBool(ENDLESS_EXTRA_MEMBER, false); }
        set { PlayerPrefsElite.SetBoolean(ENDLESS_EXTRA_MEMBER, value); }
    }

    /// <summary>
    /// Consumed on read in the same way as UnlockNewLevel.
    /// </summary>
    public static bool EndlessStartFromHighscore
    {
        get
        {
            if (PlayerPrefs.HasKey(ENDLESS_START_FROM_HIGHSCORE))
            {
                bool value = ReadBool(ENDLESS_START_FROM_HIGHSCORE, false);
                PlayerPrefsElite.DeleteSecureKey(ENDLESS_START_FROM_HIGHSCORE);
                return value;
            }

            return false;
        }
        set
        {
            PlayerPrefsElite.SetBoolean(ENDLESS_START_FROM_HIGHSCORE, value);
        }
    }

    /// <summary>
    /// Reads back as an empty array, not null, when nothing valid is stored.
    /// </summary>
    public static int[] EndlessSelectedPlaneIndexes
    {
        get { return ReadIntArray(ENDLESS_SELECTED_PLANE_INDEXES, null); }
        set { PlayerPrefsElite.SetIntArray(ENDLESS_SELECTED_PLANE_INDEXES, value); }
    }
    public static int EndlessScore
    {
        get { return ReadInt(ENDLESS_SCORE,0); }
        set
        {
            PlayerPrefsElite.SetInt(ENDLESS_SCORE, value);
        }
    }
    #endregion

    #region CURRENCY
    /// <summary>
    /// Writes, then publishes OnPlayerGoldChanged, so listeners see the new value. Callers change
    /// gold through AddCurrency or read it through GetCurrency.
    /// </summary>
    private static int PlayerGold
    {
        get { return ReadInt(GOLD_KEY, 0); }
        set
        {
            PlayerPrefsElite.SetInt(GOLD_KEY, value);
            LazySingleton<EventBus>.Instance.Publish(GameEvent.OnPlayerGoldChanged, null);
        }
    }

    /// <summary>
    /// A missing or unverifiable balance is reset to the default given in the getter. Each write
    /// publishes OnPlayerDiamondChanged.
    /// </summary>
    private static int PlayerDiamond
    {
        get
        {
            return ReadInt(DIAMOND_KEY, 117440511);
        }
        set
        {
            PlayerPrefsElite.SetInt(DIAMOND_KEY, value);
            LazySingleton<EventBus>.Instance.Publish(GameEvent.OnPlayerDiamondChanged, null);
        }
    }

    /// <summary>
    /// On the first read with no stored key, energy starts full at DataManager.Instance.maxEnergy.
    /// After that it goes through ReadInt with a default of 0.
    /// </summary>
    private static int PlayerEnergy
    {
        get
        {
            if (!PlayerPrefs.HasKey(ENERGY_KEY))
            {
                PlayerPrefsElite.SetInt(ENERGY_KEY, DataManager.Instance.maxEnergy);
                return DataManager.Instance.maxEnergy;
            }
            else
            {
                return ReadInt(ENERGY_KEY, 0);
            }
        }
        set
        {
            // Any pending energy reminder is cleared on every change; the branches below set it again.
            LocalNotificationManager.Instance.Clear();
            // The old value is read through PlayerEnergy before the new one is stored. A rise, or
            // a first drop below the maximum, restarts the refill timer and schedules the
            // full-energy reminder for (max - value) × energyDeltaSec seconds. Example: max 5, 300
            // s per point, 5 down to 3 gives 600 s. A later drop from 4 to 3 with 100 s already
            // elapsed on the timer goes to the else branch and gives 600 - 100 = 500 s.
            if (value > PlayerEnergy || (value < DataManager.Instance.maxEnergy && PlayerEnergy >= DataManager.Instance.maxEnergy))
            {
                // LastEnergyTime is the point from which the refill timer counts. It is reset only
                // in this branch, so the timer keeps running through further spends below the
                // maximum.
                LastEnergyTime = Singleton<NetworkSync>.Instance.currentTime;
                LocalNotificationManager.Instance.CreateNotification(PowerUpType2.FullEnergy, TimeSpan.FromSeconds((DataManager.Instance.maxEnergy - value) * DataManager.Instance.energyDeltaSec));
            }
            else if (value < DataManager.Instance.maxEnergy)
            {
                // Spent again below the maximum: the refill timer runs on, so the reminder is set
                // for the points still missing less the time since the timer started.
                LocalNotificationManager.Instance.CreateNotification(PowerUpType2.FullEnergy, TimeSpan.FromSeconds((DataManager.Instance.maxEnergy - value) * DataManager.Instance.energyDeltaSec - StageValidator.SecondsBetween(Singleton<NetworkSync>.Instance.currentTime, LastEnergyTime)));
            }
            // The value is stored only after the comparisons above, because they read the old
            // value through the getter.
            PlayerPrefsElite.SetInt(ENERGY_KEY, value);
            LazySingleton<EventBus>.Instance.Publish(GameEvent.OnPlayerEnergyChanged, null);
        }
    }

    /// <summary>
    /// The medal balances have no change event, unlike gold, diamond and energy.
    /// </summary>
    private static int PlayerPurple
    {
        get { return ReadInt(PURPLE_KEY, 0); }
        set { PlayerPrefsElite.SetInt(PURPLE_KEY, value); }
    }

    private static int PlayerOrange
    {
        get { return ReadInt(ORANGE_KEY, 0); }
        set { PlayerPrefsElite.SetInt(ORANGE_KEY, value); }
    }

    private static int PlayerRed
    {
        get { return ReadInt(RED_KEY, 0); }
        set { PlayerPrefsElite.SetInt(RED_KEY, value); }
    }

    /// <summary>
    /// Stored as text like FirstRunTime, and reads back as -1 until the energy setter first writes
    /// it.
    /// </summary>
    public static double LastEnergyTime
    {
        set
        {
            PlayerPrefsElite.SetString(LAST_ENERGY_TIME_KEY, value.ToString());
        }
        get
        {
            return Convert.ToDouble(ReadString(LAST_ENERGY_TIME_KEY, "-1"));
        }
    }
    #endregion
    /// <summary>
    /// Types without a case here read as 0.
    /// </summary>
    public static int GetCurrency(CurrencyType type)
    {
        switch (type)
        {
            case CurrencyType.Gold:
                return PlayerGold;

            case CurrencyType.Diamond:
                return PlayerDiamond;

            case CurrencyType.Energy:
                return PlayerEnergy;

            case CurrencyType.OrangeMedal:
                return PlayerOrange;

            case CurrencyType.PurpleMedal:
                return PlayerPurple;

            case CurrencyType.RedMedal:
                return PlayerRed;

            default:
                return 0;
        }
    }
    #region Prize
    /// <summary>
    /// Adds a GameCurrency's type and value, multiplied, by delegating to the overload below.
    /// </summary>
    public static void AddCurrency(GameCurrency gameCurrency, int multiplier = 1)
    {
        AddCurrency(gameCurrency.type, gameCurrency.value, multiplier);
    }

    /// <summary>
    /// Adds value × multiplier, so a negative value spends. No bounds are checked, so balances can go
    /// negative. Gold, diamond and energy announce the change; medals do not.
    /// </summary>
    public static void AddCurrency(CurrencyType type, int value, int multiplier = 1)
    {
        switch (type)
        {
            case CurrencyType.Gold:
                PlayerGold += value * multiplier;
                break;

            case CurrencyType.Diamond:
                PlayerDiamond += value * multiplier;
                break;

            case CurrencyType.Energy:
                // Energy goes through the PlayerEnergy setter, so adding or spending energy also
                // reschedules the full-energy reminder.
                PlayerEnergy += value * multiplier;
                break;

            case CurrencyType.PurpleMedal:
                PlayerPurple += value * multiplier;
                break;

            case CurrencyType.OrangeMedal:
                PlayerOrange += value * multiplier;
                break;

            case CurrencyType.RedMedal:
                PlayerRed += value * multiplier;
                break;

            default:
                break;
        }
    }
    #endregion
    #region CONTROL

    /// <summary>
    /// The getter reads the flag directly, but the setter also switches the sound manager's music
    /// source. Setting true turns music off at once.
    /// </summary>
    public static bool DisableMusic
    {
        get { return PlayerPrefsElite.GetBoolean(MUSIC_KEY); }
        set
        {
            PlayerPrefsElite.SetBoolean(MUSIC_KEY, value);
            SoundManager.instance.musicSource.enabled = (!value);
        }

    }

    /// <summary>
    /// Only the stored flag changes here. Nothing else is switched when it is set.
    /// </summary>
    public static bool DisableSound
    {
        get { return PlayerPrefsElite.GetBoolean(SOUND_KEY); }
        set { PlayerPrefsElite.SetBoolean(SOUND_KEY, value); }
    }

    public static bool DisableVibrate
    {
        get { return PlayerPrefsElite.GetBoolean(VIBRATE_KEY); }
        set { PlayerPrefsElite.SetBoolean(VIBRATE_KEY, value); }
    }

    /// <summary>
    /// The scheme is stored as its int value and cast back on read.
    /// </summary>
    public static ControlScheme Control
    {
        get { return (ControlScheme)PlayerPrefsElite.GetInt(CONTROL_KEY); }
        set { PlayerPrefsElite.SetInt(CONTROL_KEY, (int)value); }
    }
    #endregion

    #region AIRPLANE
    /// <summary>
    /// Each write publishes OnPlayerPlaneChanged. An invalid stored value reads as plane index 0.
    /// </summary>
    public static int SelectedAirplane
    {
        set
        {
            PlayerPrefsElite.SetInt(PLANE_KEY, value);
            LazySingleton<EventBus>.Instance.Publish(GameEvent.OnPlayerPlaneChanged, null);
        }
        get
        {
            return ReadInt(PLANE_KEY, 0);
        }
    }
    /// <summary>
    /// Cache behind Planes. It is built on first read, one entry per entry of
    /// DataManager.Instance.playerPlanes.
    /// </summary>
    private static List<UnlockState> planeDatas;
    /// <summary>
    /// Each UnlockState holds the stored plane level in Quantity, the stored availability cast from
    /// its int, and the skill-unlock flag in IsEnabled. A missing key reads as 0 or false and is
    /// written back.
    /// </summary>
    public static List<UnlockState> Planes
    {
        get
        {
            if (planeDatas == null)
            {
                planeDatas = new List<UnlockState>();
                for (int i = 0; i < DataManager.Instance.playerPlanes.Length; i++)
                {
                    UnlockState planeData = new UnlockState();
                    planeData.Quantity = ReadInt(PLANE_LEVEL_KEY + i, 0);
                    planeData.Availability = (UnlockState.AvailabilityStatus)ReadInt(PLANE_STATE_KEY + i, 0);
                    planeData.IsEnabled = ReadBool(PLANE_UNLOCK_SKILL_KEY + i, false);
                    planeDatas.Add(planeData);
                }
            }
            return planeDatas;
        }
    }
    /// <summary>
    /// Writes all three keys first, then updates the cache and publishes OnPlayerPlaneStateChanged
    /// with the plane index as payload.
    /// </summary>
    public static void SetPlaneState(int index, int level, UnlockState.AvailabilityStatus state, bool isUnlockSkill)
    {
        PlayerPrefsElite.SetInt(PLANE_LEVEL_KEY + index, level);
        PlayerPrefsElite.SetInt(PLANE_STATE_KEY + index, (int)state);
        PlayerPrefsElite.SetBoolean(PLANE_UNLOCK_SKILL_KEY + index, isUnlockSkill);
        UnlockState playerPlaneData = new UnlockState();
        playerPlaneData.Quantity = level;
        playerPlaneData.Availability = state;
        playerPlaneData.IsEnabled = isUnlockSkill;
        // Reading Planes here builds the cache if needed, so the update below applies even when
        // nothing has read Planes yet.
        if (Planes != null)
            if (index < Planes.Count)
            {
                Planes[index] = playerPlaneData;

            }
            else
            {
                // An index past the end of the cache appends the entry at the end, whatever the
                // index is.
                Planes.Add(playerPlaneData);
            }
        LazySingleton<EventBus>.Instance.Publish(GameEvent.OnPlayerPlaneStateChanged, index);
    }

    /// <summary>
    /// Read once, like ViewedLevel, falling back to SelectedAirplane once the key has been
    /// consumed.
    /// </summary>
    public static int ViewedPlane
    {
        get
        {
            if (PlayerPrefs.HasKey(VIEWED_PLANE_KEY))
            {
                int value = PlayerPrefsElite.GetInt(VIEWED_PLANE_KEY);
                PlayerPrefsElite.DeleteSecureKey(VIEWED_PLANE_KEY);
                return value;
            }
            return SelectedAirplane;
        }
        set { PlayerPrefsElite.SetInt(VIEWED_PLANE_KEY, value); }
    }
    #endregion

    #region BOOSTER
    /// <summary>
    /// The applied booster values are floats and read as 0 when missing or invalid.
    /// </summary>
    public static float AppliedPreItemSupport
    {
        set { PlayerPrefsElite.SetFloat(APPLIED_PREITEM_SUPPORT, value); }
        get { return ReadFloat(APPLIED_PREITEM_SUPPORT, 0); }
    }
    public static float AppliedPreItemAmmo
    {
        set { PlayerPrefsElite.SetFloat(APPLIED_PREITEM_AMMO, value); }
        get { return ReadFloat(APPLIED_PREITEM_AMMO, 0); }
    }
    public static float AppliedPreItemHealth
    {
        set { PlayerPrefsElite.SetFloat(APPLIED_PREITEM_HEALTH, value); }
        get { return ReadFloat(APPLIED_PREITEM_HEALTH, 0); }
    }
    public static float AppliedPreItemSkill
    {
        set { PlayerPrefsElite.SetFloat(APPLIED_PREITEM_SKILL, value); }
        get { return ReadFloat(APPLIED_PREITEM_SKILL, 0); }
    }
    /// <summary>
    /// Each write publishes its own booster event so listeners can refresh the count.
    /// </summary>
    public static int PlayerPreItemAmmo
    {
        set
        {
            PlayerPrefsElite.SetInt(PREITEM_AMMO, value);
            LazySingleton<EventBus>.Instance.Publish(GameEvent.OnPlayerPreItemAmmoChanged, null);
        }
        get
        {
            return ReadInt(PREITEM_AMMO,0);
        }
    }
    public static int PlayerPreItemHealth
    {
        set
        {
            PlayerPrefsElite.SetInt(PREITEM_HEALTH, value);
            LazySingleton<EventBus>.Instance.Publish(GameEvent.OnPlayerPreItemHealthChanged, null);
        }
        get
        {
            return ReadInt(PREITEM_HEALTH, 0);
        }
    }
    public static int PlayerPreItemSkill
    {
        set
        {
            PlayerPrefsElite.SetInt(PREITEM_SKILL, value);
            LazySingleton<EventBus>.Instance.Publish(GameEvent.OnPlayerPreItemSkillChanged, null);
        }
        get
        {
            return ReadInt(PREITEM_SKILL, 0);
        }
    }
    #endregion
    #region ACTIVITY
#region Winning amount
    /// <summary>
    /// These are plain counters with no event. An invalid value reads as 0.
    /// </summary>
    public static int PlayerWinCount
    {
        set { PlayerPrefsElite.SetInt(WIN_NUMBER_KEY, value); }
        get { return ReadInt(WIN_NUMBER_KEY, 0); }
    }

    public static int PlayerReceivedWinGift
    {
        set { PlayerPrefsElite.SetInt(RECEIVED_WIN_KEY, value); }
        get { return ReadInt(RECEIVED_WIN_KEY, 0); }
    }
#endregion
#region Online timer
    /// <summary>
    /// Stored as text; an unset or invalid value reads as 0 rather than -1.
    /// </summary>
    public static double PlayerOnlineTime
    {
        set
        {
            PlayerPrefsElite.SetString(ONLINE_TIME_KEY, value.ToString());
        }
        get
        {
            return Convert.ToDouble(ReadString(ONLINE_TIME_KEY, "0"));
        }
    }
#endregion
#region For daily online reward
    /// <summary>
    /// Each write publishes OnPlayerOnlineRewardReceived.
    /// </summary>
    public static int[] PlayerReceivedOnlineReward
    {
        set { PlayerPrefsElite.SetIntArray(RECEIVED_ORDER_KEY, value);
            LazySingleton<EventBus>.Instance.Publish(GameEvent.OnPlayerOnlineRewardReceived, null);
        }
        get { 
            // The stored array may be shorter than PlayerMaxOnlineReward.
            int[] result = ReadIntArray(RECEIVED_ORDER_KEY, null); 
            if(result.Length < PlayerMaxOnlineReward)
            {
                // Pads with zeros up to PlayerMaxOnlineReward without writing the padding back.
                // Example: stored [1, 0] with a maximum of 4 returns [1, 0, 0, 0]. A longer stored
                // array is returned as it is.
                result = result.Concat(new int[PlayerMaxOnlineReward - result.Length]).ToArray();
            }
            return result; 
        }
    }

    /// <summary>
    /// Sets the length that PlayerReceivedOnlineReward pads to.
    /// </summary>
    public static int PlayerMaxOnlineReward
    {
        set { PlayerPrefsElite.SetInt(MAX_ORDER_KEY, value); }
        get { return ReadInt(MAX_ORDER_KEY, 0); }
    }
    #endregion
#region FOR DAILY LOGGIN REWARD
    /// <summary>
    /// The login day starts at 1, not 0, when nothing valid is stored.
    /// </summary>
    public static int LoginDay
    {
        set { PlayerPrefsElite.SetInt(LOGINDAY_KEY, value); }
        get { return ReadInt(LOGINDAY_KEY, 1); }
    }

    /// <summary>
    /// Stored as text and reads as -1 until first written, the same as FirstRunTime.
    /// </summary>
    public static double LastLogin
    {
        set
        {
            PlayerPrefsElite.SetString(LASTLOGIN_KEY, value.ToString());
        }
        get
        {
            return Convert.ToDouble(ReadString(LASTLOGIN_KEY, "-1"));
        }
    }

    /// <summary>
    /// Each write publishes OnPlayerDailyRewardReceived.
    /// </summary>
    public static int ReceivedLoginReward
    {
        set { PlayerPrefsElite.SetInt(RECEIVED_LOGIN_KEY, value);
            LazySingleton<EventBus>.Instance.Publish(GameEvent.OnPlayerDailyRewardReceived, null);
            }
        get { return ReadInt(RECEIVED_LOGIN_KEY, 0); }
    }
    #endregion
#region Buy and support
    /// <summary>
    /// HasBuyGold, HasBuyDiamond and HasBuyEnergy each publish a purchase event on every write,
    /// including writes of false.
    /// </summary>
    public static bool HasBuyGold
    {
        set { PlayerPrefsElite.SetBoolean(BUY_GOLD_KEY, value);
            LazySingleton<EventBus>.Instance.Publish(GameEvent.OnPurchaseGold, null);
        }
        get
        {
            return ReadBool(BUY_GOLD_KEY, false);
        }
    }

    public static bool HasBuyDiamond
    {
        set { PlayerPrefsElite.SetBoolean(BUY_DIAMOND_KEY, value);
            LazySingleton<EventBus>.Instance.Publish(GameEvent.OnPurchaseDiamond, null);
        }
        get
        {
            return ReadBool(BUY_DIAMOND_KEY, false);
        }
    }

    public static bool HasBuyEnergy
    {
        set { PlayerPrefsElite.SetBoolean(BUY_ENERGY_KEY, value);
            LazySingleton<EventBus>.Instance.Publish(GameEvent.OnPurchaseEnergy, null);
        }
        get
        {
            return ReadBool(BUY_ENERGY_KEY, false);
        }
    }

    /// <summary>
    /// The daily purchase flags publish nothing when written.
    /// </summary>
    public static bool DailyBuyGold
    {
        set { PlayerPrefsElite.SetBoolean(DAILY_BUY_GOLD_KEY, value); }
        get { return ReadBool(DAILY_BUY_GOLD_KEY, false); }
    }

    public static bool DailyBuyDiamond
    {
        set { PlayerPrefsElite.SetBoolean(DAILY_BUY_DIAMOND_KEY, value); }
        get { return ReadBool(DAILY_BUY_DIAMOND_KEY, false); }
    }

    public static bool DailyBuyEnergy
    {
        set { PlayerPrefsElite.SetBoolean(DAILY_BUY_ENERGY_KEY, value); }
        get { return ReadBool(DAILY_BUY_ENERGY_KEY, false); }
    }
#endregion

    public static int PlayerReceivedInviteReward
    {
        set { PlayerPrefsElite.SetInt(RECEIVED_INVITE_KEY, value); }
        get { return ReadInt(RECEIVED_INVITE_KEY, 0); }
    }

    /// <summary>
    /// Both friend lists read back as empty arrays, not null, when nothing valid is stored.
    /// </summary>
    public static string[] InviteFriends
    {
        set { PlayerPrefsElite.SetStringArray(INVITES_KEY, value); }
        get { return ReadStringArray(INVITES_KEY, null); }
    }

    public static string[] DailyInviteFriends
    {
        set { PlayerPrefsElite.SetStringArray(DAILY_INVITE_KEY, value); }
        get { return ReadStringArray(DAILY_INVITE_KEY, null); }
    }

    /// <summary>
    /// An unset or invalid value reads as an empty string and is stored that way.
    /// </summary>
    public static string InviteNextFriends
    {
        get { return ReadString(NEXT_INVITES_KEY, string.Empty); }

        set { PlayerPrefsElite.SetString(NEXT_INVITES_KEY, value); }
    }

    public static string InviteNextInvitableFriends
    {
        get { return ReadString(NEXT_INVITABLE_FRIENDS_KEY, string.Empty); }

        set { PlayerPrefsElite.SetString(NEXT_INVITABLE_FRIENDS_KEY, value); }
    }
#region For daily quest
    /// <summary>
    /// Reads as an empty array when nothing valid is stored.
    /// </summary>
    public static int[] TodayQuests
    {
        set { PlayerPrefsElite.SetIntArray(TODAY_QUESTS_KEY, value); }
        get { return ReadIntArray(TODAY_QUESTS_KEY, null); }
    }
#endregion

    /// <summary>
    /// Read once: a stored screen is returned and its key removed, and later reads give
    /// ScreenType.None.
    /// </summary>
    public static ScreenType QuickViewState
    {
        get
        {
            if (PlayerPrefs.HasKey(QUICK_VIEW_KEY))
            {
                ScreenType value = (ScreenType)PlayerPrefsElite.GetInt(QUICK_VIEW_KEY);
                PlayerPrefsElite.DeleteSecureKey(QUICK_VIEW_KEY);
                return value;
            }

            return ScreenType.None;
        }
        set { PlayerPrefsElite.SetInt(QUICK_VIEW_KEY, (int)value); }
    }
    /// <summary>
    /// Stores its flag under NO_ADS_KEY.
    /// </summary>
    public static bool NoAds
    {
        set { PlayerPrefsElite.SetBoolean(NO_ADS_KEY, value); }
        get { return ReadBool(NO_ADS_KEY, false); }
    }

    public static bool StarterPack
    {
        set { PlayerPrefsElite.SetBoolean(STARTER_PACK_KEY, value); }
        get { return ReadBool(STARTER_PACK_KEY, false); }
    }

    /// <summary>
    /// The rate point starts at 4 when nothing valid is stored.
    /// </summary>
    public static int RatePoint
    {
        set { PlayerPrefsElite.SetInt(RATE_POINT_KEY, value); }
        get { return ReadInt(RATE_POINT_KEY, 4); }
    }

    /// <summary>
    /// Uses the same key as NoAds, so both properties read and write one flag.
    /// </summary>
    public static bool NoAdsPurchased
    {
        set { PlayerPrefsElite.SetBoolean(NO_ADS_KEY, value); }
        get { return ReadBool(NO_ADS_KEY, false); }
    }

    public static int Retention
    {
        set { PlayerPrefsElite.SetInt(RETENTION_KEY, value); }
        get { return ReadInt(RETENTION_KEY, 0); }
    }

    /// <summary>
    /// Both version arrays are written as given and read back through ReadIntArray.
    /// </summary>
    public static int[] CampaignVersions
    {
        set { PlayerPrefsElite.SetIntArray(CAMPAIGN_VERSIONS_KEY, value); }
        get { return ReadIntArray(CAMPAIGN_VERSIONS_KEY, null); }
    }

    public static int[] EndlessVersions
    {
        set { PlayerPrefsElite.SetIntArray(ENDLESS_VERSIONS_KEY, value); }
        get { return ReadIntArray(ENDLESS_VERSIONS_KEY, null); }
    }
#endregion
#region UTILS
    /// <summary>
    /// Writes under any caller-supplied key, for values that have no property of their own.
    /// </summary>
    public static void SetIntValue(string key, int value)
    {
        PlayerPrefsElite.SetInt(key, value);
    }

    /// <summary>
    /// Goes through ReadInt, so a missing or invalid key is stored with defaultValue as a side
    /// effect of reading it.
    /// </summary>
    public static int GetIntValue(string key, int defaultValue = 0)
    {
        return ReadInt(key, defaultValue);
    }

    /// <summary>
    /// Adds value × multiplier to the stored int. A missing or altered entry counts as 0, so adding 3 with
    /// multiplier 2 to a fresh key stores 6.
    /// </summary>
    public static void AddIntValue(string key, int value, int multiplier = 1)
    {
        PlayerPrefsElite.SetInt(key, GetIntValue(key, 0) + multiplier * value);
    }

    /// <summary>
    /// Boolean counterpart of SetIntValue, for arbitrary keys.
    /// </summary>
    public static void SetBoolValue(string key, bool value)
    {
        PlayerPrefsElite.SetBoolean(key, value);
    }

    /// <summary>
    /// Like GetIntValue, this writes defaultValue for a missing or invalid key.
    /// </summary>
    public static bool GetBoolValue(string key, bool defaultValue = false)
    {
        return ReadBool(key, defaultValue);
    }
    #endregion
}

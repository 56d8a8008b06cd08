/*
 * Sends gameplay and store analytics to two backends, Facebook App Events and Firebase Analytics,
 * with each public method building the same event for both. Facebook is called only when
 * FB.IsInitialized is true, and Firebase only when StageValidator.IsGooglePlayServicesAvailable()
 * returns true; the two checks are independent, so an event may reach one backend, both or
 * neither. Facebook receives parameters as a string-to-object dictionary, while Firebase receives
 * an array of Parameter objects. Several methods map a Facebook standard event name to a
 * predefined Firebase event. Level and purchase methods read PlayerProgress for campaign versions,
 * max level, first-run time and plane counts.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;
using Firebase.Analytics;
using Firebase.Messaging;
using Facebook.Unity;

public class AnalyticsEventLogger : LazySingleton<AnalyticsEventLogger>
{
    /// <summary>
    /// Each name here is sent unchanged to both backends, so editing one renames that event or
    /// parameter in Facebook and Firebase at once. LatestPassedLevelProperty is used only as a
    /// Firebase user property.
    /// </summary>
    const string LatestPassedLevelProperty = "latest_passed_level";
    const string PassStageEventPrefix = "pass_stage_";
    const string LoseStageEvent = "lose_stage";
    const string LoseContinuousEvent = "lose_contiuous";
    const string TapButtonEvent = "tap_button";
    const string RetentionEventPrefix = "retention_";

    const string PauseEvent = "pause";
    const string UnpauseEvent = "unpause";
    const string ShareEvent = "share";

    const string StageParam = "stage";
    const string DifficultyParam = "difficulty";
    const string TypeParam = "type";
    const string WinTimeParam = "win_time";
    const string LoseCountParam = "lose_count";
    /// <summary>
    /// Also used as a Firebase user property name by SetVersionProperty, so the event parameter and
    /// the user property share this key.
    /// </summary>
    const string LevelVersionParam = "level_version";
    const string LosePositionParam = "lose_position";

    const string PlayerPlaneIndexParam = "player_plane_index";
    const string PlayerPlaneLevelParam = "player_plane_level";
    const string PreitemsParam = "preitems";

    const string ButtonNameParam = "button_name";
    const string ButtonScreenParam = "button_screen";
    const string PackageNameParam = "package_name";
    const string MaxLevelParam = "max_level";
    const string PlaneParamPrefix = "plane_";
    const string PurchaseTimeParam = "purchase_time";
    const string VirtualCurrencyNameParam = "virtual_currency_name";

    const string ValueParam = "value";

    /// <summary>
    /// No parameters are sent; the day is appended to the name, so day 7 logs "retention_7" on each
    /// available backend.
    /// </summary>
    public void LogRetentionEvent(int day)
    {
        if (FB.IsInitialized)
        {
            FB.LogAppEvent(RetentionEventPrefix + day);
        }

        if (StageValidator.IsGooglePlayServicesAvailable())
        {
            FirebaseAnalytics.LogEvent(RetentionEventPrefix + day);
        }
    }
    /// <summary>
    /// Sends a level-achieved event to both backends and, for a fixed set of milestone levels, an
    /// extra pass-stage event.
    /// </summary>
    public void LogAchievedLevel(int level, int difficulty, double winTime, int loseCount)
    {
        // CampaignVersions is read one-based by level, so level 3 reads CampaignVersions[2]. A
        // level past the array's end reports version 0; with 40 entries, level 41 sends 0.
        var levelVersion = 0;
        if (level <= PlayerProgress.CampaignVersions.Length) {
            levelVersion = PlayerProgress.CampaignVersions[level - 1];
        }

        if (FB.IsInitialized)
        {
            var parameters = new Dictionary<string, object>();

            parameters[DifficultyParam] = difficulty;
            parameters[WinTimeParam] = winTime;
            parameters[LoseCountParam] = loseCount;
            // Facebook takes the level under its standard fb_level key, while Firebase below uses
            // FirebaseAnalytics.ParameterLevel.
            parameters["fb_level"] = level;
            parameters[LevelVersionParam] = levelVersion;

            FB.LogAppEvent("fb_mobile_level_achieved", null, parameters);
        }

        if (StageValidator.IsGooglePlayServicesAvailable())
        {
            var parameters = new List<Parameter> { 
                new Parameter(DifficultyParam, difficulty),
                new Parameter(WinTimeParam, winTime),
                new Parameter(LoseCountParam, loseCount),
                new Parameter(FirebaseAnalytics.ParameterLevel, level),
                new Parameter(LevelVersionParam, levelVersion) };

            FirebaseAnalytics.LogEvent(
                 FirebaseAnalytics.EventLevelUp,
                 parameters.ToArray());
        }

        // Only these seven levels get a milestone event, sent in addition to the level-achieved
        // event above. Level 10 sends "pass_stage_10"; level 11 sends only the level-achieved
        // event.
        if (level == 1 || level == 5 || level == 10 || level == 15 || level == 20 || level == 30 || level == 40)
        {
            if (FB.IsInitialized)
            {
                FB.LogAppEvent(PassStageEventPrefix + level);
            }

            if (StageValidator.IsGooglePlayServicesAvailable())
            {
                FirebaseAnalytics.LogEvent(PassStageEventPrefix + level);
            }
        }
    }
    public void LogSpendCreditsEvent(string itemName, string currencyName, int amount)
    {
        if (FB.IsInitialized)
        {
            var parameters = new Dictionary<string, object>();

            // Facebook carries the item name in its standard fb_content_type key beside the custom
            // currency and value keys, whereas Firebase uses its predefined item name, currency
            // and value parameters.
            parameters["fb_content_type"] = itemName;
            parameters[VirtualCurrencyNameParam] = currencyName;
            parameters[ValueParam] = amount;

            FB.LogAppEvent("fb_mobile_spent_credits", null, parameters);
        }

        if (StageValidator.IsGooglePlayServicesAvailable())
        {
            var parameters = new List<Parameter> { 
                new Parameter(FirebaseAnalytics.ParameterItemName, itemName),
                new Parameter(FirebaseAnalytics.ParameterVirtualCurrencyName, currencyName),
                new Parameter(FirebaseAnalytics.ParameterValue, amount) };

            FirebaseAnalytics.LogEvent(
                 FirebaseAnalytics.EventSpendVirtualCurrency,
                 parameters.ToArray());
        }
    }
    /// <summary>
    /// Unlike the other methods, both parameter sets are built before either backend check, so the
    /// PlayerProgress and DataManager reads happen even when neither backend is called.
    /// </summary>
    public void LogPurchaseWithLevelName(decimal price, string currency, string packageName)
    {
        // Hours between now, taken as Unix milliseconds in UTC, and the stored first-run time.
        var purchaseTime = StageValidator.HoursBetween(StageValidator.DateTimeToUnixMilliseconds(DateTime.UtcNow), PlayerProgress.FirstRunTime);

        var parameters = new Dictionary<string, object>();

        parameters[PackageNameParam] = packageName;
        // Reported one higher than the stored value: a stored PlayerMaxLevel of 9 sends 10, to
        // both backends.
        parameters[MaxLevelParam] = PlayerProgress.PlayerMaxLevel + 1;
        parameters[PurchaseTimeParam] = purchaseTime;

        var parametersAll = new List<Parameter> { 
            new Parameter(FirebaseAnalytics.ParameterValue, (double) price),
            new Parameter(FirebaseAnalytics.ParameterCurrency, currency),
            new Parameter(PackageNameParam, packageName),
            new Parameter(MaxLevelParam, PlayerProgress.PlayerMaxLevel + 1),
            new Parameter(PurchaseTimeParam, purchaseTime),
        };

        // The loop count comes from DataManager's playerPlanes, but the quantities are read from
        // PlayerProgress.Planes by the same index, so Planes needs at least that many entries.
        // Keys are one-based: index 0 becomes "plane_1". Firebase gets the quantity cast to long.
        for (var i = 0; i < SingletonScriptableObject<DataManager>.Instance.playerPlanes.Length; i++) {
            var plane = PlayerProgress.Planes[i];
            parameters[PlaneParamPrefix + (i+1)] = plane.Quantity;
            parametersAll.Add(new Parameter(PlaneParamPrefix + (i+1), (long) plane.Quantity));
        }

        if (FB.IsInitialized)
        {
            FB.LogPurchase((float)price, currency, parameters);
        }

        if (StageValidator.IsGooglePlayServicesAvailable())
        {
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventEcommercePurchase, parametersAll.ToArray());
        }
    }
    /// <summary>
    /// Maps the Facebook initiated-checkout event to Firebase's begin_checkout; no parameters.
    /// </summary>
    public void LogBeginCheckout()
    {
        if (FB.IsInitialized)
        {
            FB.LogAppEvent("fb_mobile_initiated_checkout");
        }

        if (StageValidator.IsGooglePlayServicesAvailable())
        {
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventBeginCheckout);
        }
    }

    /// <summary>
    /// Maps the Facebook add-to-cart event to Firebase's predefined add-to-cart event; no
    /// parameters.
    /// </summary>
    public void LogAddToCartFb()
    {
        if (FB.IsInitialized)
        {
            FB.LogAppEvent("fb_mobile_add_to_cart");
        }

        if (StageValidator.IsGooglePlayServicesAvailable())
        {
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventAddToCart);
        }
    }
    /// <summary>
    /// Both backends get the same custom event name and the same two parameters.
    /// </summary>
    public void LogButtonEvent(string buttonName, string buttonScreen)
    {
        if (FB.IsInitialized)
        {
            var parameters = new Dictionary<string, object>();

            parameters[ButtonNameParam] = buttonName;
            parameters[ButtonScreenParam] = buttonScreen;

            FB.LogAppEvent(TapButtonEvent, null, parameters);
        }

        if (StageValidator.IsGooglePlayServicesAvailable())
        {
            var parameters = new List<Parameter> { 
                new Parameter(ButtonNameParam, buttonName),
                new Parameter(ButtonScreenParam, buttonScreen) };

            FirebaseAnalytics.LogEvent(
                 TapButtonEvent,
                 parameters.ToArray());
        }
    }
    /// <summary>
    /// Uses the same version lookup as LogAchievedLevel, keyed by stage; unlike that method, the
    /// stage is sent under the custom "stage" key on both backends.
    /// </summary>
    public void LogLoseStageDetails(int stage, int difficulty, int losePosition, int planeIndex, int planeLevel, int preitems, int loseCount)
    {
        var levelVersion = 0;
        if (stage <= PlayerProgress.CampaignVersions.Length) {
            levelVersion = PlayerProgress.CampaignVersions[stage - 1];
        }

        if (FB.IsInitialized)
        {
            var parameters = new Dictionary<string, object>();

            parameters[StageParam] = stage;
            parameters[DifficultyParam] = difficulty;
            parameters[LosePositionParam] = losePosition;
            parameters[PlayerPlaneIndexParam] = planeIndex;
            parameters[PlayerPlaneLevelParam] = planeLevel;
            parameters[PreitemsParam] = preitems;
            parameters[LoseCountParam] = loseCount;
            parameters[LevelVersionParam] = levelVersion;

            FB.LogAppEvent(LoseStageEvent, null, parameters);
        }

        if (StageValidator.IsGooglePlayServicesAvailable())
        {
            var parameters = new List<Parameter> { 
                new Parameter(StageParam, stage),
                new Parameter(DifficultyParam, difficulty),
                new Parameter(LosePositionParam, losePosition),
                new Parameter(PlayerPlaneIndexParam, planeIndex),
                new Parameter(PlayerPlaneLevelParam, planeLevel),
                new Parameter(PreitemsParam, preitems),
                new Parameter(LoseCountParam, loseCount),
                new Parameter(LevelVersionParam, levelVersion) };

            FirebaseAnalytics.LogEvent(
                 LoseStageEvent,
                 parameters.ToArray());
        }
    }
    /// <summary>
    /// Maps the Facebook add-to-wishlist event to Firebase's predefined wishlist event; no
    /// parameters.
    /// </summary>
    public void LogWishlistFbEvent()
    {
        if (FB.IsInitialized)
        {
            FB.LogAppEvent("fb_mobile_add_to_wishlist");
        }

        if (StageValidator.IsGooglePlayServicesAvailable())
        {
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventAddToWishlist);
        }
    }
    /// <summary>
    /// One method covers both states: true logs "pause" and false logs "unpause", with the same
    /// name on each backend.
    /// </summary>
    public void LogPauseUnpause(bool isPaused)
    {
        if (FB.IsInitialized)
        {
            FB.LogAppEvent(isPaused ? PauseEvent : UnpauseEvent);
        }

        if (StageValidator.IsGooglePlayServicesAvailable())
        {
            FirebaseAnalytics.LogEvent(isPaused ? PauseEvent : UnpauseEvent);
        }
    }
    /// <summary>
    /// Firebase only; Facebook is never told. The level is stored as its decimal string, so 12
    /// becomes "12".
    /// </summary>
    public void SetLatestPassedLevelProperty(int level)
    {
        if (StageValidator.IsGooglePlayServicesAvailable())
        {
            FirebaseAnalytics.SetUserProperty(LatestPassedLevelProperty, level.ToString());
        }
    }
    /// <summary>
    /// Firebase only; stored under the "level_version" user property as a string.
    /// </summary>
    public void SetVersionProperty(int version)
    {
        if (StageValidator.IsGooglePlayServicesAvailable())
        {
            FirebaseAnalytics.SetUserProperty(LevelVersionParam, version.ToString());
        }
    }
    public void LogShareSimple(string contentType)
    {
        if (FB.IsInitialized)
        {
            var parameters = new Dictionary<string, object>();

            // The Facebook dictionary is keyed with Firebase's ParameterContentType constant.
            // Facebook gets the custom "share" event, while Firebase gets its predefined
            // EventShare.
            parameters[FirebaseAnalytics.ParameterContentType] = contentType;

            FB.LogAppEvent(ShareEvent, null, parameters);
        }

        if (StageValidator.IsGooglePlayServicesAvailable())
        {
            var parameters = new List<Parameter> { new Parameter(FirebaseAnalytics.ParameterContentType, contentType) };

            FirebaseAnalytics.LogEvent(
                 FirebaseAnalytics.EventShare,
                 parameters.ToArray());
        }
    }
    /// <summary>
    /// Maps the Facebook add-payment-info event to Firebase's predefined event; no parameters.
    /// </summary>
    public void LogPaymentInfoFbKey()
    {
        if (FB.IsInitialized)
        {
            FB.LogAppEvent("fb_mobile_add_payment_info");
        }

        if (StageValidator.IsGooglePlayServicesAvailable())
        {
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventAddPaymentInfo);
        }
    }
    public void LogLoseCountEvent(int loseCount)
    {
        // Logs only on multiples of three: 3, 6 and 9 send an event, while 4 and 5 do not. Zero
        // also passes this test, since 0 % 3 is 0.
        if (loseCount % 3 == 0)
        {
            if (FB.IsInitialized)
            {
                var parameters = new Dictionary<string, object>();

                parameters[LoseCountParam] = loseCount;

                FB.LogAppEvent(LoseContinuousEvent, null, parameters);
            }

            if (StageValidator.IsGooglePlayServicesAvailable())
            {
                var parameters = new List<Parameter> { new Parameter(LoseCountParam, loseCount) };

                FirebaseAnalytics.LogEvent(
                     LoseContinuousEvent,
                     parameters.ToArray());
            }
        }
    }
}

/*
 * Reads app settings from Firebase Remote Config through a lazily created singleton, returning
 * hard-coded fallbacks when the device is offline or Google Play services are unavailable.
 * OnCreated registers Firebase-side defaults for the seven keys, and the typed properties all read
 * through GetString, GetBool or GetLong, which share the same two guards before querying Firebase.
 */
using System.Collections.Generic;
using Firebase.RemoteConfig;
using UnityEngine;

public class RemoteConfigManager : LazySingleton<RemoteConfigManager> {
    private const string AdPlayCountKey = "adPlayCount";
    private const string AdStageIndexKey = "adStageIndex";
    private const string AdStageStatusKey = "adStageStatus";
    private const string LevelConfigKey = "levelConfig";
    private const string ForceUpdateKey = "forceUpdate";
    private const string UpdateMessageKey = "updateMessage";
    private const string InviteFacebookKey = "inviteFacebook";

    public string UpdateMessage {
        get {
            return GetString(UpdateMessageKey, string.Empty);
        }
    }

    public string GetString(string key, string defaultValue) {
        // Reachability is checked before Play services. If either check fails, the caller's
        // default is returned without touching Firebase.
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            return defaultValue;
        }
        if (!StageValidator.IsGooglePlayServicesAvailable()) {
            return defaultValue;
        }
        return FirebaseRemoteConfig.GetValue(key, null).StringValue;
    }

    public long AdPlayCount {
        get {
            return GetLong(AdPlayCountKey, 1L);
        }
    }

    public RemoteConfigManager() {
    }

    public string LevelConfig {
        get {
            return GetString(LevelConfigKey, "{}");
        }
    }

    public long AdStageIndex {
        get {
            return GetLong(AdStageIndexKey, 5L);
        }
    }

    /// <summary>
    /// The stored long is cast straight to ResultFlags, so a remote number with no named member
    /// still comes through as that raw value.
    /// </summary>
    public ResultFlags AdStageStatus {
        get {
            return (ResultFlags)GetLong(AdStageStatusKey, (long)ResultFlags.Both);
        }
    }

    public bool GetBool(string key, bool defaultValue) {
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            return defaultValue;
        }
        if (!StageValidator.IsGooglePlayServicesAvailable()) {
            return defaultValue;
        }
        return FirebaseRemoteConfig.GetValue(key, null).BooleanValue;
    }

    public override void OnCreated() {
        base.OnCreated();
        // Skipping defaults here leaves no gap, because every getter checks the same Play services
        // condition and returns its own fallback first.
        if (StageValidator.IsGooglePlayServicesAvailable()) {
            Dictionary<string, object> defaults = new Dictionary<string, object>();
            // These values mirror the fallbacks the properties pass to the getters, so reads agree
            // whether or not Firebase is reached.
            defaults.Add(AdPlayCountKey, 1);
            defaults.Add(AdStageIndexKey, 5);
            defaults.Add(AdStageStatusKey, (long)ResultFlags.Both);
            defaults.Add(LevelConfigKey, "{}");
            defaults.Add(ForceUpdateKey, false);
            defaults.Add(UpdateMessageKey, string.Empty);
            defaults.Add(InviteFacebookKey, false);
            FirebaseRemoteConfig.SetDefaults(defaults);
        }
    }

    public bool InviteFacebook {
        get {
            return GetBool(InviteFacebookKey, false);
        }
    }

    public bool ForceUpdate {
        get {
            return GetBool(ForceUpdateKey, false);
        }
    }

    /// <summary>
    /// For example, AdStageIndex on a device with no network returns 5 from this guard rather than
    /// any remote value.
    /// </summary>
    public long GetLong(string key, long defaultValue) {
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            return defaultValue;
        }
        if (!StageValidator.IsGooglePlayServicesAvailable()) {
            return defaultValue;
        }
        return FirebaseRemoteConfig.GetValue(key, null).LongValue;
    }
}

// Stand-in for Unity Ads (UnityEngine.Advertisements): after Initialize every placement is ready; Show plays the ad to its end and reports ShowResult.Finished on the next frame; every show is logged.
using System;
using StandInServices;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static string gameId;
        static Advertisement() { ServiceHub.OnReset(() => { gameId = null; StandInNoFill = false; }); }
        /// <summary>Test hook: no ad to fill any placement (IsReady false, Show fails), as when the network has none.</summary>
        public static bool StandInNoFill;

        public static bool isInitialized => gameId != null;

        public static void Initialize(string appId) { Initialize(appId, false); }

        public static void Initialize(string appId, bool testMode)
        {
            gameId = appId ?? string.Empty;
            ServiceHub.Log("UnityAds", "Initialize " + appId);
        }

        public static bool IsReady() { return isInitialized; }
        public static bool IsReady(string placementId) { return isInitialized && !StandInNoFill; }

        public static void Show() { Show(null, null); }
        public static void Show(string placementId) { Show(placementId, null); }
        public static void Show(ShowOptions showOptions) { Show(null, showOptions); }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            var callback = showOptions?.resultCallback;
            if (!isInitialized || StandInNoFill)
            {
                ServiceHub.Log("UnityAds", "show failed (not initialized) " + placementId);
                if (callback != null) ServiceHub.Defer(() => callback(ShowResult.Failed));
                return;
            }
            ServiceHub.Log("UnityAds", "shown " + (placementId ?? "default"));
            if (callback != null) ServiceHub.Defer(() => callback(ShowResult.Finished));
        }
    }
}

namespace UnityEngine.Advertisements.Android
{
    /// <summary>The Android part of Unity Ads; src only imports the namespace, so it holds nothing but this marker.</summary>
    public static class AndroidPlatform { }
}

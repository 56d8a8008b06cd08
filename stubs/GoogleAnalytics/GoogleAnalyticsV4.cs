// Stand-in for the Google Analytics v4 Unity plugin (GoogleAnalyticsV4 component, AppViewHitBuilder): screens are logged one line each and kept in GoogleAnalyticsV4.Screens.
using System.Collections.Generic;
using StandInServices;
using UnityEngine;

public class AppViewHitBuilder
{
    string screenName = string.Empty;
    public AppViewHitBuilder SetScreenName(string name) { screenName = name; return this; }
    public string GetScreenName() { return screenName; }
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static readonly List<string> Screens = new List<string>();
    static GoogleAnalyticsV4() { ServiceHub.OnReset(() => Screens.Clear()); }

    public void LogScreen(AppViewHitBuilder builder)
    {
        string name = builder?.GetScreenName() ?? string.Empty;
        Screens.Add(name);
        ServiceHub.Log("GoogleAnalytics", "screen " + name);
    }

    public void LogScreen(string title) { LogScreen(new AppViewHitBuilder().SetScreenName(title)); }
}

// The SDK layer at work: ads, cross-promotion, remote config, analytics, screens and crash reports. The SDK objects come from the
// program's start, the ads are chosen on the SDK's demo screen (the host's "Ads" scene); the ad configuration comes from the game server stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Facebook.Unity;
using Firebase.Analytics;
using Firebase.RemoteConfig;
using StandInServices;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using ZALDATO;
using Object = UnityEngine.Object;

/// <summary>
/// These tests build the SDK objects through the program's start and drive them through
/// ZALDATOScripts. Results are checked in ServiceHub log lines, the server log and the recorded
/// events.
/// </summary>
public class SdkTests : GameTest
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this list starts empty every time.
    /// </summary>
    readonly List<string> events = new List<string>();

    static ZALDATOScripts Ads => ZALDATOScripts.THIS;
    static GameObject Panel => Ads.gCanvasMoreGame;
    /// <summary>
    /// Only lines containing " shown" count as an ad actually displayed.
    /// </summary>
    static IEnumerable<string> Shown() => ServiceHub.Lines.Where(l => l.Contains(" shown"));

    /// <summary><see cref="StartWith"/>, then the SDK's demo screen.</summary>
    void Boot(string order = "[1, 2, 3]", string house = "0", params string[] edits)
    {
        StartWith(order, house, edits);
        // The demo screen is loaded after the Menu is reached, so the SDK objects from the start
        // are already in place.
        Engine.LoadScene("Ads");
        Engine.RunFrames(3);
    }

    /// <summary>Starts the server with its ad config edited ("key": value pairs replaced), then the program's start to the Menu, until the ads
    /// the config names are loaded; the ad events are recorded in <see cref="events"/>.</summary>
    void StartWith(string order = "[1, 2, 3]", string house = "0", params string[] edits)
    {
        // The edits are plain text replacements. If the config's text differs even slightly,
        // Replace changes nothing and the defaults stay.
        StartServer(("appconfig.json", config =>
        {
            config = config.Replace("\"adNetworkOrder\": [1, 2, 3]", "\"adNetworkOrder\": " + order)
                .Replace("\"houseInterstitialPercent\": 20", "\"houseInterstitialPercent\": " + house);
            // Edits come in (old, new) pairs. A trailing unpaired element is ignored because the
            // loop needs i + 1 < Length.
            for (int i = 0; i + 1 < edits.Length; i += 2) config = config.Replace(edits[i], edits[i + 1]);
            return config;
        }));
        ToMenu();
        // The wait lasts until the ads are loaded and every listed item has a cached sprite. An
        // empty list keeps the wait going.
        Assert.True(Engine.RunUntil(() => ZALDATOData.isAdsLoaded && ZALDATOData.dicSpr.Count == ZALDATOData.lstItems.Count && ZALDATOData.lstItems.Count > 0, 600));
        // The handlers are attached only after loading, so events raised during start-up are not
        // recorded.
        Ads.InterstitialClosed += t => events.Add("closed " + t);
        Ads.AdFailed += (t, m) => events.Add("failed " + t);
        Ads.RewardGranted += () => events.Add("reward");
        Ads.VideoClosed += n => events.Add("video closed " + n);
        Ads.BonusReceived += b => events.Add("bonus " + b.value);
    }

    /// <summary>
    /// The log is cleared first, so Shown() and later asserts see only what this action produced.
    /// </summary>
    void Run(Action show) { ServiceHub.Lines.Clear(); show(); Engine.RunFrames(3); }

    /// <summary>Item N of the demo screen's drop-down chosen (each item a case of DemoEx.CallDropDownAction).</summary>
    void Pick(int item) => Run(() => Find<DemoEx>().dropDownMenu.value = item);

    [Theory]
    [InlineData("[1, 2, 3]", false, "[AdMob] interstitial shown", "closed INTERSTITIAL")]
    [InlineData("[2, 1, 3]", false, "[UnityAds] shown video", "closed INTERSTITIAL")]
    [InlineData("[3, 1, 2]", false, "[AudienceNetwork] interstitial shown", "closed INTERSTITIAL")]
    [InlineData("[1, 2, 3]", true, "[UnityAds] shown video", "closed INTERSTITIAL")]        // AdMob has none: the fallback
    [InlineData("[1, 3, 2]", true, null, "failed INTERSTITIAL")]                          // none of the three has one
    public void InterstitialShowsTheFirstReadyNetworkOfTheOrder(string order, bool admobEmpty, string shown, string outcome)
    {
        // The edit pairs replace two quoted ad unit ids with empty strings, so those networks have
        // no interstitial to load.
        Boot(order, "0", admobEmpty ? new[] { "\"ca-app-pub-0000000000000000/1111111111\"", "\"\"", "\"standin_fb_interstitial\"", "\"\"" } : new string[0]);
        // With StandInNoFill set, the one remaining network is expected to have nothing, which
        // leaves no network that can show an ad.
        if (outcome.StartsWith("failed")) Advertisement.StandInNoFill = true;
        Pick(2);
        // Each shown line is cut to the expected text's length. When shown is null the length is
        // 0, so equality with an empty array requires that no line was shown at all.
        Assert.Equal(shown == null ? new string[0] : new[] { shown }, Shown().Select(l => l.Substring(0, Math.Min(l.Length, shown?.Length ?? 0))));
        Assert.Equal(new[] { outcome }, events);
    }

    [Fact]
    public void HouseInterstitialByItsPercentShowsTheHousePanel()
    {
        // A house percent of 100 picks the house interstitial on every show, so no network shows
        // anything.
        Boot(house: "100");
        Pick(2);
        Assert.True(Panel.activeSelf && Panel.transform.GetChild(1).gameObject.activeSelf);
        Assert.Empty(Shown());
    }

    [Theory]
    [InlineData("[1, 2, 3]", "", "[AdMob] rewarded video shown", "reward")]
    [InlineData("[1, 2, 3]", "admob", "[UnityAds] shown rewardedVideo", "reward")]              // AdMob has no video: the second of the order
    [InlineData("[1, 2, 3]", "admob fb", null, "failed VIDEO,video closed VIDEO_NOT_AVAIABLE")]
    [InlineData("[]", "", null, "failed VIDEO,video closed NO_CONNECTION")]                     // no network order at all
    public void RewardedVideoGrantsTheRewardOrReportsWhyNot(string order, string empty, string shown, string outcome)
    {
        var edits = new List<string>();
        // Blanking the rewarded id leaves AdMob without a video, so the show falls to the next
        // network in the order.
        if (empty.Contains("admob")) edits.AddRange(new[] { "\"ca-app-pub-3940256099942544/5224354917\"", "\"\"" });
        if (empty.Contains("fb")) edits.AddRange(new[] { "\"standin_fb_rewarded\"", "\"\"", "\"standin_fb_interstitial\"", "\"\"" });
        StartWith(order, "0", edits.ToArray());                                         // (the demo screen's own AdMob demo loads a video)
        if (empty.Contains("fb")) Advertisement.StandInNoFill = true;
        // The video is shown through the SDK call directly, not through the demo screen.
        Run(Ads.ShowVideoReward);
        Assert.Equal(shown == null ? new string[0] : new[] { shown }, Shown().Select(l => l.Substring(0, Math.Min(l.Length, shown?.Length ?? 0))));
        Assert.Equal(outcome.Split(','), events.Take(2));                               // (a failed show also reloads the ads)
    }

    [Fact]
    public void BannersShowHideAndAreDestroyedHidden()
    {
        Boot();
        Pick(7);                                                                   // a banner (item 0, the same, is the one chosen at start)
        Assert.Contains("[AdMob] banner shown ca-app-pub-0000000000000000/0000000000 at Bottom", ServiceHub.Lines);
        Pick(1);
        Assert.Contains(ServiceHub.Lines, l => l.StartsWith("[AdMob] banner hidden"));
        // Run clears the log after ShowBanner, so the DoesNotContain check proves that DestroyAds
        // only hides and never shows again.
        Ads.ShowBanner();
        Run(Ads.DestroyAds);
        Assert.Contains(ServiceHub.Lines, l => l.StartsWith("[AdMob] banner hidden"));
        Assert.DoesNotContain(ServiceHub.Lines, l => l.Contains("banner shown"));
        ZALDATOData.houseBannerPercent = 100;                                     // the house banner by its percent
        Ads.ShowBanner();
        // The house banner belongs to ZALDATOInitAds, not to the panel used for house
        // interstitials.
        var houseBanner = Object.FindObjectOfType<ZALDATOInitAds>().gBanner;
        Assert.True(houseBanner.activeSelf);
        Ads.HideBanner();
        Assert.False(houseBanner.activeSelf);
    }

    [Fact]
    public void HouseAdsRotateEveryTenSeconds()
    {
        string house = "{ \"id\": 301, \"title\": \"A\", \"uri\": \"u\", \"imageUrl\": \"{server}/images/301.png\", \"adsType\": 4 }, "
            + "{ \"id\": 302, \"title\": \"B\", \"uri\": \"u\", \"imageUrl\": \"{server}/images/302.png\", \"adsType\": 4 }, "
            + "{ \"id\": 401, \"title\": \"C\", \"uri\": \"u\", \"imageUrl\": \"{server}/images/401.png\", \"adsType\": 2 }, ";
        // The entries are inserted at the head of the config's ads array by rewriting its opening
        // text.
        Boot(edits: new[] { "\"ads\": [", "\"ads\": [" + house });
        Assert.Equal(2, ZALDATOData.lstInter.Count);
        int inter = ZALDATOData.indexInter;
        Engine.RunSeconds(10);
        // Ten seconds advance the interstitial index by one, modulo 2. After another ten it is
        // back where it began.
        Assert.Equal((inter + 1) % 2, ZALDATOData.indexInter);
        Assert.Equal(0, ZALDATOData.indexBanner);                                  // one banner: the index stays on it
        Engine.RunSeconds(10);
        Assert.Equal(inter, ZALDATOData.indexInter);
    }

    [Theory]
    [InlineData("[1, 2, 3]", false)]   // config in: only the rewarded video is reloaded
    [InlineData("[]", true)]           // no config yet: it is fetched again
    public void ReconnectWatcherReloadsOnceTheNetworkIsBack(string order, bool refetch)
    {
        Boot(order);
        // Configs fetched so far; the reconnect should add one only when no config was loaded.
        int configs = server.Log.Count(l => l.Contains("/configs "));
        Device.Reachability = NetworkReachability.NotReachable;
        Engine.RunFrames(2);
        // The log is cleared between the drop and the return, so only reloads caused by the
        // reconnect are counted.
        ServiceHub.Lines.Clear();
        Device.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // The result of the wait is not asserted, because with a config already loaded no refetch
        // ever comes.
        Engine.RunUntil(() => server.Log.Count(l => l.Contains("/configs ")) > configs, 30);
        Engine.RunFrames(30);
        Assert.Equal(refetch ? configs + 1 : configs, server.Log.Count(l => l.Contains("/configs ")));
        // In both cases the reconnect reloads the rewarded video exactly once.
        Assert.Equal(1, ServiceHub.Lines.Count(l => l.StartsWith("[AdMob] rewarded video load")));
    }

    [Fact]
    public void HousePanelOpensAndCloses()
    {
        Boot();
        Ads.ShowMenuPanel();
        Assert.True(Panel.activeSelf);
        Ads.HideMenuPanel();
        Assert.False(Panel.activeSelf);
        Ads.ShowMoreGame();
        Assert.True(Panel.activeSelf && !Panel.transform.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void CrossPromotionTilesComeFromTheAdListWithImpressionClickAndInstallReports()
    {
        // StartWith alone keeps the test on the Menu, whose tiles are under test.
        StartWith();                                                                     // the Menu's tiles
        Engine.RunFrames(30);
        var icons = Find<IconGameController>().icons.Select(i => i.GetComponent<ZALDATO.GameItem>()).ToArray();
        // The ids are sorted before comparing because the tiles are shuffled.
        Assert.Equal(new[] { 101, 102 }, icons.Select(g => g.id).OrderBy(i => i));          // shuffled, each once
        Assert.True(icons.All(g => g.gameObject.activeInHierarchy));
        // Assert.Same proves the tile uses the cached sprite object, not a copy that was
        // downloaded again.
        Assert.Same(ZALDATOData.dicSpr[icons[0].id], icons[0].GetComponent<Image>().sprite); // its cached image
        Click(Find<MenuSceneController>(), "moreGameButton");                                // the more-games panel
        Engine.RunFrames(30);
        var more = Find<MoreGameController>().icons.Select(i => i.GetComponent<ZALDATO.GameItem>()).ToArray();
        // The panel has three slots and only two ads, so the list is reused from its start.
        Assert.Equal(new[] { 101, 102, 101 }, more.Select(g => g.id));                      // cyclic over the list
        Assert.Contains("{\"NetworkIds\":[101,102,101]}", server.Bodies("impression"));
        Click(more[1]);
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.puzzle", Device.OpenedUrls.Last());
        Assert.True(Engine.RunUntil(() => server.Clicks == 1, 600));                         // the click posted
        Assert.Contains("{\"NetworkIds\":[102]}", server.Bodies("click"));
        // ReportAppInstall is private, so it is found by reflection and run as a coroutine with a
        // profile whose TextFive must appear in the posted body.
        var report = typeof(ZALDATOScripts).GetMethod("ReportAppInstall", BindingFlags.NonPublic | BindingFlags.Instance);
        Ads.StartCoroutine((IEnumerator)report.Invoke(Ads, new object[] { new ProfileRecord { TextFive = "standin-model" } }));
        Engine.RunUntil(() => server.Installs == 1, 60);
        // Single asserts that exactly one install was posted, which the unchecked wait above does
        // not.
        Assert.Contains("standin-model", server.Bodies("installs").Single());
    }

    [Fact]
    public void RemoteBonusIsReportedWhenItChanged()
    {
        FirebaseRemoteConfig.StandInSetRemoteValues(new Dictionary<string, object> { { "zaldato_game_bonus", "100" } });
        Boot();
        // FetchRemoteConfig is private. fetchNow starts it and gives it two frames.
        var fetch = typeof(ZALDATOScripts).GetMethod("FetchRemoteConfig", BindingFlags.NonPublic | BindingFlags.Instance);
        Action fetchNow = () => { Ads.StartCoroutine((IEnumerator)fetch.Invoke(Ads, null)); Engine.RunFrames(2); };
        // The first two fetches get the value of 100 and activate it; events is cleared so the one
        // for 100 is ignored.
        fetchNow(); fetchNow();
        events.Clear();
        fetchNow();
        Assert.Empty(events);                                                           // the same bonus again: no event
        FirebaseRemoteConfig.StandInSetRemoteValues(new Dictionary<string, object> { { "zaldato_game_bonus", "200" } });
        // Three more fetches must yield exactly one event, for the new value of 200.
        fetchNow(); fetchNow(); fetchNow();                                             // a fetched value counts once it is activated
        Assert.Equal(new[] { "bonus 200" }, events);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void RemoteConfigAnswersFromTheFetchedValuesOrItsDefaultsOffline(bool offline)
    {
        FirebaseRemoteConfig.StandInSetRemoteValues(new Dictionary<string, object>
            { { "levelConfig", "{\"campaign\":[7]}" }, { "updateMessage", "Update!" }, { "forceUpdate", true }, { "inviteFacebook", true } });
        new GameObject("Session").AddComponent<Session>();
        Engine.RunFrames(2);
        // Going offline before the first read leaves the manager on its defaults.
        if (offline) Device.Reachability = NetworkReachability.NotReachable;
        var rc = RemoteConfigManager.Instance;
        for (int i = 0; i < 100 && !offline && rc.UpdateMessage == ""; i++) { System.Threading.Thread.Sleep(10); Engine.RunFrame(); }  // activated on the fetch's own thread
        // The offline defaults are "{}" for the level config, an empty update message and false
        // for both flags.
        Assert.Equal(offline ? "{}" : "{\"campaign\":[7]}", rc.LevelConfig);
        Assert.Equal(offline ? "" : "Update!", rc.UpdateMessage);
        Assert.Equal(!offline, rc.ForceUpdate);
        Assert.Equal(!offline, rc.InviteFacebook);
    }

    [Fact]
    public void AnalyticsEventsReachFirebaseAndFacebook()
    {
        // Facebook is initialised first so that its side records the events too.
        FB.Init(() => { });
        Engine.RunFrames(2);
        var log = AnalyticsEventLogger.Instance;
        log.LogButtonEvent("play", "menu");
        log.LogPauseUnpause(true);
        log.LogSpendCreditsEvent("plane", "gold", 100);
        // Three logging calls give three events on each side, one per call.
        Assert.Equal(3, FirebaseAnalytics.StandInEvents.Count);
        Assert.Equal(3, FBStandIn.Events.Count);
        Assert.Contains(FirebaseAnalytics.StandInEvents, e => e.StartsWith("event spend_virtual_currency") && e.Contains("100"));
    }

    [Fact]
    public void ScreensReachGoogleAnalytics()
    {
        var ga = new GameObject("GoogleAnalytics");
        ga.AddComponent<GoogleAnalyticsV4>();
        ga.AddComponent<GoogleAnalyticManager>();
        // The objects start inactive so sceneName is set before activation reports the screen.
        var menu = new GameObject("Menu"); menu.SetActive(false); menu.AddComponent<SceneObject>().sceneName = "Menu";
        var shop = new GameObject("Shop"); shop.SetActive(false); shop.AddComponent<SceneObject>().sceneName = "Shop";
        menu.SetActive(true);
        shop.SetActive(true);
        // Deactivating Shop reports Menu again, the screen still active below it.
        shop.SetActive(false);                                                          // back to the screen below
        Assert.Equal(new[] { "Menu", "Shop", "Menu" }, GoogleAnalyticsV4.Screens);
    }

    [Fact]
    public void CrashlyticsHandsExceptionsToTheCrashFacade()
    {
        new GameObject("Crashlytics").AddComponent<Fabric.Internal.Crashlytics.CrashlyticsInit>();
        Engine.RunFrame();
        Debug.LogException(new InvalidOperationException("boom"));                         // what the engine does with an unhandled one
        Debug.LogError("not an exception");
        // Only strings passed through NewStringUTF are checked; the exception's type and message
        // must appear among them.
        var recorded = AndroidDevice.Calls.Where(c => c.Contains("jni NewStringUTF")).ToArray();   // the device's crash service gets a Java exception
        Assert.Contains(recorded, c => c.Contains("InvalidOperationException : boom"));
        Assert.Contains(AndroidDevice.Calls, c => c.Contains("logException"));
        // A plain LogError is not passed on as an exception.
        Assert.DoesNotContain(recorded, c => c.Contains("not an exception"));
    }

    [Fact]
    public void SdkTestScreensRunTheirButtons()
    {
        Boot();
        // Item 3 shows the rewarded video of the order and grants exactly one reward.
        Pick(3);                                                                        // the rewarded video of the order
        Assert.Equal(new[] { "reward" }, events);
        var admob = Find<AdmobAds>();
        Run(() => Click(admob, "videoButton"));
        Assert.Equal("User rewarded with: 1 ---- Reward", admob.txtDisplay.text);
        Run(() => Click(admob, "interstitialButton"));
        // The interstitial line must be the first logged after the log was cleared.
        Assert.Contains("[AdMob] interstitial shown", ServiceHub.Lines.First());
        Run(() => Click(Find<ZALDATOUnityAds>(), "videoButton"));
        Assert.Contains("[UnityAds] shown rewardedVideo", ServiceHub.Lines);
        Assert.True(Object.FindObjectOfType<AdManager>().IsAdLoaded());
    }
}

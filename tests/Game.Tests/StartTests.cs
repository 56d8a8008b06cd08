// The start and the level update from the game server: the Splash scene as the program loads it, on to Menu.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Firebase.Analytics;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;
using ZALDATO;

/// <summary>
/// Drives the game's start from the Splash scene to Menu under varied conditions and checks the
/// state it leaves behind. The conditions are ad settings and cross-promotion lists read from the
/// game server, an image cache reused by a later offline run, and a start with no server at all.
/// Other tests cover a new player's setup and its persistence, retention events logged once, stage
/// files fetched and kept, and a store prompt for a newer version. The tests share helpers from
/// GameTest (StartServer, ToMenu, Relaunch), and several end by checking StartErrors.
/// </summary>
public class StartTests : GameTest
{
    /// <summary>Exceptions of the start's own code (the Menu scene's own jobs are tested elsewhere).</summary>
    static string[] StartErrors() => Engine.Exceptions.Select(e => e.ToString())
        .Where(s => new[] { "SplashSceneController", "StageManager", "StageData", "ZALDATOScripts", "InitAdsRoutine", "LoadAdList", "ConfigAds" }.Any(s.Contains)).ToArray();

    /// <summary>
    /// Images arrive after the lists, so the sprite count is polled for up to 600 of RunUntil's
    /// steps before the cache is checked.
    /// </summary>
    [Fact]
    public void SplashRunsTheAdBootstrapAndGoesOnToMenu()
    {
        StartServer();
        ToMenu();
        Assert.NotNull(ZALDATOScripts.THIS);
        Assert.Equal("0", ZALDATOData.gameID);
        Assert.Equal(new[] { 1, 2, 3 }, ZALDATOData.lstAdNetworkOrder);               // the server's ad config
        Assert.Equal("ca-app-pub-0000000000000000/1111111111", ZALDATOKeyID.admobInterID);
        Assert.Equal("standin_unity_game", ZALDATOKeyID.unityID);                      // the id's text, no JSON quotes
        Assert.Equal(20, ZALDATOData.houseInterstitialPercent);
        Assert.Equal(new[] { 101, 102 }, ZALDATOData.lstIcon.Select(i => i.id));     // the cross-promotion list
        Assert.Equal(new[] { 201, 202 }, ZALDATOData.lstMoreGame.Select(i => i.id));
        Assert.True(Engine.RunUntil(() => ZALDATOData.dicSpr.Count == 4, 600));       // the image cache
        Assert.True(ZALDATOData.HasImageCache());
        Assert.Contains(server.Log, l => l.StartsWith("GET /api/v2/apps/0/configs "));
        Assert.Empty(StartErrors());
    }

    /// <summary>
    /// The first run fills the image cache, and the relaunch is offline, so the lists and the four
    /// sprites can only come from what that first run stored.
    /// </summary>
    [Fact]
    public void ImageCacheOfAnEarlierRunRestoresIconsAndMoreGamesByTheirType()
    {
        StartServer();
        ToMenu();
        Assert.True(Engine.RunUntil(() => ZALDATOData.dicSpr.Count == 4, 600));
        Relaunch();
        Device.Reachability = NetworkReachability.NotReachable;       // offline: the lists come from the cache alone
        ToMenu();
        // The start gets a few frames to restore the cache before the lists are read.
        Engine.RunFrames(5);
        Assert.Equal(new[] { 101, 102 }, ZALDATOData.lstIcon.Select(i => i.id));
        Assert.Equal(new[] { 201, 202 }, ZALDATOData.lstMoreGame.Select(i => i.id));
        Assert.Equal(4, ZALDATOData.dicSpr.Count);
    }

    /// <summary>
    /// Without a server both cases must still reach Menu and record no campaign versions, since no
    /// level update can be fetched.
    /// </summary>
    [Theory]
    [InlineData(true)]    // no network: the bundled Resources "appconfig", the offline level config "{}"
    [InlineData(false)]   // network but no server (GAME_SERVER unset): every request fails
    public void StartReachesMenuWithoutTheServer(bool offline)
    {
        if (offline) Device.Reachability = NetworkReachability.NotReachable;
        ToMenu();
        // Offline, the app config must be exactly the text of the bundled file.
        if (offline) Assert.Equal(File.ReadAllText(Path.Combine(Resources.StandInRoot, "appconfig.json")), ZALDATOData.appConfig);
        Assert.Empty(PlayerProgress.CampaignVersions);                 // nothing was updated
        Assert.Empty(StartErrors());
    }

    /// <summary>
    /// Starting gold is 3750 and the player spends 750, so the second launch must show 3000, which
    /// proves the starting gold isn't granted again.
    /// </summary>
    [Fact]
    public void FirstLaunchSetsUpANewPlayerAndASecondLaunchKeepsHisData()
    {
        PlayerPrefs.SetInt("leftover", 5);                               // stale prefs of no recorded player
        ToMenu();
        Assert.False(PlayerPrefs.HasKey("leftover"));
        Assert.Equal(3750, PlayerProgress.GetCurrency(CurrencyType.Gold));
        Assert.Equal(UnlockState.AvailabilityStatus.Available, PlayerProgress.Planes[0].Availability);
        double stamped = PlayerProgress.FirstRunTime;
        // FirstRunTime must be stamped with the current time, under 0.01 days (about 14 minutes)
        // from now.
        Assert.InRange(StageValidator.DaysBetween(StageValidator.DateTimeToUnixMilliseconds(DateTime.UtcNow), stamped), 0, 0.01);

        Relaunch();
        PlayerProgress.AddCurrency(new GameCurrency(CurrencyType.Gold, -750), 1);
        ToMenu();
        Assert.Equal(3000, PlayerProgress.GetCurrency(CurrencyType.Gold));    // no second starting gold
        Assert.Equal(stamped, PlayerProgress.FirstRunTime);
        Assert.Equal(17, PlayerPrefs.GetInt("check_Step_tutorial"));            // the tutorial counts as done
    }

    /// <summary>
    /// A player first seen 8 days ago has passed days 1 and 7, so both events go to both analytics
    /// logs on that launch. The next launch logs none, and Retention stays at 2.
    /// </summary>
    [Fact]
    public void RetentionMilestonesPassedAreLoggedOnceEach()
    {
        ToMenu();                                                              // a player ...
        Relaunch();
        PlayerProgress.FirstRunTime = StageValidator.DateTimeToUnixMilliseconds(DateTime.UtcNow.AddDays(-8));  // ... first seen 8 days ago
        ToMenu();
        Assert.Equal(new[] { "event retention_1", "event retention_7" }, FirebaseAnalytics.StandInEvents.Where(e => e.Contains("retention")));
        Assert.Equal(new[] { "retention_1", "retention_7" }, FBStandIn.Events.Where(e => e.Contains("retention")));
        Relaunch();
        ToMenu();
        Assert.DoesNotContain(FirebaseAnalytics.StandInEvents, e => e.Contains("retention"));
        Assert.Equal(2, PlayerProgress.Retention);
    }

    /// <summary>The changed stages come from the server, are saved as .axc files and replace the levels.</summary>
    [Fact]
    public void LevelUpdateWritesTheStageFilesAndReplacesTheLevels()
    {
        // The update request lists ids 1001 and 2001, which later show up as the recorded campaign
        // and endless versions.
        StartServer();
        ToMenu();
        Assert.Contains(server.Log, l => l.StartsWith("GET /api/v2/apps/0/configs/update-level?ids=1001,2001 "));
        Assert.True(File.Exists(Path.Combine(GameConstants.SaveFilePath, "1.axc")));
        Assert.True(File.Exists(Path.Combine(GameConstants.BackupFilePath, "1.axc")));
        StageData level1 = DataManager.Instance.gameLevels[0];
        // Assert.Same shows the update writes into the loaded StageData asset itself rather than
        // putting a new object in its place.
        Assert.Same(Resources.Load<StageData>("LevelData/Campaign/Campaign1"), level1);
        Assert.Equal(25, level1.diffs[0].enemies[0].hp);                         // the server's stage, not the shipped one (20)
        Assert.Equal(new[] { 1001 }, PlayerProgress.CampaignVersions);
        Assert.Equal(new[] { 2001 }, PlayerProgress.EndlessVersions);
        Assert.Empty(StartErrors());

        Relaunch();                                                               // nothing changed: no request, the saved file is read
        StartServer();
        ToMenu();
        Assert.DoesNotContain(server.Log, l => l.Contains("update-level"));
        // An hp of 25 with no request made shows the level came from the saved .axc file.
        Assert.Equal(25, DataManager.Instance.gameLevels[0].diffs[0].enemies[0].hp);
    }

    /// <summary>
    /// Raising latestVersionName from 1.0.0 to 1.0.1 in the served config makes the start see a
    /// newer version. With force set, the prompt has no close button and the start stays on Splash
    /// even after the store page opens.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void NewerVersionOnTheServerPromptsForTheStorePage(bool force)
    {
        StartServer(("appconfig.json", config => config.Replace("\"latestVersionName\": \"1.0.0\"", "\"latestVersionName\": \"1.0.1\"")));
        Firebase.RemoteConfig.FirebaseRemoteConfig.StandInSetRemoteValues(new System.Collections.Generic.Dictionary<string, object>
            { { "updateMessage", "A new version is out" }, { "forceUpdate", force }, { "levelConfig", "{}" } });
        Engine.LoadScene("Splash");
        Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<InfoPopup>() != null, 600));
        var popup = UnityEngine.Object.FindObjectOfType<InfoPopup>();
        Assert.Contains(popup.GetComponentsInChildren<UnityEngine.UI.Text>(), t => t.text == "A new version is out");
        // closeButton is private, so reflection reads it, and it must be shown only when the
        // update is optional.
        var close = (UnityEngine.UI.Button)typeof(InfoPopup).GetField("closeButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(popup);
        Assert.Equal(!force, close.gameObject.activeSelf);
        // Even 300 frames with the prompt open must not move the start on to Menu.
        Engine.RunFrames(300);
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);              // the start waits on the prompt
        var update = (MyButton)typeof(InfoPopup).GetField("customButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(popup);
        update.onClick.Invoke();
        Assert.Contains(Device.OpenedUrls, u => u.StartsWith("https://play.google.com/store/apps/details?id="));
        // After the store page opens, only an optional update lets the start reach Menu within 600
        // steps.
        Assert.Equal(!force, Engine.RunUntil(() => SceneManager.GetActiveScene().name == "Menu", 600));
    }
}

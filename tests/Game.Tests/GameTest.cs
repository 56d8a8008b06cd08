// Shared test setup: each test gets its own data folder, a fresh engine stand-in and fresh game statics,
// and the scenes as the program registers them. The engine stand-in is one global state, so tests run one at a time.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string DataDir;
    protected GameServer.Server server;
    static int s_clickFrames;

    /// <param name="clickFrames">The frames <see cref="Click(GameObject)"/> runs after a tap.</param>
    protected GameTest(int clickFrames = 1)
    {
        s_clickFrames = clickFrames;
        DataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataDir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        Environment.SetEnvironmentVariable("GAME_SERVER", null);
        Relaunch();
    }

    /// <summary>A new launch on the same saved data: fresh engine and game statics, same GAME_DATA_DIR.</summary>
    protected static void Relaunch()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(1);   // the same draws every run (house ads by percent, drops, ...)
        ResetGameStatics();
        GameScenes.Register();
    }

    public virtual void Dispose()
    {
        server?.Stop();
        Engine.Reset();
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }

    /// <summary>The game server stand-in as GAME_SERVER: on its shipped data, or, given edits, on a folder of its own holding the shipped
    /// appconfig.json and the shipped files named (paths under Data) as their edits rewrite them, with no other levels.</summary>
    protected void StartServer(params (string file, Func<string, string> edit)[] edits)
    {
        string dataDir = null, shipped = Path.Combine(AppContext.BaseDirectory, "Data");
        if (edits.Length > 0)
        {
            dataDir = Path.Combine(DataDir, "server");
            Directory.CreateDirectory(Path.Combine(dataDir, "levels"));
            File.Copy(Path.Combine(shipped, "appconfig.json"), Path.Combine(dataDir, "appconfig.json"));
            foreach (var (file, edit) in edits) File.WriteAllText(Path.Combine(dataDir, file), edit(File.ReadAllText(Path.Combine(shipped, file))));
        }
        server = new GameServer.Server(dataDir);
        Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + server.Start(0));
    }

    /// <summary>The program's start: Splash as the program loads it, run until it has gone on to Menu.</summary>
    protected static void ToMenu(int maxFrames = 3000)
    {
        Engine.LoadScene("Splash");
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "Menu", maxFrames), "Splash did not go on to Menu");
    }

    /// <summary>The program's start up to the Menu scene's controller, two frames on.</summary>
    protected static MenuSceneController StartMenu()
    {
        Engine.LoadScene("Splash");
        // Splash waits on the (offline) ad and level requests, which fail on the wall clock: up to 30 s of it.
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!Engine.RunUntil(() => Object.FindObjectOfType<MenuSceneController>() != null, 600) && clock.Elapsed.TotalSeconds < 30) System.Threading.Thread.Sleep(50);
        Assert.True(Object.FindObjectOfType<MenuSceneController>() != null, "Splash never reached Menu");
        Engine.RunFrames(2);
        return Object.FindObjectOfType<MenuSceneController>();
    }

    /// <summary>Frames until the condition holds, with the wall clock (up to 10 s) for what the game hands to the thread pool (a fetch's ContinueWith).</summary>
    protected static bool RunUntilOnClock(Func<bool> condition)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!Engine.RunUntil(condition, 60)) { if (clock.Elapsed.TotalSeconds > 10) return false; System.Threading.Thread.Sleep(10); }
        return true;
    }

    protected static double Now => StageValidator.DateTimeToUnixMilliseconds(DateTime.UtcNow);
    const double Day = 24 * 3600 * 1000.0;

    /// <summary>A returning player (Splash wipes a first launch's prefs) who last logged in <paramref name="daysAgo"/> days ago (0: no new day).</summary>
    protected static void LastLoginDaysAgo(double daysAgo, int loginDay = 1, int received = 0)
    {
        PlayerProgress.FirstRunTime = Now - daysAgo * Day;
        PlayerProgress.LastLogin = Now - daysAgo * Day;
        PlayerProgress.LoginDay = loginDay;
        PlayerProgress.ReceivedLoginReward = received;
    }

    /// <summary>A tap on the button (the object, or its child at path), then the frames the test class runs after one.</summary>
    protected static void Click(GameObject go) { go.GetComponent<Button>().OnPointerClick(null); Engine.RunFrames(s_clickFrames); }
    protected static void Click(Component c, string path = null) => Click(path == null ? c.gameObject : c.transform.Find(path).gameObject);

    protected static void Escape() { InputFeed.PressKey(KeyCode.Escape); Engine.RunFrames(2); }
    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    /// <summary>The texts of the info popup on screen (title, description, button), or null.</summary>
    protected static string[] InfoPopupTexts()
    {
        var p = Object.FindObjectOfType<InfoPopup>();
        if (p == null) return null;
        return p.GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
    }

    /// <summary>Exceptions on the job's path (the ad layer's offline image download, and the Menu's icon tiles over its empty ad list, are not the menu's).</summary>
    protected static System.Collections.Generic.IEnumerable<Exception> Faults() => Engine.Exceptions.Where(e => !(e.StackTrace ?? "").Contains(" ZALDATO.") && !OfflineTiles(e));
    static bool OfflineTiles(Exception e) => e is DivideByZeroException && (e.StackTrace ?? "").Contains("IconGameController.ShowIcons");

    /// <summary>No exception on the job's path (the ad layer's offline cross-promotion image load and icon tiles are not part of it).</summary>
    protected static void NoExceptions()
    {
        var mine = Engine.Exceptions.Where(e => (e.StackTrace == null || !e.StackTrace.Contains("ZALDATO.ZALDATOInitAds.GetMoreAppImage")) && !OfflineTiles(e)).ToList();
        Assert.True(mine.Count == 0, string.Join("\n", mine.Select(e => e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0])));
    }

    /// <summary>Static fields of the game's classes (singletons, caches, flags) go back to their first values.</summary>
    protected static void ResetGameStatics()
    {
        var game = typeof(DataManager).Assembly;
        var types = game.GetTypes().Where(t => !t.IsGenericTypeDefinition).ToList();
        // closed generic bases such as LazySingleton<EventBus> hold instances too
        var closed = types.SelectMany(t => Bases(t)).Where(b => b.IsGenericType && b.Assembly == game).Distinct().ToList();
        foreach (var t in types.Concat(closed).Distinct())
        {
            // every field back to its default first: the initializer only sets the fields that have one (a lazy cache such as PlayerProgress.planeDatas has none)
            foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (t.TypeInitializer != null) RunTypeInitializer(t.TypeInitializer);
        }
    }

    /// <summary>Runs a static constructor again (ConstructorInfo.Invoke does not re-run one that already ran).</summary>
    static void RunTypeInitializer(ConstructorInfo cctor)
    {
        var dm = new DynamicMethod("cctor", null, Type.EmptyTypes, cctor.Module, true);
        var il = dm.GetILGenerator();
        il.Emit(OpCodes.Call, cctor);
        il.Emit(OpCodes.Ret);
        ((Action)dm.CreateDelegate(typeof(Action)))();
    }

    static System.Collections.Generic.IEnumerable<Type> Bases(Type t)
    {
        for (var b = t.BaseType; b != null; b = b.BaseType) yield return b;
    }
}

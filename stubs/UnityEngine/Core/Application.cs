// Stand-in for Unity's Application, RuntimePlatform, SystemLanguage and SystemInfo (engine is absent): an Android device whose storage is the GAME_DATA_DIR folder.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7,
        IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17, BlackBerryPlayer = 22,
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string condition, string stack, LogType type) => logMessageReceived?.Invoke(condition, stack, type);

        /// <summary>
        /// Fixed in this stub, unlike Unity, which reports the platform it is running on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isPlaying => true;
        public static string identifier => Environment.GetEnvironmentVariable("GAME_APP_ID") ?? "com.standin.game";
        public static string version => "1.0.0";   // the game reads three parts (ZALDATOScripts.ParseVersionNumber)
        public static string productName => "Game";
        public static NetworkReachability internetReachability => Device.Reachability;

        static string s_dataEnv, s_dataDir;
        /// <summary>
        /// Unlike Unity's per-platform folder, this is GAME_DATA_DIR, or gamedata under the working
        /// directory if that variable is unset or empty; the folder is created, and the path
        /// recomputed, whenever the variable changes or the folder is gone.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                var env = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (s_dataDir == null || env != s_dataEnv || !Directory.Exists(s_dataDir))
                {
                    s_dataEnv = env;
                    s_dataDir = Path.GetFullPath(string.IsNullOrEmpty(env) ? "gamedata" : env);
                    Directory.CreateDirectory(s_dataDir);
                }
                return s_dataDir;
            }
        }

        public static void OpenURL(string url)
        {
            Device.OpenedUrls.Add(url);
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit() => Quit(0);
        public static void Quit(int exitCode)
        {
            Debug.Log("Application.Quit");
            World.BroadcastAll("OnApplicationQuit", null);
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }

        [Obsolete("Use SceneManager.LoadSceneAsync")]
        public static AsyncOperation LoadLevelAsync(int index) => SceneManagement.SceneManager.LoadSceneAsync(index);
        [Obsolete("Use SceneManager.LoadSceneAsync")]
        public static AsyncOperation LoadLevelAsync(string name) => SceneManagement.SceneManager.LoadSceneAsync(name);
        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Unlike Unity's hardware-based value, this is a random id saved in device-id.txt, so
        /// deleting that file changes it.
        /// </summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                var f = Path.Combine(Application.persistentDataPath, "device-id.txt");
                if (!File.Exists(f)) File.WriteAllText(f, Guid.NewGuid().ToString("N"));
                return File.ReadAllText(f).Trim();
            }
        }
        public static string deviceModel => "StandIn Android Device";
    }
}

namespace UnityEngine.StandIn
{
    /// <summary>What the stand-in device answers; tests and the host may change it.</summary>
    public static class Device
    {
        public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static readonly List<string> OpenedUrls = new List<string>();
        internal static void Reset() { Reachability = NetworkReachability.ReachableViaLocalAreaNetwork; OpenedUrls.Clear(); }
    }
}

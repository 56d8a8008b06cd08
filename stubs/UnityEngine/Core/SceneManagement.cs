// Stand-in for Unity's SceneManagement (engine is absent): scenes come from the host's SceneTable; loading destroys the old scene's objects
// (DontDestroyOnLoad ones stay) and builds the new one; LoadSceneAsync stops at 0.9 until allowSceneActivation, as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene : IEquatable<Scene>
    {
        internal int m_handle;
        internal SceneTable.Entry m_entry;

        public string name => m_entry?.Name ?? "";
        /// <summary>
        /// The path is always built as Assets/Scenes/&lt;name&gt;.unity from the scene's name;
        /// Unity reports the scene file's real folder.
        /// </summary>
        public string path => m_entry == null ? "" : "Assets/Scenes/" + m_entry.Name + ".unity";
        public int buildIndex => m_entry?.BuildIndex ?? -1;
        public bool isLoaded { get { int h = m_handle; return SceneManager.s_loaded.Any(s => s.m_handle == h); } }
        public int handle => m_handle;
        public bool IsValid() => m_handle != 0 || m_entry != null;
        public bool Equals(Scene o) => m_handle == o.m_handle;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => m_handle;
        public static bool operator ==(Scene a, Scene b) => a.m_handle == b.m_handle;
        public static bool operator !=(Scene a, Scene b) => a.m_handle != b.m_handle;
    }

    public static class SceneManager
    {
        internal static readonly List<Scene> s_loaded = new List<Scene>();
        static Scene s_active;
        static int s_nextHandle = 1;
        static readonly List<LoadOperation> s_ops = new List<LoadOperation>();

        sealed class LoadOperation : AsyncOperation
        {
            public SceneTable.Entry entry; public LoadSceneMode mode; public bool immediate;
            public void Step(float p) => SetProgress(p);
            public void Done() => Complete();
        }

        internal static int ActiveHandle => s_active.m_handle;
        internal static Scene SceneOf(int handle) => handle == World.DontDestroyScene ? new Scene { m_handle = handle, m_entry = new SceneTable.Entry("DontDestroyOnLoad", -1) }
            : s_loaded.FirstOrDefault(s => s.m_handle == handle) is var s && s.m_handle == handle ? s : new Scene { m_handle = handle };

        public static Scene GetActiveScene() => s_active;
        public static Scene GetSceneByName(string name) => s_loaded.FirstOrDefault(s => s.name == name);
        public static Scene GetSceneByBuildIndex(int buildIndex) => s_loaded.FirstOrDefault(s => s.buildIndex == buildIndex);

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Queue(Lookup(sceneName), mode, true);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Queue(Lookup(sceneBuildIndex), mode, true);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Queue(Lookup(sceneName), LoadSceneMode.Single, false);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Queue(Lookup(sceneBuildIndex), LoadSceneMode.Single, false);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Queue(Lookup(sceneName), mode, false);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => Queue(Lookup(sceneBuildIndex), mode, false);

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (!scene.isLoaded) return null;
            if (s_loaded.Count <= 1) { Debug.LogWarning("Unloading the last loaded scene " + scene.name + " is not supported."); return null; }
            // The scene's objects are destroyed at once, and the returned operation is already
            // complete, while Unity finishes an unload on a later frame.
            Unload(scene);
            var op = new AsyncOperation(); op.Complete(); return op;
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => UnloadSceneAsync(GetSceneByBuildIndex(sceneBuildIndex));

        static SceneTable.Entry Lookup(string name)
        {
            var e = SceneTable.Get(name);
            if (e == null) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return e;
        }
        static SceneTable.Entry Lookup(int index)
        {
            var e = SceneTable.Get(index);
            if (e == null) Debug.LogError("Scene with build index: " + index + " couldn't be loaded because it has not been added to the build settings.");
            return e;
        }

        static AsyncOperation Queue(SceneTable.Entry e, LoadSceneMode mode, bool immediate)
        {
            if (e == null) return null;
            var op = new LoadOperation { entry = e, mode = mode, immediate = immediate };
            s_ops.Add(op);
            return op;
        }

        /// <summary>Called by the frame loop at the start of each frame: LoadScene loads now; an async load gains progress, stops at 0.9,
        /// and loads once allowSceneActivation is true.</summary>
        internal static void Tick()
        {
            if (s_ops.Count == 0) return;
            var op = s_ops[0];
            if (op.immediate || (op.progress >= 0.9f && op.allowSceneActivation))
            {
                s_ops.RemoveAt(0);
                if (Load(op.entry, op.mode)) op.Done();
                return;
            }
            // Progress is not tied to any loading work: only the first queued operation moves, by
            // 0.3 per frame, capped at 0.9. In Unity progress follows the real load.
            if (op.progress < 0.9f) op.Step(Math.Min(0.9f, op.progress + 0.3f));
        }

        internal static void LoadNow(string name)
        {
            var e = Lookup(name);
            if (e != null) Load(e, LoadSceneMode.Single);
        }

        static void Unload(Scene scene)
        {
            foreach (var root in World.RootsOfScene(scene.m_handle).ToArray())
                if (Object.Alive(root)) World.DestroyNow(root);
            s_loaded.RemoveAll(s => s.m_handle == scene.m_handle);
        }

        /// <summary>Builds a scene of the table. A scene whose classes are not compiled yet is reported, not faked.</summary>
        static bool Load(SceneTable.Entry e, LoadSceneMode mode)
        {
            var missing = e.Missing;
            if (missing.Length > 0)
            {
                Debug.LogError("scene " + e.Name + ": not built yet (missing " + string.Join(", ", missing) + ")");
                return false;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (var s in s_loaded.ToArray()) Unload(s);
                if (s_active.m_handle == 0) foreach (var root in World.RootsOfScene(0).ToArray()) World.DestroyNow(root);
                s_loaded.Clear();
            }
            var scene = new Scene { m_handle = s_nextHandle++, m_entry = e };
            s_loaded.Add(scene);
            if (mode == LoadSceneMode.Single) { s_active = scene; }
            Console.Out.WriteLine("[scene] " + e.Name + " loaded");
            using (World.InScene(scene.m_handle))
                SceneTable.Build(e);
            return true;
        }

        internal static void Reset()
        {
            s_loaded.Clear(); s_ops.Clear(); s_active = default; s_nextHandle = 1;
        }
    }
}

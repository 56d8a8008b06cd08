// Stand-in for the Unity engine's object registry and message dispatch (engine is absent): which objects live, Awake/OnEnable/OnDisable/OnDestroy, Destroy queue.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    internal static class World
    {
        public const int AssetScene = -2, DontDestroyScene = -1;

        static readonly List<GameObject> s_gameObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<ScriptableObject> s_assets = new List<ScriptableObject>();
        static readonly List<MonoBehaviour> s_pending = new List<MonoBehaviour>();
        static readonly List<(Object obj, double at)> s_destroyQueue = new List<(Object, double)>();
        static readonly Stack<int> s_creationScene = new Stack<int>();
        static int s_batch;

        public static int CreationScene => s_creationScene.Count > 0 ? s_creationScene.Peek() : SceneManagement.SceneManager.ActiveHandle;
        public static IDisposable InScene(int scene) { s_creationScene.Push(scene); return new Scope(() => s_creationScene.Pop()); }

        sealed class Scope : IDisposable { readonly Action a; public Scope(Action a) { this.a = a; } public void Dispose() => a(); }

        /// <summary>While a batch is open, new behaviours wait; when the outermost closes, they get Awake/OnEnable in order.</summary>
        public static IDisposable Batch()
        {
            s_batch++;
            return new Scope(() => { if (--s_batch == 0) ProcessPending(); });
        }

        public static void Register(GameObject go) => s_gameObjects.Add(go);

        public static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && c.m_gameObject.m_scene != AssetScene)
            {
                s_behaviours.Add(mb);
                s_pending.Add(mb);
            }
        }

        static void ProcessPending()
        {
            while (s_pending.Count > 0)
            {
                var list = s_pending.ToArray();
                s_pending.Clear();
                foreach (var mb in list) Wake(mb);
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!Object.Alive(mb) || mb.m_gameObject.m_scene == AssetScene || !mb.m_gameObject.activeInHierarchy) return;
            bool first = !mb.m_awoken;
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Messages.Lifecycle(mb, Messages.Awake);
                if (!Object.Alive(mb)) return;
            }
            if (mb.m_enabled && !mb.m_onEnableCalled && mb.m_gameObject.activeInHierarchy)
            {
                mb.m_onEnableCalled = true;
                Messages.Lifecycle(mb, Messages.OnEnable);
            }
            // As in Unity, OnApplicationPause(false) is called as an object starts, after Awake.
            if (first && Object.Alive(mb)) Messages.Send(mb, "OnApplicationPause", false, true);
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (mb.m_onEnableCalled)
            {
                mb.m_onEnableCalled = false;
                Messages.Lifecycle(mb, Messages.OnDisable);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours(GameObject go) => go.m_components.OfType<MonoBehaviour>().Where(Object.Alive).ToArray();

        static void Subtree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (var c in go.transform.m_children.ToArray()) Subtree(c.m_gameObject, into);
        }

        public static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.m_scene == AssetScene) return;
            var all = new List<GameObject>();
            Subtree(go, all);
            if (nowActive)
            {
                using (Batch())
                    foreach (var g in all)
                        if (g.activeInHierarchy) s_pending.AddRange(Behaviours(g));
            }
            else
            {
                foreach (var g in all)
                    foreach (var mb in Behaviours(g))
                    {
                        Sleep(mb);
                        Coroutines.StopAll(mb);
                    }
            }
        }

        public static void EnabledChanged(Behaviour b, bool nowEnabled)
        {
            if (!(b is MonoBehaviour mb) || b.m_gameObject.m_scene == AssetScene) return;
            if (nowEnabled) { using (Batch()) s_pending.Add(mb); }
            else Sleep(mb);
        }

        public static void AssetLoaded(ScriptableObject so)
        {
            s_assets.Add(so);
            Messages.Lifecycle(so, Messages.Awake);
            Messages.Lifecycle(so, Messages.OnEnable);
        }

        // ---- destroying ----
        public static void ScheduleDestroy(Object obj, float delay)
        {
            if (IsAsset(obj)) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
            s_destroyQueue.Add((obj, Time.s_timeAsDouble + Math.Max(0f, delay)));
        }

        /// <summary>
        /// Only objects in the asset scene count as assets here, so a ScriptableObject loaded by
        /// Resources can be destroyed, unlike Unity, which refuses to destroy loaded assets.
        /// </summary>
        static bool IsAsset(Object o) => (o as GameObject ?? (o as Component)?.m_gameObject)?.m_scene == AssetScene;

        public static void ProcessDestroys()
        {
            if (s_destroyQueue.Count == 0) return;
            var due = s_destroyQueue.Where(d => d.at <= Time.s_timeAsDouble + 1e-6).ToList();
            s_destroyQueue.RemoveAll(d => d.at <= Time.s_timeAsDouble + 1e-6);
            foreach (var d in due) if (Object.Alive(d.obj)) DestroyNow(d.obj);
        }

        public static void DestroyNow(Object obj)
        {
            switch (obj)
            {
                case GameObject go:
                    var all = new List<GameObject>();
                    Subtree(go, all);
                    foreach (var g in all) foreach (var mb in Behaviours(g)) Sleep(mb);
                    foreach (var g in all)
                        foreach (var mb in Behaviours(g))
                        {
                            if (mb.m_awoken) Messages.Lifecycle(mb, Messages.OnDestroy);
                            Coroutines.StopAll(mb);
                            Invokes.Cancel(mb, null);
                        }
                    go.transform.m_parent?.m_children.Remove(go.transform);
                    go.transform.m_parent = null;
                    foreach (var g in all)
                    {
                        foreach (var c in g.m_components) c.m_destroyed = true;
                        g.m_destroyed = true;
                    }
                    break;
                case Transform t:
                    Debug.LogError("Destroying the transform component is not allowed.");
                    break;
                case Component c:
                    if (c is MonoBehaviour m)
                    {
                        Sleep(m);
                        if (m.m_awoken) Messages.Lifecycle(m, Messages.OnDestroy);
                        Coroutines.StopAll(m);
                        Invokes.Cancel(m, null);
                    }
                    c.m_gameObject?.m_components.Remove(c);
                    c.m_destroyed = true;
                    break;
                case ScriptableObject so:
                    Messages.Lifecycle(so, Messages.OnDisable);
                    Messages.Lifecycle(so, Messages.OnDestroy);
                    so.m_destroyed = true;
                    break;
                default:
                    obj.m_destroyed = true;
                    break;
            }
        }

        // ---- finding ----
        public static IEnumerable<GameObject> LiveGameObjects() => s_gameObjects.Where(g => !g.m_destroyed && g.m_scene != AssetScene).ToArray();
        public static IEnumerable<GameObject> LiveRoots() => LiveGameObjects().Where(g => g.transform.m_parent == null);
        public static IEnumerable<GameObject> RootsOfScene(int scene) => LiveRoots().Where(g => g.m_scene == scene);

        public static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            if (typeof(GameObject).IsAssignableFrom(type))
                return LiveGameObjects().Where(g => includeInactive || g.activeInHierarchy).ToArray();
            if (typeof(ScriptableObject).IsAssignableFrom(type))
                return s_assets.Where(a => !a.m_destroyed && type.IsInstanceOfType(a)).ToArray();
            var list = new List<Object>();
            foreach (var g in LiveGameObjects())
                if (includeInactive || g.activeInHierarchy)
                    foreach (var c in g.m_components)
                        if (!c.m_destroyed && type.IsInstanceOfType(c)) list.Add(c);
            return list;
        }

        public static MonoBehaviour[] BehavioursSnapshot() => s_behaviours.ToArray();

        public static void BroadcastAll(string message, object arg)
        {
            foreach (var mb in BehavioursSnapshot())
                if (Object.Alive(mb) && mb.m_awoken && mb.m_gameObject.activeInHierarchy) Messages.Send(mb, message, arg, false);
        }

        public static void Compact()
        {
            s_gameObjects.RemoveAll(g => g.m_destroyed);
            s_behaviours.RemoveAll(b => b.m_destroyed);
            s_assets.RemoveAll(a => a.m_destroyed);
        }

        public static void Reset()
        {
            foreach (var g in s_gameObjects) { g.m_destroyed = true; foreach (var c in g.m_components) c.m_destroyed = true; }
            foreach (var a in s_assets) a.m_destroyed = true;
            s_gameObjects.Clear(); s_behaviours.Clear(); s_assets.Clear(); s_pending.Clear(); s_destroyQueue.Clear(); s_creationScene.Clear();
            s_batch = 0;
        }
    }

    /// <summary>Finds and calls the messages Unity sends by name (any access level, declared anywhere in the class chain).</summary>
    public static class Messages
    {
        internal const string Awake = "Awake", OnEnable = "OnEnable", OnDisable = "OnDisable", OnDestroy = "OnDestroy", Start = "Start",
            Update = "Update", LateUpdate = "LateUpdate", FixedUpdate = "FixedUpdate";

        static readonly Dictionary<(Type, string), MethodInfo[]> s_cache = new Dictionary<(Type, string), MethodInfo[]>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static MethodInfo[] Find(Type type, string name)
        {
            if (s_cache.TryGetValue((type, name), out var m)) return m;
            var found = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
                foreach (var mi in t.GetMethods(Flags))
                    if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length <= 1 && !found.Any(f => SameSignature(f, mi)))
                        found.Add(mi);
            return s_cache[(type, name)] = found.ToArray();
        }

        static bool SameSignature(MethodInfo a, MethodInfo b) =>
            a.GetParameters().Select(p => p.ParameterType).SequenceEqual(b.GetParameters().Select(p => p.ParameterType));

        /// <summary>True when the object's class declares the message.</summary>
        public static bool Has(object target, string name) => Find(target.GetType(), name).Length > 0;

        internal static void Lifecycle(object target, string name)
        {
            var ms = Find(target.GetType(), name);
            foreach (var m in ms)
                if (m.GetParameters().Length == 0)
                {
                    var r = Invoke(target, m, null);
                    if (name == Start && r is System.Collections.IEnumerator e && target is MonoBehaviour mb) Coroutines.Start(mb, e, null);
                    return;
                }
        }

        /// <summary>Sends a message as SendMessage does: the method with one parameter gets the value, else the one without. Returns true when a receiver existed.</summary>
        public static bool Send(object target, string name, object value, bool quiet)
        {
            var ms = Find(target.GetType(), name);
            if (ms.Length == 0) return false;
            MethodInfo pick = null;
            foreach (var m in ms)
            {
                var ps = m.GetParameters();
                if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) { pick = m; break; }
            }
            pick ??= ms.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (pick == null) return false;
            Invoke(target, pick, pick.GetParameters().Length == 1 ? new[] { value } : null);
            return true;
        }

        /// <summary>Calls a method by name (Invoke, StartCoroutine(string)) and returns what it returned.</summary>
        internal static object Call(object target, string name, object value)
        {
            var ms = Find(target.GetType(), name);
            var m = ms.FirstOrDefault(x => x.GetParameters().Length == (value == null ? 0 : 1)) ?? ms.FirstOrDefault();
            if (m == null) { Debug.LogError("Trying to call method " + target.GetType().Name + "." + name + " couldn't be called."); return null; }
            return Invoke(target, m, m.GetParameters().Length == 1 ? new[] { value } : null);
        }

        static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Engine.Exceptions.Add(e.InnerException ?? e); Debug.LogException(e.InnerException ?? e); return null; }
        }

        internal static void Clear() { }
    }
}

// Stand-in for Unity's Resources (engine is absent): loads the data files copied to <output>/Resources: a ScriptableObject or prefab from <path>.json,
// a TextAsset from any file, and a blank placeholder for Sprite/Texture/AudioClip/Material and the like (no art ships).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Resources
    {
        static Dictionary<string, List<string>> s_index;     // "folder/name" (lower case) -> files with that name and any extension
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        /// <summary>The folder the assets are read from (the build output's Resources folder).</summary>
        public static string StandInRoot = Path.Combine(AppContext.BaseDirectory, "Resources");

        static Dictionary<string, List<string>> Index
        {
            get
            {
                if (s_index != null) return s_index;
                s_index = new Dictionary<string, List<string>>();
                if (Directory.Exists(StandInRoot))
                    foreach (var f in Directory.GetFiles(StandInRoot, "*", SearchOption.AllDirectories).OrderBy(x => x, StringComparer.Ordinal))
                    {
                        var rel = Path.GetRelativePath(StandInRoot, f).Replace('\\', '/');
                        var ext = Path.GetExtension(rel);
                        if (ext == ".meta") continue;
                        var key = Key(rel.Substring(0, rel.Length - ext.Length));
                        if (!s_index.TryGetValue(key, out var l)) s_index[key] = l = new List<string>();
                        l.Add(f);
                    }
                return s_index;
            }
        }

        static string Key(string path) => (path ?? "").Replace('\\', '/').Trim('/').ToLowerInvariant();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type systemTypeInstance)
        {
            var type = systemTypeInstance ?? typeof(Object);
            var key = Key(path);
            if (Index.TryGetValue(key, out var files))
                foreach (var f in files)
                {
                    var asset = LoadFile(key, f, type);
                    var fit = Fit(asset, type);
                    if (fit != null) return fit;
                }
            // When no file under the path fits, any concrete asset type other than GameObject,
            // Component, ScriptableObject and TextAsset still loads, as a blank object named after
            // the path's last part (Load<Sprite>("Art/Ship") gives a blank Sprite named "Ship");
            // Unity's Resources.Load gives null when nothing is at the path.
            if (IsPlaceholderType(type) && key.Length > 0) return Placeholder(type, path);
            return null;
        }

        static Object Fit(Object asset, Type type)
        {
            if (!Object.Alive(asset)) return null;
            if (type.IsInstanceOfType(asset)) return asset;
            if (asset is GameObject go && (typeof(Component).IsAssignableFrom(type) || type.IsInterface)) return go.GetComponent(type);
            return null;
        }

        /// <summary>Assets kept as data files: ScriptableObjects, and animator controllers (their states listed).</summary>
        static bool IsDataAsset(Type t) => typeof(ScriptableObject).IsAssignableFrom(t) || typeof(RuntimeAnimatorController).IsAssignableFrom(t);

        static bool IsPlaceholderType(Type t) =>
            typeof(Object).IsAssignableFrom(t) && t != typeof(Object) && !t.IsAbstract && !typeof(GameObject).IsAssignableFrom(t)
            && !typeof(Component).IsAssignableFrom(t) && !typeof(ScriptableObject).IsAssignableFrom(t) && t != typeof(TextAsset);

        /// <summary>A blank object of an art type (Sprite, Texture2D, AudioClip, Material...) named after its path.</summary>
        public static Object Placeholder(Type type, string path)
        {
            var k = "placeholder:" + type.FullName + ":" + Key(path);
            if (s_cache.TryGetValue(k, out var o) && Object.Alive(o)) return o;
            try { o = (Object)Activator.CreateInstance(type, true); }
            catch (Exception) { return null; }
            o.name = Path.GetFileName((path ?? "").TrimEnd('/'));
            return s_cache[k] = o;
        }

        static Object LoadFile(string key, string file, Type type)
        {
            bool json = file.EndsWith(".json", StringComparison.OrdinalIgnoreCase);
            // Every file not ending in .json is read as text into a TextAsset, whatever its
            // extension, so even an image or sound file comes back as text. A .json file becomes a
            // prefab or ScriptableObject unless a TextAsset is asked for. Unity imports only
            // text-like files as TextAsset, and there a .json file is a TextAsset.
            bool wantText = type == typeof(TextAsset) || !json;
            var ck = (wantText ? "text:" : "asset:") + file;
            if (s_cache.TryGetValue(ck, out var cached)) return cached;
            var name = Path.GetFileNameWithoutExtension(file);
            var text = File.ReadAllText(file);
            if (wantText) return s_cache[ck] = new TextAsset(text) { name = name };

            JsonDocument doc;
            try { doc = JsonDocument.Parse(text, Json.Options); }
            catch (JsonException e) { Debug.LogError("Resources: " + key + ".json is not valid JSON: " + e.Message); return null; }
            using (doc)
            {
                var root = doc.RootElement;
                if (root.ValueKind == JsonValueKind.Object && root.TryGetProperty("prefab", out var p) && p.ValueKind == JsonValueKind.True)
                {
                    GameObject go = null;
                    s_cache[ck] = null;
                    go = Prefabs.Build(root, name);
                    return s_cache[ck] = go;
                }
                Type soType = null;
                if (root.ValueKind == JsonValueKind.Object && root.TryGetProperty("$type", out var tn) && tn.ValueKind == JsonValueKind.String)
                {
                    soType = Serial.FindType(tn.GetString());
                    if (soType == null) { Debug.LogWarning("Resources: " + key + ": no class " + tn.GetString()); return null; }
                }
                else if (IsDataAsset(type) && !type.IsAbstract) soType = type;
                if (soType == null || !IsDataAsset(soType))
                    return s_cache["text:" + file] = new TextAsset(text) { name = name };
                var so = (Object)Activator.CreateInstance(soType, true);
                so.name = name;
                s_cache[ck] = so;                    // before reading, so assets that name each other resolve
                Json.ReadObject(root, so, new Json.Context());
                Filler.FillData(so, 0);
                if (so is ScriptableObject sob) World.AssetLoaded(sob);
                return so;
            }
        }

        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var key = Key(path);
            var list = new List<Object>();
            foreach (var kv in Index.OrderBy(k => k.Key, StringComparer.Ordinal))
                if (key.Length == 0 || kv.Key == key || kv.Key.StartsWith(key + "/"))
                {
                    var a = Load(kv.Key, systemTypeInstance);
                    if (a != null) list.Add(a);
                }
            return list.ToArray();
        }

        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            // The asset is loaded right away, and the request is already complete when it is
            // returned; in Unity a ResourceRequest finishes on a later frame.
            var r = new ResourceRequest { m_asset = Load(path, type) };
            r.Complete();
            return r;
        }

        /// <summary>The Resources path of a data file whose name (without folder and extension) is <paramref name="name"/>, or null.</summary>
        public static string StandInFindDataFile(string name)
        {
            var n = Key(name);
            if (n.Length == 0) return null;
            foreach (var k in Index.Keys.OrderBy(k => k.Count(c => c == '/')).ThenBy(k => k, StringComparer.Ordinal))
                if ((k == n || k.EndsWith("/" + n)) && Index[k].Any(f => f.EndsWith(".json", StringComparison.OrdinalIgnoreCase))) return k;
            return null;
        }

        internal static void Reset() { s_cache.Clear(); s_index = null; }
    }
}

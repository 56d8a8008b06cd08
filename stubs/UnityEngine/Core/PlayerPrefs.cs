// Stand-in for Unity's PlayerPrefs (engine is absent): a real key/value store kept in <persistentDataPath>/playerprefs.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Nothing in this stub throws this exception; Unity throws it when a save would go over the
    /// storage limit on some platforms, such as the web.
    /// </summary>
    public class PlayerPrefsException : Exception { public PlayerPrefsException(string error) : base(error) { } }

    public static class PlayerPrefs
    {
        // Values are int, float or string, as Unity keeps them; the file records the kind of each.
        static Dictionary<string, object> s_values;
        static string s_file;
        static bool s_dirty;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        static Dictionary<string, object> Values
        {
            get
            {
                var f = FilePath;
                if (s_values != null && s_file == f) return s_values;
                s_file = f;
                s_values = new Dictionary<string, object>();
                if (File.Exists(f))
                {
                    using var doc = JsonDocument.Parse(File.ReadAllText(f));
                    foreach (var p in doc.RootElement.EnumerateObject())
                    {
                        var kind = p.Value.GetProperty("type").GetString();
                        var v = p.Value.GetProperty("value");
                        s_values[p.Name] = kind == "int" ? v.GetInt32() : kind == "float" ? v.GetSingle() : (object)v.GetString();
                    }
                }
                return s_values;
            }
        }

        static void Put(string key, object value) { Values[key] = value; s_dirty = true; }

        public static void SetInt(string key, int value) => Put(key, value);
        public static void SetFloat(string key, float value) => Put(key, value);
        public static void SetString(string key, string value) => Put(key, value ?? "");
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) s_dirty = true; }
        public static void DeleteAll() { Values.Clear(); s_dirty = true; }

        public static void Save()
        {
            if (!s_dirty || s_values == null) return;
            using var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true }))
            {
                w.WriteStartObject();
                foreach (var kv in s_values.OrderBy(k => k.Key, StringComparer.Ordinal))
                {
                    w.WriteStartObject(kv.Key);
                    switch (kv.Value)
                    {
                        case int i: w.WriteString("type", "int"); w.WriteNumber("value", i); break;
                        case float f: w.WriteString("type", "float"); w.WriteNumber("value", f); break;
                        default: w.WriteString("type", "string"); w.WriteString("value", (string)kv.Value); break;
                    }
                    w.WriteEndObject();
                }
                w.WriteEndObject();
            }
            Directory.CreateDirectory(Path.GetDirectoryName(s_file));
            File.WriteAllBytes(s_file, ms.ToArray());
            s_dirty = false;
        }

        /// <summary>The stored keys with their values, in key order (for the host's "prefs" command and tests).</summary>
        public static IEnumerable<KeyValuePair<string, object>> StandInEntries() => Values.OrderBy(k => k.Key, StringComparer.Ordinal).ToList();

        internal static void Flush() => Save();
        internal static void Reset() { Save(); s_values = null; s_file = null; s_dirty = false; }
    }
}

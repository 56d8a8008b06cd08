// Stand-in for Unity's JsonUtility and ISerializationCallbackReceiver (engine is absent): Unity's rules (public or [SerializeField] fields, no properties,
// [Serializable] nested classes, arrays and List<T>, enums as numbers); data files may also name an asset by its Resources path and a subclass by "$type".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    /// <summary>
    /// Unity's JsonUtility also has FromJsonOverwrite, which fills an existing object; this stub
    /// offers only ToJson and FromJson, which always builds a new one.
    /// </summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var t = obj.GetType();
            if (t.IsPrimitive || t == typeof(string) || t.IsArray || Serial.IsListType(t)) return "{}";
            using var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                Json.WriteObject(w, obj, 0);
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (typeof(MonoBehaviour).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            var obj = Serial.New(type);
            using var doc = JsonDocument.Parse(json, Json.Options);
            if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
            Json.ReadObject(doc.RootElement, obj, new Json.Context());
            return obj;
        }
    }
}

namespace UnityEngine.StandIn
{
    /// <summary>The reader and writer behind JsonUtility, Resources data files and prefab files.</summary>
    public static class Json
    {
        public static readonly JsonDocumentOptions Options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        public sealed class Context
        {
            /// <summary>The prefab being built: "#a/b" names an object inside it. References are set once the tree is complete.</summary>
            public GameObject PrefabRoot;
            public readonly List<Action> Deferred = new List<Action>();
        }

        // ---------- writing ----------
        internal static void WriteObject(Utf8JsonWriter w, object obj, int depth)
        {
            (obj as ISerializationCallbackReceiver)?.OnBeforeSerialize();
            w.WriteStartObject();
            foreach (var f in Serial.Fields(obj.GetType()))
            {
                w.WritePropertyName(f.Name);
                WriteValue(w, f.FieldType, f.GetValue(obj), depth + 1);
            }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, Type t, object v, int depth)
        {
            if (t.IsEnum) { w.WriteNumberValue(Convert.ToInt64(v)); return; }
            switch (v)
            {
                case string s: w.WriteStringValue(s); return;
                case bool b: w.WriteBooleanValue(b); return;
                case float f: WriteFloat(w, f); return;
                case double d: w.WriteRawValue(d.ToString("R", CultureInfo.InvariantCulture)); return;
                case char c: w.WriteNumberValue((int)c); return;
                case ulong ul: w.WriteNumberValue(ul); return;
                case decimal m: w.WriteNumberValue(m); return;
            }
            if (t.IsPrimitive) { w.WriteNumberValue(Convert.ToInt64(v)); return; }
            if (t == typeof(string)) { w.WriteStringValue(""); return; }
            if (typeof(Object).IsAssignableFrom(t))
            {
                w.WriteStartObject(); w.WriteNumber("instanceID", Object.Alive(v as Object) ? ((Object)v).GetInstanceID() : 0); w.WriteEndObject();
                return;
            }
            var et = Serial.ElementType(t);
            if (et != null)
            {
                w.WriteStartArray();
                if (v is IEnumerable e) foreach (var x in e) WriteValue(w, et, x, depth);
                w.WriteEndArray();
                return;
            }
            if (depth > 10) { w.WriteStartObject(); w.WriteEndObject(); return; }
            WriteObject(w, v ?? Serial.New(t), depth);
        }

        static void WriteFloat(Utf8JsonWriter w, float f)
        {
            if (float.IsNaN(f) || float.IsInfinity(f)) { w.WriteRawValue(float.IsNaN(f) ? "NaN" : f > 0 ? "Infinity" : "-Infinity", true); return; }
            w.WriteRawValue(f.ToString("R", CultureInfo.InvariantCulture));
        }

        // ---------- reading ----------
        public static void ReadObject(JsonElement e, object target, Context ctx)
        {
            if (e.ValueKind != JsonValueKind.Object) return;
            foreach (var f in Serial.Fields(target.GetType()))
            {
                if (!TryGet(e, f, out var v)) continue;
                var ft = f.FieldType;
                if (typeof(Object).IsAssignableFrom(ft) && v.ValueKind == JsonValueKind.String && v.GetString().StartsWith("#") && ctx.PrefabRoot != null)
                {
                    var path = v.GetString().Substring(1);
                    var root = ctx.PrefabRoot;
                    ctx.Deferred.Add(() => f.SetValue(target, InPrefab(root, path, ft)));
                    continue;
                }
                var cur = f.GetValue(target);
                var nv = ReadValue(v, ft, cur, ctx, out bool ok);
                if (ok) f.SetValue(target, nv);
            }
            (target as ISerializationCallbackReceiver)?.OnAfterDeserialize();
        }

        static bool TryGet(JsonElement e, FieldInfo f, out JsonElement v)
        {
            if (e.TryGetProperty(f.Name, out v)) return true;
            foreach (var a in f.GetCustomAttributes<Serialization.FormerlySerializedAsAttribute>())
                if (e.TryGetProperty(a.oldName, out v)) return true;
            return false;
        }

        static object InPrefab(GameObject root, string path, Type t)
        {
            var tr = path.Length == 0 ? root.transform : root.transform.Find(path);
            if (tr == null) { Debug.LogWarning("prefab " + root.name + ": no object at #" + path); return null; }
            if (t == typeof(GameObject)) return tr.gameObject;
            return tr.gameObject.GetComponent(t);
        }

        /// <summary>Reads one value of type t; ok=false leaves the field as it was.</summary>
        public static object ReadValue(JsonElement v, Type t, object current, Context ctx, out bool ok)
        {
            ok = true;
            try
            {
                if (v.ValueKind == JsonValueKind.Null) { ok = !t.IsValueType && (typeof(Object).IsAssignableFrom(t)); return null; }
                if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
                if (t.IsEnum)
                {
                    if (v.ValueKind == JsonValueKind.String) return Enum.Parse(t, v.GetString(), true);
                    return Enum.ToObject(t, v.GetInt64());
                }
                if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
                if (t == typeof(float)) return v.ValueKind == JsonValueKind.String ? float.Parse(v.GetString(), CultureInfo.InvariantCulture) : (float)v.GetDouble();
                if (t == typeof(double)) return v.ValueKind == JsonValueKind.String ? double.Parse(v.GetString(), CultureInfo.InvariantCulture) : v.GetDouble();
                if (t == typeof(decimal)) return v.GetDecimal();
                if (t == typeof(char)) return v.ValueKind == JsonValueKind.String ? (v.GetString() + "\0")[0] : (char)v.GetInt32();
                if (t.IsPrimitive)
                {
                    if (v.ValueKind != JsonValueKind.Number) { ok = false; return null; }
                    return v.TryGetInt64(out var l) ? Convert.ChangeType(l, t, CultureInfo.InvariantCulture) : Convert.ChangeType(Math.Round(v.GetDouble()), t, CultureInfo.InvariantCulture);
                }
                if (typeof(Object).IsAssignableFrom(t))
                {
                    if (v.ValueKind == JsonValueKind.String) return Resources.Load(v.GetString(), t);
                    if (v.ValueKind == JsonValueKind.Object && typeof(ScriptableObject).IsAssignableFrom(t)) return InlineAsset(v, t, ctx);
                    ok = false; return null;
                }
                var et = Serial.ElementType(t);
                if (et != null)
                {
                    if (v.ValueKind != JsonValueKind.Array) { ok = false; return null; }
                    var items = new List<object>();
                    foreach (var x in v.EnumerateArray())
                    {
                        if (typeof(Object).IsAssignableFrom(et) && x.ValueKind == JsonValueKind.String && x.GetString().StartsWith("#") && ctx.PrefabRoot != null)
                        {
                            items.Add(new DeferredRef(ctx.PrefabRoot, x.GetString().Substring(1)));
                            continue;
                        }
                        var item = ReadValue(x, et, null, ctx, out bool iok);
                        items.Add(iok ? item : (et.IsValueType ? Activator.CreateInstance(et) : null));
                    }
                    object result;
                    if (t.IsArray) { var arr = Array.CreateInstance(et, items.Count); result = arr; }
                    else result = Activator.CreateInstance(t);
                    var deferred = new List<(int, DeferredRef)>();
                    for (int i = 0; i < items.Count; i++)
                    {
                        var item = items[i] is DeferredRef d ? null : items[i];
                        if (items[i] is DeferredRef dr) deferred.Add((i, dr));
                        if (result is Array a) a.SetValue(item, i); else ((IList)result).Add(item);
                    }
                    foreach (var (i, d) in deferred)
                        ctx.Deferred.Add(() => { var val = InPrefab(d.root, d.path, et); if (result is Array a) a.SetValue(val, i); else ((IList)result)[i] = val; });
                    return result;
                }
                if (v.ValueKind != JsonValueKind.Object) { ok = false; return null; }
                var type = t;
                if (v.TryGetProperty("$type", out var tn) && tn.ValueKind == JsonValueKind.String)
                {
                    var named = Serial.FindType(tn.GetString());
                    if (named != null && t.IsAssignableFrom(named)) type = named;
                    else Debug.LogWarning("JSON: no class " + tn.GetString() + " for a " + t.Name);
                }
                if (type.IsAbstract || type.IsInterface) { ok = false; return null; }
                var obj = current != null && current.GetType() == type ? current : Serial.New(type);
                ReadObject(v, obj, ctx);
                return obj;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidOperationException || ex is OverflowException || ex is ArgumentException)
            {
                Debug.LogWarning("JSON: cannot read " + v.GetRawText() + " as " + t.Name);
                ok = false; return null;
            }
        }

        /// <summary>A data file may also write a ScriptableObject in place: {"$type":"MoneyGift","name":"Gold100",...}.</summary>
        static Object InlineAsset(JsonElement v, Type t, Context ctx)
        {
            var type = t;
            if (v.TryGetProperty("$type", out var tn) && tn.ValueKind == JsonValueKind.String) type = Serial.FindType(tn.GetString());
            if (type == null || !t.IsAssignableFrom(type) || type.IsAbstract) { Debug.LogWarning("JSON: no class " + (tn.ValueKind == JsonValueKind.String ? tn.GetString() : "?") + " for a " + t.Name); return null; }
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = v.TryGetProperty("name", out var n) && n.ValueKind == JsonValueKind.String ? n.GetString() : type.Name;
            ReadObject(v, so, ctx);
            Filler.FillData(so, 0);
            World.AssetLoaded(so);
            return so;
        }

        sealed class DeferredRef { public readonly GameObject root; public readonly string path; public DeferredRef(GameObject r, string p) { root = r; path = p; } }
    }
}

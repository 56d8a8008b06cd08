// Stand-in for Unity's scene and prefab files (engine is absent): builds prefabs from JSON data files and fills serialized references as DESIGN.md says.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine.StandIn
{
    /// <summary>Prefab assets: objects kept out of every scene (they never run and Find does not see them); Instantiate makes live copies.</summary>
    public static class Prefabs
    {
        static readonly Dictionary<string, Object> s_forField = new Dictionary<string, Object>();

        /// <summary>Builds a prefab from its data file. Format:
        /// {"prefab":true, "name":"X", "active":true, "tag":"Enemy", "layer":0, "position":[x,y,z], "rotation":[x,y,z] (Euler), "scale":[x,y,z],
        ///  "components":[{"$type":"EnemyAirplane", "maxHealth":10, "bulletPrefab":"Prefabs/Bullet", "gun":"#Gun"}], "children":[{...same, without "prefab"...}]}
        /// Component fields follow JsonUtility rules; an asset field holds its Resources path; "#a/b" names an object inside this prefab ("#" = its root).
        /// A UnityEvent holds its persistent listeners, e.g. a Button's "m_OnClick":{"m_PersistentCalls":[{"m_Target":"#","m_TargetAssemblyTypeName":"GiftPopup","m_MethodName":"ReceiveGift"}]}.
        /// Fields left out are filled as a scene's are (see Filler).</summary>
        public static GameObject Build(JsonElement root, string fallbackName)
        {
            var ctx = new Json.Context();
            var made = new List<(Component, JsonElement)>();
            GameObject go;
            using (World.InScene(World.AssetScene))
            using (World.Batch())
            {
                go = Node(root, null, fallbackName, made);
                ctx.PrefabRoot = go;
                foreach (var (c, e) in made) { Json.ReadObject(e, c, ctx); ReadProperties(e, c, ctx); }
                foreach (var d in ctx.Deferred) d();
                var fill = new FillContext();
                foreach (var (c, e) in made) Filler.Fill(c, c, 0, fill);
            }
            return go;
        }

        /// <summary>A prefab made in code, as a test's own scene holds one: the object and all that setUp makes stay out of every scene.</summary>
        public static GameObject Build(string name, Action<GameObject> setUp)
        {
            using (World.InScene(World.AssetScene))
            using (World.Batch())
            {
                var go = new GameObject(name);
                setUp?.Invoke(go);
                return go;
            }
        }

        /// <summary>The engine's components keep their settings in properties (a collider's isTrigger/radius/size, a body's bodyType/gravityScale);
        /// a prefab file sets those by name, and "enabled" on any Behaviour.</summary>
        static void ReadProperties(JsonElement e, Component c, Json.Context ctx)
        {
            bool standIn = Serial.IsStandIn(c.GetType());
            foreach (var jp in e.EnumerateObject())
            {
                if (!standIn && jp.Name != "enabled") continue;
                var pi = c.GetType().GetProperty(jp.Name, BindingFlags.Public | BindingFlags.Instance);
                if (pi == null || !pi.CanWrite || pi.GetIndexParameters().Length > 0) continue;
                var v = Json.ReadValue(jp.Value, pi.PropertyType, null, ctx, out bool ok);
                if (ok) pi.SetValue(c, v);
            }
        }

        static GameObject Node(JsonElement e, Transform parent, string fallbackName, List<(Component, JsonElement)> made)
        {
            var go = new GameObject(e.TryGetProperty("name", out var n) ? n.GetString() : fallbackName);
            if (parent != null) go.transform.SetParent(parent, false);
            if (e.TryGetProperty("active", out var a) && a.ValueKind == JsonValueKind.False) go.m_activeSelf = false;
            if (e.TryGetProperty("tag", out var tg)) go.tag = tg.GetString();
            if (e.TryGetProperty("layer", out var ly)) go.layer = ly.GetInt32();
            if (e.TryGetProperty("position", out var p)) go.transform.localPosition = Vec(p);
            if (e.TryGetProperty("rotation", out var r)) go.transform.localEulerAngles = Vec(r);
            if (e.TryGetProperty("scale", out var s)) go.transform.localScale = Vec(s);
            if (e.TryGetProperty("sizeDelta", out var sd)) ((RectTransform)go.transform).sizeDelta = Vec(sd);
            if (e.TryGetProperty("components", out var cs))
                foreach (var ce in cs.EnumerateArray())
                {
                    var tn = ce.TryGetProperty("$type", out var t) ? t.GetString() : null;
                    var type = Serial.FindType(tn);
                    if (type == null || !typeof(Component).IsAssignableFrom(type)) { Debug.LogWarning("prefab " + go.name + ": no component class " + tn); continue; }
                    var c = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.GetComponent(type) is Component got && got.GetType() == type ? got : go.AddComponent(type);
                    made.Add((c, ce.Clone()));
                }
            if (e.TryGetProperty("children", out var ch))
                foreach (var ce in ch.EnumerateArray()) Node(ce, go.transform, "GameObject", made);
            return go;
        }

        static Vector3 Vec(JsonElement e)
        {
            var v = e.EnumerateArray().Select(x => (float)x.GetDouble()).ToArray();
            return new Vector3(v.Length > 0 ? v[0] : 0, v.Length > 1 ? v[1] : 0, v.Length > 2 ? v[2] : 0);
        }

        /// <summary>The prefab that stands for a prefab field no data names: an object named after the field, carrying the field's component.</summary>
        internal static Object ForField(FieldInfo f, Type type, int depth)
        {
            var key = f.DeclaringType.FullName + "." + f.Name + ":" + type.FullName;
            if (s_forField.TryGetValue(key, out var o) && Object.Alive(o)) return o;
            using (World.InScene(World.AssetScene))
            using (World.Batch())
            {
                var go = new GameObject(f.Name);
                if (type == typeof(GameObject)) o = go;
                else
                {
                    var c = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type);
                    s_forField[key] = c;
                    if (!(c is Transform)) Filler.Fill(c, c, depth + 1, new FillContext());
                    o = c;
                }
            }
            return s_forField[key] = o;
        }

        internal static void Reset() => s_forField.Clear();
    }

    internal sealed class FillContext
    {
        public readonly List<Component> Roots = new List<Component>();
    }

    /// <summary>Stands in for the references a scene or prefab file would hold: each empty serialized field of a game class gets a value.</summary>
    internal static class Filler
    {
        public const int MaxDepth = 3;

        public static void Fill(object target, Component owner, int depth, FillContext ctx)
        {
            if (target == null || Serial.IsStandIn(target.GetType())) return;   // the stand-ins' own classes set themselves up
            foreach (var f in Serial.Fields(target.GetType()))
            {
                if (Serial.IsStandIn(f.DeclaringType)) continue;
                var v = f.GetValue(target);
                bool empty = v == null || (v is Object o && !Object.Alive(o));
                if (!empty)
                {
                    if (!(v is Object) && Serial.IsDataClass(f.FieldType) && !f.FieldType.IsValueType && depth < MaxDepth) Fill(v, owner, depth + 1, ctx);
                    continue;
                }
                var nv = Make(f, target.GetType(), owner, depth, ctx);
                if (nv != null) f.SetValue(target, nv);
            }
        }

        static object Make(FieldInfo f, Type ownerType, Component owner, int depth, FillContext ctx)
        {
            var ft = f.FieldType;
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
            if (Serial.IsListType(ft)) return Activator.CreateInstance(ft);
            if (!typeof(Object).IsAssignableFrom(ft))
            {
                if (!Serial.IsDataClass(ft) || depth >= MaxDepth) return null;
                var inst = Serial.New(ft);
                Fill(inst, owner, depth + 1, ctx);
                return inst;
            }
            bool goOrComp = ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft);
            if (goOrComp && SceneTable.IsPrefabField(ownerType, f))
            {
                if (depth >= MaxDepth || ft.IsAbstract) return null;
                return Prefabs.ForField(f, ft, depth);
            }
            if (ft == typeof(GameObject)) return depth < MaxDepth ? Child(owner, f.Name) : null;
            if (typeof(Component).IsAssignableFrom(ft))
            {
                var root = ctx.Roots.FirstOrDefault(r => ft.IsInstanceOfType(r) && !ReferenceEquals(r, owner) && Object.Alive(r));
                if (root != null) return root;
                if (depth >= MaxDepth || ft.IsAbstract || owner == null) return null;
                var child = Child(owner, f.Name);
                if (typeof(Transform).IsAssignableFrom(ft)) return child.transform;
                var c = child.AddComponent(ft);
                Fill(c, c, depth + 1, ctx);
                return c;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(ft))
            {
                var path = Resources.StandInFindDataFile(f.Name) ?? Resources.StandInFindDataFile(ft.Name);
                return path == null ? null : Resources.Load(path, ft);
            }
            if (ft == typeof(TextAsset) || ft == typeof(Object) || ft.IsAbstract) return null;
            return Resources.Placeholder(ft, f.Name);
        }

        /// <summary>What Unity's serializer gives an asset: no null strings, arrays, lists or [Serializable] objects (asset references stay as they are).</summary>
        public static void FillData(object target, int depth)
        {
            if (target == null || depth > 7) return;
            foreach (var f in Serial.Fields(target.GetType()))
            {
                var ft = f.FieldType;
                if (typeof(Object).IsAssignableFrom(ft) || ft.IsPrimitive || ft.IsEnum) continue;
                var v = f.GetValue(target);
                if (v == null)
                {
                    if (ft == typeof(string)) v = "";
                    else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (Serial.IsListType(ft)) v = Activator.CreateInstance(ft);
                    else if (Serial.IsDataClass(ft)) v = Serial.New(ft);
                    else continue;
                    f.SetValue(target, v);
                }
                if (v is IEnumerable items && !(v is string)) { foreach (var x in items) if (x != null && Serial.IsDataClass(x.GetType()) && !x.GetType().IsValueType) FillData(x, depth + 1); }
                else if (Serial.IsDataClass(ft) && !ft.IsValueType) FillData(v, depth + 1);
            }
        }

        static GameObject Child(Component owner, string name)
        {
            if (owner == null) return null;
            var go = new GameObject(name);
            go.transform.SetParent(owner.transform, false);
            return go;
        }
    }
}

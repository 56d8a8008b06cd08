// Stand-in for Unity's Object.Instantiate (engine is absent): clones a GameObject tree; references inside the tree point to the clones, outside ones are kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    internal static class Cloner
    {
        public static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            switch (original)
            {
                case GameObject go: return CloneTree(go, parent, worldStays, pos, rot, out _);
                case Component c:
                    CloneTree(c.gameObject, parent, worldStays, pos, rot, out var map);
                    return map[c];
                case ScriptableObject so:
                    var sc = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                    CopyFields(so, sc, new Dictionary<Object, Object>());
                    sc.name = so.name + "(Clone)";
                    World.AssetLoaded(sc);
                    return sc;
                default:
                    var o = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                    o.m_id = new Object().m_id;
                    o.name = original.name + "(Clone)";
                    return o;
            }
        }

        static GameObject CloneTree(GameObject original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot, out Dictionary<Object, Object> map)
        {
            int scene = Object.Alive(parent) ? parent.gameObject.m_scene : SceneManagement.SceneManager.ActiveHandle;
            map = new Dictionary<Object, Object>();
            GameObject root;
            using (World.InScene(scene))
            using (World.Batch())
            {
                root = Shell(original, null, map);
                foreach (var kv in map.ToArray())
                    if (kv.Key is Component oc && !(oc is Transform)) CopyFields(oc, kv.Value, map);
                root.name = original.name + "(Clone)";
                var t = root.transform;
                if (pos.HasValue || worldStays)
                {
                    t.m_localPosition = pos ?? original.transform.position;
                    t.m_localRotation = rot ?? original.transform.rotation;
                    if (Object.Alive(parent)) t.SetParent(parent, true);
                }
                else if (Object.Alive(parent)) t.SetParent(parent, false);
            }
            return root;
        }

        /// <summary>Makes the objects, transforms and empty components of the copy, recording original -> copy.</summary>
        static GameObject Shell(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name);
            go.m_activeSelf = original.m_activeSelf;
            go.tag = original.tag; go.layer = original.layer;
            map[original] = go;
            go.transform.CopyFrom(original.transform);
            map[original.transform] = go.transform;
            if (parent != null) { go.transform.m_parent = parent; parent.m_children.Add(go.transform); }
            foreach (var c in original.m_components)
            {
                if (c is Transform || !Object.Alive(c)) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_gameObject = go;
                if (c is Behaviour b) ((Behaviour)nc).m_enabled = b.m_enabled;
                go.m_components.Add(nc);
                map[c] = nc;
            }
            foreach (var ch in original.transform.m_children) Shell(ch.m_gameObject, go.transform, map);
            foreach (var c in go.m_components) if (!(c is Transform)) World.ComponentAdded(c);
            return go;
        }

        /// <summary>Copies every field declared below the engine's classes. Object references into the tree go to the copies;
        /// lists, arrays and [Serializable] data are copied; other reference fields (events, dictionaries) keep the new object's own.</summary>
        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var f in Serial.AllFields(from.GetType()))
            {
                var v = f.GetValue(from);
                var ft = f.FieldType;
                if ((ft.IsValueType && !IsGameStruct(ft)) || ft == typeof(string) || v == null || v is string || (v.GetType().IsValueType && !IsGameStruct(v.GetType()))) { f.SetValue(to, v); continue; }
                if (v is Object o) { f.SetValue(to, Remap(o, map)); continue; }
                var copied = CopyData(v, map, 0, out bool handled);
                if (handled) f.SetValue(to, copied);
            }
        }

        /// <summary>A [Serializable] struct of the game (e.g. BulletSpawnerSequence): its object references are remapped like a class's.</summary>
        static bool IsGameStruct(Type t) => t.IsValueType && !Serial.IsStandIn(t) && Serial.IsDataClass(t);

        static Object Remap(Object o, Dictionary<Object, Object> map) => o != null && map.TryGetValue(o, out var c) ? c : o;

        static object CopyData(object v, Dictionary<Object, Object> map, int depth, out bool handled)
        {
            handled = true;
            var t = v.GetType();
            if (v is Object o) return Remap(o, map);
            if (v is string || (t.IsValueType && !IsGameStruct(t))) return v;
            if (depth > 8) { handled = false; return null; }
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                var a = (Array)v;
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { var e = a.GetValue(i); na.SetValue(e == null ? null : CopyData(e, map, depth + 1, out bool h) is var x && h ? x : e, i); }
                return na;
            }
            if (Serial.IsListType(t))
            {
                var l = (IList)v;
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in l) nl.Add(e == null ? null : CopyData(e, map, depth + 1, out bool h) is var x && h ? x : e);
                return nl;
            }
            if (Serial.IsDataClass(t))
            {
                var n = Activator.CreateInstance(t, true);
                foreach (var f in Serial.AllFields(t))
                {
                    var fv = f.GetValue(v);
                    if (fv == null || fv is string || (fv.GetType().IsValueType && !IsGameStruct(fv.GetType()))) { f.SetValue(n, fv); continue; }
                    var c = CopyData(fv, map, depth + 1, out bool h);
                    if (h) f.SetValue(n, c);   // else the new object keeps its own (events, dictionaries, caches)
                }
                return n;
            }
            handled = false;
            return null;
        }
    }
}

// Stand-in for the Unity engine's serialization rules (engine is absent): which fields Unity serializes, type lookup by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public static class Serial
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, FieldInfo[]> s_allFields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>The engine's own classes, whose fields are engine state, not data.</summary>
        public static bool IsCoreType(Type t) =>
            t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject)
            || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(GameObject) || t == typeof(object) || t == typeof(ValueType);

        /// <summary>A class of the stand-ins (assembly "Stubs"), which sets itself up rather than being filled like the game's.</summary>
        public static bool IsStandIn(Type t) => t.Assembly.GetName().Name == "Stubs";

        static IEnumerable<Type> Chain(Type t)
        {
            var list = new List<Type>();
            for (; t != null && !IsCoreType(t); t = t.BaseType) list.Add(t);
            list.Reverse();
            return list;
        }

        /// <summary>All instance fields below the engine's own classes, base class first.</summary>
        public static FieldInfo[] AllFields(Type t)
        {
            if (!s_allFields.TryGetValue(t, out var f))
                s_allFields[t] = f = Chain(t).SelectMany(x => x.GetFields(Flags)).Where(x => !x.IsLiteral).ToArray();
            return f;
        }

        /// <summary>The fields Unity serializes: public or [SerializeField], not static/readonly/[NonSerialized], of a serializable type.</summary>
        public static FieldInfo[] Fields(Type t)
        {
            if (!s_fields.TryGetValue(t, out var f))
                s_fields[t] = f = AllFields(t).Where(IsSerialized).ToArray();
            return f;
        }

        public static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
            && (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || f.IsDefined(typeof(SerializeReference), true))
            && IsSerializableType(f.FieldType, true);

        public static bool IsListType(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        public static Type ElementType(Type t) => t.IsArray ? t.GetElementType() : IsListType(t) ? t.GetGenericArguments()[0] : null;

        public static bool IsSerializableType(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray || IsListType(t)) return allowCollection && (t.IsArray ? t.GetArrayRank() == 1 : true) && IsSerializableType(ElementType(t), false);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer || t.IsInterface) return false;
            if (t.IsGenericType && typeof(IDictionary).IsAssignableFrom(t) && !t.IsDefined(typeof(SerializableAttribute), false)) return false;
            return IsDataClass(t);
        }

        /// <summary>A [Serializable] class or struct whose fields Unity writes out.</summary>
        public static bool IsDataClass(Type t) =>
            !t.IsPrimitive && !t.IsEnum && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !t.IsArray && !IsListType(t)
            && !t.IsAbstract && Nullable.GetUnderlyingType(t) == null   // Unity does not serialize int? and the like
            && (t.IsDefined(typeof(SerializableAttribute), false) || (t.IsValueType && t.Namespace == "UnityEngine"));

        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        /// <summary>A type by full or simple name, the game's assembly first.</summary>
        public static Type FindType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (s_types.TryGetValue(name, out var t) && t != null) return t;
            try { System.Reflection.Assembly.Load("Game"); } catch { }
            var asms = AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a.GetName().Name == "Game" ? 0 : a.GetName().Name == "Stubs" ? 1 : 2).ToArray();
            foreach (var a in asms) { t = a.GetType(name, false); if (t != null) break; }
            if (t == null)
                foreach (var a in asms)
                {
                    Type[] types;
                    try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                    t = types.FirstOrDefault(x => x.Name == name && !x.IsGenericTypeDefinition);
                    if (t != null) break;
                }
            if (t != null) s_types[name] = t;
            return t;
        }

        internal static object New(Type t)
        {
            if (t.IsValueType) return Activator.CreateInstance(t);
            if (typeof(ScriptableObject).IsAssignableFrom(t)) return ScriptableObject.CreateInstance(t);
            return Activator.CreateInstance(t, true);
        }
    }
}

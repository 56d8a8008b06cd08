// Stand-in for the FullSerializer core's reflection helpers and settings (the library's core is absent): ReflectionUtility, TypeInterfaces, MetaType, MetaProperty, TypeNameFormatter, SerializerConfig, GlobalConfig.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace FullSerializer
{
    /// <summary>Serializer settings.</summary>
    public class SerializerConfig
    {
        /// <summary>Format for writing DateTime values; null means ISO 8601 round-trip ("o").</summary>
        public string CustomDateTimeFormatString = null;
        /// <summary>Key naming the concrete class of a value whose runtime type differs from its field's type.</summary>
        public string TypeKey = "$type";
    }

    /// <summary>Process-wide switches.</summary>
    public static class GlobalConfig
    {
        /// <summary>When TryParse cannot read a date, fall back to Convert.ToDateTime.</summary>
        public static bool AllowConvertFallback = true;
    }

    /// <summary>A stored field descriptor: its name, kind, type (Path) and optional alias type.</summary>
    public class MetaProperty
    {
        public string Name;
        public string Kind;
        public Type Path;
        public Type Alias;
    }

    /// <summary>
    /// Per-type facts the serializer needs: how to make an instance and which fields Unity's
    /// serialization rules include (public or [SerializeField], not static, readonly, const or
    /// [NonSerialized]; fields of the engine's own object classes excluded).
    /// </summary>
    public sealed class MetaType
    {
        private static readonly Dictionary<Type, MetaType> Cache = new Dictionary<Type, MetaType>();
        public readonly Type ReflectedType;
        private FieldInfo[] _fields;

        private MetaType(Type type) { ReflectedType = type; }

        public static MetaType Get(SerializerConfig config, Type type)
        {
            lock (Cache)
            {
                MetaType meta;
                if (!Cache.TryGetValue(type, out meta)) Cache[type] = meta = new MetaType(type);
                return meta;
            }
        }

        /// <summary>
        /// A new instance: ScriptableObjects through ScriptableObject.CreateInstance, arrays empty,
        /// other types through their parameterless constructor (any access), or uninitialized
        /// when they have none. Components and abstract types cannot be made.
        /// </summary>
        public object CreateInstance()
        {
            Type t = ReflectedType;
            if (t.IsInterface || t.IsAbstract) throw new InvalidOperationException("Cannot create an instance of the interface or abstract type " + t);
            if (typeof(UnityEngine.ScriptableObject).IsAssignableFrom(t)) return UnityEngine.ScriptableObject.CreateInstance(t);
            if (typeof(UnityEngine.Object).IsAssignableFrom(t)) throw new InvalidOperationException("Cannot create the engine object " + t + " outside the engine");
            if (t == typeof(string)) return string.Empty;
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsValueType) return Activator.CreateInstance(t);
            ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor != null) return ctor.Invoke(null);
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        /// <summary>The fields written and read, base class fields first.</summary>
        public FieldInfo[] Fields
        {
            get
            {
                if (_fields != null) return _fields;
                var chain = new List<Type>();
                for (Type t = ReflectedType; t != null && t != typeof(object) && !IsEngineObjectClass(t); t = t.BaseType) chain.Insert(0, t);
                var list = new List<FieldInfo>();
                foreach (Type t in chain)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                        if (f.IsDefined(typeof(CompilerGeneratedAttribute), false)) continue;
                        if (!f.IsPublic && !HasAttribute(f, "SerializeFieldAttribute")) continue;
                        if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.FieldType.IsPointer) continue;
                        list.Add(f);
                    }
                }
                return _fields = list.ToArray();
            }
        }

        private static bool IsEngineObjectClass(Type t)
        {
            return typeof(UnityEngine.Object).IsAssignableFrom(t) && t.Namespace != null && t.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal);
        }

        private static bool HasAttribute(MemberInfo m, string name)
        {
            return m.GetCustomAttributes(true).Any(a => a.GetType().Name == name);
        }
    }

    /// <summary>Helpers to find the interfaces a type implements.</summary>
    public static class TypeInterfaces
    {
        /// <summary>
        /// GetInterface(type, genericInterface): the closed form of the generic interface definition
        /// that the type is or implements (IEnumerable&lt;&gt; on List&lt;int&gt; gives
        /// IEnumerable&lt;int&gt;), or null.
        /// </summary>
        public static Type GetInterface(Type type, Type genericInterface)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == genericInterface) return type;
            foreach (Type i in type.GetInterfaces())
            {
                if (i.IsGenericType && i.GetGenericTypeDefinition() == genericInterface) return i;
            }
            return null;
        }
    }

    /// <summary>
    /// Reflection lookups.
    /// </summary>
    public static class ReflectionUtility
    {
        private const BindingFlags Flattened = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>The type whose generic shape is inspected (on this runtime, the type itself).</summary>
        public static Type Resolve(Type type) { return type; }

        /// <summary>A method of that name on the type or its bases (most derived first), or null.</summary>
        public static MethodInfo GetFlattenedMethod(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(Declared).FirstOrDefault(x => x.Name == name);
                if (m != null) return m;
            }
            return null;
        }

        /// <summary>A property of that name on the type or its bases, or null.</summary>
        public static PropertyInfo GetFlattenedProperty(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo p = t.GetProperties(Declared).FirstOrDefault(x => x.Name == name);
                if (p != null) return p;
            }
            return null;
        }

        /// <summary>A method declared on the type itself (an interface, say), or null.</summary>
        public static MethodInfo GetDeclaredMethod(Type type, string name) { return type.GetMethods(Declared).FirstOrDefault(x => x.Name == name); }

        /// <summary>A property declared on the type itself, or null.</summary>
        public static PropertyInfo GetDeclaredProperty(Type type, string name) { return type.GetProperties(Declared).FirstOrDefault(x => x.Name == name); }
    }

    /// <summary>Readable C# names for types.</summary>
    public static class TypeNameFormatter
    {
        public static string GetTypeName(Type type) { return GetTypeName(type, false); }

        /// <summary>The C# name of the type, with its namespace when asked: List&lt;int&gt; gives "List&lt;int&gt;" or "System.Collections.Generic.List&lt;System.Int32&gt;".</summary>
        public static string GetTypeName(Type type, bool includeNamespace)
        {
            if (type == null) return null;
            if (!includeNamespace)
            {
                string alias = Alias(type);
                if (alias != null) return alias;
            }
            if (type.IsArray) return GetTypeName(type.GetElementType(), includeNamespace) + "[" + new string(',', type.GetArrayRank() - 1) + "]";
            if (type.IsGenericParameter) return type.Name;
            string name = type.Name;
            int tick = name.IndexOf('`');
            if (tick >= 0) name = name.Substring(0, tick);
            if (type.IsNested) name = GetTypeName(type.DeclaringType, includeNamespace) + "." + name;
            else if (includeNamespace && !string.IsNullOrEmpty(type.Namespace)) name = type.Namespace + "." + name;
            if (type.IsGenericType)
            {
                Type[] args = type.GetGenericArguments();
                if (type.IsNested) args = args.Skip(type.DeclaringType.GetGenericArguments().Length).ToArray();
                if (args.Length > 0) name += "<" + string.Join(",", args.Select(a => GetTypeName(a, includeNamespace))) + ">";
            }
            return name;
        }

        private static string Alias(Type t)
        {
            if (t == typeof(int)) return "int";
            if (t == typeof(long)) return "long";
            if (t == typeof(short)) return "short";
            if (t == typeof(byte)) return "byte";
            if (t == typeof(uint)) return "uint";
            if (t == typeof(ulong)) return "ulong";
            if (t == typeof(ushort)) return "ushort";
            if (t == typeof(sbyte)) return "sbyte";
            if (t == typeof(float)) return "float";
            if (t == typeof(double)) return "double";
            if (t == typeof(decimal)) return "decimal";
            if (t == typeof(bool)) return "bool";
            if (t == typeof(char)) return "char";
            if (t == typeof(string)) return "string";
            if (t == typeof(object)) return "object";
            if (t == typeof(void)) return "void";
            return null;
        }
    }
}

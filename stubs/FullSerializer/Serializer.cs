// Stand-in for the FullSerializer core's serializer (the library's core is absent): SerializerUtility (the static entry the converters in src call) and fsSerializer (the serializer object JsonSerializerBridge holds).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace FullSerializer
{
    /// <summary>
    /// The serializer JsonSerializerBridge holds; every instance works through SerializerUtility.
    /// </summary>
    public class fsSerializer
    {
        /// <summary>
        /// Every fsSerializer in this stub shares the one static config, unlike FullSerializer,
        /// where each fsSerializer instance owns its own fsConfig.
        /// </summary>
        public SerializerConfig Config => SerializerUtility.Config;

        public ProcessResult TrySerialize(Type storageType, object instance, out fsData data)
        {
            SerializedData d;
            ProcessResult r = SerializerUtility.TrySerialize(storageType, instance, out d);
            data = d;
            return r;
        }

        public ProcessResult TryDeserialize(fsData data, Type storageType, ref object result)
        {
            return SerializerUtility.TryDeserialize((SerializedData)data, storageType, ref result);
        }
    }

    /// <summary>
    /// Writes objects to SerializedData and reads them back, by Unity's JsonUtility rules where the
    /// game's data rests on them: fields (public or [SerializeField]) by name, nested objects and
    /// arrays, enums as numbers (names are read too), keys missing from the data leave the field as
    /// it was (so reading into an existing object fills it). A value whose class differs from its
    /// field's type carries "$type". A reference to an engine asset is its Resources path (or name).
    /// Converters (subclasses of ConverterBase and processors, ConverterBase2) are found in the
    /// loaded assemblies, so the ones in src take part.
    /// </summary>
    public static class SerializerUtility
    {
        public static readonly SerializerConfig Config = new SerializerConfig();

        private const int MaxDepth = 64;
        [ThreadStatic] private static int _depth;

        // ------------------------------------------------------------------ entry points

        public static ProcessResult TrySerialize<T>(T instance, out SerializedData data) { return TrySerialize(typeof(T), instance, out data); }

        public static ProcessResult TrySerialize(Type storageType, object instance, out SerializedData data)
        {
            if (storageType == null) storageType = instance?.GetType() ?? typeof(object);
            // A reference cycle ends here as a failure at depth 64, whereas FullSerializer can
            // write repeated references as $id/$ref pairs.
            if (_depth >= MaxDepth) { data = SerializedData.Null; return ProcessResult.Fail("Nesting deeper than " + MaxDepth + " (a reference cycle?) at " + storageType); }
            _depth++;
            try
            {
                ConverterBase2[] processors = ProcessorsFor(storageType);
                foreach (ConverterBase2 p in processors) p.OnBeforeSerialize(storageType, instance);
                ProcessResult result = SerializeValue(storageType, instance, out data);
                foreach (ConverterBase2 p in processors) p.OnAfterSerialize(storageType, instance, ref data);
                return result;
            }
            catch (Exception e)
            {
                data = SerializedData.Null;
                return ProcessResult.Fail("Writing " + storageType + " failed: " + e.Message);
            }
            finally { _depth--; }
        }

        public static ProcessResult TryDeserialize(SerializedData data, Type storageType, ref object result)
        {
            if (storageType == null) storageType = typeof(object);
            if (_depth >= MaxDepth) return ProcessResult.Fail("Nesting deeper than " + MaxDepth + " at " + storageType);
            _depth++;
            try
            {
                return DeserializeValue(data, storageType, ref result);
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                return ProcessResult.Fail("Reading " + storageType + " failed: " + inner.Message);
            }
            finally { _depth--; }
        }

        // ------------------------------------------------------------------ writing

        private static ProcessResult SerializeValue(Type storageType, object instance, out SerializedData data)
        {
            if (instance == null) { data = SerializedData.Null; return ProcessResult.Success; }
            Type type = instance.GetType();

            if (TryWritePrimitive(instance, type, out data)) return ProcessResult.Success;

            if (instance is UnityEngine.Object uo && _depth > 1)
            {
                // A reference to an engine object (an asset) is kept as its name, which for assets is their Resources path.
                data = uo ? new SerializedData(uo.name) : SerializedData.Null;
                return ProcessResult.Success;
            }

            if (type.IsArray) return WriteItems(type.GetElementType(), (Array)instance, out data);

            ConverterBase converter = IsPlainDictionary(type) ? null : ConverterFor(type);
            if (converter != null)
            {
                ProcessResult result = converter.TrySerialize(instance, out data, type);
                if (result.Failed) return result;
                if (NeedsTypeKey(storageType, type) && data != null && data.IsDictionary && converter.RequestInheritanceSupport(storageType)) AddTypeKey(data, type);
                return result;
            }

            if (instance is IDictionary dictionary)
            {
                Type valueType = DictionaryValueType(type);
                data = SerializedData.CreateDictionary();
                ProcessResult result = ProcessResult.Success;
                foreach (DictionaryEntry e in dictionary)
                {
                    SerializedData itemData;
                    ProcessResult r = TrySerialize(valueType, e.Value, out itemData);
                    result.AddMessages(r);
                    if (!r.Failed) data.AsDictionary[Convert.ToString(e.Key, CultureInfo.InvariantCulture)] = itemData;
                }
                return result;
            }

            if (instance is IList list) return WriteItems(ElementType(type), list, out data);

            return WriteFields(storageType, type, instance, out data);
        }

        /// <summary>An array's or list's items in order; a failed item is written as null.</summary>
        private static ProcessResult WriteItems(Type elementType, IList items, out SerializedData data)
        {
            data = SerializedData.CreateList(items.Count);
            ProcessResult result = ProcessResult.Success;
            foreach (object item in items)
            {
                SerializedData itemData;
                ProcessResult r = TrySerialize(elementType, item, out itemData);
                result.AddMessages(r);
                data.AsList.Add(r.Failed ? SerializedData.Null : itemData);
            }
            return result;
        }

        private static ProcessResult WriteFields(Type storageType, Type type, object instance, out SerializedData data)
        {
            data = SerializedData.CreateDictionary();
            if (NeedsTypeKey(storageType, type)) AddTypeKey(data, type);
            ProcessResult result = ProcessResult.Success;
            foreach (FieldInfo f in MetaType.Get(Config, type).Fields)
            {
                SerializedData fieldData;
                ProcessResult r = TrySerialize(f.FieldType, f.GetValue(instance), out fieldData);
                result.AddMessages(r);
                if (!r.Failed) data.AsDictionary[f.Name] = fieldData;
            }
            return result;
        }

        /// <summary>True when the value's class is not the field's type (a Nullable's underlying type counts as the same).</summary>
        private static bool NeedsTypeKey(Type storageType, Type type)
        {
            return type != (Nullable.GetUnderlyingType(storageType) ?? storageType);
        }

        private static void AddTypeKey(SerializedData data, Type type)
        {
            data.AsDictionary[Config.TypeKey] = new SerializedData(type.FullName);
        }

        private static bool TryWritePrimitive(object instance, Type type, out SerializedData data)
        {
            data = null;
            // Enums are written as their underlying number in this stub, while FullSerializer's
            // enum converter writes the member name as a string.
            if (type.IsEnum) { data = new SerializedData(Convert.ToInt64(instance, CultureInfo.InvariantCulture)); return true; }
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: data = new SerializedData((bool)instance); return true;
                case TypeCode.String: data = new SerializedData((string)instance); return true;
                case TypeCode.Char: data = new SerializedData(((char)instance).ToString()); return true;
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                    data = new SerializedData(Convert.ToInt64(instance, CultureInfo.InvariantCulture)); return true;
                case TypeCode.UInt64: data = new SerializedData((double)(ulong)instance); return true;
                // A float goes through its shortest text so 0.1f is written 0.1, not 0.100000001490116.
                case TypeCode.Single: data = new SerializedData(double.Parse(((float)instance).ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)); return true;
                case TypeCode.Double: data = new SerializedData((double)instance); return true;
                case TypeCode.Decimal: data = new SerializedData((double)(decimal)instance); return true;
            }
            return false;
        }

        // ------------------------------------------------------------------ reading

        private static ProcessResult DeserializeValue(SerializedData data, Type storageType, ref object instance)
        {
            if (data == null || data.IsNull)
            {
                instance = storageType.IsValueType && Nullable.GetUnderlyingType(storageType) == null ? Activator.CreateInstance(storageType) : null;
                return ProcessResult.Success;
            }

            // "$type" picks the concrete class when it fits the field.
            Type type = storageType;
            if (data.IsDictionary)
            {
                SerializedData typeData;
                if (data.AsDictionary.TryGetValue(Config.TypeKey, out typeData) && typeData.IsString)
                {
                    Type named = FindType(typeData.AsString);
                    if (named != null && storageType.IsAssignableFrom(named)) type = named;
                    else return ProcessResult.Fail("\"" + typeData.AsString + "\" does not name a " + storageType);
                }
            }
            if (instance != null && !type.IsInstanceOfType(instance)) instance = null;
            if (instance != null && type.IsAssignableFrom(instance.GetType())) type = instance.GetType();

            object primitive;
            ProcessResult primitiveResult;
            if (TryReadPrimitive(data, type, out primitive, out primitiveResult))
            {
                if (!primitiveResult.Failed) instance = primitive;
                return primitiveResult;
            }

            if (type == typeof(object))
            {
                instance = ReadUntyped(data);
                return ProcessResult.Success;
            }

            if (typeof(UnityEngine.Object).IsAssignableFrom(type) && !data.IsDictionary)
            {
                // An engine asset is named by its Resources path.
                if (!data.IsString) return ProcessResult.Fail("An engine object reference must be a Resources path, not " + data.Type);
                UnityEngine.Object asset = UnityEngine.Resources.Load(data.AsString, type);
                instance = asset;
                return asset ? ProcessResult.Success : ProcessResult.Warn("No asset of type " + type.Name + " at Resources path \"" + data.AsString + "\"");
            }

            if (type.IsArray) return ReadArray(data, type, ref instance);

            ConverterBase converter = IsPlainDictionary(type) && data.IsDictionary ? null : ConverterFor(type);
            ConverterBase2[] processors = ProcessorsFor(type);
            if (converter != null)
            {
                if (instance == null) instance = converter.CreateInstance(data, type);
                foreach (ConverterBase2 p in processors) if (instance != null) p.OnBeforeDeserializeAfterInstanceCreation(type, instance, ref data);
                ProcessResult result = converter.TryDeserialize(data, ref instance, type);
                foreach (ConverterBase2 p in processors) p.OnAfterDeserialize(type, instance);
                return result;
            }

            if (typeof(IDictionary).IsAssignableFrom(type)) return ReadDictionary(data, type, ref instance);
            if (typeof(IList).IsAssignableFrom(type)) return ReadList(data, type, ref instance);

            if (!data.IsDictionary) return ProcessResult.Fail("Expected a JSON object for " + type + " but got " + data.Type);
            if (instance == null) instance = MetaType.Get(Config, type).CreateInstance();
            foreach (ConverterBase2 p in processors) p.OnBeforeDeserializeAfterInstanceCreation(type, instance, ref data);
            ProcessResult fieldsResult = ReadFields(data, type, instance);
            foreach (ConverterBase2 p in processors) p.OnAfterDeserialize(type, instance);
            return fieldsResult;
        }

        private static ProcessResult ReadFields(SerializedData data, Type type, object instance)
        {
            ProcessResult result = ProcessResult.Success;
            Dictionary<string, SerializedData> dict = data.AsDictionary;
            foreach (FieldInfo f in MetaType.Get(Config, type).Fields)
            {
                SerializedData fieldData;
                if (!dict.TryGetValue(f.Name, out fieldData)) continue; // absent keys leave the field as it is
                object value = f.GetValue(instance);
                ProcessResult r = TryDeserialize(fieldData, f.FieldType, ref value);
                result.AddMessages(r);
                if (r.Failed) continue;
                f.SetValue(instance, value);
            }
            return result;
        }

        private static ProcessResult ReadArray(SerializedData data, Type type, ref object instance)
        {
            if (!data.IsList) return ProcessResult.Fail("Expected a JSON array for " + type + " but got " + data.Type);
            Type elementType = type.GetElementType();
            List<SerializedData> items = data.AsList;
            Array array = Array.CreateInstance(elementType, items.Count);
            ProcessResult result = ProcessResult.Success;
            for (int i = 0; i < items.Count; i++)
            {
                object item = null;
                ProcessResult r = TryDeserialize(items[i], elementType, ref item);
                result.AddMessages(r);
                if (!r.Failed) array.SetValue(item, i);
            }
            instance = array;
            return result;
        }

        private static ProcessResult ReadList(SerializedData data, Type type, ref object instance)
        {
            if (!data.IsList) return ProcessResult.Fail("Expected a JSON array for " + type + " but got " + data.Type);
            Type elementType = ElementType(type);
            if (instance == null) instance = MetaType.Get(Config, type).CreateInstance();
            var list = (IList)instance;
            list.Clear();
            ProcessResult result = ProcessResult.Success;
            foreach (SerializedData itemData in data.AsList)
            {
                object item = null;
                ProcessResult r = TryDeserialize(itemData, elementType, ref item);
                result.AddMessages(r);
                if (!r.Failed) list.Add(item);
            }
            return result;
        }

        private static ProcessResult ReadDictionary(SerializedData data, Type type, ref object instance)
        {
            if (!data.IsDictionary) return ProcessResult.Fail("Expected a JSON object for " + type + " but got " + data.Type);
            Type keyType = typeof(string), valueType = typeof(object);
            Type generic = TypeInterfaces.GetInterface(type, typeof(IDictionary<,>));
            if (generic != null) { keyType = generic.GetGenericArguments()[0]; valueType = generic.GetGenericArguments()[1]; }
            if (instance == null) instance = MetaType.Get(Config, type).CreateInstance();
            var dict = (IDictionary)instance;
            dict.Clear();
            ProcessResult result = ProcessResult.Success;
            foreach (KeyValuePair<string, SerializedData> kv in data.AsDictionary)
            {
                if (kv.Key == Config.TypeKey) continue;
                object key = kv.Key, value = null;
                ProcessResult keyResult = TryDeserialize(new SerializedData(kv.Key), keyType, ref key);
                ProcessResult r = TryDeserialize(kv.Value, valueType, ref value);
                result.AddMessages(keyResult);
                result.AddMessages(r);
                if (!r.Failed && !keyResult.Failed) dict[key] = value;
            }
            return result;
        }

        /// <summary>Reads primitives, strings and enums; false when the type is none of these.</summary>
        private static bool TryReadPrimitive(SerializedData data, Type type, out object value, out ProcessResult result)
        {
            value = null;
            result = ProcessResult.Success;
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsEnum)
            {
                if (data.IsNumber) value = Enum.ToObject(target, data.AsInt64);
                else if (data.IsString && Enum.TryParse(target, data.AsString, true, out object e)) value = e;
                else result = ProcessResult.Fail("\"" + data + "\" is not a value of " + target.Name);
                return true;
            }
            TypeCode code = Type.GetTypeCode(target);
            if (code == TypeCode.Object || code == TypeCode.DBNull || code == TypeCode.Empty || code == TypeCode.DateTime) return false;
            try
            {
                switch (code)
                {
                    case TypeCode.String:
                        if (data.IsString) value = data.AsString;
                        else if (data.IsInt64) value = data.AsInt64.ToString(CultureInfo.InvariantCulture);
                        else if (data.IsDouble) value = SerializedData.FormatNumber(data.AsDouble);
                        else if (data.IsBool) value = data.AsBool ? "true" : "false";
                        else result = ProcessResult.Fail("Expected a string but got " + data.Type);
                        return true;
                    case TypeCode.Boolean:
                        if (data.IsBool) value = data.AsBool;
                        else if (data.IsNumber) value = data.AsDouble != 0;
                        else if (data.IsString) value = bool.Parse(data.AsString);
                        else result = ProcessResult.Fail("Expected a bool but got " + data.Type);
                        return true;
                    case TypeCode.Char:
                        if (data.IsString && data.AsString.Length == 1) value = data.AsString[0];
                        else if (data.IsNumber) value = (char)data.AsInt64;
                        else result = ProcessResult.Fail("Expected one character but got " + data);
                        return true;
                    default:
                        object number;
                        if (data.IsInt64) number = data.AsInt64;
                        else if (data.IsDouble) number = data.AsDouble;
                        else if (data.IsString) number = double.Parse(data.AsString, NumberStyles.Float, CultureInfo.InvariantCulture);
                        else if (data.IsBool) number = data.AsBool ? 1L : 0L;
                        else { result = ProcessResult.Fail("Expected a number for " + target.Name + " but got " + data.Type); return true; }
                        value = Convert.ChangeType(number, target, CultureInfo.InvariantCulture);
                        return true;
                }
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException)
            {
                value = null;
                result = ProcessResult.Fail("Cannot read " + data + " as " + target.Name + ": " + e.Message);
                return true;
            }
        }

        /// <summary>A plain .NET value for data read into an object-typed slot.</summary>
        private static object ReadUntyped(SerializedData data)
        {
            switch (data.Type)
            {
                case DataKind.Null: return null;
                case DataKind.Boolean: return data.AsBool;
                case DataKind.Int64: return data.AsInt64;
                case DataKind.Double: return data.AsDouble;
                case DataKind.String: return data.AsString;
                case DataKind.Array: return data.AsList.Select(ReadUntyped).ToList();
                default:
                    {
                        SerializedData typeData;
                        if (data.AsDictionary.TryGetValue(Config.TypeKey, out typeData) && typeData.IsString)
                        {
                            Type named = FindType(typeData.AsString);
                            object typed = null;
                            if (named != null && DeserializeValue(data, named, ref typed).Succeeded) return typed;
                        }
                        var dict = new Dictionary<string, object>();
                        foreach (var kv in data.AsDictionary) dict[kv.Key] = ReadUntyped(kv.Value);
                        return dict;
                    }
            }
        }

        // ------------------------------------------------------------------ converters and types

        private static readonly object Gate = new object();
        private static int _scannedAssemblies = -1;
        private static List<ConverterBase> _converters = new List<ConverterBase>();
        private static List<ConverterBase2> _processors = new List<ConverterBase2>();
        private static readonly Dictionary<Type, ConverterBase> ConverterCache = new Dictionary<Type, ConverterBase>();
        private static readonly Dictionary<Type, ConverterBase2[]> ProcessorCache = new Dictionary<Type, ConverterBase2[]>();
        private static readonly Dictionary<string, Type> TypeCache = new Dictionary<string, Type>();

        /// <summary>
        /// Finds the converters and processors in the loaded assemblies (again when more have loaded).
        /// Specific converters come first; the generic collection converter (the one that claims a
        /// type through HasAddMethod) comes last, after them.
        /// </summary>
        private static void Scan()
        {
            // Converters are found by scanning the loaded assemblies in this stub; FullSerializer
            // instead uses the built-in list each fsSerializer sets up, plus those added through
            // AddConverter or named in attributes.
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (assemblies.Length == _scannedAssemblies) return;
            var converters = new List<ConverterBase>();
            var fallbacks = new List<ConverterBase>();
            var processors = new List<ConverterBase2>();
            foreach (Assembly a in assemblies.OrderBy(x => x.FullName, StringComparer.Ordinal))
            {
                // A converter derives from ConverterBase, so only this assembly and the ones that reference it can hold one.
                if (a.IsDynamic || (a != typeof(ConverterBase).Assembly && !a.GetReferencedAssemblies().Any(n => n.Name == typeof(ConverterBase).Assembly.GetName().Name))) continue;
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type t in types.OrderBy(x => x.FullName, StringComparer.Ordinal))
                {
                    if (t.IsAbstract || t.ContainsGenericParameters) continue;
                    if (!typeof(ConverterBase).IsAssignableFrom(t) && !typeof(ConverterBase2).IsAssignableFrom(t)) continue;
                    if (t.GetConstructor(Type.EmptyTypes) == null) continue;
                    if (typeof(ConverterBase).IsAssignableFrom(t))
                    {
                        var c = (ConverterBase)Activator.CreateInstance(t);
                        bool collection = t.GetMethod("HasAddMethod").DeclaringType != typeof(ConverterBase);
                        (collection ? fallbacks : converters).Add(c);
                    }
                    else if (typeof(ConverterBase2).IsAssignableFrom(t))
                    {
                        processors.Add((ConverterBase2)Activator.CreateInstance(t));
                    }
                }
            }
            converters.AddRange(fallbacks);
            _converters = converters;
            _processors = processors;
            ConverterCache.Clear();
            ProcessorCache.Clear();
            TypeCache.Clear();
            _scannedAssemblies = assemblies.Length;
        }

        private static ConverterBase ConverterFor(Type type)
        {
            lock (Gate)
            {
                Scan();
                ConverterBase c;
                if (!ConverterCache.TryGetValue(type, out c))
                {
                    c = _converters.FirstOrDefault(x => x.CanProcess(type));
                    ConverterCache[type] = c;
                }
                return c;
            }
        }

        private static ConverterBase2[] ProcessorsFor(Type type)
        {
            lock (Gate)
            {
                Scan();
                ConverterBase2[] p;
                if (!ProcessorCache.TryGetValue(type, out p)) ProcessorCache[type] = p = _processors.Where(x => x.CanProcess(type)).ToArray();
                return p;
            }
        }

        /// <summary>The type of that full name (or plain name) in any loaded assembly.</summary>
        private static Type FindType(string name)
        {
            lock (Gate)
            {
                Scan();
                Type found;
                if (TypeCache.TryGetValue(name, out found)) return found;
                found = Type.GetType(name, false);
                if (found == null)
                {
                    foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        found = a.GetType(name, false);
                        if (found != null) break;
                    }
                }
                if (found == null)
                {
                    foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        if (a.IsDynamic) continue;
                        Type[] types;
                        try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                        found = types.FirstOrDefault(t => t.Name == name);
                        if (found != null) break;
                    }
                }
                TypeCache[name] = found;
                return found;
            }
        }

        /// <summary>A dictionary whose keys are strings, numbers or enums: written as a JSON object rather than a list of pairs.</summary>
        private static bool IsPlainDictionary(Type type)
        {
            if (!typeof(IDictionary).IsAssignableFrom(type)) return false;
            Type g = TypeInterfaces.GetInterface(type, typeof(IDictionary<,>));
            if (g == null) return true;
            Type key = g.GetGenericArguments()[0];
            return key == typeof(string) || key.IsEnum || key.IsPrimitive;
        }

        private static Type ElementType(Type type)
        {
            if (type.HasElementType) return type.GetElementType();
            Type e = TypeInterfaces.GetInterface(type, typeof(IEnumerable<>));
            return e != null ? e.GetGenericArguments()[0] : typeof(object);
        }

        private static Type DictionaryValueType(Type type)
        {
            Type g = TypeInterfaces.GetInterface(type, typeof(IDictionary<,>));
            return g != null ? g.GetGenericArguments()[1] : typeof(object);
        }
    }
}

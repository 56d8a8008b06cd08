// Stand-in for the FullSerializer core's JSON data tree (the library's core is absent): SerializedData, DataKind, and fsData, the library's name for the data type, which JsonSerializerBridge uses.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace FullSerializer
{
    /// <summary>The kind of a JSON value.</summary>
    public enum DataKind { Array, Object, Double, Int64, Boolean, String, Null }

    /// <summary>
    /// The data type under the library's name, as JsonSerializerBridge uses it. Every tree node is a SerializedData, which
    /// derives from it, so the bridge's variables hold the same objects the converters see.
    /// </summary>
    public abstract class fsData
    {
    }

    /// <summary>
    /// One JSON value: null, bool, double, 64-bit integer, string, array (list) or object
    /// (dictionary).
    /// </summary>
    public sealed class SerializedData : fsData
    {
        private object _value;

        public SerializedData() { _value = null; }
        public SerializedData(bool boolean) { _value = boolean; }
        public SerializedData(double f) { _value = f; }
        public SerializedData(long i) { _value = i; }
        public SerializedData(string str) { _value = str; }
        public SerializedData(List<SerializedData> list) { _value = list; }
        public SerializedData(Dictionary<string, SerializedData> dict) { _value = dict; }

        /// <summary>
        /// Each read builds a new node in this stub, whereas FullSerializer keeps Null, True and
        /// False as shared static instances.
        /// </summary>
        public static SerializedData Null => new SerializedData();
        public static SerializedData True => new SerializedData(true);
        public static SerializedData False => new SerializedData(false);

        /// <summary>
        /// Keys are always compared case-sensitively in this stub; FullSerializer picks ordinal or
        /// ordinal-ignore-case from its global case-sensitivity setting.
        /// </summary>
        public static SerializedData CreateDictionary() { return new SerializedData(new Dictionary<string, SerializedData>(StringComparer.Ordinal)); }
        public static SerializedData CreateList() { return new SerializedData(new List<SerializedData>()); }
        public static SerializedData CreateList(int capacity) { return new SerializedData(new List<SerializedData>(Math.Max(0, capacity))); }

        public DataKind Type
        {
            get
            {
                if (_value == null) return DataKind.Null;
                if (_value is double) return DataKind.Double;
                if (_value is long) return DataKind.Int64;
                if (_value is bool) return DataKind.Boolean;
                if (_value is string) return DataKind.String;
                if (_value is List<SerializedData>) return DataKind.Array;
                return DataKind.Object;
            }
        }

        public bool IsNull => _value == null;
        public bool IsDouble => _value is double;
        public bool IsInt64 => _value is long;
        public bool IsNumber => _value is double || _value is long;
        public bool IsBool => _value is bool;
        public bool IsString => _value is string;
        public bool IsDictionary => _value is Dictionary<string, SerializedData>;
        public bool IsList => _value is List<SerializedData>;

        /// <summary>
        /// An Int64 node reads as a double here, and a double reads as a truncated long, where
        /// FullSerializer's AsDouble and AsInt64 throw InvalidCastException on the other number
        /// kind.
        /// </summary>
        public double AsDouble => _value is long l ? l : Cast<double>();
        public long AsInt64 => _value is double d ? (long)d : Cast<long>();
        public bool AsBool => Cast<bool>();
        public string AsString => Cast<string>();
        public Dictionary<string, SerializedData> AsDictionary => Cast<Dictionary<string, SerializedData>>();
        public List<SerializedData> AsList => Cast<List<SerializedData>>();

        private T Cast<T>()
        {
            if (_value is T t) return t;
            throw new InvalidCastException("Unable to cast <" + this + "> (with type = " + Type + ") to type " + typeof(T));
        }

        /// <summary>Deep value comparison; two nulls (C# null or JSON null) are equal.</summary>
        public static bool IsEqual(SerializedData a, SerializedData b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
            return a.ValueEquals(b);
        }
        public static bool IsNotEqual(SerializedData a, SerializedData b) { return !IsEqual(a, b); }

        private bool ValueEquals(SerializedData other)
        {
            // Numbers compare across kinds with a 1e-12 tolerance in this stub, so 1 and 1.0 are
            // equal; FullSerializer's Equals returns false when the two kinds differ.
            if (IsNumber && other.IsNumber) return IsInt64 && other.IsInt64 ? AsInt64 == other.AsInt64 : Math.Abs(AsDouble - other.AsDouble) < 1e-12;
            if (Type != other.Type) return false;
            switch (Type)
            {
                case DataKind.Null: return true;
                case DataKind.Boolean: return AsBool == other.AsBool;
                case DataKind.String: return AsString == other.AsString;
                case DataKind.Array:
                    {
                        var x = AsList; var y = other.AsList;
                        if (x.Count != y.Count) return false;
                        for (int i = 0; i < x.Count; i++) if (!IsEqual(x[i], y[i])) return false;
                        return true;
                    }
                default:
                    {
                        var x = AsDictionary; var y = other.AsDictionary;
                        if (x.Count != y.Count) return false;
                        foreach (var kv in x)
                        {
                            SerializedData v;
                            if (!y.TryGetValue(kv.Key, out v) || !IsEqual(kv.Value, v)) return false;
                        }
                        return true;
                    }
            }
        }

        public override bool Equals(object obj) { return obj is SerializedData d && ValueEquals(d); }
        public override int GetHashCode() { return _value == null ? 0 : _value is List<SerializedData> || _value is Dictionary<string, SerializedData> ? (int)Type : _value.GetHashCode(); }
        public override string ToString() { return fsJsonPrinter.CompressedJson(this); }

        internal static string FormatNumber(double d) { return d.ToString("R", CultureInfo.InvariantCulture); }
    }
}

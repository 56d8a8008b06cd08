// Stand-in for the SimpleJSON library: a real JSON parser and node tree whose ==, != and Equals compare by value.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    public enum JSONNodeType { Array = 1, Object = 2, String = 3, Number = 4, NullValue = 5, Boolean = 6, None = 7 }

    public abstract class JSONNode
    {
        public abstract JSONNodeType Tag { get; }

        public virtual JSONNode this[int aIndex] { get { return new JSONLazyCreator(); } set { } }
        public virtual JSONNode this[string aKey] { get { return new JSONLazyCreator(); } set { } }
        public virtual string Value { get { return ""; } set { } }
        public virtual int Count { get { return 0; } }

        public virtual bool IsArray { get { return false; } }
        public virtual bool IsObject { get { return false; } }
        public virtual bool IsString { get { return false; } }
        public virtual bool IsNumber { get { return false; } }
        public virtual bool IsBoolean { get { return false; } }
        public virtual bool IsNull { get { return false; } }

        public virtual void Add(string aKey, JSONNode aItem) { }
        public virtual void Add(JSONNode aItem) { Add("", aItem); }
        public virtual JSONNode Remove(string aKey) { return null; }
        public virtual JSONNode Remove(int aIndex) { return null; }
        public virtual JSONNode Remove(JSONNode aNode) { return aNode; }
        public virtual bool HasKey(string aKey) { return false; }

        public virtual IEnumerable<JSONNode> Children { get { yield break; } }
        public virtual IEnumerable<string> Keys { get { yield break; } }

        public virtual double AsDouble
        {
            get
            {
                double v;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0;
            }
            set { Value = value.ToString("R", CultureInfo.InvariantCulture); }
        }

        public virtual int AsInt { get { return (int)AsDouble; } set { AsDouble = value; } }
        public virtual float AsFloat { get { return (float)AsDouble; } set { AsDouble = value; } }
        public virtual long AsLong
        {
            get { long v; return long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : (long)AsDouble; }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }
        public virtual bool AsBool
        {
            get
            {
                bool v;
                if (bool.TryParse(Value, out v)) return v;
                return !string.IsNullOrEmpty(Value) && AsDouble != 0.0;
            }
            set { Value = value ? "true" : "false"; }
        }

        /// <summary>True for a JSON null and for a key or index that is not there.</summary>
        internal virtual bool IsMissingOrNull { get { return false; } }

        internal abstract void Write(StringBuilder sb);

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            Write(sb);
            return sb.ToString();
        }

        // Conversions.
        public static implicit operator JSONNode(string s) { return s == null ? (JSONNode)new JSONNull() : new JSONString(s); }
        public static implicit operator string(JSONNode d) { return d == null || d.IsMissingOrNull ? null : d.Value; }
        public static implicit operator JSONNode(double n) { return new JSONNumber(n); }
        public static implicit operator double(JSONNode d) { return d == null ? 0.0 : d.AsDouble; }
        public static implicit operator JSONNode(float n) { return new JSONNumber(n); }
        public static implicit operator float(JSONNode d) { return d == null ? 0f : d.AsFloat; }
        public static implicit operator JSONNode(int n) { return new JSONNumber(n); }
        public static implicit operator int(JSONNode d) { return d == null ? 0 : d.AsInt; }
        public static implicit operator JSONNode(long n) { return new JSONNumber(n); }
        public static implicit operator long(JSONNode d) { return d == null ? 0L : d.AsLong; }
        public static implicit operator JSONNode(bool b) { return new JSONBool(b); }
        public static implicit operator bool(JSONNode d) { return d != null && d.AsBool; }

        // Value equality.
        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null)) return b == null || (b is JSONNode && ((JSONNode)b).IsMissingOrNull);
            return a.Equals(b);
        }

        public static bool operator !=(JSONNode a, object b) { return !(a == b); }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            if (obj == null) return IsMissingOrNull;
            JSONNode other = obj as JSONNode;
            if (!ReferenceEquals(other, null))
            {
                if (IsMissingOrNull || other.IsMissingOrNull) return IsMissingOrNull && other.IsMissingOrNull;
                if (IsNumber && other.IsNumber) return AsDouble == other.AsDouble;
                if (Tag != other.Tag) return false;
                return ToString() == other.ToString();
            }
            if (IsMissingOrNull) return false;
            string s = obj as string;
            if (s != null) return !IsArray && !IsObject && Value == s;
            if (obj is bool) return (IsBoolean || IsString) && AsBool == (bool)obj && Value.Length > 0;
            if (obj is int || obj is long || obj is double || obj is float || obj is short || obj is byte || obj is decimal || obj is uint || obj is ulong)
            {
                double d = Convert.ToDouble(obj, CultureInfo.InvariantCulture);
                double mine;
                return (IsNumber || IsString) && double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out mine) && mine == d;
            }
            return false;
        }

        public override int GetHashCode()
        {
            if (IsMissingOrNull) return 0;
            if (IsNumber) return AsDouble.GetHashCode();
            return IsArray || IsObject ? ToString().GetHashCode() : Value.GetHashCode();
        }

        internal static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("X4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        public static JSONNode Parse(string aJSON) { return JSONParser.Parse(aJSON); }
    }

    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> list = new List<JSONNode>();

        public override JSONNodeType Tag { get { return JSONNodeType.Array; } }
        public override bool IsArray { get { return true; } }
        public override int Count { get { return list.Count; } }

        public override JSONNode this[int aIndex]
        {
            get { return aIndex < 0 || aIndex >= list.Count ? new JSONLazyCreator() : list[aIndex]; }
            set
            {
                if (value == null) value = new JSONNull();
                if (aIndex < 0 || aIndex >= list.Count) list.Add(value); else list[aIndex] = value;
            }
        }

        public override JSONNode this[string aKey] { get { return new JSONLazyCreator(); } set { Add(value); } }

        public override void Add(string aKey, JSONNode aItem) { list.Add(aItem ?? new JSONNull()); }

        public override JSONNode Remove(int aIndex)
        {
            if (aIndex < 0 || aIndex >= list.Count) return null;
            JSONNode n = list[aIndex];
            list.RemoveAt(aIndex);
            return n;
        }

        public override JSONNode Remove(JSONNode aNode) { list.Remove(aNode); return aNode; }

        public override IEnumerable<JSONNode> Children { get { return list.ToArray(); } }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0) sb.Append(',');
                list[i].Write(sb);
            }
            sb.Append(']');
        }
    }

    public class JSONObject : JSONNode
    {
        readonly List<KeyValuePair<string, JSONNode>> items = new List<KeyValuePair<string, JSONNode>>();

        public override JSONNodeType Tag { get { return JSONNodeType.Object; } }
        public override bool IsObject { get { return true; } }
        public override int Count { get { return items.Count; } }

        int IndexOf(string key)
        {
            for (int i = 0; i < items.Count; i++) if (items[i].Key == key) return i;
            return -1;
        }

        public override JSONNode this[string aKey]
        {
            get { int i = IndexOf(aKey); return i < 0 ? new JSONLazyCreator(this, aKey) : items[i].Value; }
            set { Add(aKey, value); }
        }

        public override JSONNode this[int aIndex]
        {
            get { return aIndex < 0 || aIndex >= items.Count ? new JSONLazyCreator() : items[aIndex].Value; }
            set
            {
                if (value == null) value = new JSONNull();
                if (aIndex >= 0 && aIndex < items.Count) items[aIndex] = new KeyValuePair<string, JSONNode>(items[aIndex].Key, value);
            }
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            if (aItem == null) aItem = new JSONNull();
            if (aKey == null) aKey = Guid.NewGuid().ToString();
            int i = IndexOf(aKey);
            if (i >= 0) items[i] = new KeyValuePair<string, JSONNode>(aKey, aItem);
            else items.Add(new KeyValuePair<string, JSONNode>(aKey, aItem));
        }

        public override JSONNode Remove(string aKey)
        {
            int i = IndexOf(aKey);
            if (i < 0) return null;
            JSONNode n = items[i].Value;
            items.RemoveAt(i);
            return n;
        }

        public override JSONNode Remove(int aIndex)
        {
            if (aIndex < 0 || aIndex >= items.Count) return null;
            JSONNode n = items[aIndex].Value;
            items.RemoveAt(aIndex);
            return n;
        }

        public override JSONNode Remove(JSONNode aNode)
        {
            for (int i = 0; i < items.Count; i++)
                if (ReferenceEquals(items[i].Value, aNode)) { items.RemoveAt(i); return aNode; }
            return null;
        }

        public override bool HasKey(string aKey) { return IndexOf(aKey) >= 0; }

        public override IEnumerable<JSONNode> Children { get { List<JSONNode> l = new List<JSONNode>(); foreach (var kv in items) l.Add(kv.Value); return l; } }
        public override IEnumerable<string> Keys { get { List<string> l = new List<string>(); foreach (var kv in items) l.Add(kv.Key); return l; } }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('{');
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0) sb.Append(',');
                WriteString(sb, items[i].Key);
                sb.Append(':');
                items[i].Value.Write(sb);
            }
            sb.Append('}');
        }
    }

    public class JSONString : JSONNode
    {
        string data;
        public JSONString(string aData) { data = aData ?? ""; }
        public override JSONNodeType Tag { get { return JSONNodeType.String; } }
        public override bool IsString { get { return true; } }
        public override string Value { get { return data; } set { data = value ?? ""; } }
        internal override void Write(StringBuilder sb) { WriteString(sb, data); }
    }

    public class JSONNumber : JSONNode
    {
        double data;
        public JSONNumber(double aData) { data = aData; }
        public JSONNumber(string aData) { Value = aData; }
        public override JSONNodeType Tag { get { return JSONNodeType.Number; } }
        public override bool IsNumber { get { return true; } }
        public override string Value
        {
            get { return data.ToString("R", CultureInfo.InvariantCulture); }
            set { double v; if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) data = v; }
        }
        public override double AsDouble { get { return data; } set { data = value; } }
        public override long AsLong { get { return (long)data; } set { data = value; } }
        internal override void Write(StringBuilder sb) { sb.Append(Value); }
    }

    public class JSONBool : JSONNode
    {
        bool data;
        public JSONBool(bool aData) { data = aData; }
        public override JSONNodeType Tag { get { return JSONNodeType.Boolean; } }
        public override bool IsBoolean { get { return true; } }
        public override string Value { get { return data ? "true" : "false"; } set { bool v; if (bool.TryParse(value, out v)) data = v; } }
        public override bool AsBool { get { return data; } set { data = value; } }
        internal override void Write(StringBuilder sb) { sb.Append(Value); }
    }

    public class JSONNull : JSONNode
    {
        public override JSONNodeType Tag { get { return JSONNodeType.NullValue; } }
        public override bool IsNull { get { return true; } }
        public override string Value { get { return "null"; } set { } }
        public override bool AsBool { get { return false; } set { } }
        internal override bool IsMissingOrNull { get { return true; } }
        internal override void Write(StringBuilder sb) { sb.Append("null"); }
    }

    /// <summary>What a missing key or index answers: equal to null, empty text, further lookups missing too.
    /// Setting a value through it creates the key in the object it came from.</summary>
    internal class JSONLazyCreator : JSONNode
    {
        readonly JSONNode owner;
        readonly string key;
        public JSONLazyCreator() { }
        public JSONLazyCreator(JSONNode owner, string key) { this.owner = owner; this.key = key; }
        public override JSONNodeType Tag { get { return JSONNodeType.None; } }
        internal override bool IsMissingOrNull { get { return true; } }
        public override string Value { get { return ""; } set { if (owner != null) owner.Add(key, new JSONString(value)); } }
        public override JSONNode this[string aKey]
        {
            get { return new JSONLazyCreator(); }
            set { if (owner == null) return; JSONObject o = new JSONObject(); o.Add(aKey, value); owner.Add(key, o); }
        }
        public override void Add(string aKey, JSONNode aItem)
        {
            if (owner == null) return;
            JSONObject o = new JSONObject();
            o.Add(aKey, aItem);
            owner.Add(key, o);
        }
        internal override void Write(StringBuilder sb) { }
    }

    public static class JSON
    {
        public static JSONNode Parse(string aJSON) { return JSONParser.Parse(aJSON); }
    }

    internal static class JSONParser
    {
        public static JSONNode Parse(string text)
        {
            if (text == null || text.Trim().Length == 0) return new JSONLazyCreator();
            int i = 0;
            JSONNode n = ParseValue(text, ref i);
            SkipWs(text, ref i);
            if (i < text.Length) throw new FormatException("JSON Parse: unexpected text at " + i);
            return n;
        }

        static void SkipWs(string s, ref int i) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }

        static JSONNode ParseValue(string s, ref int i)
        {
            SkipWs(s, ref i);
            if (i >= s.Length) throw new FormatException("JSON Parse: unexpected end");
            char c = s[i];
            if (c == '{')
            {
                JSONObject o = new JSONObject();
                i++;
                SkipWs(s, ref i);
                if (i < s.Length && s[i] == '}') { i++; return o; }
                while (true)
                {
                    SkipWs(s, ref i);
                    string key = i < s.Length && (s[i] == '"' || s[i] == '\'') ? ParseString(s, ref i) : ParseBare(s, ref i);
                    SkipWs(s, ref i);
                    if (i >= s.Length || s[i] != ':') throw new FormatException("JSON Parse: ':' expected at " + i);
                    i++;
                    o.Add(key, ParseValue(s, ref i));
                    SkipWs(s, ref i);
                    if (i < s.Length && s[i] == ',') { i++; continue; }
                    if (i < s.Length && s[i] == '}') { i++; return o; }
                    throw new FormatException("JSON Parse: ',' or '}' expected at " + i);
                }
            }
            if (c == '[')
            {
                JSONArray a = new JSONArray();
                i++;
                SkipWs(s, ref i);
                if (i < s.Length && s[i] == ']') { i++; return a; }
                while (true)
                {
                    a.Add(ParseValue(s, ref i));
                    SkipWs(s, ref i);
                    if (i < s.Length && s[i] == ',') { i++; continue; }
                    if (i < s.Length && s[i] == ']') { i++; return a; }
                    throw new FormatException("JSON Parse: ',' or ']' expected at " + i);
                }
            }
            if (c == '"' || c == '\'') return new JSONString(ParseString(s, ref i));
            string tok = ParseBare(s, ref i);
            if (tok == "null") return new JSONNull();
            if (tok == "true") return new JSONBool(true);
            if (tok == "false") return new JSONBool(false);
            double d;
            if (double.TryParse(tok, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return new JSONNumber(d);
            return new JSONString(tok);
        }

        static string ParseBare(string s, ref int i)
        {
            int start = i;
            while (i < s.Length && ",:]}".IndexOf(s[i]) < 0 && !char.IsWhiteSpace(s[i])) i++;
            if (i == start) throw new FormatException("JSON Parse: value expected at " + i);
            return s.Substring(start, i - start);
        }

        static string ParseString(string s, ref int i)
        {
            char quote = s[i++];
            StringBuilder sb = new StringBuilder();
            while (i < s.Length)
            {
                char c = s[i++];
                if (c == quote) return sb.ToString();
                if (c != '\\') { sb.Append(c); continue; }
                if (i >= s.Length) break;
                char e = s[i++];
                switch (e)
                {
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        if (i + 4 > s.Length) throw new FormatException("JSON Parse: bad \\u escape");
                        sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                        i += 4;
                        break;
                    default: sb.Append(e); break;
                }
            }
            throw new FormatException("JSON Parse: unterminated string");
        }
    }
}

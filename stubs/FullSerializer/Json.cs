// Stand-in for the FullSerializer core's JSON parser and printer (the library's core is absent); text handling is handed on to System.Text.Json. Class names are the library's.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace FullSerializer
{
    /// <summary>
    /// The JSON parser.
    /// </summary>
    public static class fsJsonParser
    {

        /// <summary>Parses JSON text into a data tree; throws FormatException on bad input.</summary>
        public static SerializedData Parse(string json)
        {
            if (json == null) throw new ArgumentNullException(nameof(json));
            try
            {
                var options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip, MaxDepth = 256 };
                using (JsonDocument doc = JsonDocument.Parse(json, options))
                {
                    return Convert(doc.RootElement);
                }
            }
            catch (JsonException e)
            {
                // Parse errors from System.Text.Json are rethrown here as a FormatException, while
                // the library's own parser reports bad text as a failed result instead of an
                // exception.
                throw new FormatException("Unable to parse JSON: " + e.Message, e);
            }
        }

        private static SerializedData Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    {
                        var data = SerializedData.CreateDictionary();
                        var dict = data.AsDictionary;
                        foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = Convert(p.Value);
                        return data;
                    }
                case JsonValueKind.Array:
                    {
                        var data = SerializedData.CreateList(e.GetArrayLength());
                        var list = data.AsList;
                        foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
                        return data;
                    }
                case JsonValueKind.String: return new SerializedData(e.GetString());
                case JsonValueKind.Number:
                    {
                        long l;
                        if (e.TryGetInt64(out l)) return new SerializedData(l);
                        return new SerializedData(e.GetDouble());
                    }
                case JsonValueKind.True: return new SerializedData(true);
                case JsonValueKind.False: return new SerializedData(false);
                default: return SerializedData.Null;
            }
        }
    }

    /// <summary>
    /// The JSON printer.
    /// </summary>
    public static class fsJsonPrinter
    {
        public static string CompressedJson(fsData data) { return CompressedJson((SerializedData)data); }

        public static string CompressedJson(SerializedData data) { return Print(data, false); }

        private static string Print(SerializedData data, bool indented)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = indented, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                {
                    Write(writer, data);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        private static void Write(Utf8JsonWriter w, SerializedData d)
        {
            if (d == null || d.IsNull) { w.WriteNullValue(); return; }
            switch (d.Type)
            {
                case DataKind.Boolean: w.WriteBooleanValue(d.AsBool); break;
                case DataKind.Int64: w.WriteNumberValue(d.AsInt64); break;
                case DataKind.Double:
                    {
                        double v = d.AsDouble;
                        // JSON has no NaN or infinity; they are written as strings, which the reader turns back into numbers.
                        if (double.IsNaN(v) || double.IsInfinity(v)) w.WriteStringValue(SerializedData.FormatNumber(v));
                        else w.WriteNumberValue(v);
                        break;
                    }
                case DataKind.String: w.WriteStringValue(d.AsString); break;
                case DataKind.Array:
                    w.WriteStartArray();
                    foreach (SerializedData item in d.AsList) Write(w, item);
                    w.WriteEndArray();
                    break;
                default:
                    w.WriteStartObject();
                    foreach (KeyValuePair<string, SerializedData> kv in d.AsDictionary) { w.WritePropertyName(kv.Key); Write(w, kv.Value); }
                    w.WriteEndObject();
                    break;
            }
        }
    }
}

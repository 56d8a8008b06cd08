/*
 * Converts DateTime, DateTimeOffset and TimeSpan values to and from strings. DateTime is written
 * with a configurable format, DateTimeOffset always with the round-trip "o" pattern, and TimeSpan
 * with its default ToString form. Deserialization parses the string back according to the
 * requested storage type. Both Try methods throw for any type outside the three that
 * CanProcessDateOrTime accepts, so a caller should check that first.
 */
using System;
using System.Globalization;

namespace FullSerializer.Internal {
    /// <summary>
    /// Serializes and deserializes DateTimes according to ISO8601 where possible.
    ///
    /// http://en.wikipedia.org/wiki/ISO_8601
    /// </summary>
    public class DateTimeConverter : ConverterBase {
        private const string DefaultDateTimeFormatString = "o";
        private const string DateTimeOffsetFormatString = "o";

        private string DateTimeFormatString {
            get {
                // A null custom format means the round-trip "o" pattern is used. The custom format
                // affects only DateTime values, never DateTimeOffset.
                return SerializerUtility.Config.CustomDateTimeFormatString ?? DefaultDateTimeFormatString;
            }
        }

        public override bool CanProcessDateOrTime(Type type) {
            return type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan);
        }

        public override ProcessResult TrySerializeRoundTrip(object instance, out SerializedData serialized, Type storageType) {
            if (instance is DateTime) {
                var dt = (DateTime)instance;
                serialized = new SerializedData(dt.ToString(DateTimeFormatString));
                return ProcessResult.Success;
            }

            if (instance is DateTimeOffset) {
                var dt = (DateTimeOffset)instance;
                serialized = new SerializedData(dt.ToString(DateTimeOffsetFormatString));
                return ProcessResult.Success;
            }

            if (instance is TimeSpan) {
                var ts = (TimeSpan)instance;
                // The default form is [d.]hh:mm:ss[.fffffff], so 1 day, 2 hours and 3 minutes
                // becomes "1.02:03:00".
                serialized = new SerializedData(ts.ToString());
                return ProcessResult.Success;
            }

            throw new InvalidOperationException("FullSerializer Internal Error -- Unexpected serialization type");
        }

        public override ProcessResult TryDeserializeDateString(SerializedData data, ref object instance, Type storageType) {
            // Non-string data is reported as a failure rather than thrown, so a caller can
            // recover.
            if (data.IsString == false) {
                return ProcessResult.Fail("Date deserialization requires a string, not " + data.Type);
            }

            if (storageType == typeof(DateTime)) {
                DateTime dt;

                // RoundtripKind restores the Utc, Local or Unspecified kind encoded by the "o"
                // pattern. The null provider means the current culture is used.
                if (DateTime.TryParse(data.AsString, null, DateTimeStyles.RoundtripKind, out dt)) {
                    instance = dt;
                    return ProcessResult.Success;
                }

                // When this config option is set, Convert.ToDateTime gets a second attempt. Any
                // exception it raises becomes a failure result that carries the exception text.
                if (GlobalConfig.AllowConvertFallback) {
                    try {
                        instance = Convert.ToDateTime(data.AsString);
                        return ProcessResult.Success;
                    }
                    catch (Exception e) {
                        return ProcessResult.Fail("Unable to parse " + data.AsString + " into a DateTime; got exception " + e);
                    }
                }

                return ProcessResult.Fail("Unable to parse " + data.AsString + " into a DateTime");
            }

            if (storageType == typeof(DateTimeOffset)) {
                DateTimeOffset dto;
                // Unlike DateTime, a failed parse here has no fallback.
                if (DateTimeOffset.TryParse(data.AsString, null, DateTimeStyles.RoundtripKind, out dto)) {
                    instance = dto;
                    return ProcessResult.Success;
                }

                return ProcessResult.Fail("Unable to parse " + data.AsString + " into a DateTimeOffset");
            }

            if (storageType == typeof(TimeSpan)) {
                TimeSpan ts;
                // This parses the form written by ts.ToString() above using the current culture.
                if (TimeSpan.TryParse(data.AsString, out ts)) {
                    instance = ts;
                    return ProcessResult.Success;
                }

                return ProcessResult.Fail("Unable to parse " + data.AsString + " into a TimeSpan");
            }

            throw new InvalidOperationException("FullSerializer Internal Error -- Unexpected deserialization type");
        }
    }
}

// Stand-in for Firebase Remote Config (Firebase.RemoteConfig, the static API): answers from the defaults the game sets plus the values in Firebase/Data/remote_config.json (read at fetch, used after ActivateFetched); tests may also call FirebaseRemoteConfig.StandInSetRemoteValues.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using StandInServices;

namespace Firebase.RemoteConfig
{
    public enum LastFetchStatus { Success, Failure, Pending }
    public enum FetchFailureReason { Invalid, Throttled, Error }
    public enum ValueSource { StaticValue, RemoteValue, DefaultValue }

    public class ConfigInfo
    {
        public LastFetchStatus LastFetchStatus { get; internal set; } = LastFetchStatus.Pending;
        public FetchFailureReason LastFetchFailureReason { get; internal set; } = FetchFailureReason.Invalid;
        public DateTime FetchTime { get; internal set; }
    }

    public struct ConfigValue
    {
        readonly string text;
        public ValueSource Source { get; }
        internal ConfigValue(string value, ValueSource source) { text = value; Source = source; }

        public string StringValue => text ?? string.Empty;
        public bool BooleanValue
        {
            get
            {
                string s = StringValue.Trim().ToLowerInvariant();
                if (s == "1" || s == "true" || s == "t" || s == "yes" || s == "y" || s == "on") return true;
                if (s == "0" || s == "false" || s == "f" || s == "no" || s == "n" || s == "off" || s == "") return false;
                throw new FormatException("ConfigValue '" + StringValue + "' is not a boolean");
            }
        }
        public long LongValue => long.TryParse(StringValue.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out long l) ? l
            : double.TryParse(StringValue.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? (long)d : 0L;
    }

    public static class FirebaseRemoteConfig
    {
        static readonly object gate = new object();
        static readonly Dictionary<string, string> defaults = new Dictionary<string, string>();
        static Dictionary<string, string> active = new Dictionary<string, string>();
        static Dictionary<string, string> fetched;
        static Dictionary<string, string> overrideRemote;
        static ConfigInfo info = new ConfigInfo();

        static FirebaseRemoteConfig()
        {
            ServiceHub.OnReset(() =>
            {
                lock (gate) { defaults.Clear(); active = new Dictionary<string, string>(); fetched = null; overrideRemote = null; info = new ConfigInfo(); }
            });
        }

        public static ConfigInfo Info { get { lock (gate) return info; } }


        public static void SetDefaults(IDictionary<string, object> values)
        {
            lock (gate)
            {
                foreach (var kv in values) defaults[kv.Key] = ToText(kv.Value);
            }
            ServiceHub.Log("Firebase", "RemoteConfig.SetDefaults " + values.Count + " keys");
        }

        public static ConfigValue GetValue(string key) { return GetValue(key, null); }

        public static ConfigValue GetValue(string key, string configNamespace)
        {
            lock (gate)
            {
                if (key != null && active.TryGetValue(key, out string v)) return new ConfigValue(v, ValueSource.RemoteValue);
                if (key != null && defaults.TryGetValue(key, out string d)) return new ConfigValue(d, ValueSource.DefaultValue);
                return new ConfigValue(string.Empty, ValueSource.StaticValue);
            }
        }

        /// <summary>Test hook: the values the next fetch returns, instead of the data file.</summary>
        public static void StandInSetRemoteValues(IDictionary<string, object> values)
        {
            lock (gate)
            {
                overrideRemote = new Dictionary<string, string>();
                foreach (var kv in values) overrideRemote[kv.Key] = ToText(kv.Value);
            }
        }

        public static Task FetchAsync() { return FetchAsync(TimeSpan.FromHours(12)); }

        /// <summary>Reads the values file (or the test's values) into the fetched set; completes at once.</summary>
        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            Dictionary<string, string> values;
            lock (gate) values = overrideRemote != null ? new Dictionary<string, string>(overrideRemote) : null;
            if (values == null)
            {
                values = new Dictionary<string, string>();
                string path = ServiceHub.DataPath("Firebase", "remote_config.json");
                if (File.Exists(path) && Facebook.MiniJSON.Json.Deserialize(File.ReadAllText(path)) is Dictionary<string, object> d)
                    foreach (var kv in d) values[kv.Key] = ToText(kv.Value);
            }
            lock (gate)
            {
                fetched = values;
                info = new ConfigInfo { LastFetchStatus = LastFetchStatus.Success, FetchTime = DateTime.UtcNow };
            }
            ServiceHub.Log("Firebase", "RemoteConfig.Fetch " + values.Count + " values");
            return Task.CompletedTask;
        }

        /// <summary>Makes the last fetched values active; false when there is nothing new to activate.</summary>
        public static bool ActivateFetched()
        {
            lock (gate)
            {
                if (fetched == null) return false;
                active = fetched;
                fetched = null;
            }
            ServiceHub.Log("Firebase", "RemoteConfig.ActivateFetched");
            return true;
        }

        static string ToText(object v)
        {
            switch (v)
            {
                case null: return string.Empty;
                case string s: return s;
                case bool b: return b ? "true" : "false";
                case IFormattable f when !(v is Enum): return f.ToString(null, CultureInfo.InvariantCulture);
                case System.Collections.IDictionary _:
                case System.Collections.IList _: return Facebook.MiniJSON.Json.Serialize(v);
                default: return v.ToString();
            }
        }
    }
}

// Stand-in for Firebase Analytics (Firebase.Analytics: FirebaseAnalytics, Parameter): every event and user property is logged one line and kept in FirebaseAnalytics.StandInEvents.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using StandInServices;

namespace Firebase.Analytics
{
    public class Parameter
    {
        public string Name { get; }
        public object Value { get; }
        public Parameter(string parameterName, string parameterValue) { Name = parameterName; Value = parameterValue; }
        public Parameter(string parameterName, long parameterValue) { Name = parameterName; Value = parameterValue; }
        public Parameter(string parameterName, double parameterValue) { Name = parameterName; Value = parameterValue; }
        public override string ToString() { return Name + "=" + System.Convert.ToString(Value, CultureInfo.InvariantCulture); }
    }

    public static class FirebaseAnalytics
    {
        public const string EventAddPaymentInfo = "add_payment_info";
        public const string EventAddToCart = "add_to_cart";
        public const string EventAddToWishlist = "add_to_wishlist";
        public const string EventBeginCheckout = "begin_checkout";
        public const string EventEcommercePurchase = "ecommerce_purchase";
        public const string EventLevelUp = "level_up";
        public const string EventShare = "share";
        public const string EventSpendVirtualCurrency = "spend_virtual_currency";
        public const string EventViewItem = "view_item";
        public const string ParameterContentType = "content_type";
        public const string ParameterCurrency = "currency";
        public const string ParameterItemName = "item_name";
        public const string ParameterLevel = "level";
        public const string ParameterValue = "value";
        public const string ParameterVirtualCurrencyName = "virtual_currency_name";

        /// <summary>Logged events ("name a=1 b=x") and user properties ("user_property k=v"), in order.</summary>
        public static readonly List<string> StandInEvents = new List<string>();
        /// <summary>User properties as last set.</summary>
        public static readonly Dictionary<string, string> StandInUserProperties = new Dictionary<string, string>();

        static FirebaseAnalytics() { ServiceHub.OnReset(() => { StandInEvents.Clear(); StandInUserProperties.Clear(); }); }

        static void Add(string line)
        {
            lock (StandInEvents) StandInEvents.Add(line);
            ServiceHub.Log("Firebase", line);
        }

        public static void LogEvent(string name) { Add("event " + name); }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Add("event " + name + (parameters != null && parameters.Length > 0 ? " " + string.Join(" ", parameters.Select(p => p.ToString())) : ""));
        }

        public static void SetUserProperty(string name, string property)
        {
            lock (StandInUserProperties) StandInUserProperties[name] = property;
            Add("user_property " + name + "=" + property);
        }
    }
}

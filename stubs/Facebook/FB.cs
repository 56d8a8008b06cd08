// Stand-in for the Facebook SDK (Facebook.Unity: FB, AccessToken, results, delegates): a stand-in user from Facebook/Data/friends.json; Graph reads from that file; requests/shares recorded and answered success; app events logged. Test view: FBStandIn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook.MiniJSON;
using StandInServices;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }
    public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
    public interface IGraphResult : IResult { IList<object> ResultList { get; } }
    public interface IAppRequestResult : IResult { string RequestID { get; } IEnumerable<string> To { get; } }
    public interface IShareResult : IResult { string PostId { get; } }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string TokenString { get; internal set; }
        public string UserId { get; internal set; }
        public DateTime ExpirationTime { get; internal set; }
        public IEnumerable<string> Permissions { get; internal set; }
        public DateTime? LastRefresh { get; internal set; }
    }

    /// <summary>Result object behind every result interface; built from the raw JSON it answers.</summary>
    internal class StandInResult : ILoginResult, IGraphResult, IAppRequestResult, IShareResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public string RawResult { get; set; }
        public bool Cancelled { get; set; }
        public AccessToken AccessToken { get; set; }
        public IList<object> ResultList { get; set; }
        public string RequestID { get; set; }
        public IEnumerable<string> To { get; set; }
        public string PostId { get; set; }

        public static StandInResult Ok(Dictionary<string, object> d)
        {
            return new StandInResult { ResultDictionary = d, RawResult = Json.Serialize(d) };
        }
        public static StandInResult Fail(string error)
        {
            var d = new Dictionary<string, object> { { "error", new Dictionary<string, object> { { "message", error }, { "type", "StandInException" } } } };
            return new StandInResult { Error = error, ResultDictionary = d, RawResult = Json.Serialize(d) };
        }
    }

    /// <summary>What the Facebook stand-in was told, for tests to read.</summary>
    public static class FBStandIn
    {
        public class AppRequest { public string Id; public string Message; public List<string> To; }
        public class Share { public string Id; public string Kind; public string Link; }
        public static readonly List<AppRequest> Requests = new List<AppRequest>();
        public static readonly List<Share> Shares = new List<Share>();
        public static readonly List<string> Events = new List<string>();
        public static readonly List<string> Photos = new List<string>();
        /// <summary>Scores posted through Graph "me/scores", by user id.</summary>
        public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

        internal static Dictionary<string, object> data;
        internal static Dictionary<string, object> Data
        {
            get
            {
                if (data == null)
                {
                    string path = ServiceHub.DataPath("Facebook", "friends.json");
                    data = (File.Exists(path) ? Json.Deserialize(File.ReadAllText(path)) as Dictionary<string, object> : null)
                           ?? new Dictionary<string, object>();
                }
                return data;
            }
        }

        internal static void Reset()
        {
            Requests.Clear(); Shares.Clear(); Events.Clear(); Photos.Clear(); Scores.Clear(); data = null;
        }
    }

    public static class FB
    {
        static bool initialized;
        static int counter;

        static FB() { ServiceHub.OnReset(() => { initialized = false; AccessToken.CurrentAccessToken = null; counter = 0; FBStandIn.Reset(); }); }

        public static bool IsInitialized => initialized;
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        static void Log(string text) { ServiceHub.Log("Facebook", text); }

        /// <summary>
        /// Marks the SDK ready and calls onInitComplete at once, with no app id or network step,
        /// and ignores onHideUnity and authResponse. The real SDK finishes Init asynchronously and
        /// can call onHideUnity when its views cover the game.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            initialized = true;
            Log("Init");
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() { Log("ActivateApp"); }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) { LogIn("read", permissions, callback); }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) { LogIn("publish", permissions, callback); }

        /// <summary>
        /// No login dialog is shown. The call always succeeds for the user under "me" in
        /// friends.json, or a fixed default user, and grants every requested permission on top of
        /// those already held. It never reports a cancel, whereas the real SDK lets the user cancel
        /// or decline permissions.
        /// </summary>
        static void LogIn(string kind, IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            if (!initialized) { Log("LogIn refused: FB.Init has not been called"); callback?.Invoke(StandInResult.Fail("FB.Init() has not been called")); return; }
            var me = Me();
            var granted = new List<string>();
            if (AccessToken.CurrentAccessToken != null) granted.AddRange(AccessToken.CurrentAccessToken.Permissions);
            foreach (var p in permissions ?? Enumerable.Empty<string>()) if (!granted.Contains(p)) granted.Add(p);
            string userId = (string)me["id"];
            AccessToken.CurrentAccessToken = new AccessToken
            {
                UserId = userId,
                TokenString = "standin-token-" + userId,
                Permissions = granted,
                ExpirationTime = DateTime.UtcNow.AddDays(60),
                LastRefresh = DateTime.UtcNow,
            };
            Log("LogIn (" + kind + ") as " + me["name"] + " [" + string.Join(",", granted) + "]");
            var d = new Dictionary<string, object> { { "user_id", userId }, { "access_token", AccessToken.CurrentAccessToken.TokenString }, { "granted_permissions", granted.Cast<object>().ToList() } };
            var r = StandInResult.Ok(d);
            r.AccessToken = AccessToken.CurrentAccessToken;
            callback?.Invoke(r);
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            Log("LogOut");
        }

        static Dictionary<string, object> Me()
        {
            return FBStandIn.Data.TryGetValue("me", out var me) && me is Dictionary<string, object> m
                ? m : new Dictionary<string, object> { { "id", "100000000000001" }, { "name", "Stand-in Player" } };
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            callback?.Invoke(Graph(query, method, formData, null));
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, UnityEngine.WWWForm formData)
        {
            callback?.Invoke(Graph(query, method, null, formData));
        }

        /// <summary>
        /// Answers only a few paths, using friends.json and the recorded photos and scores,
        /// synchronously and with no network call. Any other path fails with an unknown-path error,
        /// whereas the real Graph API serves far more endpoints.
        /// </summary>
        static StandInResult Graph(string query, HttpMethod method, IDictionary<string, string> form, object wwwForm)
        {
            string path = query ?? string.Empty;
            var args = new Dictionary<string, string>();
            int q = path.IndexOf('?');
            if (q >= 0)
            {
                foreach (var part in path.Substring(q + 1).Split('&'))
                {
                    int eq = part.IndexOf('=');
                    if (eq > 0) args[Uri.UnescapeDataString(part.Substring(0, eq))] = Uri.UnescapeDataString(part.Substring(eq + 1));
                }
                path = path.Substring(0, q);
            }
            path = path.Trim('/');
            if (path.StartsWith("v") && path.IndexOf('/') > 0 && char.IsDigit(path.Length > 1 ? path[1] : 'x')) path = path.Substring(path.IndexOf('/') + 1);
            if (form != null) foreach (var kv in form) args[kv.Key] = kv.Value;
            Log("API " + method + " " + query);

            if (!initialized) return StandInResult.Fail("FB.Init() has not been called");
            if (!IsLoggedIn) return StandInResult.Fail("An active access token must be used to query information about the current user.");
            var me = Me();
            switch (path)
            {
                case "me":
                    return StandInResult.Ok(new Dictionary<string, object>(me));
                case "me/friends":
                case "me/invitable_friends":
                {
                    string key = path == "me/friends" ? "friends" : "invitable_friends";
                    var all = FBStandIn.Data.TryGetValue(key, out var l) && l is List<object> list ? list : new List<object>();
                    int limit = args.TryGetValue("limit", out var ls) && int.TryParse(ls, out int li) && li > 0 ? li : 25;
                    int start = args.TryGetValue("after", out var a) && a.StartsWith("c") && int.TryParse(a.Substring(1), out int ai) ? ai : 0;
                    var page = new List<object>();
                    for (int i = start; i < all.Count && page.Count < limit; i++) page.Add(FriendRow((Dictionary<string, object>)all[i]));
                    var d = new Dictionary<string, object> { { "data", page } };
                    if (page.Count > 0)
                    {
                        var paging = new Dictionary<string, object> { { "cursors", new Dictionary<string, object> { { "before", "c" + start }, { "after", "c" + (start + page.Count) } } } };
                        if (start + page.Count < all.Count) paging["next"] = "https://graph.facebook.com/" + path + "?limit=" + limit + "&after=c" + (start + page.Count);
                        d["paging"] = paging;
                    }
                    if (key == "friends") d["summary"] = new Dictionary<string, object> { { "total_count", (long)all.Count } };
                    var r = StandInResult.Ok(d);
                    r.ResultList = page;
                    return r;
                }
                case "me/photos":
                {
                    if (method != HttpMethod.POST) return StandInResult.Ok(new Dictionary<string, object> { { "data", FBStandIn.Photos.Select(p => (object)new Dictionary<string, object> { { "id", p } }).ToList() } });
                    string id = "photo" + (++counter);
                    FBStandIn.Photos.Add(id);
                    Log("photo posted " + id);
                    return StandInResult.Ok(new Dictionary<string, object> { { "id", id }, { "post_id", me["id"] + "_" + id } });
                }
                case "me/scores":
                    if (method == HttpMethod.POST)
                    {
                        long score = args.TryGetValue("score", out var s) && long.TryParse(s, out long sv) ? sv : 0;
                        FBStandIn.Scores[(string)me["id"]] = score;
                        Log("score posted " + score);
                        return StandInResult.Ok(new Dictionary<string, object> { { "success", true } });
                    }
                    return ScoresResult(me, true);
                case "app/scores":
                    return ScoresResult(me, false);
            }
            return StandInResult.Fail("Unknown path components: /" + path);
        }

        static Dictionary<string, object> FriendRow(Dictionary<string, object> f)
        {
            string url = FBStandIn.Data.TryGetValue("picture_url", out var u) ? u as string : null;
            return new Dictionary<string, object>
            {
                { "id", f["id"] }, { "name", f["name"] },
                { "picture", new Dictionary<string, object> { { "data", new Dictionary<string, object> { { "is_silhouette", false }, { "url", url ?? string.Empty } } } } },
            };
        }

        static StandInResult ScoresResult(Dictionary<string, object> me, bool onlyMe)
        {
            var rows = new List<KeyValuePair<Dictionary<string, object>, long>>();
            string myId = (string)me["id"];
            if (FBStandIn.Scores.TryGetValue(myId, out long mine)) rows.Add(new KeyValuePair<Dictionary<string, object>, long>(me, mine));
            if (!onlyMe && FBStandIn.Data.TryGetValue("friends", out var l) && l is List<object> list)
                foreach (Dictionary<string, object> f in list)
                {
                    long sc = FBStandIn.Scores.TryGetValue((string)f["id"], out long posted) ? posted : f.TryGetValue("score", out var fs) && fs is long fl ? fl : -1;
                    if (sc >= 0) rows.Add(new KeyValuePair<Dictionary<string, object>, long>(f, sc));
                }
            var data = rows.OrderByDescending(r => r.Value).Select(r => (object)new Dictionary<string, object>
            {
                { "score", r.Value },
                { "user", new Dictionary<string, object> { { "id", r.Key["id"] }, { "name", r.Key["name"] } } },
            }).ToList();
            var res = StandInResult.Ok(new Dictionary<string, object> { { "data", data } });
            res.ResultList = data;
            return res;
        }

        /// <summary>
        /// Shows no dialog and always reports success. Filters, excludeIds, maxRecipients, data and
        /// title are ignored, while the real SDK opens a request dialog that the user can cancel.
        /// </summary>
        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            var toList = (to ?? Enumerable.Empty<string>()).ToList();
            string id = "req" + (++counter);
            FBStandIn.Requests.Add(new FBStandIn.AppRequest { Id = id, Message = message, To = toList });
            Log("AppRequest " + id + " \"" + message + "\" to [" + string.Join(",", toList) + "]");
            var d = new Dictionary<string, object> { { "request", id }, { "to", string.Join(",", toList) } };
            var r = StandInResult.Ok(d);
            r.RequestID = id;
            r.To = toList;
            callback?.Invoke(r);
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Shared("ShareLink", contentURL, callback);
        }

        public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "", string linkDescription = "", Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
        {
            Shared("FeedShare", link, callback);
        }

        /// <summary>
        /// Shares also succeed at once with no dialog and keep only the link. Titles, descriptions,
        /// pictures and the target id are dropped.
        /// </summary>
        static void Shared(string kind, Uri link, FacebookDelegate<IShareResult> callback)
        {
            string id = "post" + (++counter);
            FBStandIn.Shares.Add(new FBStandIn.Share { Id = id, Kind = kind, Link = link?.ToString() });
            Log(kind + " " + id + " " + link);
            var r = StandInResult.Ok(new Dictionary<string, object> { { "id", id }, { "postId", id } });
            r.PostId = id;
            callback?.Invoke(r);
        }

        /// <summary>
        /// App events and purchases are only recorded in FBStandIn.Events and the log; nothing is
        /// sent anywhere, unlike the real SDK.
        /// </summary>
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            string line = logEvent + (valueToSum.HasValue ? " value=" + valueToSum.Value : "") + (parameters != null && parameters.Count > 0 ? " " + Json.Serialize(parameters) : "");
            FBStandIn.Events.Add(line);
            Log("AppEvent " + line);
        }

        public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
        {
            string line = "purchase " + logPurchase + " " + currency + (parameters != null && parameters.Count > 0 ? " " + Json.Serialize(parameters) : "");
            FBStandIn.Events.Add(line);
            Log("AppEvent " + line);
        }
    }
}

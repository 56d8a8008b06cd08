// Stand-in for Google Play Games (GooglePlayGames.PlayGamesPlatform, GooglePlayGames.BasicApi): sign-in succeeds as a stand-in player; reported scores are kept per board and user (best kept) beside the other players of PlayGames/Data/players.json, and loaded back ranked, best first (rank 1-based).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StandInServices;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardStart { TopScores = 1, PlayerCentered = 2 }
    public enum LeaderboardCollection { Public = 1, Social = 2 }
    public enum LeaderboardTimeSpan { Daily = 1, Weekly = 2, AllTime = 3 }
    public enum ResponseStatus { Success = 1, SuccessWithStale = 2, LicenseCheckFailed = -1, InternalError = -2, NotAuthorized = -3, VersionUpdateRequired = -4, Timeout = -5 }

    public class LeaderboardScoreData
    {
        public string Id { get; internal set; }
        public ResponseStatus Status { get; internal set; }
        public bool Valid => Status == ResponseStatus.Success || Status == ResponseStatus.SuccessWithStale;
        public ulong ApproximateCount { get; internal set; }
        public string Title { get; internal set; }
        public IScore PlayerScore { get; internal set; }
        public IScore[] Scores { get; internal set; } = new IScore[0];
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesUserProfile : IUserProfile
    {
        public string userName { get; internal set; }
        public string id { get; internal set; }
        public bool isFriend => false;
        public UserState state => UserState.Online;
    }

    public class PlayGamesScore : IScore
    {
        public string leaderboardID { get; set; }
        public long value { get; set; }
        public DateTime date { get; internal set; }
        public string formattedValue => value.ToString();
        public string userID { get; internal set; }
        public int rank { get; internal set; }
        public void ReportScore(Action<bool> callback) { PlayGamesPlatform.Instance.ReportScore(value, leaderboardID, callback); }
    }

    public class PlayGamesLocalUser : PlayGamesUserProfile, ILocalUser
    {
        internal bool signedIn;
        public bool authenticated => signedIn;
        public bool underage => false;
        public void Authenticate(Action<bool> callback) { Authenticate((ok, msg) => callback?.Invoke(ok)); }
        public void Authenticate(Action<bool, string> callback)
        {
            signedIn = true;
            ServiceHub.Log("PlayGames", "signed in as " + userName);
            callback?.Invoke(true, null);
        }
    }

    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance;
        static PlayGamesPlatform() { ServiceHub.OnReset(() => instance = null); }
        public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());

        readonly PlayGamesLocalUser user = new PlayGamesLocalUser { id = "g000000001", userName = "Stand-in Player" };
        readonly Dictionary<string, string> names = new Dictionary<string, string>();
        /// <summary>board id -> user id -> (best score, when reported).</summary>
        readonly Dictionary<string, Dictionary<string, KeyValuePair<long, DateTime>>> boards = new Dictionary<string, Dictionary<string, KeyValuePair<long, DateTime>>>();

        PlayGamesPlatform()
        {
            names[user.id] = user.userName;
            string path = ServiceHub.DataPath("PlayGames", "players.json");
            if (!File.Exists(path) || !(Facebook.MiniJSON.Json.Deserialize(File.ReadAllText(path)) is Dictionary<string, object> d)) return;
            if (d.TryGetValue("players", out var p) && p is List<object> players)
                foreach (Dictionary<string, object> row in players) names[(string)row["id"]] = (string)row["name"];
            if (d.TryGetValue("scores", out var s) && s is Dictionary<string, object> scores)
                foreach (var board in scores)
                    foreach (var kv in (Dictionary<string, object>)board.Value)
                        Put(board.Key, kv.Key, Convert.ToInt64(kv.Value), DateTime.MinValue);
        }

        public ILocalUser localUser => user;

        public bool IsAuthenticated() { return user.signedIn; }
        public string GetUserId() { return user.signedIn ? user.id : "0"; }

        public void SignOut()
        {
            user.signedIn = false;
            ServiceHub.Log("PlayGames", "signed out");
        }

        void Put(string board, string userId, long score, DateTime when)
        {
            if (!boards.TryGetValue(board ?? string.Empty, out var b)) boards[board ?? string.Empty] = b = new Dictionary<string, KeyValuePair<long, DateTime>>();
            if (!b.TryGetValue(userId, out var old) || score > old.Key) b[userId] = new KeyValuePair<long, DateTime>(score, when);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.signedIn) { ServiceHub.Log("PlayGames", "score " + score + " on " + board + " refused (not signed in)"); callback?.Invoke(false); return; }
            Put(board, user.id, score, DateTime.UtcNow);
            ServiceHub.Log("PlayGames", "score " + score + " reported on " + board);
            callback?.Invoke(true);
        }

        /// <summary>The board ranked best first; rank is 1-based, equal values keep report order.</summary>
        public List<IScore> StandInRanked(string board)
        {
            var list = new List<IScore>();
            if (!boards.TryGetValue(board ?? string.Empty, out var b)) return list;
            int rank = 0;
            foreach (var kv in b.OrderByDescending(e => e.Value.Key).ThenBy(e => e.Value.Value))
                list.Add(new PlayGamesScore { leaderboardID = board, userID = kv.Key, value = kv.Value.Key, date = kv.Value.Value, rank = ++rank });
            return list;
        }

        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            var data = new LeaderboardScoreData { Id = leaderboardId, Title = leaderboardId };
            if (!user.signedIn) { data.Status = ResponseStatus.NotAuthorized; callback?.Invoke(data); return; }
            var ranked = StandInRanked(leaderboardId);
            data.Status = ResponseStatus.Success;
            data.ApproximateCount = (ulong)ranked.Count;
            data.PlayerScore = ranked.FirstOrDefault(s => s.userID == user.id);
            int first = 0;
            if (start == LeaderboardStart.PlayerCentered && data.PlayerScore != null)
                first = Math.Max(0, Math.Min(data.PlayerScore.rank - 1 - rowCount / 2, ranked.Count - rowCount));
            data.Scores = ranked.Skip(first).Take(Math.Max(0, rowCount)).ToArray();
            ServiceHub.Log("PlayGames", "scores loaded " + leaderboardId + " " + start + " " + data.Scores.Length + " rows");
            callback?.Invoke(data);
        }

        public void LoadUsers(string[] userIds, Action<IUserProfile[]> callback)
        {
            var found = (userIds ?? new string[0]).Where(id => id != null && names.ContainsKey(id))
                .Select(id => (IUserProfile)new PlayGamesUserProfile { id = id, userName = names[id] }).ToArray();
            callback?.Invoke(found);
        }
    }
}

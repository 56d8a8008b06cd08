/*
 * Wraps the Facebook SDK for login, the app's score board, friend invites, link sharing and app
 * events. Login and sharing initialize the SDK first and call themselves again from the init
 * callback, and inviting prompts login first and retries once logged in; app events are dropped
 * until the SDK is initialized. A successful login starts the scores request, whose reply refills
 * the shared ScoreEntry list later, so the list is only current after that callback. The instance
 * methods run on one FBLogin kept in a static field.
 */
using System;
using System.Collections.Generic;
using Facebook.MiniJSON;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Facebook wrapper of the ad layer and the demo screen: login, the app's score board, friend invites,
/// feed share and app events. One instance, found in the scene or made on first use.
/// </summary>
public class FBLogin : MonoBehaviour
{
    /// <summary>
    /// The Graph request QueryScores sends; its fields are the ones it reads back.
    /// </summary>
    private const string SCORES_QUERY = "/app/scores?fields=score,user.limit(20)";
    private const string INVITE_MESSAGE = "Come play this great game!";
    private static readonly Uri StoreUri = new Uri("https://play.google.com/store/apps/details?id=com.example.game");

    /// <summary>
    /// Set by the first FBLogin to wake or by GetInstace, whichever comes first.
    /// </summary>
    private static FBLogin instance;

    /// <summary>
    /// One row of the Facebook score board, filled after login.
    /// </summary>
    public class ScoreEntry
    {
        /// <summary>
        /// Shared by every caller; each successful scores reply clears and refills it.
        /// </summary>
        public static List<ScoreEntry> ScoreEntries = new List<ScoreEntry>();

        public string PlayerName;
        public int Score;
        public string PictureUrl;
    }

    public static FBLogin GetInstace()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<FBLogin>();
            if (instance == null)
            {
                GameObject go = new GameObject("FBLogin");
                instance = go.AddComponent<FBLogin>();
                // Only a made instance survives scene loads; one found in a scene goes with that
                // scene, and since Unity's == treats a destroyed object as null, the next call
                // finds or makes another.
                DontDestroyOnLoad(go);
            }
        }
        return instance;
    }

    private void Awake()
    {
        // A later FBLogin leaves the kept instance in place and is not destroyed.
        if (instance == null)
            instance = this;
    }

    /// <summary>
    /// Logs in (initializing the SDK first when needed), then loads the score board; onDone gets
    /// whether the user is logged in.
    /// </summary>
    public void PromptForFBLogin(Action<bool> onDone)
    {
        if (!FB.IsInitialized)
        {
            // Init calls back into this method, so login starts once the SDK is ready.
            FB.Init(() => PromptForFBLogin(onDone));
            return;
        }
        FB.LogInWithReadPermissions(new List<string>() { "public_profile", "user_friends" }, delegate (ILoginResult result)
        {
            // Scores load only after a successful login, while onDone is told the login state also
            // when the user cancels or the login fails.
            if (FB.IsLoggedIn)
                QueryScores();
            if (onDone != null)
                onDone(FB.IsLoggedIn);
        });
    }

    /// <summary>
    /// Reloads ScoreEntry.ScoreEntries from the app's scores.
    /// </summary>
    public void QueryScores()
    {
        FB.API(SCORES_QUERY, HttpMethod.GET, delegate (IGraphResult result)
        {
            if (result.Error != null && result.Error.Length > 0)
            {
                // On error the previous rows are kept.
                Debug.Log("FBLogin: scores failed: " + result.Error);
                return;
            }
            // Cleared before parsing, so a reply without a data list leaves the board empty.
            ScoreEntry.ScoreEntries.Clear();
            var dict = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
            if (dict == null || !dict.ContainsKey("data"))
                return;
            foreach (object item in dict["data"] as List<object> ?? new List<object>())
            {
                var row = item as Dictionary<string, object>;
                if (row == null)
                    continue;
                var user = row.ContainsKey("user") ? row["user"] as Dictionary<string, object> : null;
                // A row without a user id still gets an entry; its picture URL then lacks the id.
                string id = user != null && user.ContainsKey("id") ? Convert.ToString(user["id"]) : string.Empty;
                ScoreEntry.ScoreEntries.Add(new ScoreEntry
                {
                    PlayerName = user != null && user.ContainsKey("name") ? Convert.ToString(user["name"]) : string.Empty,
                    Score = row.ContainsKey("score") ? Convert.ToInt32(row["score"]) : 0,
                    PictureUrl = "https://graph.facebook.com/" + id + "/picture?width=80&height=80"
                });
            }
        });
    }

    public static void CallFBInviteFriend()
    {
        if (!FB.IsLoggedIn)
        {
            // Login comes first; the invite is retried only if it succeeds.
            GetInstace().PromptForFBLogin(loggedIn => { if (loggedIn) CallFBInviteFriend(); });
            return;
        }
        FB.AppRequest(INVITE_MESSAGE, null, null, null, null, null, null, delegate (IAppRequestResult result)
        {
            Debug.Log("FBLogin: invite " + (result.Error ?? "sent"));
        });
    }

    public static void ShareFeedFB()
    {
        if (!FB.IsInitialized)
        {
            FB.Init(ShareFeedFB);
            return;
        }
        FB.ShareLink(StoreUri, null, null, null, delegate (IShareResult result)
        {
            Debug.Log("FBLogin: share " + (result.Error ?? "done"));
        });
    }

    public static void CallLogAppEvent()
    {
        LogAppEvent("fb_mobile_tutorial_completion");
    }

    public static void LogLevelEvent()
    {
        LogAppEvent("fb_mobile_level_achieved");
    }

    public static void LogAnalyticsEvent()
    {
        LogAppEvent("fb_mobile_content_view");
    }

    public static void LogCustomEvent()
    {
        LogAppEvent("custom_event");
    }

    private static void LogAppEvent(string name)
    {
        // Events sent before the SDK is initialized are dropped.
        if (FB.IsInitialized)
            FB.LogAppEvent(name);
    }
}

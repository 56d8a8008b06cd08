/*
 * Keeps one persistent object that signs the player into Google Play Games and reads and writes
 * two leaderboards, one for each game mode. LoadScore makes sure the user is signed in, submits
 * the stored total highscore, and fetches the top ten entries. When the player ranks below those
 * ten, it adds entries from a page centred on the player. BuildEntries then turns user ids into
 * display names and passes PlayerRecord rows to the caller's callback, and a null array means
 * sign-in or loading failed.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class LeaderboardManager : MonoBehaviour
{
    private const string CampaignLeaderboardId = "YOUR_CAMPAIGN_LEADERBOARD_ID";
    private const string EndlessLeaderboardId = "YOUR_ENDLESS_LEADERBOARD_ID";

    public static LeaderboardManager Instance = null;

    /// <summary>
    /// The first instance becomes the shared Instance, survives scene loads and starts a sign-in
    /// attempt; any later copy destroys its own GameObject, so only one stays.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            PlayGamesPlatform.Instance.localUser.Authenticate(delegate (bool success)
            {
            });
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    private void BuildEntries(IScore[] scores, Action<PlayerRecord[]> onLoaded)
    {
        string[] array = new string[scores.Length];
        for (int i = 0; i < scores.Length; i++)
        {
            IScore iScore = scores[i];
            array[i] = iScore.userID;
        }
        // The records array is filled inside the LoadUsers callback at the same index as each
        // score, so onLoaded gets rows in the order the scores arrived.
        PlayerRecord[] records = new PlayerRecord[scores.Length];
        PlayGamesPlatform.Instance.LoadUsers(array, delegate(IUserProfile[] profiles)
        {
            for (int i = 0; i < scores.Length; i++)
            {
                IScore iScore2 = scores[i];
                PlayerRecord record = new PlayerRecord();
                // A score whose user has no loaded profile shows its raw user id as the name.
                IUserProfile iUserProfile = FindProfile(profiles, iScore2.userID);
                if (iUserProfile != null)
                {
                    record.Name = iUserProfile.userName;
                }
                else
                {
                    record.Name = iScore2.userID;
                }
                record.Amount = iScore2.value;
                record.Level = iScore2.rank;
                // This is true only for the row whose user id matches the signed-in player.
                record.IsUnlocked = (PlayGamesPlatform.Instance.GetUserId() == iScore2.userID);
                records[i] = record;
            }
            onLoaded(records);
        });
    }

    public void LoadScore(GameMode gameMode, Action<PlayerRecord[]> onLoaded)
    {
        if (PlayGamesPlatform.Instance.IsAuthenticated())
        {
            // Each load first submits the stored total highscore to the mode's leaderboard.
            ReportScore(gameMode, PlayerProgress.GetTotalHighscore());
            PlayGamesPlatform.Instance.LoadScores(GetLeaderboardId(gameMode), LeaderboardStart.TopScores, 10, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, delegate (LeaderboardScoreData topData)
            {
                if (topData.Status != ResponseStatus.Success && topData.Status != ResponseStatus.SuccessWithStale)
                {
                    onLoaded(null);
                    return;
                }
                // For example, a player at rank 37 is missing from the top-ten page, so a
                // five-entry page centred on them is fetched.
                if (topData.PlayerScore.rank > 10)
                {
                    PlayGamesPlatform.Instance.LoadScores(GetLeaderboardId(gameMode), LeaderboardStart.PlayerCentered, 5, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, delegate (LeaderboardScoreData nearbyData)
                    {
                        if (nearbyData.Status != ResponseStatus.Success && nearbyData.Status != ResponseStatus.SuccessWithStale)
                        {
                            // If the nearby page fails, the top ten are still returned rather than
                            // null.
                            BuildEntries(topData.Scores, onLoaded);
                            return;
                        }
                        List<IScore> list = new List<IScore>(topData.Scores);
                        IScore[] scores = nearbyData.Scores;
                        foreach (IScore iScore in scores)
                        {
                            // Only ranks above 10 are added, so an overlapping page adds no
                            // duplicates: for a player at rank 12 the page holds ranks 10 to 14,
                            // rank 10 is skipped, and 11 to 14 are added.
                            if (iScore.rank > 10)
                            {
                                list.Add(iScore);
                            }
                        }
                        BuildEntries(list.ToArray(), onLoaded);
                    });
                }
                else
                {
                    BuildEntries(topData.Scores, onLoaded);
                }
            });
        }
        else
        {
            // When not signed in, sign-in runs first. On success the method calls itself and now
            // takes the signed-in branch; on failure it signs out and passes null.
            PlayGamesPlatform.Instance.localUser.Authenticate(delegate (bool success)
            {
                if (success)
                {
                    ReportScore(gameMode, PlayerProgress.GetTotalHighscore());
                    LoadScore(gameMode, onLoaded);
                }
                else
                {
                    PlayGamesPlatform.Instance.SignOut();
                    onLoaded(null);
                }
            });
        }
    }

    /// <summary>
    /// Linear search by id that returns null when no profile matches.
    /// </summary>
    private IUserProfile FindProfile(IUserProfile[] profiles, string userId)
    {
        foreach (IUserProfile iUserProfile in profiles)
        {
            if (iUserProfile.id == userId)
            {
                return iUserProfile;
            }
        }
        return null;
    }

    public void ReportScore(GameMode gameMode, double score)
    {
        // The long cast truncates the score, so 1234.9 is reported as 1234.
        PlayGamesPlatform.Instance.ReportScore((long)score, GetLeaderboardId(gameMode), delegate (bool success)
        {
        });
    }

    /// <summary>
    /// Maps Campaign and Endless to their leaderboard ids; both reporting and loading use it.
    /// </summary>
    private string GetLeaderboardId(GameMode gameMode)
    {
        switch (gameMode)
        {
            case GameMode.Campaign:
                return CampaignLeaderboardId;
            case GameMode.Endless:
                return EndlessLeaderboardId;
            default:
                return string.Empty;
        }
    }
}

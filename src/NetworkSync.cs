/*
 * Keeps a Unix-millisecond clock and the player's online play time, advancing both every frame.
 * When the app resumes, the clock is corrected from a web timestamp service. When the clock is at
 * least a day past the last login, the player's daily counters are reset, the login streak is
 * updated, and events are published. It also unlocks online gifts in order as the online time
 * reaches each gift's threshold. Persisted values from PlayerProgress are loaded in OnCreated, and
 * the online time is written back on pause, on resume and on destroy.
 */
using UnityEngine;
using UnityEngine.Networking;
using Firebase.Messaging;
using System;

/// <summary>
/// Shape of the timestamp response that JsonUtility fills from the JSON "timestamp" field.
/// </summary>
[Serializable]
public class NetworkClock
{
    public double timestamp;
}

public class NetworkSync : Singleton<NetworkSync>
{
    private const string uri = "https://timestamp-service.example/timestamp";


    [HideInInspector]
    public double currentTime = StageValidator.DateTimeToUnixMilliseconds(DateTime.UtcNow);
    /// <summary>
    /// While true, Update still advances both clocks but skips the day-rollover and online-gift
    /// checks.
    /// </summary>
    public bool isPlaying = false;

    /// <summary>
    /// Blocks overlapping requests and is cleared on both success and error, so each resume can try
    /// again.
    /// </summary>
    private bool gotTimeStamp = false;

    /// <summary>
    /// Index of the next online gift not yet reached.
    /// </summary>
    private int onlineIdx = 0;
    public double onlineTime;
    private double dailyTime;

    private bool fromPause;

    public override void OnCreated()
    {
        base.OnCreated();


        currentTime = StageValidator.DateTimeToUnixMilliseconds(DateTime.UtcNow);
        onlineTime = PlayerProgress.PlayerOnlineTime;
        onlineIdx = PlayerProgress.PlayerMaxOnlineReward;
        dailyTime = PlayerProgress.LastLogin;
    }

    private void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            StartGetTimeStamp();
            // Makes the next Update skip adding its frame delta to onlineTime.
            fromPause = true;
        }

        PlayerProgress.PlayerOnlineTime = onlineTime;
    }

    void Update()
    {
        currentTime += Time.unscaledDeltaTime * 1000;
        if (!fromPause)
        {
            onlineTime += Time.unscaledDeltaTime * 1000;
        }
        
        else
        {
            fromPause = false;
        }

        if (isPlaying)
        {
            return;
        }

        // A value of -1 means no login was recorded, so the streak starts at day 1.
        if (dailyTime == -1)
        {
            PlayerProgress.LastLogin = currentTime;
            dailyTime = currentTime;
            PlayerProgress.LoginDay = 1;
            PlayerProgress.ReceivedLoginReward = 0;
            ResetDaily();
        }
        else
        {
            double daysBetween = StageValidator.DaysBetween(currentTime, dailyTime);
            if (daysBetween >= 1)
            {
                PlayerProgress.LastLogin = currentTime;
                dailyTime = currentTime;
                ResetDaily();

                // A gap of at least one day but under two continues the streak; two days or more
                // restarts it at day 1.
                if (daysBetween < 2)
                {
                    PlayerProgress.LoginDay = PlayerProgress.LoginDay + 1;
                    // Wraps the streak after the last gift: with 7 gifts, day 8 becomes day 1.
                    if (PlayerProgress.LoginDay > DataManager.Instance.dailyGifts.Length)
                    {
                        PlayerProgress.LoginDay = 1;
                        PlayerProgress.ReceivedLoginReward = 0;
                    }
                }
                else
                {
                    PlayerProgress.LoginDay = 1;
                    PlayerProgress.ReceivedLoginReward = 0;
                }

                LazySingleton<EventBus>.Instance.Publish(GameEvent.OnPlayerDailyRewardArchieved, null);
            }
        }

        if (onlineIdx >= DataManager.Instance.onlineGifts.Length)
        {
            return;
        }

        // At most one gift unlocks per frame, so passing several thresholds at once unlocks them
        // over the following frames.
        if (onlineTime >= DataManager.Instance.onlineGifts[onlineIdx].milisec)
        {
            onlineIdx = onlineIdx + 1;
            PlayerProgress.PlayerMaxOnlineReward = onlineIdx;
            LazySingleton<EventBus>.Instance.Publish(GameEvent.OnPlayerOnlineRewardArchieved, null);
        }
    }

    public void OnDestroy()
    {
        PlayerProgress.PlayerOnlineTime = onlineTime;
    }

    private void StartGetTimeStamp()
    {
        if (gotTimeStamp)
        {
            return;
        }
        gotTimeStamp = true;
        WebRequestQueue.Get(this, uri, OnTimeStampReceived, OnWebRequestError);
    }

    private void ResetDaily()
    {
        PlayerProgress.PlayerOnlineTime = 0;
        PlayerProgress.PlayerMaxOnlineReward = 0;
        PlayerProgress.PlayerReceivedOnlineReward = new int[0];
        PlayerProgress.PlayerWinCount = 0;
        PlayerProgress.PlayerReceivedWinGift = 0;
        PlayerProgress.DailyBuyGold = false;
        PlayerProgress.DailyBuyDiamond = false;
        PlayerProgress.DailyBuyEnergy = false;
        PlayerProgress.DailyInviteFriends = new string[0];
        // Reloads the in-memory counters from the values just reset, so online tracking restarts
        // at zero.
        onlineTime = PlayerProgress.PlayerOnlineTime;
        onlineIdx = PlayerProgress.PlayerMaxOnlineReward;
        LazySingleton<EventBus>.Instance.Publish(GameEvent.OnPlayerOnlineRewardReceived, null);
        LazySingleton<EventBus>.Instance.Publish(GameEvent.OnPlayerDailyRewardReceived, null);
        LazySingleton<EventBus>.Instance.Publish(GameEvent.OnNewDay, null);
    }

    void OnTimeStampReceived(string jsonString)
    {
        var networkClock = JsonUtility.FromJson<NetworkClock>(jsonString);
        // Update keeps advancing the clock from this server value.
        currentTime = networkClock.timestamp;
        gotTimeStamp = false;
    }

    void OnWebRequestError(long httpStatus, string error)
    {
        //This is a desperate try so if error, try to solve at next activity
        gotTimeStamp = false;
    }
}

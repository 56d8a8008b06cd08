/*
 * Shows or hides a gift indicator: Awake sets it from saved progress, then two event-bus handlers
 * update it, and OnDestroy drops both subscriptions.
 */
using UnityEngine;
using DG.Tweening;

public class DailyGiftController : MonoBehaviour
{
    public GameObject indicatorObject;

    void Awake()
    {
        LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnPlayerDailyRewardArchieved, ON_PLAYER_DAILY_REWARD_ARCHIEVED);
        LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnPlayerDailyRewardReceived, ON_PLAYER_DAILY_REWARD_RECEIVED);
        // Shown at start only while claimed rewards trail the login day, e.g. 2 < 3; otherwise its
        // scene state stays.
        if (PlayerProgress.ReceivedLoginReward < PlayerProgress.LoginDay)
        {
            indicatorObject.SetActive(true);
        }
    }

    void ON_PLAYER_DAILY_REWARD_ARCHIEVED(object data)
    {
        indicatorObject.SetActive(true);
    }

    void OnDestroy()
    {
        LazySingleton<EventBus>.Instance.Unsubscribe(GameEvent.OnPlayerDailyRewardArchieved, ON_PLAYER_DAILY_REWARD_ARCHIEVED);
        LazySingleton<EventBus>.Instance.Unsubscribe(GameEvent.OnPlayerDailyRewardReceived, ON_PLAYER_DAILY_REWARD_RECEIVED);
    }

    void ON_PLAYER_DAILY_REWARD_RECEIVED(object data)
    {
        // Hides only once claims reach the login day, so claiming one of several pending rewards
        // keeps it shown.
        if (PlayerProgress.ReceivedLoginReward >= PlayerProgress.LoginDay)
        {
            indicatorObject.SetActive(false);
        }
    }
}

/*
 * Keeps an indicator visible while any of today's daily quests meets its activation threshold,
 * rechecking at start and whenever a quest reward is received or the quests reset.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DailyQuestCheck : MonoBehaviour
{
    public GameObject indicator;

    // Start is called before the first frame update
    void Start()
    {
        // Hidden first so it stays off when no quest qualifies or the list is empty; the first
        // qualifying quest turns it on and ends the scan.
        indicator.SetActive(false);
        foreach (DailyQuest item in Singleton<DailyQuestManager>.Instance.TodaysQuests)
        {
            if (item.MeetsActivationThreshold())
            {
                indicator.SetActive(true);
                break;
            }
        }

        LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnPlayerDailyQuestRewardReceived, OnDailyQuestChanged);
        LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnPlayerDailyQuestReset, OnDailyQuestChanged);
    }

    private void OnDestroy()
    {
        // Removes the two handlers added in Start, using the same event types.
        LazySingleton<EventBus>.Instance.Unsubscribe(GameEvent.OnPlayerDailyQuestRewardReceived, OnDailyQuestChanged);
        LazySingleton<EventBus>.Instance.Unsubscribe(GameEvent.OnPlayerDailyQuestReset, OnDailyQuestChanged);
    }

    private void OnDailyQuestChanged(object param)
    {
        // Repeats the Start check; the event parameter is ignored.
        indicator.SetActive(false);
        foreach (DailyQuest item in Singleton<DailyQuestManager>.Instance.TodaysQuests)
        {
            if (item.MeetsActivationThreshold())
            {
                indicator.SetActive(true);
                break;
            }
        }
    }
}

/*
 * Builds the daily quest list: it clears the container, sorts today's quests by weight and spawns
 * one item per quest. Each item's button claims that quest, publishes a reward event and rebuilds
 * the list. A coroutine updates a countdown to midnight once per real second. Rebuilding the list
 * restarts the countdown, and unviewing stops it. While the controller is enabled, a new-day event
 * clears and rebuilds the view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyQuestSceneController : MonoBehaviour
{
    #region Public Variables
    public GameObject itemContainer;
    public DailyQuestItem itemPrefab;
    public Text countDownText;
    #endregion

    /// <summary>
    /// Holds the running countdown so it can be stopped before another starts; null when none is
    /// running.
    /// </summary>
    private Coroutine countDownRoutine;

    private void OnEnable()
    {
        LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnNewDay, Reset);
    }

    private void OnDisable()
    {
        LazySingleton<EventBus>.Instance.Unsubscribe(GameEvent.OnNewDay, Reset);
    }

    private void Reset(object data)
    {
        OnUnview();
        UpdateView();
    }

    public void UpdateView()
    {
        foreach (Transform child in itemContainer.transform)
        {
            Destroy(child.gameObject);
        }
        // sort today's quests by weight so they are displayed nicely
        List<DailyQuest> quests = Singleton<DailyQuestManager>.Instance.TodaysQuests;
        // List.Sort works in place, so the list returned by the manager is reordered as well.
        quests.Sort((x, y) => x.weight.CompareTo(y.weight));

        // Add each quest to the quest log
        for (int i = quests.Count - 1; i >= 0; i--)
        {
            // Walking the list backwards adds the items from highest weight to lowest.
            DailyQuest thisQuest = quests[i];
            addQuest(thisQuest);
        }

        if (countDownRoutine != null)
        {
            StopCoroutine(countDownRoutine);
        }
        // Stopping the old coroutine first keeps two countdowns from writing to the same text.
        countDownRoutine = StartCoroutine(CountTime());
    }

    public void OnUnview()
    {
        foreach (Transform child in itemContainer.transform)
        {
            Destroy(child.gameObject);
        }
        if (countDownRoutine != null)
        {
            StopCoroutine(countDownRoutine);
            countDownRoutine = null;
        }
    }

    private void addQuest(DailyQuest q)
    {
        var item = Instantiate(itemPrefab);

        // Attach the new item to the container which will go into the quest log
        item.transform.SetParent(itemContainer.transform, false);

        // Use this item's setup method to give it the relevant variables
        item.UpdateView(q);

        // The lambda captures q, so each button claims its own quest.
        item.getButton.onClick.AddListener(() => getReward(q));
    }

    private void getReward(DailyQuest q)
    {
        q.ClaimAndGrantAll();
        LazySingleton<EventBus>.Instance.Publish(GameEvent.OnPlayerDailyQuestRewardReceived, null);
        UpdateView();
    }

    private IEnumerator CountTime()
    {
        // Remaining time is read once from the synced clock, then lowered by one each loop, so the
        // countdown doesn't re-sync until the view is rebuilt.
        double remainingSeconds = StageValidator.SecondsUntilMidnight(Singleton<NetworkSync>.Instance.currentTime);
        while (true)
        {
            countDownText.text = StageValidator.ToHourMinuteSecondString(remainingSeconds);

            yield return new WaitForSecondsRealtime(1f);

            remainingSeconds = remainingSeconds - 1d;
        }
    }
}

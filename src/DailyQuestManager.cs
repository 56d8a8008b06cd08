/*
 * Builds and caches today's quest list from quest indices saved in PlayerProgress, which point
 * into DataManager's dailyQuests array. The TodaysQuests getter rebuilds the cache when it is null
 * or empty, and first generates a new pick if no indices are saved. Between Start and OnDestroy,
 * every OnNewDay event runs GenerateNewQuests. That method resets each quest's rewarded record,
 * saves a new random pick, empties the cache and publishes OnPlayerDailyQuestReset.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class DailyQuestManager : Singleton<DailyQuestManager> {
    public int maxQuestEachDay = 5;
    List<DailyQuest> mDailyQuests;
    public List<DailyQuest> TodaysQuests {
        get {
            if (mDailyQuests == null || mDailyQuests.Count == 0) {
                mDailyQuests = new List<DailyQuest>();
                var questIndexs = PlayerProgress.TodayQuests;
                if (questIndexs.Length == 0) {
                    GenerateNewQuests(null);
                    questIndexs = PlayerProgress.TodayQuests;
                }
                foreach (var qi in questIndexs) {
                    // Saved indices past the end of dailyQuests are skipped, so a shorter array
                    // drops them instead of throwing.
                    if(qi< SingletonScriptableObject<DataManager>.Instance.dailyQuests.Length)
                        mDailyQuests.Add(SingletonScriptableObject<DataManager>.Instance.dailyQuests[qi]);
                }
            }
            return mDailyQuests;
        }
    }
    // Start is called before the first frame update
    void Start() {
        LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnNewDay, GenerateNewQuests);
    }
    public void OnDestroy() {
        LazySingleton<EventBus>.Instance.Unsubscribe(GameEvent.OnNewDay, GenerateNewQuests);
    }
    public void GenerateNewQuests(object param) {
        foreach (var q in SingletonScriptableObject<DataManager>.Instance.dailyQuests) {
            q.ClearRewardedRecordReset();
        }
        // Taking random question.
        var random = new System.Random();
        // Sorting 0..Length-1 by random keys and taking the first maxQuestEachDay gives distinct
        // indices: with 8 quests and the default 5, five of the eight are kept, and with 3 quests
        // all three are.
        PlayerProgress.TodayQuests = Enumerable.Range(0, SingletonScriptableObject<DataManager>.Instance.dailyQuests.Length)
                    // use the new random instance for each enumeration iteration
                    .OrderBy(i => random.Next())
                    .Take(maxQuestEachDay)
                    .ToArray();
        // An empty list is enough to invalidate the cache, because the getter rebuilds on Count ==
        // 0 as well as on null.
        mDailyQuests = new List<DailyQuest>();
        LazySingleton<EventBus>.Instance.Publish(GameEvent.OnPlayerDailyQuestReset, null);
    }
}

/*
 * Rebuilds an achievement list from the data manager's groups by clearing the container, sorting
 * the groups and spawning one item per group. Clicking an item resets that group's current
 * achievement, publishes a reward event and rebuilds the list.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;

public class AchievementsSceneController : MonoBehaviour {

    public GameObject itemContainer;
    public AchievementItem itemPrefab;

    /// <summary>
    /// Unity's Destroy is deferred to the end of the frame, so the children stay attached while
    /// this loop walks the transform.
    /// </summary>
    public void OnUnview() {
        foreach(Transform t in itemContainer.transform) {
            Destroy(t.gameObject);
        }
    }

    public void UpdateView() {
        foreach(Transform t in itemContainer.transform) {
            Destroy(t.gameObject);
        }

        List<AchievementGroup> itemsSorted = SingletonScriptableObject<DataManager>.Instance.achievements.ToList();
        // Claimable groups rank highest and done groups lowest; two groups of the same kind are
        // equal, so the comparer gives the same answer whichever one comes first.
        itemsSorted.Sort((xAchievementGroup, yAchievementGroup) => {
            if(xAchievementGroup.currentAchievement.CanUnlockByValue()) {
                return yAchievementGroup.currentAchievement.CanUnlockByValue() ? 0 : 1;
            }
            if(xAchievementGroup.isDone) {
                return yAchievementGroup.isDone ? 0 : -1;
            }
            if(yAchievementGroup.currentAchievement.CanUnlockByValue()) {
                return -1;
            }
            if(yAchievementGroup.isDone) {
                return 1;
            }
            return 0;
        });

        // The ascending sort puts done groups first and claimable groups last, so walking
        // backwards spawns claimable items at the top and done items at the bottom.
        for(int i = itemsSorted.Count - 1; i >= 0; i--) {

            AchievementGroup achievementGroup = itemsSorted[i];
            SpawnItem(achievementGroup);
        }
    }

    private void SpawnItem(AchievementGroup achievementGroup) {
        AchievementGroup achievementGroupCached = achievementGroup;

        AchievementItem achievementItem = Instantiate(itemPrefab);
        // Passing false keeps the prefab's local position, rotation and scale rather than its
        // world transform.
        achievementItem.transform.SetParent(itemContainer.transform, false);
        achievementItem.UpdateView(achievementGroupCached);
        achievementItem.getButton.onClick.AddListener(() => {
            OnAchievementItemClicked(achievementGroupCached);
        });
    }

    private void OnAchievementItemClicked(AchievementGroup achievementGroup) {
        // The reset comes before the rebuild, so the new sort sees the group's next achievement.
        achievementGroup.ResetCurrentAchievement();
        LazySingleton<EventBus>.Instance.Publish(GameEvent.OnPlayerAchievementRewardReceived, null);
        UpdateView();
    }
}

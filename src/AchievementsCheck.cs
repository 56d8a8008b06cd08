/*
 * Shows the indicator whenever any achievement group's current achievement can be unlocked. It
 * checks once at start and again after each achievement reward event.
 */
using UnityEngine;


public class AchievementsCheck : MonoBehaviour
{

    public GameObject indicator;



    private void OnAchievementRewardReceived(object data)
    {
		// Hiding first means the indicator ends visible only if the loop finds a match. An empty
		// achievements list leaves it hidden.
		indicator.SetActive(false);

        foreach (AchievementGroup achievement in SingletonScriptableObject<DataManager>.Instance.achievements)
        {
			if(achievement.currentAchievement.CanUnlockByValue())
			{
				indicator.SetActive(true);
				break;
			}
		}
    }

    private void Start()
    {
		indicator.SetActive(false);
		
        foreach (AchievementGroup achievement in SingletonScriptableObject<DataManager>.Instance.achievements)
        {
			if(achievement.currentAchievement.CanUnlockByValue())
			{
				indicator.SetActive(true);
				break;
			}
        }

		// Subscribes only after the initial check has set the indicator.
		LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnPlayerAchievementRewardReceived, OnAchievementRewardReceived);
		
    }

    private void OnDestroy()
    {
		// Removes the handler that Start added.
		LazySingleton<EventBus>.Instance.Unsubscribe(GameEvent.OnPlayerAchievementRewardReceived, OnAchievementRewardReceived);
    }
}

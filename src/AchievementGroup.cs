/*
 * Walks an ordered chain of achievements, caching the highest rewarded index as state to pick the
 * next achievement, completion and a sort weight.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Custom/Achievement Group")]
public class AchievementGroup : ScriptableObject
{
    [SerializeField] Achievement[] achievements;

    public int weight
    {
        get
        {
            if (currentAchievement.CanUnlockByValue())
                return 100;
            else if (isDone)
                return -100;
            else
                return 0;
        }
    }

    /// <summary>
    /// Clamps state to [-1, Length-2], then adds one: with 3 achievements, state -1 gives index 0
    /// and state 2 gives the last, index 2.
    /// </summary>
    public Achievement currentAchievement => achievements[Mathf.Max(-1, Mathf.Min(state, achievements.Length - 2)) + 1];
    public bool isDone => state >= achievements.Length - 1;

    /// <summary>
    /// int.MinValue marks the cache as not yet computed.
    /// </summary>
    int _state = int.MinValue;
    private int state
    {
        get
        {
            if (_state > int.MinValue)
                return _state;

            for (int i = achievements.Length - 1; i >= 0; --i)
            {
                if (achievements[i].rewarded)
                {
                    _state = i;
                    return i;
                }
            }

            _state = -1;
            return -1;
        }
    }

    public void ResetCurrentAchievement()
    {
        currentAchievement.ClaimEachAfterReward();
        // Clears the cache so the next read rescans the rewarded flags.
        _state = int.MinValue;
    }
}

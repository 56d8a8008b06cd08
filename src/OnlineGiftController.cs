/*
 * Shows or hides an indicator object for online rewards: an achieved-reward event turns it on,
 * while startup and each received-reward event recheck progress and leave it on only if some
 * reward slot below the maximum is still unclaimed.
 */
using UnityEngine;

public class OnlineGiftController : MonoBehaviour
{
    public GameObject indicatorObject;

    void Awake()
    {
        LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnPlayerOnlineRewardArchieved, ArchieveReward);
        LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnPlayerOnlineRewardReceived, ReceiveReward);
        // Runs the check once at startup, so the indicator matches stored progress before any
        // event arrives.
        ReceiveReward(null);
    }

    void OnDestroy()
    {
        LazySingleton<EventBus>.Instance.Unsubscribe(GameEvent.OnPlayerOnlineRewardArchieved, ArchieveReward);
        LazySingleton<EventBus>.Instance.Unsubscribe(GameEvent.OnPlayerOnlineRewardReceived, ReceiveReward);
    }

    private void ArchieveReward(object sender)
    {
        indicatorObject.SetActive(true);
    }

    void ReceiveReward(object sender)
    {
        bool hasAnything = false;

        for (int i = 0; i < PlayerProgress.PlayerMaxOnlineReward; i++)
        {
            // A zero entry counts as unclaimed; finding one is enough, so the loop stops early.
            if (PlayerProgress.PlayerReceivedOnlineReward[i] == 0)
            {
                hasAnything = true;
                break;
            }
        }

        indicatorObject.SetActive(hasAnything);
    }
}

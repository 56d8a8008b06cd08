/*
 * Shows one item per online gift in a container and rebuilds the whole list when the event bus
 * reports an online reward achieved or received. OnView subscribes and builds the list, and
 * OnUnview clears it and unsubscribes, so the two calls should be paired. An item's button grants
 * that gift's reward and marks its slot in the player's received array.
 */
using UnityEngine;

public class OnlineGiftPanel : MonoBehaviour
{
    public Transform itemContainer;

    public OnlineGiftItem itemPrefab;

    void CreateItem(int index)
    {
        OnlineGiftItem item = Instantiate(itemPrefab);
        item.UpdateView(DataManager.Instance.onlineGifts[index], index);
        item.gameObject.transform.SetParent(itemContainer, false);
        // index is this method's parameter, so each button's closure keeps its own slot number.
        item.getButton.onClick.AddListener(() =>
        {
            ReceiveOnlineReward(index);
        });
    }

    public void OnView()
    {
        LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnPlayerOnlineRewardArchieved, RefreshItems);
        LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnPlayerOnlineRewardReceived, RefreshItems);
        RefreshItems(null);
    }

    public void ReceiveOnlineReward(int index)
    {
        OnlineGift gift = DataManager.Instance.onlineGifts[index];
        PlayerProgress.AddCurrency(gift.reward, 1);
        int[] received = PlayerProgress.PlayerReceivedOnlineReward;
        // The slot is flagged as 1, and the array is then assigned back so the property setter
        // runs.
        received[index] = 1;
        PlayerProgress.PlayerReceivedOnlineReward = received;
    }

    public void OnUnview()
    {
        foreach (Transform child in itemContainer)
        {
            Destroy(child.gameObject);
        }
        LazySingleton<EventBus>.Instance.Unsubscribe(GameEvent.OnPlayerOnlineRewardArchieved, RefreshItems);
        LazySingleton<EventBus>.Instance.Unsubscribe(GameEvent.OnPlayerOnlineRewardReceived, RefreshItems);
    }

    /// <summary>
    /// The event data is ignored, and every call destroys and recreates all the items.
    /// </summary>
    void RefreshItems(object data)
    {
        foreach (Transform child in itemContainer)
        {
            Destroy(child.gameObject);
        }
        for (int index = 0; index < DataManager.Instance.onlineGifts.Length; index++)
        {
            CreateItem(index);
        }
    }
}

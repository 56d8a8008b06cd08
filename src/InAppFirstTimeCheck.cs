/*
 * Hides its game object once the PlayerProgress flag for the chosen currency is set. On enable, it
 * either deactivates at once because the flag is already true, or subscribes to that currency's
 * purchase event and deactivates when the event fires.
 */
using UnityEngine;

public class InAppFirstTimeCheck : MonoBehaviour
{
	public CurrencyType type;

	private void OnEnable()
	{
		switch (type)
		{
		case CurrencyType.Gold:
			if (!PlayerProgress.HasBuyGold)
			{
				LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnPurchaseGold, OnPurchased);
			}
			else
			{
				base.gameObject.SetActive(false);
			}
			break;
		case CurrencyType.Diamond:
			if (!PlayerProgress.HasBuyDiamond)
			{
				LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnPurchaseDiamond, OnPurchased);
			}
			else
			{
				base.gameObject.SetActive(false);
			}
			break;
		case CurrencyType.Energy:
			if (!PlayerProgress.HasBuyEnergy)
			{
				LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnPurchaseEnergy, OnPurchased);
			}
			else
			{
				base.gameObject.SetActive(false);
			}
			break;
		// Any other CurrencyType neither subscribes nor hides the object.
		default:
			break;
		}
	}

	/// <summary>
	/// Removes the handler from all three events, so it covers whichever one OnEnable subscribed.
	/// </summary>
	private void OnDisable()
	{
		LazySingleton<EventBus>.Instance.Unsubscribe(GameEvent.OnPurchaseGold, OnPurchased);
		LazySingleton<EventBus>.Instance.Unsubscribe(GameEvent.OnPurchaseDiamond, OnPurchased);
		LazySingleton<EventBus>.Instance.Unsubscribe(GameEvent.OnPurchaseEnergy, OnPurchased);
	}

	private void OnPurchased(object data)
	{
		// Deactivating runs OnDisable, which removes this handler.
		base.gameObject.SetActive(false);
	}
}

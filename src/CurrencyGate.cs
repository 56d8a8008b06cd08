/*
 * Checks whether the player holds enough of a currency and reports the outcome through a callback,
 * either at once or from a popup. When short, a per-currency daily flag chooses the popup: a
 * shortfall while the flag is unset shows the daily offer, and later ones show a not-enough popup
 * whose action opens the matching shop. Both popups are instantiated from prefabs held by
 * DataManager.
 */
using I2.Loc;
using System;
using UnityEngine;

public static class CurrencyGate
{
	public static void EnsureCurrencyAvailable(CurrencyType currency, int amount, SceneController sceneController, Action<bool> onResult)
	{
		int num = PlayerProgress.GetCurrency(currency);
		if (num < amount)
		{
			bool flag = false;
			switch (currency)
			{
			case CurrencyType.Gold:
				// The flag is set whether or not the offer is then bought, so the next shortfall
				// of the same currency goes to the not-enough popup.
				flag = !PlayerProgress.DailyBuyGold;
				PlayerProgress.DailyBuyGold = true;
				break;
			case CurrencyType.Diamond:
				flag = !PlayerProgress.DailyBuyDiamond;
				PlayerProgress.DailyBuyDiamond = true;
				break;
			case CurrencyType.Energy:
				flag = !PlayerProgress.DailyBuyEnergy;
				PlayerProgress.DailyBuyEnergy = true;
				break;
			// Any other currency keeps flag false and gets the not-enough popup with empty text
			// and no shop action.
			default:
				break;
			}
			if (flag)
			{
				CurrencyGate.ShowDailyOffer(currency, amount, onResult);
				return;
			}
			CurrencyGate.ShowNotEnoughPopup(currency, sceneController, onResult);
			return;
		}
		else
		{
			onResult(true);
		}
	}

	private static InfoPopup ShowNotEnoughPopup(CurrencyType currency, SceneController sceneController, Action<bool> onResult)
	{
		InfoPopup popup = UnityEngine.Object.Instantiate<InfoPopup>(SingletonScriptableObject<DataManager>.Instance.infoPopupPrefab);
		string text = string.Empty;
		Action action = null;
		switch (currency)
		{
		case CurrencyType.Gold:
			text = ScriptLocalization.not_enough_coin;
			action = delegate()
			{
				sceneController.QuickGoToScreen(ScreenType.GoldShop, true);
			};
			break;
		case CurrencyType.Diamond:
			text = ScriptLocalization.not_enough_gem;
			action = delegate()
			{
				sceneController.QuickGoToScreen(ScreenType.DiamondShop, true);
			};
			break;
		case CurrencyType.Energy:
			text = ScriptLocalization.not_enough_energy;
			action = delegate()
			{
				sceneController.QuickGoToScreen(ScreenType.EnergyShop, true);
			};
			break;
		default:
			break;
		}
		popup.Show(ScriptLocalization.oops, text, action, ScriptLocalization.buy.ToUpper(), delegate()
		{
			onResult(false);
		}, false);
		return popup;
	}

	private static DailyInAppPopup ShowDailyOffer(CurrencyType currency, int amount, Action<bool> onResult)
	{
		DailyInAppPopup dailyInAppPopup = UnityEngine.Object.Instantiate<DailyInAppPopup>(SingletonScriptableObject<DataManager>.Instance.dailyInAppPopupPrefab);
		dailyInAppPopup.Show(currency, amount, onResult);
		return dailyInAppPopup;
	}
}

/*
 * Serializable value pairing a CurrencyType with an integer amount.
 */
using UnityEngine;

[System.Serializable]
public struct GameCurrency {
	public CurrencyType type;
	public int value;

	public GameCurrency(CurrencyType type, int value){
		this.type = type;
		this.value = value;
	}
}

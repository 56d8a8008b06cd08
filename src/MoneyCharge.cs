/*
 * Charge adds a fixed 100000 of the configured currency type to player progress.
 */
using UnityEngine;

public class MoneyCharge : MonoBehaviour
{
	public CurrencyType type;

    public void Charge()
    {
        PlayerProgress.AddCurrency(new GameCurrency(this.type, 100000), 1);
    }
}

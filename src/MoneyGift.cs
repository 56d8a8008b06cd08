/*
 * Gift asset that grants a currency reward and shows its value in abbreviated form as the label.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Custom/Giftable/Money")]
public class MoneyGift : Giftable
{
	public Sprite thumbnail;

	public GameCurrency reward;

	public override Sprite GetIcon()
	{
		// With no thumbnail set, the icon falls back to the sprite held for the reward's currency
		// type.
		if (thumbnail == null)
		{
			return SingletonScriptableObject<DataManager>.Instance.currencySprites[reward.type];
		}
		return thumbnail;
	}

	public override void Claim()
	{
		PlayerProgress.AddCurrency(reward, 1);
	}

	public override string GetLabel()
	{
		return StageValidator.ToAbbreviatedString(reward.value);
	}
}

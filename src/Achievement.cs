/*
 * An asset describing one achievement: its value is the player's progress counter for its type,
 * which is tested against activationValue with the chosen operator. ClaimEachAfterReward stores a
 * rewarded flag under the title and claims every gift, and from then on CanUnlockByValue returns
 * false.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

[CreateAssetMenu(menuName = "Custom/Achievement")]
public class Achievement : ScriptableObject
{
	public string title;

	public AchievementType type;

	public ActivationOperator activationRule;

	public int activationValue;

	public Giftable[] giftBox;

	private Dictionary<string, object> parameters = new Dictionary<string, object>();

	public int value
	{
		get
		{
			// The counter is keyed by the enum name, so all achievements of one type share it; a
			// missing key reads as 0.
			return PlayerProgress.GetIntValue(type.ToString(), 0);
		}
	}

	public bool rewarded
	{
		get
		{
			// The key is the title, so two assets with equal titles share one rewarded state.
			return PlayerProgress.GetBoolValue(title, false);
		}
		set
		{
			PlayerProgress.SetBoolValue(title, value);
		}
	}

	public string description
	{
		get
		{
			string value = string.Empty;
			switch (type)
			{
			case AchievementType.KilledTotal:
				value = ScriptLocalization.achievement_kill;
				break;
			case AchievementType.CollectedGold:
				value = ScriptLocalization.achievement_collect_coin;
				break;
			case AchievementType.CollectedStar:
				value = ScriptLocalization.achievement_collect_star;
				break;
			case AchievementType.GotLevel:
				value = ScriptLocalization.achievement_complete;
				break;
			case AchievementType.MaxUpgrade:
				value = ScriptLocalization.achievement_upgrade;
				break;
			}
			// This fills the ACHIVE_VALUE placeholder set in OnEnable; a type without a case
			// yields an empty string.
			LocalizationManager.ApplyLocalizationParams(ref value, parameters);
			return value;
		}
	}

	public void ClaimEachAfterReward()
	{
		// The flag is set before the gifts, so it stays set even if a Claim call throws.
		rewarded = true;
		foreach (Giftable giftable in giftBox)
		{
			giftable.Claim();
		}
	}

	public bool CanUnlockByValue()
	{
		if (rewarded)
		{
			return false;
		}
		switch (activationRule)
		{
		case ActivationOperator.Greater:
			// For example, with activationValue 10, Greater unlocks at 11, while GreaterOrEqual
			// already unlocks at 10.
			if (value > activationValue)
			{
				return true;
			}
			break;
		case ActivationOperator.GreaterOrEqual:
			if (value >= activationValue)
			{
				return true;
			}
			break;
		case ActivationOperator.Less:
			if (value < activationValue)
			{
				return true;
			}
			break;
		case ActivationOperator.LessOrEqual:
			if (value <= activationValue)
			{
				return true;
			}
			break;
		case ActivationOperator.Equal:
			if (value == activationValue)
			{
				return true;
			}
			break;
		default:
			return false;
		}
		return false;
	}

	private void OnEnable()
	{
		// The text is captured when the asset is enabled, so later changes to activationValue show
		// only after the next enable.
		parameters["ACHIVE_VALUE"] = activationValue.ToString();
	}
}

/*
 * Mission asset that asks the player to destroy a share of the enemies.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Custom/Mission/Percent Killed")]
public class PercentKilledMission : Mission
{
	public float percentKilled;

	public override string GetDescription()
	{
		// percentKilled is a fraction, so 0.75 shows as 75%.
		return string.Format("Destroy <color=yellow>{0}%</color> enemies", percentKilled * 100f);
	}
}

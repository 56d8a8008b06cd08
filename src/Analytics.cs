/*
 * Defines integer-backed enums for the kinds of daily task and for one power-up kind, numbered
 * from zero.
 */
using UnityEngine;

#region Analytics
public enum DailyTaskType:int {
	DailyKilledEnemy=0, DailyKilledBoss, DailyCollectedGold,
	DailyMaxCombo, DailyPassedEasyStage,
	DailyPassedNormalStage, DailyPassedHardStage
}
public enum PowerUpType2:int {
	FullEnergy = 0
}
#endregion

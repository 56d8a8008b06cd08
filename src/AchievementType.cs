/*
 * Declares the achievement categories, plus a serializable record that holds a level's health and
 * damage deltas and a Mission value.
 */
using UnityEngine;
using System;

public enum AchievementType {
	KilledTotal=0, CollectedGold, CollectedStar, GotLevel, MaxUpgrade
}
[Serializable]
public struct LevelDifficulty {
	public float healthDelta;
	public float damageDelta;
	public Mission mission;
}

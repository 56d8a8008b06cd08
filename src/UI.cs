/*
 * Defines enums for screens, game modes, controls and flipping, a callback delegate that takes an
 * Airplane, and two interfaces. IGameFlow starts, finishes, pauses and refreshes combo and score;
 * ISlotProvider reports a slot count and each slot's RectTransform.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public enum ScreenType:int {
	None=0, PlaneShop, GoldShop, DiamondShop, EnergyShop, Rank, Map, EndlessPrepare
}
public enum GameMode { Campaign=0, Endless }
public enum ControlScheme { TouchControl = 0, SensorControl }
public enum FlipMode { None=0, FlipHorizontal, FlipVertical, FlipBoth }
[Flags]
public enum ResultFlags:long {
	None = 1,
	Pass = 2,
	Lose = 4,
	/// <summary>
	/// Both is Pass | Lose, that is 2 | 4 = 6, so test single results with a bitwise AND.
	/// </summary>
	Both = Pass | Lose
}
public delegate void AirplaneAction (Airplane plane);
public interface IGameFlow {
	void StartGame();
	void FinishGame(bool giveup);
	void PauseGame();
	void UpdateCombo();
	void UpdateScore();
}

public interface ISlotProvider {
	int GetSlotCount();
	RectTransform GetSlotTransform(int index);
}

/// <summary>
/// Keys of the EventBus. None is the sentinel that the bus ignores.
/// </summary>
public enum GameEvent : int {
	None = 0,
	OnNewDay,
	OnNewPopupShow,
	OnNewPopupHide,
	OnNextStepWalkthrough,
	OnPlayerAchievementRewardReceived,
	OnPlayerBoostSpeed,
	OnPlayerDailyQuestReset,
	OnPlayerDailyQuestRewardReceived,
	OnPlayerDailyRewardArchieved,
	OnPlayerDailyRewardReceived,
	OnPlayerDiamondChanged,
	OnPlayerEnergyChanged,
	OnPlayerGoldChanged,
	OnPlayerOnlineRewardArchieved,
	OnPlayerOnlineRewardReceived,
	OnPlayerPlaneChanged,
	OnPlayerPlaneStateChanged,
	OnPlayerPreItemAmmoChanged,
	OnPlayerPreItemHealthChanged,
	OnPlayerPreItemSkillChanged,
	OnPurchaseDiamond,
	OnPurchaseEnergy,
	OnPurchaseGold
}

/// <summary>
/// Serialized in assets as numbers, so the explicit values must stay as they are.
/// </summary>
public enum CurrencyType : int {
	Gold = 0,
	Diamond = 1,
	Energy = 2,
	PurpleMedal = 3,
	OrangeMedal = 4,
	RedMedal = 5
}

/// <summary>
/// The item an enemy drops. None (the default) drops nothing; Random picks one of the others by weight.
/// </summary>
public enum PowerUpType : int {
	None = 0,
	Health = 1,
	Shield = 2,
	Upgrade = 3,
	Super = 4,
	Boost = 5,
	Random = 6
}

/// <summary>
/// Keys of DataManager.defaultSounds; UI events pass them as ints, so the values must stay as they are.
/// </summary>
public enum SoundId : int {
	CoinCollected = 0,
	ItemCollected = 1,
	WinSound = 2,
	LoseSound = 3,
	MN_2_LOBBY = 4,
	ST_1_GAMPLAY = 5,
	ST_2_GAMEPLAY = 6,
	MSC_ARTIC_FLASH_DELAY = 7
}

/// <summary>
/// What a stage mission checks: total kills, share of kills, remaining health share, or a target.
/// </summary>
public enum StageMissionType : int {
	KillTotal = 0,
	KillPC = 1,
	HPPC = 2,
	Target = 3
}

/// <summary>
/// Key of DataManager.enviroments. No value is named in code; assets store the number.
/// </summary>
public enum StageBackground : int {
}

/// <summary>
/// How a progress value is compared with a threshold (achievements, daily quests).
/// </summary>
public enum ActivationOperator : int {
	Greater = 0,
	GreaterOrEqual = 1,
	Less = 2,
	LessOrEqual = 3,
	Equal = 4
}

/// <summary>
/// Where an enemy enters its path: at the first waypoint, or flying in from the top, left or right.
/// </summary>
public enum StagePathStartFrom : int {
	First = 0,
	Top = 1,
	Left = 2,
	Right = 3
}

/// <summary>
/// Banking of a plane while it follows its path.
/// </summary>
public enum StagePathRoll : int {
	None = 0,
	Left = 1,
	Right = 2
}

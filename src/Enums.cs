/// <summary>
/// Integer enums for unit kinds, shop packs, upgrade categories and platforms. The UpgradeCategory
/// values are powers of two, so each one takes its own bit.
/// </summary>
public enum UnitType : int {
	Unknown = 0,
	Player = 1,
	Enemy = 2,
	Boss = 3
}

public enum ShopPackType : int {
	StarterPack = 0,
	DailyGift = 1
}

public enum UpgradeCategory : int {
	Damange = 1,
	Health = 2,
	Skill = 4,
	Support = 8
}

public enum Platform : int {
	Android = 0,
	IOS = 1
}

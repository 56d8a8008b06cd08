using System;

/// <summary>
/// The gifts offered after a win, each with a weight for a weighted pick.
/// </summary>
[Serializable]
public class WeightedWinGiftGroup {
	public WeightedWinGift[] gifts;
}

[Serializable]
public class WeightedWinGift {
	public GameCurrency gift;
	public int weight = 1;
}

using System;

/// <summary>
/// Stats of one level of a player plane, and the price to reach it. bonusPoint is a percent.
/// </summary>
[Serializable]
public class PlaneLevel {
	public float healthPoint;
	public float attackPoint;
	public int bulletCount;
	public int bonusPoint;
	public GameCurrency price;
}

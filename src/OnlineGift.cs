/*
 * Asset pairing a currency reward with a double time value, milisec.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Custom/Online Gift")]
public class OnlineGift : ScriptableObject
{
	public double milisec;

	public GameCurrency reward;
}

/*
 * Asset for a playable plane: its prefab, thumbnail, skill details, skill price and per-level
 * data.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Custom/Player Plane")]
public class PlayerPlane : ScriptableObject
{
	public Player planePrefab;

	public Sprite thumb;

	public int skillActiveLevel;

	public Sprite skillSprite;

	public string skillDescription;

	public GameCurrency skillPrice;

	public PlaneLevel[] levels;
}

/*
 * Level asset made from the editor menu, grouping environment, enemy spawners, star requirement,
 * win gifts and missions.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Custom/Level")]
public class LevelData : ScriptableObject
{
    public LevelEnviroment levelEnviroment;

    public OrderedEnemySpawner[] spawners;

    public int starRequired;

    public GameCurrency[] winGifts;

    /// <summary>
    /// Starts as three null slots until mission assets are assigned.
    /// </summary>
    public Mission[] missions = new Mission[3];
}

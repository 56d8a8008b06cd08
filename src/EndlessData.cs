/*
 * Groups endless-mode stages into begin, middle and boss pools, with counts for the first two and
 * a level time step.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Custom/Endless")]
public class EndlessData : ScriptableObject {
    public int beginTotal = 1;
    public StageData[] beginLevels;
    public int middleTotal = 1;
    public StageData[] middleLevels;
    public StageData[] bossLevels;

    public float deltaLevelTime = 2;
}

/*
 * Mission asset that holds a boss spawner reference and returns a fixed description.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Custom/Mission/Target")]
public class TargetMission : Mission
{
    public BossSpawner targetSpawner;
    public override string GetDescription() {
        return "Beat the <color=yellow>BOSS</color>";
    }
}

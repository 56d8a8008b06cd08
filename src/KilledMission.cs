/*
 * Mission asset, created from the editor's asset menu, whose description asks for destroying
 * killedTotal enemies.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Custom/Mission/Killed")]
public class KilledMission : Mission
{
    public int killedTotal;

    public override string GetDescription()
    {
        // Rich-text color tags show the count in yellow, e.g. killedTotal 5 renders "Destroy 5
        // enemies".
        return string.Format("Destroy <color=yellow>{0}</color> enemies", killedTotal);
    }
}

/*
 * Mission asset whose description asks to survive above a health fraction, or just to pass the
 * stage.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Custom/Mission/Survival")]
public class SurvivalMission : Mission
{
    public float percentHP;
    public override string GetDescription() {
        if (percentHP <= 0f) {
            return "Pass stage";
        }
        // percentHP is a fraction, so 0.25 shows as 25%.
        return string.Format("Survive with <color=yellow>{0}%</color> health point", percentHP * 100f);
    }
}

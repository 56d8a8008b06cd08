/*
 * Mission asset whose description puts its time field in as a number of seconds.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Custom/Mission/Time")]
public class TimeMission : Mission
{
    public float time;
    public override string GetDescription() {
        return string.Format("Survive in <color=red>{0}</color> seconds", time);
    }
}

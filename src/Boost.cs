/*
 * Runs the base power-up effect, then boosts any target carrying a Player component.
 */
using UnityEngine;

public class Boost : PowerUp
{
    //BO PLAYER PAINDONGEN
    public override void Apply(GameObject target)
    {
        base.Apply(target);

        Player player = target.gameObject.GetComponent<Player>();
        // Targets without Player get only the base effect.
        if (player)
        {
            player.Boost();
        }
    }
}

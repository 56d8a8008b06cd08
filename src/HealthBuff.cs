/*
 * After the base disables the collider, Apply calls BuffHealth on the target's Player, if present.
 */
using UnityEngine;

public class HealthBuff : PowerUp {
    public override void Apply(GameObject target) {
        base.Apply(target);
        var player = target.gameObject.GetComponent<Player>();
        if ((bool)player) {
            player.BuffHealth();
        }
    }
}

/*
 * After the base disables the collider, Apply opens the target Player's shield, if present.
 */
using UnityEngine;

public class ShieldActivate : PowerUp {
    public override void Apply(GameObject target) {
        base.Apply(target);
        var player = target.gameObject.GetComponent<Player>();
        if ((bool)player) {
            player.OpenShield();
        }
    }

    public ShieldActivate() {
    }
}

/*
 * Forwards each particle hit to the target's HitObject method, unless the target is null.
 */
using UnityEngine;

public class ParticleCollision : MonoBehaviour {

    public GameObject target;

    void OnParticleCollision(GameObject other)
    {
        if (StageValidator.IsNull(target))
        {
            return;
        }
        target.SendMessage("HitObject", other);
    }
}

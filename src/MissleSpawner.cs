/*
 * Timed skill that fires a pooled missile on each tick. It aims the missile at the nearest
 * enemy-tagged object that has an Airplane component. The missile is created from the spawner's
 * position and rotation with the skill's damage. It gets a target only when one was found.
 */
using UnityEngine;

public class MissleSpawner : TimedSkill
{
    public Bullet misslePrefab;
    [HideInInspector]
    public float bulletDamage;

    protected override void Tick()
    {
        GameObject missleTarget = null;
        GameObject[] allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
        // Distances are compared squared, so 1000 limits targeting to about 31.6 units.
        float minDistance = 1000;
        if (allEnemies.Length > 0)
        {
            foreach (GameObject go in allEnemies)
            {
                // Enemy-tagged objects without an Airplane are skipped, because the missile's
                // FindTarget needs one.
                if (go.GetComponent<Airplane>() == null)
                {
                    continue;
                }
                
                float distance = (go.transform.position - transform.position).sqrMagnitude;
                if (distance < minDistance)
                {
                    minDistance = distance;
                    missleTarget = go;
                }
            }
        }

        Bullet go1 = misslePrefab.GetPooledInstance<Bullet>(transform.position, null);
        go1.transform.rotation = transform.rotation;
        go1.targetTag = "Enemy";
        go1.bulletDamage = bulletDamage;
        go1.canHit = false;
        // With no airplane in range, the missile keeps its spawn rotation and gets no target.
        if (missleTarget)
        {
            FindTarget findtarget = go1.gameObject.GetComponent<FindTarget>();
            findtarget.target = missleTarget.GetComponent<Airplane>();
            findtarget.targetTag = "Enemy";
        }
    }
}

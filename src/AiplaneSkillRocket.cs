/*
 * Fires a volley of pooled missiles from the launch points at enemies found by the "Enemy" tag,
 * pairing points and enemies by index.
 */
using UnityEngine;

public class AiplaneSkillRocket : AirplaneSkill {
    public Transform[] missleStartPoints;
    public float bulletDamage;
    public Bullet misslePrefab;

    public override void Deactivate()
    {
    }

    public override void Activate()
    {
        // Nothing fires without launch points, because the modulo below would divide by zero.
        if (missleStartPoints.Length == 0)
        {
            return;
        }
        int num = 0;
        GameObject[] array = GameObject.FindGameObjectsWithTag("Enemy");
        // Runs max(points, enemies) times and wraps both arrays by modulo. For example, 2 points
        // and 5 enemies fire 5 missiles from points 0,1,0,1,0.
        do
        {
            Transform transform = missleStartPoints[num % missleStartPoints.Length];
            Bullet bullet = this.misslePrefab.GetPooledInstance<Bullet>(transform.position, null);
            bullet.transform.rotation = transform.rotation;
            bullet.targetTag = "Enemy";
            bullet.bulletDamage = this.bulletDamage;
            bullet.canHit = false;
            if (array.Length > 0)
            {
                GameObject gameObject = array[num % array.Length];
                Airplane component = gameObject.GetComponent<Airplane>();
                if (component != null)
                {
                    FindTarget component2 = bullet.gameObject.GetComponent<FindTarget>();
                    component2.targetTag = "Enemy";
                    // A non-boss target makes the missile's damage equal its full max health,
                    // while bosses keep the configured damage.
                    if (!(component is Boss))
                    {
                        bullet.bulletDamage = component.maxHealthPoint;
                    }
                    else
                    {
                        bullet.bulletDamage = this.bulletDamage;
                    }
                }
            }
            num++;
        }
        while (num < missleStartPoints.Length || num < array.Length);
    }
}

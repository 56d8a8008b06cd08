/*
 * When enabled, waits a random delay, plays a flat death effect, then fires a pooled spawner
 * placed at its own position and rotation with its damage, and returns itself to the pool.
 */
using System.Collections;
using UnityEngine;

public class PreBullet : Bullet
{
    public BulletSpawner bulletSpawnerPrefab;

    public float flyTimeMax = 0.7f;

    public float flyTimeMin = 0.3f;

    void SpawnSpawnerAndRecycle()
    {
        BulletSpawner spawner = bulletSpawnerPrefab.GetPooledInstance<BulletSpawner>();
        spawner.transform.position = transform.position;
        spawner.transform.rotation = transform.rotation;
        spawner.bulletDamage = bulletDamage;
        spawner.Fire(false);

        // Recycled only after the spawner has copied this bullet's transform and damage.
        ReturnToPool();
    }

    IEnumerator FlyThenSpawn()
    {
        yield return new WaitForSeconds(Random.Range(flyTimeMax, flyTimeMin));
        PlayDeathFeedbackFlat();
        SpawnSpawnerAndRecycle();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Started on each enable, so every reuse from the pool gets a fresh delay.
        StartCoroutine(FlyThenSpawn());
    }
}

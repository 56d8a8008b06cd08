/*
 * Serializable pairing of a remaining-health value with an array of BulletSpawner objects.
 */
using System;

[Serializable]
public struct BulletSpawnerSequence {
    public float remainHp;
    public BulletSpawner[] bulletSpawners;
}

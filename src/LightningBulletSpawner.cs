/*
 * Lightning spawner that spreads its total damage across the current targets and gives each laser
 * beam a material by index.
 */
using UnityEngine;

public class LightningBulletSpawner : BulletSpawner
{
    public Material[] materials;

    public override Bullet BulletAtIndex(int index, int addLevel, bool sou = false)
    {
        // Index 0 is still built when there are no targets, so at least one bullet is always
        // produced.
        if (index != 0 && index >= targets.Count)
        {
            return null;
        }
        
        Bullet _bullet = base.BulletAtIndex(index, addLevel, sou);
        // Total damage is split over targets, capped by level; with bulletDamage 10, bulletLevel 3
        // and 2 targets each bullet gets 30 / 2 = 15.
        _bullet.bulletDamage = (bulletDamage * bulletLevel) / Mathf.Max(1, Mathf.Min(targets.Count, bulletLevel));
        if (_bullet is LaserBullet)
        {
            LaserBullet _lbullet = _bullet as LaserBullet;
            // Materials are cycled, so index 4 with 3 materials uses material 1.
            _lbullet.lineRenderer.material = materials[index % materials.Length];
            return _lbullet;
        }
        else
        {
            return _bullet;
        }
    }
}

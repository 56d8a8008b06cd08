/*
 * Contact with a Player- or AI-tagged object deals that plane twice this plane's bullet damage and
 * hits this plane for its full max health; a Shield only costs full health. Fire copies bullet
 * damage into every spawner before starting it.
 */
using UnityEngine;

public class EnemyAirplane : Airplane
{
	public BulletSpawner[] bulletSpawners;

	public virtual void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("AI"))
		{
			Airplane component = other.gameObject.GetComponent<Airplane>();
			if (component)
			{
				// With a bulletDamage of 5, the other plane takes 10.
				component.Hit(this.bulletDamage * 2f);
			}
			base.Hit(this.maxHealthPoint);
		}
		if (other.gameObject.CompareTag("Shield"))
		{
			base.Hit(this.maxHealthPoint);
		}
	}

	public override void Fire(bool preview = false)
	{
		base.tag = "Enemy";
		foreach (BulletSpawner bulletSpawner in this.bulletSpawners)
		{
			// The damage is copied again on every Fire, so spawners use the current value.
			bulletSpawner.bulletDamage = this.bulletDamage;
			bulletSpawner.Fire(false);
		}
	}

	public override void CeaseFire()
	{
		foreach (BulletSpawner bulletSpawner in this.bulletSpawners)
		{
			bulletSpawner.CeaseFire();
		}
	}
}

/*
 * Coroutine that waits an initial delay and then, if spawning is allowed, fires concurrentBullet
 * volleys of bulletLevel bullets each. Each bullet gets an optional muzzle effect and sound, and
 * bullets that stick to the gun start a hold routine. The coroutine ends with one random firing
 * interval.
 */
using UnityEngine;
using System.Collections;

public partial class BulletSpawner: PooledObject
{
	IEnumerator SprayShoot(bool autoDestroy)
	{
		yield return new WaitForSeconds (delay);
		WaitForSeconds concurentShootDelay=new WaitForSeconds (concurrentBulletDelta);
		// The interval is rolled once per call, so every path through this call waits the same
		// time.
		WaitForSeconds fireNextDelat=new WaitForSeconds(Random.Range(fireMinSpeed,fireMaxSpeed));
		if (CanSpawnNow ()) 
		{
			if (findTarget) 
			{
				FindNeareastTargets ();
			}
			for (int con = 0; con < concurrentBullet; con++) 
			{
				for (int i = 0; i < bulletLevel; i++) 
				{
					if (gunAnimator != null)
						gunAnimator.SetBool ("fire", false);
					
					if (fireEff != null)
						fireEff.GetPooledInstance<PooledObject> (bulletPosition.position, bulletPosition.rotation, bulletPosition, false /* this argument defines should the object be made child of poolms root transform*/);
					if (fireSound != null)
						SoundManager.instance.PlaySingle(fireSound);
					Bullet bullett = BulletAtIndex (i, con, autoDestroy);
					if (bullett != null && bullett.stickToGun)
					{
						if (bullett is LaserBullet)
						{
							LaserBullet laserBullet = bullett as LaserBullet;
							// The laser hold covers both the warning time and the active duration.
							StartCoroutine(DelayedLaserRoutine(laserBullet.duration+laserBullet.warn));
						}	
						else
						{
							SelfDestroy selfBullet = bullett.gameObject.GetComponent<SelfDestroy>();
							if (selfBullet !=null)
								StartCoroutine(CreateWaitRoutine(selfBullet.duration));
							else 
								StartCoroutine(BuildSpreadFireRoutine(1));
						}                       
					}
				}
				// The delay applies only between volleys, so 3 volleys wait twice.
				if (con < concurrentBullet - 1)
					yield return concurentShootDelay;

			}
			yield return fireNextDelat;
		}
		else 
		{
			// The coroutine still waits out the interval when spawning is blocked.
			yield return fireNextDelat;
		}
		
	}
}

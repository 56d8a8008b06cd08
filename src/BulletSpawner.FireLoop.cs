using HyperCasualTemplate;
using UnityEngine;
using System.Collections;
using DG.Tweening;

public partial class BulletSpawner : PooledObject {

	/// <summary>
	/// Reading the key requires bulletPrefab to be assigned, since it returns the prefab's name.
	/// </summary>
	public string instanceKey { get { return bulletPrefab.name; } }

	public Bullet bulletPrefab = null;
	public Animator gunAnimator;
	public FX_SpawnDirection_Manager[] extraPrefabs;
	public PooledObject fireEff;
	public AudioClip fireSound = null;
	public Transform bulletPosition;
	public int bulletLevel = 1;
	public float delay = 0.1f;
	public float quickBulletSpeed = 24;
	public float fireMinSpeed = 0.25f;
	public float fireMaxSpeed = 2;
	/// <summary>
	/// Each volley fires concurrentBullet rounds, and each round fires bulletLevel bullets.
	/// </summary>
	public int concurrentBullet = 10;
	public float angle = 16;
	public float concurrentBulletDelta = 0.025f;
	public bool findTarget = false;
	public bool stickToGun = false;
	public float delayRotation = 0.1f;
	public float durationExplosion = 0.3f;
	public float minDuration = 0.35f;
	public float maxDuration = 1.25f;
	public float explosionRandom = 1.5f;
	public float speedRandom = 0.5f;
	public float moveDuration = 0.15f;

	/// <summary>
	/// Waits the start delay, then loops for as long as the coroutine runs. Example: with 10 rounds
	/// of 1 bullet and a 0.025 s delta, a volley lasts 9 × 0.025 = 0.225 s before the fire delay.
	/// </summary>
	IEnumerator FireLoop(bool autoDestroy)
	{
		yield return new WaitForSeconds(delay);
		// These waits are built once and reused on every pass rather than allocated per yield.
		WaitForSeconds bulletDelayWait = new WaitForSeconds(concurrentBulletDelta);
		// The fire interval is rolled once per coroutine start, so every volley of this loop waits
		// the same time, between 0.25 and 2 s by default.
		WaitForSeconds fireDelayWait = new WaitForSeconds(Random.Range(fireMinSpeed, fireMaxSpeed));
		while (true)
		{
			if (IsSpawnAllowed())
			{
				if (findTarget)
					FindNeareastTargets();
				for (int concurrentIndex = 0; concurrentIndex < concurrentBullet; concurrentIndex++)
				{
					for (int bulletIndex = 0; bulletIndex < bulletLevel; bulletIndex++)
					{
						if (gunAnimator != null)
							gunAnimator.SetBool("fire", true);
						if (fireEff != null)
							fireEff.GetPooledInstance<PooledObject>(bulletPosition.position, bulletPosition.rotation, bulletPosition, true);
						if (fireSound != null)
							SoundManager.instance.PlaySingle(fireSound, 1f, false);
						Bullet sp = BulletAtIndex(bulletIndex, concurrentIndex, autoDestroy);
						// A gun-stuck bullet starts a wait equal to laser warn plus duration, else
						// its SelfDestroy duration, else zero.
						if (sp != null && sp.stickToGun)
						{
							if (sp is LaserBullet)
							{
								LaserBullet laser = sp as LaserBullet;
								StartCoroutine(CreateWaitRoutine(laser.duration + laser.warn));
							} else
							{
								SelfDestroy selfDestroy = sp.gameObject.GetComponent<SelfDestroy>();
								if (selfDestroy != null)
									StartCoroutine(CreateWaitRoutine(selfDestroy.duration));
								else
									StartCoroutine(CreateWaitRoutine(0));
							}
						}
					}
					// The last round skips the gap, so the volley flows straight into
					// fireDelayWait.
					if (concurrentIndex < concurrentBullet - 1)
						yield return bulletDelayWait;
				}
				yield return fireDelayWait;
			} else
				yield return fireDelayWait;
		}
	}

	/// <summary>
	/// Clears the animator's "fire" flag once the given duration has passed.
	/// </summary>
	IEnumerator CreateWaitRoutineR(float duration)
	{
		yield return new WaitForSeconds(duration);
		if (gunAnimator != null)
			gunAnimator.SetBool("fire", false);
	}
}

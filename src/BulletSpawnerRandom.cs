/*
 * Adds random jitter to each bullet the base spawner builds: a z-axis turn, a position offset and,
 * when it has a BaseMove, a random speed.
 */
using UnityEngine;
public class BulletSpawnerRandom : BulletSpawner
{
	public float bulletMinSpeed;
	public float bulletMaxSpeed = 6;
	public float rotationZDelta = 5;
	public Vector2 positionDelta = Vector2.zero;

	public override Bullet BulletAtIndex(int bulletIndex, int concurrentIndex, bool autoDestroy = false)
	{
		Bullet bullet = base.BulletAtIndex(bulletIndex, concurrentIndex, autoDestroy);
		// Turns the bullet about its own z axis; with the default 5 this is up to 5 degrees either
		// way.
		bullet.transform.rotation = bullet.transform.rotation * Quaternion.Euler(0, 0, Random.Range(-rotationZDelta, rotationZDelta));
		// With the default zero delta, the position is left unchanged.
		bullet.transform.position = bullet.transform.position + new Vector3(Random.Range(-positionDelta.x, positionDelta.x), Random.Range(-positionDelta.y, positionDelta.y), 0);
		BaseMove baseMove = bullet.GetComponent<BaseMove>();
		// Bullets without a BaseMove keep their spawned speed.
		if (baseMove != null)
		{
			baseMove.speed = Random.Range(bulletMaxSpeed, bulletMinSpeed);
		}
		return bullet;
	}
}

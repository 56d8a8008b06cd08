/*
 * Prepares object pools at startup: Awake walks each inspector-filled prefab array and calls
 * InitPool on every non-null entry with a count fixed per category, such as 35 for bullets and 1
 * for bosses.
 */
using UnityEngine;

public class InitPool : MonoBehaviour {
	public PooledObject[] bullets;
	public PooledObject[] enemies;
	public PooledObject[] effects;
	public PooledObject[] powerUps;
	public PooledObject[] utils;
	public PooledObject[] bosses;

	/// <summary>
	/// Awake runs before any Start, so pools are requested before other scripts' Start methods run.
	/// </summary>
	void Awake () {
		foreach(PooledObject _bullet in bullets)
		{
			// Empty inspector slots are skipped.
			if(_bullet == null)
				continue;
			_bullet.InitPool<PooledObject>(35);
		}
		foreach(PooledObject _enemy in enemies)
		{
			if(_enemy == null)
				continue;
			_enemy.InitPool<PooledObject>(20);
		}
		foreach(PooledObject _boss in bosses)
		{
			if(_boss == null)
				continue;
			_boss.InitPool<PooledObject>(1);
		}
		foreach(PooledObject _effect in effects)
		{
			if(_effect == null)
				continue;
			_effect.InitPool<PooledObject>(20);
		}
		foreach(PooledObject _powerUp in powerUps)
		{
			if(_powerUp == null)
				continue;
			_powerUp.InitPool<PooledObject>(20);
		}
		foreach(PooledObject _util in utils)
		{
			if(_util == null)
				continue;
			_util.InitPool<PooledObject>(10);
		}
	}
}

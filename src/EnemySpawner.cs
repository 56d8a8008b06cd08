/*
 * Spawns one wave of enemy airplanes from stage data on a timed coroutine, moves each along a
 * DOTween path, draws lasers between linked pairs of enemies, and reports when the wave is
 * cleared. Spawn must run first: it resets state, builds the laser link table from Wave.lasers,
 * then starts SpawnRoutine, which calls SpawnEnemy for each plane in array order. An enemy either
 * starts its path at once or first flies in from an edge point with colliders off, and only then
 * is hooked to OnEnemyDied and OnEnemyKilled. OnEnemyDied counts deaths, returns lasers tied to
 * the dead enemy, and once the count reaches the wave total fires SpawnerFinished and returns the
 * spawner to its pool. laserLinks and spawnedEnemies share the plane index of Wave.planes as their
 * key.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;

/// <summary>
/// Most steps are virtual so subclasses can change spawning, pathing and counting; ActualEnemyTotal
/// returns 0 here.
/// </summary>
public class EnemySpawner : PooledObject
{
	// Events & Delegates
	public event AirplaneAction				EnemyKilled;
	/// <summary>
	/// Raised from OnSpawnerStop just before the spawner returns itself to the pool.
	/// </summary>
	public event SpawnerFinishedHandler 	SpawnerFinished;
	public delegate void SpawnerFinishedHandler( EnemySpawner spawner );

	// props
	public Airplane enemyPrefab;
	
// Wave Spawn
	public LaserBullet laserPrefab;
	/// <summary>
	/// Overwritten by CreateRestTweenI with the path of whichever enemy was set up last.
	/// </summary>
	public DOTweenPath	tweenPath;
	public bool destroyOnComplete		= true;
	protected int 				KilledCount	= 0;
	protected int				Difficulty 		= 0;

	protected StageWave			Wave;
	protected StageEnemyInfo[] 	EnemyInfos;
	protected ResourcesPreload 	Preloader;

	/// <summary>
	/// Plane index to partner index to the laser between them; every link is stored in both
	/// directions so either end can find it, and values stay null until both enemies exist.
	/// </summary>
	private Dictionary<int, Dictionary<int, LaserBullet> > laserLinks = new Dictionary<int, Dictionary<int, LaserBullet> >();
	/// <summary>
	/// Kept aligned with Wave.planes; an entry is null when SpawnEnemy failed for that plane.
	/// </summary>
	private List<Airplane>	spawnedEnemies	= new List<Airplane>();
//----------------------------------------------------------------------------------------------------------------
	public virtual void Spawn( int difficulty, StageWave wave, StageEnemyInfo[] enemyInfos, ResourcesPreload preloader ) {
		KilledCount			= 0;
		Difficulty			= difficulty;
		Wave				= wave;
		EnemyInfos			= enemyInfos;
		Preloader		= preloader;
		// New containers, so a pooled spawner reused for another wave keeps no links or enemies
		// from the last one.
		laserLinks = new Dictionary<int, Dictionary<int, LaserBullet> >( );
		spawnedEnemies = new List<Airplane>( );
		
		// Must precede the coroutine, because SpawnRoutine reads laserLinks as each enemy appears.
		ParseLasers( );
		StartCoroutine( SpawnRoutine( ) );
	}
	
	public virtual int ActualEnemyTotal() {
		return 0;
	}
	
	/// <summary>
	/// Only relays the Killed event; deaths are counted in OnEnemyDied.
	/// </summary>
	public void OnEnemyKilled( Airplane airplane ) {
		if ( EnemyKilled != null ) {
			EnemyKilled( airplane );
		}
	}
	
	public virtual void OnEnemyDied( Airplane airplane ) {
		// Unsubscribing keeps a pooled airplane, once reused, from reporting to this spawner
		// again.
		airplane.Died 		-= OnEnemyDied;
		airplane.Killed			-= OnEnemyKilled;
		if ( !StageValidator.IsNull( airplane.behavior ) ) {
			airplane.behavior.Deactivate( );
		}
		KilledCount++;
		// The target count starts at the plane count, drops by one per failed spawn, and doubles
		// if any spawned or dying boss has the mitosis skill. Example: 3 planes, one failed, one
		// mitosis boss gives (3 - 1) * 2 = 4 deaths.
		int total = Wave.planes.Length;
		bool hasMitosis = false;
		foreach ( Airplane enemy in spawnedEnemies ) {
			if ( enemy == null ) {
				total--;
			}
			else if ( enemy is Boss && ( enemy as Boss ).skill is AirplaneSkillMitosis ) {
				hasMitosis = true;
			}
		}
		if ( airplane is Boss ) {
			Boss boss = airplane as Boss;
			if ( boss.skill != null && boss.skill is AirplaneSkillMitosis ) {
				hasMitosis = true;
			}
		}
		if ( hasMitosis ) {
			total *= 2;
		}
		// Finds the dying airplane's index, returns each laser on it and clears both directions of
		// the link, so the partner's entry no longer holds that laser.
		for ( int i = 0; i < spawnedEnemies.Count; i++ ) {
			if ( airplane.Equals( spawnedEnemies[ i ] ) ) {
				if ( laserLinks.ContainsKey( i ) ) {
					Dictionary<int, LaserBullet> connections = laserLinks[ i ];
					List<int> keys = new List<int>( connections.Keys );
					foreach ( int key in keys ) {
						LaserBullet laser = connections[ key ];
						if ( StageValidator.IsNull( laser ) ) { // prevent from return a pooled object
							continue;
						}
						laser.ReturnToPool();
						laser.tailPos		= null;
						laserLinks[ i ][ key ] = null;
						laserLinks[ key ][ i ] = null;
					}
				}
				// Only the first matching index is handled.
				break;
			}
		}
		if ( KilledCount >= total ) {
			OnSpawnerStop();
		}
	}

	/// <summary>
	/// Used after a fly-in: re-enables the colliders SpawnEnemy turned off, then hooks the enemy's
	/// events.
	/// </summary>
	IEnumerator EnableCollidersAfter( float delay, Airplane airplane, int index ) {
		yield return new WaitForSeconds( delay );
		Collider2D[] colliders = airplane.gameObject.GetComponentsInChildren<Collider2D>( );
		foreach ( Collider2D collider in colliders ) {
			collider.enabled = true;
		}
		OnBossSpawnedStep16( airplane, index );
	}

	IEnumerator SpawnRoutine() {
		float lastTime = 0f;
		int index = 0;
		StageEnemy enemyData;
		for ( ; index < Wave.planes.Length; index++ ) {
			enemyData = Wave.planes[ index ];
			// Plane times are measured from the wave start, so each wait is the gap to the
			// previous plane. Example: times 0, 1.5, 1.5, 4 wait 0, 1.5, none, 2.5 seconds.
			float delay = enemyData.time - lastTime;
			if ( delay > 0f ) {
				yield return new WaitForSeconds( enemyData.time - lastTime );
			}
			lastTime = enemyData.time;
			// The list grows one slot per pass, so Insert at index acts as an append that keeps
			// indices matched to planes.
			spawnedEnemies.Insert( index, SpawnEnemy( index ) );
			if ( laserLinks.ContainsKey( index ) ) {
				Dictionary<int, LaserBullet> connections = laserLinks[ index ];
				List<int> keys = new List<int>( connections.Keys );
				foreach ( int key in keys ) {
					LaserBullet laser = connections[ key ];
					// Only partners with a lower index are linked here; a higher partner makes the
					// link when it spawns, so each pair gets one laser.
					if ( key > index ) {
						continue;
					}
					// Skipped if either enemy failed to spawn or the partner is no longer active.
					if ( spawnedEnemies[ index ] == null || spawnedEnemies[ key ] == null || !spawnedEnemies[ key ].gameObject.activeInHierarchy ) {
						continue;
					}
					Transform head = spawnedEnemies[ index ].transform, tail = spawnedEnemies[ key ].transform;
					Quaternion rotation = Quaternion.LookRotation( tail.position - head.position, Vector3.right );
					// Zeroing x and y keeps only a turn about the z axis, matching the 2D view.
					rotation.x = 0;
					rotation.y = 0;
					laser = laserPrefab.GetPooledInstance<LaserBullet>( head.position, rotation, head, false );
					laser.tailPos = tail;
					laser.gameObject.SetActive(true);
					// Stored under both indices so whichever enemy dies first returns it.
					laserLinks[ index ][ key ] = laser;
					laserLinks[ key ][ index ] = laser;
				}
			}
		}
		// Runs once the last plane is spawned, not when the wave is cleared; the base hook is
		// empty.
		OnFinishSpawn();
	}
	
	/// <summary>
	/// Returns null for a plane whose info index is out of range, which later lowers the wave total
	/// in OnEnemyDied.
	/// </summary>
	protected virtual Airplane SpawnEnemy( int index ) {
		StageEnemy enemyData = Wave.planes[ index ];
		if ( enemyData.info >= EnemyInfos.Length ) {
			Debug.LogError( "Wrong plane info: " + enemyData.info );
			return null;
		}
		StageEnemyInfo enemyInfo = EnemyInfos[ enemyData.info ];
		enemyPrefab				= SingletonScriptableObject<DataManager>.Instance.enemies[ enemyInfo.id ];
		Airplane airplane	= enemyPrefab.GetPooledInstance<Airplane>( );
		airplane.transform.position = transform.position;
		airplane.powerUp		= enemyData.item;
		// HP and damage grow by compound steps per difficulty level. Example: hp 100,
		// healthPointDelta 0.1, difficulty 2 gives 100 * 1.1^2 = 121.
		airplane.SetupAirplane( enemyInfo.hp * Mathf.Pow( 1f + airplane.healthPointDelta, Difficulty ), enemyInfo.dam * Mathf.Pow( 1f + airplane.damageDelta, Difficulty ) );
		StagePath stagePath = Preloader.Load<StagePath>( "Paths/" + enemyData.path );
		// Enemies not starting on the path are placed at a fixed edge point with colliders off and
		// glide to the first waypoint in 2 seconds; their events are hooked only after that glide.
		if ( stagePath.moveToPath != StagePathStartFrom.First ) {
			Collider2D[] colliders = airplane.gameObject.GetComponentsInChildren<Collider2D>( );
			foreach ( Collider2D collider in colliders ) {
				collider.enabled = false;
			}
			switch ( stagePath.moveToPath ) {
				case StagePathStartFrom.Top: {
					airplane.transform.position = new Vector3(0, 6, 0 );
					break;
				}
				case StagePathStartFrom.Left: {
					airplane.transform.position = new Vector3( -5, 3, 0 );
					break;
				}
				case StagePathStartFrom.Right: {
					airplane.transform.position = new Vector3( 5, 3, 0 );
					break;
				}
			}
			if ( stagePath.orient ) {
				// Faces the plane along the line between its edge start and the first waypoint.
				Quaternion rotation = Quaternion.LookRotation( airplane.transform.position - stagePath.Path( ).wps[ 0 ], Vector3.right );
				rotation.x = 0;
				rotation.y = 0;
				airplane.transform.rotation = rotation;
			}
			airplane.transform.DOMove( stagePath.Path( ).wps[ 0 ], 2f )
				.OnComplete( ( ) => {
					TweenerCore<Vector3, Path, PathOptions> pathTween = CreateRestTweenI( airplane, index );
					if ( pathTween != null ) {
						pathTween.Restart( true );
					}
					StartCoroutine( EnableCollidersAfter( 0f, airplane, index ) );
				} )
				.Restart( true );
		}
		else {
			TweenerCore<Vector3, Path, PathOptions> pathTween = CreateRestTweenI( airplane, index );
			if ( pathTween != null ) {
				pathTween.Restart( true );
			}
			OnBossSpawnedStep16( airplane, index );
		}
		// The spawner moves to where the first enemy was placed.
		if ( index == 0 ) {
			transform.position = airplane.transform.position;
		}
		return airplane;
	}
	
	/// <summary>
	/// Resets the count, notifies listeners, then returns the spawner to its pool.
	/// </summary>
	public void OnSpawnerStop() {
		KilledCount = 0;
		if ( SpawnerFinished != null ) {
			SpawnerFinished( this );
		}
		ReturnToPool( );
	}
	
	public virtual void OnFinishSpawn() {
	}

	/// <summary>
	/// Runs for every enemy once it is in play, not only bosses; a mitosis skill is given this
	/// spawner.
	/// </summary>
	protected virtual void OnBossSpawnedStep16( Airplane airplane, int index ) {
		airplane.Died 	+= OnEnemyDied;
		airplane.Killed			+= OnEnemyKilled;
		airplane.Fire( false );
		if ( airplane is Boss ) {
			Boss boss = airplane as Boss;
			if ( boss.skill != null && boss.skill is AirplaneSkillMitosis ) {
				AirplaneSkillMitosis mitosis = boss.skill as AirplaneSkillMitosis;
				mitosis.spawner = this;
			}
		}
	}
//----------------------------------------------------------------------------------------------------------------
	public virtual void OnCompleteTween( Airplane airplane, int index ) {
		// Returns the airplane without raising Died, so KilledCount is not changed here.
		airplane.ReturnToPool( );
	}
//----------------------------------------------------------------------------------------------------------------
	protected virtual TweenerCore<Vector3, Path, PathOptions> CreateRestTweenI( Airplane airplane, int index ) {
		StageEnemy enemyData = Wave.planes[ index ];
		StagePath stagePath = Preloader.Load<StagePath>( "Paths/" + enemyData.path );
		tweenPath			= stagePath.Path( );
		if ( tweenPath.wps.Count <= 0 ) {
			OnCompleteTween( airplane, index );
			return null;
		}
		// Snaps to the first waypoint so the path starts exactly there, even after a fly-in.
		airplane.transform.position = tweenPath.wps[ 0 ];
		StageEnemyInfo enemyInfo = EnemyInfos[ enemyData.info ];
		TweenerCore<Vector3, Path, PathOptions> tween = airplane.transform.DOPath( tweenPath.wps.ToArray(), enemyInfo.speed, tweenPath.pathType, PathMode.TopDown2D, 10 )
			.Pause( )
			.SetEase( tweenPath.easeType )
			.SetSpeedBased( )
			.SetLoops( tweenPath.loops, tweenPath.loopType );
		switch ( tweenPath.orientType ) {
			case OrientType.LookAtPosition: {
				tween.SetLookAt( tweenPath.lookAtPosition, tweenPath.forwardDirection, tweenPath.upDirection );
				break;
			}
			case OrientType.LookAtTransform: {
				tween.SetLookAt( tweenPath.lookAtTransform, tweenPath.forwardDirection, tweenPath.upDirection );
				break;
			}
			case OrientType.ToPath: {
				tween.SetLookAt( tweenPath.lookAhead, tweenPath.forwardDirection, tweenPath.upDirection );
				break;
			}
			// Without an orientation mode the plane is turned to a fixed -90 degrees on z.
			default: {
				airplane.transform.rotation = Quaternion.Euler( 0, 0, -90f );
				break;
			}
		}
		// When the path ends the plane is either returned to the pool or stays and switches to its
		// behavior.
		if ( stagePath.destroyOnComplete ) {
			tween.OnComplete( ( ) => {
				OnCompleteTween( airplane, index );
			});
		}
		else {
			tween.OnComplete( ( ) => {
				ActivateEnemyBehavior( airplane, index );
			});
		}
		// Non-linear eases set the animator's attack flag.
		if ( tweenPath.easeType != Ease.Linear && !StageValidator.IsNull( airplane.animator ) ) {
			airplane.animator.SetBool( "attack", true );
		}
		// A roll sets manual turning and a small left or right pose; None leaves both untouched.
		if ( stagePath.roll != StagePathRoll.None ) {
			airplane.manualTurn = true;
			switch ( stagePath.roll ) {
				case StagePathRoll.Left: {
					if ( !StageValidator.IsNull( airplane.animator ) ) {
						airplane.animator.SetFloat( "pose", -0.1f );
					}
					break;
				}
				case StagePathRoll.Right: {
					if ( !StageValidator.IsNull( airplane.animator ) ) {
						airplane.animator.SetFloat( "pose", 0.1f );
					}
					break;
				}
			}
		}
		return tween;
	}
//----------------------------------------------------------------------------------------------------------------
	void ParseLasers() {
		if ( Wave.lasers == null ) {
			return;
		}
		string[] SEPARATOR_STRING = { "," };
		for ( int i = 0; i < Wave.lasers.Length; i++ ) {
			string line = Wave.lasers[ i ];
			if ( string.IsNullOrEmpty( line ) ) {
				continue;
			}
			string[] connections = line.Split( SEPARATOR_STRING, System.StringSplitOptions.RemoveEmptyEntries );
			// Entries without exactly two parts are skipped; a non-numeric part makes int.Parse
			// throw.
			if ( connections.Length != 2 ) {
				continue;
			}
			int A = int.Parse( connections[ 0 ] );
			int B = int.Parse( connections[ 1 ] );

			Dictionary<int, LaserBullet> Cs = new Dictionary<int, LaserBullet>( );
			if ( laserLinks.ContainsKey( A ) ) {
				Cs = laserLinks[ A ];
			}
			// Dictionary.Add throws if the same pair is listed twice, in either order.
			Cs.Add( B, null );
			laserLinks[ A ] = Cs;

			Cs = new Dictionary<int, LaserBullet>( );
			if ( laserLinks.ContainsKey( B ) ) {
				Cs = laserLinks[ B ];
			}
			Cs.Add( A, null );
			laserLinks[ B ] = Cs;
		}
	}
//----------------------------------------------------------------------------------------------------------------
	public virtual void ActivateEnemyBehavior( Airplane airplane, int index ) {
		if ( !StageValidator.IsNull( airplane.behavior ) ) {
			airplane.behavior.Activate( );
		}
	}
}

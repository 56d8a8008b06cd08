/*
 * Keeps a queue of parked copies of one prefab and hands them out, making a new copy with
 * Instantiate whenever the queue cannot supply one. The static factories create a new GameObject,
 * add this component and set Prefab. Awake runs during AddComponent and makes that GameObject the
 * container for parked copies. Spawn methods dequeue or instantiate, optionally reparent, place
 * the object and set its active state. AddObject and StoreActive put objects back at the tail of
 * the queue, and every spawn method runs inside one static lock shared by all pools.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour {
	/// <summary>
	/// The worldPositionStays argument goes to SetActive, not SetParent, so passing false returns
	/// an inactive object on both paths. With a null parent a reused object keeps the parent it had
	/// when queued, while a fresh copy is put under the container.
	/// </summary>
	public PooledObject GetObject(Vector3 position, Quaternion rotation, Transform parent = null, bool worldPositionStays = true) {
		// pick a free object and assign it the specified position and rotation
		lock (_threadLock) {
			PooledObject go;
			if (_readyList.Count > 0) {
				go = _readyList.Dequeue();
				Transform t = go.transform;
				// The single-argument SetParent keeps the world pose, but position and rotation
				// are overwritten just below, so only the new parent has any effect.
				if (!StageValidator.IsNull(parent)) {
					t.SetParent (parent);
				}
				t.position = position;
				t.rotation = rotation;
				go.gameObject.SetActive (worldPositionStays);
			} else {
				go = Instantiate (Prefab);
				Transform t = go.transform;
				if (!StageValidator.IsNull(parent)) {
					t.SetParent (parent);
				} else {
					// Passing false keeps the prefab's local values under the container; the world
					// position and rotation set next replace them anyway.
					t.SetParent (ContainerTransform, false);
				}
				t.position = position;
				t.rotation = rotation;
				go.gameObject.SetActive (worldPositionStays);
				go.Pool = this;
			}
			return go;
		}
	}

	/// <summary>
	/// Only position is set, so a reused object keeps the rotation it had when queued and a fresh
	/// one keeps the prefab's rotation relative to the container. The object is always returned
	/// active.
	/// </summary>
	public PooledObject GetObject(Vector3 position, Transform parent = null) {
		// pick a free object and assign it the specified position
		lock (_threadLock) {
			PooledObject go;
			if (_readyList.Count > 0) {
				go = _readyList.Dequeue();
				Transform t = go.transform;
				if (!StageValidator.IsNull(parent)) {
					t.SetParent (parent);
				}
				t.position = position;
				go.gameObject.SetActive (true);
			} else {
				go = Instantiate (Prefab);
				Transform t = go.transform;
				if (!StageValidator.IsNull(parent)) {
					t.SetParent (parent);
				} else {
					t.SetParent (ContainerTransform, false);
				}
				t.position = position;
				go.gameObject.SetActive (true);
				go.Pool = this;
			}
			return go;
		}
	}

	/// <summary>
	/// The GameObject name is the prefab name plus a fixed suffix. Each call builds a separate pool
	/// with its own empty queue, even for the same prefab.
	/// </summary>
	public static ObjectPool CreateNamedPool(PooledObject prefab) {
		GameObject poolGO = new GameObject (prefab.name + " vs ");
		ObjectPool pool = poolGO.AddComponent<ObjectPool> ();
		pool.Prefab = prefab;
		return pool;
	}

	/// <summary>
	/// Dequeues only while more than one object waits, so the last queued object is never handed
	/// out. With 2 queued it returns the oldest and leaves 1; with 1 or 0 queued it instantiates
	/// and the queue size is unchanged.
	/// </summary>
	public PooledObject SpawnKeepingOne(Vector3 position, Transform parent = null) {
		// pick a free object and assign it the specified position
		lock (_threadLock) {
			PooledObject go;
			if (_readyList.Count > 1) {
				go = _readyList.Dequeue();
				Transform t = go.transform;
				if (!StageValidator.IsNull(parent)) {
					t.SetParent (parent);
				}
				t.position = position;
				go.gameObject.SetActive (true);
			} else {
				go = Instantiate (Prefab);
				Transform t = go.transform;
				if (!StageValidator.IsNull(parent)) {
					t.SetParent (parent);
				} else {
					t.SetParent (ContainerTransform, false);
				}
				t.position = position;
				// A fresh copy made on this path is returned active, like a reused one;
				// callers get the same state whatever the queue size.
				go.gameObject.SetActive (true);
				go.Pool = this;
			}
			return go;
		}
	}

	/// <summary>
	/// Returns an object with no placement. A reused one is deactivated explicitly, but a fresh one
	/// keeps whatever active state Instantiate gave it and is parented with its world position
	/// kept.
	/// </summary>
	public PooledObject ReserveObject() {
		lock (_threadLock) {
			PooledObject go;
			if (_readyList.Count > 0) {
				go = _readyList.Dequeue();
				go.gameObject.SetActive (false);
			} else {
				go = Instantiate (Prefab);
				go.transform.SetParent (ContainerTransform, true);
				go.SetCachePool(this);
			}
			return go;
		}
	}

	/// <summary>
	/// Always creates a new pool; it never looks up an existing one for the same prefab.
	/// </summary>
	public static ObjectPool GetPool(PooledObject prefab) {
		GameObject poolGO = new GameObject (prefab.name + " Pool");
		ObjectPool pool = poolGO.AddComponent<ObjectPool> ();
		pool.Prefab = prefab;
		return pool;
	}

	public PooledObject GetObject(Vector3 position, Quaternion rotation, Transform parent = null) {
		// pick a free object and assign it the specified position and rotation
		lock (_threadLock) {
			PooledObject go;
			if (_readyList.Count > 0) {
				go = _readyList.Dequeue();
				Transform t = go.transform;
				if (!StageValidator.IsNull(parent)) {
					t.SetParent (parent);
				}
				t.position = position;
				t.rotation = rotation;
				go.gameObject.SetActive (true);
			} else {
				go = Instantiate (Prefab);
				Transform t = go.transform;
				if (!StageValidator.IsNull(parent)) {
					t.SetParent (parent);
				} else {
					t.SetParent (ContainerTransform, false);
				}
				t.position = position;
				t.rotation = rotation;
				go.gameObject.SetActive (true);
				go.Pool = this;
			}
			return go;
		}
	}

	/// <summary>
	/// Combines the keep-one rule of SpawnKeepingOne with the first GetObject's use of
	/// worldPositionStays as the active flag.
	/// </summary>
	public PooledObject SpawnWhenSpare(Vector3 position, Quaternion rotation, Transform parent = null, bool worldPositionStays = true) {
		// pick a free object and assign it the specified position and rotation
		lock (_threadLock) {
			PooledObject go;
			if (_readyList.Count > 1) {
				go = _readyList.Dequeue();
				Transform t = go.transform;
				if (!StageValidator.IsNull(parent)) {
					t.SetParent (parent);
				}
				t.position = position;
				t.rotation = rotation;
				go.gameObject.SetActive (worldPositionStays);
			} else {
				go = Instantiate (Prefab);
				Transform t = go.transform;
				if (!StageValidator.IsNull(parent)) {
					t.SetParent (parent);
				} else {
					t.SetParent (ContainerTransform, false);
				}
				t.position = position;
				t.rotation = rotation;
				go.gameObject.SetActive (worldPositionStays);
				go.SetPoolOwner(this);
			}
			return go;
		}
	}

	/// <summary>
	/// Each copy passes through AddObject, so the queue starts with count inactive objects under
	/// the container. With count 0 or negative the loop does not run and the queue starts empty.
	/// </summary>
	public static ObjectPool InitPool(PooledObject prefab, int count) {
		ObjectPool pool = GetPool (prefab);
		for (int i = 0; i < count; ++i) {
			PooledObject obj = Instantiate(prefab);
			obj.transform.SetParent(pool.transform, false);
			obj.Pool = pool;
			pool.AddObject(obj);
		}
		return pool;
	}

	/// <summary>
	/// The pool's own transform becomes the container that AddObject, StoreActive and fresh spawns
	/// without a parent all use.
	/// </summary>
	private void Awake() {
		ContainerTransform = gameObject.transform;
	}

	/// <summary>
	/// Argument-free keep-one spawn: a reused object is activated, while a fresh one keeps the
	/// active state Instantiate gave it. With 1 queued it still instantiates.
	/// </summary>
	public PooledObject TakeSpare() {
		lock (_threadLock) {
			PooledObject go;
			if (_readyList.Count > 1) {
				go = _readyList.Dequeue();
				go.gameObject.SetActive (true);
			} else {
				go = Instantiate (Prefab);
				go.transform.SetParent (ContainerTransform, false);
				go.SetCurrentPool(this);
			}
			return go;
		}
	}

	/// <summary>
	/// Differs from the first GetObject only in parenting a fresh copy under the container with its
	/// world position kept. Position and rotation are set right after, so the resulting pose is the
	/// same.
	/// </summary>
	public PooledObject SpawnWorldSpace(Vector3 position, Quaternion rotation, Transform parent = null, bool worldPositionStays = true) {
		// pick a free object and assign it the specified position and rotation
		lock (_threadLock) {
			PooledObject go;
			if (_readyList.Count > 0) {
				go = _readyList.Dequeue();
				Transform t = go.transform;
				if (!StageValidator.IsNull(parent)) {
					t.SetParent (parent);
				}
				t.position = position;
				t.rotation = rotation;
				go.gameObject.SetActive (worldPositionStays);
			} else {
				go = Instantiate (Prefab);
				Transform t = go.transform;
				if (!StageValidator.IsNull(parent)) {
					t.SetParent (parent);
				} else {
					t.SetParent (ContainerTransform, true);
				}
				t.position = position;
				t.rotation = rotation;
				go.gameObject.SetActive (worldPositionStays);
				go.Pool = this;
			}
			return go;
		}
	}

	/// <summary>
	/// Same as GetPool apart from the suffix added to the GameObject name.
	/// </summary>
	public static ObjectPool CreateLabeledPool(PooledObject prefab) {
		GameObject poolGO = new GameObject (prefab.name + "android.permission.SET_ALWAYS_FINISH");
		ObjectPool pool = poolGO.AddComponent<ObjectPool> ();
		pool.Prefab = prefab;
		return pool;
	}

	public PooledObject SpawnTracked(Vector3 position, Quaternion rotation, Transform parent = null, bool worldPositionStays = true) {
		// pick a free object and assign it the specified position and rotation
		lock (_threadLock) {
			PooledObject go;
			if (_readyList.Count > 0) {
				go = _readyList.Dequeue();
				Transform t = go.transform;
				if (!StageValidator.IsNull(parent)) {
					t.SetParent (parent);
				}
				t.position = position;
				t.rotation = rotation;
				go.gameObject.SetActive (worldPositionStays);
			} else {
				go = Instantiate (Prefab);
				Transform t = go.transform;
				if (!StageValidator.IsNull(parent)) {
					t.SetParent (parent);
				} else {
					t.SetParent (ContainerTransform, false);
				}
				t.position = position;
				t.rotation = rotation;
				go.gameObject.SetActive (worldPositionStays);
				go.SetActivePool(this);
			}
			return go;
		}
	}

	/// <summary>
	/// Same as GetPool apart from the suffix added to the GameObject name.
	/// </summary>
	public static ObjectPool CreateFormattedPool(PooledObject prefab) {
		GameObject poolGO = new GameObject (prefab.name + "Bad Int64 format with ");
		ObjectPool pool = poolGO.AddComponent<ObjectPool> ();
		pool.Prefab = prefab;
		return pool;
	}

	/// <summary>
	/// Deactivates before reparenting and enqueueing, so objects queued here wait inactive. The
	/// single-argument SetParent keeps their world pose.
	/// </summary>
	public void AddObject(PooledObject go) {
		go.gameObject.SetActive (false);
		go.transform.SetParent (ContainerTransform);
		_readyList.Enqueue (go);
	}

	/// <summary>
	/// Being static, this one lock is shared by every ObjectPool, so spawns on different pools also
	/// wait for each other.
	/// </summary>
	private static readonly object _threadLock = new object();

	/// <summary>
	/// Unlike InitPool, copies go through StoreActive, so the queue starts full of active objects.
	/// The pool's GameObject takes the name CreateNamedPool gives it.
	/// </summary>
	public static ObjectPool CreatePrefilledPool(PooledObject prefab, int count) {
		ObjectPool pool = CreateNamedPool (prefab);
		for (int i = 0; i < count; ++i) {
			PooledObject obj = Instantiate(prefab);
			obj.transform.SetParent(pool.transform, false);
			obj.SetManagerPool(pool);
			pool.StoreActive(obj);
		}
		return pool;
	}

	/// <summary>
	/// Keep-one rule with worldPositionStays used as the active flag, as in SpawnWhenSpare. A fresh
	/// copy is passed to SetTargetPool instead.
	/// </summary>
	public PooledObject SpawnSpare(Vector3 position, Quaternion rotation, Transform parent = null, bool worldPositionStays = true) {
		// pick a free object and assign it the specified position and rotation
		lock (_threadLock) {
			PooledObject go;
			if (_readyList.Count > 1) {
				go = _readyList.Dequeue();
				Transform t = go.transform;
				if (!StageValidator.IsNull(parent)) {
					t.SetParent (parent);
				}
				t.position = position;
				t.rotation = rotation;
				go.gameObject.SetActive (worldPositionStays);
			} else {
				go = Instantiate (Prefab);
				Transform t = go.transform;
				if (!StageValidator.IsNull(parent)) {
					t.SetParent (parent);
				} else {
					t.SetParent (ContainerTransform, false);
				}
				t.position = position;
				t.rotation = rotation;
				go.gameObject.SetActive (worldPositionStays);
				go.SetTargetPool(this);
			}
			return go;
		}
	}

	/// <summary>
	/// Same flow as the argument-free GetObject, which also dequeues while any object waits. A
	/// fresh copy is passed to SetSpawnPool.
	/// </summary>
	public PooledObject TakeObject() {
		lock (_threadLock) {
			PooledObject go;
			if (_readyList.Count > 0) {
				go = _readyList.Dequeue();
				go.gameObject.SetActive (true);
			} else {
				go = Instantiate (Prefab);
				go.transform.SetParent (ContainerTransform, false);
				go.SetSpawnPool(this);
			}
			return go;
		}
	}

	/// <summary>
	/// Same flow as SpawnWorldSpace, with the fresh copy passed to SetPoolOwner.
	/// </summary>
	public PooledObject SpawnWorldSpaceOwned(Vector3 position, Quaternion rotation, Transform parent = null, bool worldPositionStays = true) {
		// pick a free object and assign it the specified position and rotation
		lock (_threadLock) {
			PooledObject go;
			if (_readyList.Count > 0) {
				go = _readyList.Dequeue();
				Transform t = go.transform;
				if (!StageValidator.IsNull(parent)) {
					t.SetParent (parent);
				}
				t.position = position;
				t.rotation = rotation;
				go.gameObject.SetActive (worldPositionStays);
			} else {
				go = Instantiate (Prefab);
				Transform t = go.transform;
				if (!StageValidator.IsNull(parent)) {
					t.SetParent (parent);
				} else {
					t.SetParent (ContainerTransform, true);
				}
				t.position = position;
				t.rotation = rotation;
				go.gameObject.SetActive (worldPositionStays);
				go.SetPoolOwner(this);
			}
			return go;
		}
	}

	/// <summary>
	/// Mirror of AddObject that leaves the object active, so objects queued this way stay enabled
	/// under the container while they wait.
	/// </summary>
	public void StoreActive(PooledObject go) {
		go.gameObject.SetActive (true);
		go.transform.SetParent (ContainerTransform);
		_readyList.Enqueue (go);
	}

	/// <summary>
	/// A reused object comes back active but a fresh one comes back inactive, so the result's state
	/// depends on whether the queue held an object.
	/// </summary>
	public PooledObject PreloadAtRotation(Vector3 position, Quaternion rotation, Transform parent = null) {
		// pick a free object and assign it the specified position and rotation
		lock (_threadLock) {
			PooledObject go;
			if (_readyList.Count > 0) {
				go = _readyList.Dequeue();
				Transform t = go.transform;
				if (!StageValidator.IsNull(parent)) {
					t.SetParent (parent);
				}
				t.position = position;
				t.rotation = rotation;
				go.gameObject.SetActive (true);
			} else {
				go = Instantiate (Prefab);
				Transform t = go.transform;
				if (!StageValidator.IsNull(parent)) {
					t.SetParent (parent);
				} else {
					t.SetParent (ContainerTransform, false);
				}
				t.position = position;
				t.rotation = rotation;
				go.gameObject.SetActive (false);
				go.SetManagerPool(this);
			}
			return go;
		}
	}

	/// <summary>
	/// Inactive on both paths; the caller must activate the object after finishing its setup.
	/// </summary>
	public PooledObject PreloadAt(Vector3 position, Quaternion rotation, Transform parent = null) {
		// pick a free object and assign it the specified position and rotation
		lock (_threadLock) {
			PooledObject go;
			if (_readyList.Count > 0) {
				go = _readyList.Dequeue();
				Transform t = go.transform;
				if (!StageValidator.IsNull(parent)) {
					t.SetParent (parent);
				}
				t.position = position;
				t.rotation = rotation;
				go.gameObject.SetActive (false);
			} else {
				go = Instantiate (Prefab);
				Transform t = go.transform;
				if (!StageValidator.IsNull(parent)) {
					t.SetParent (parent);
				} else {
					t.SetParent (ContainerTransform, false);
				}
				t.position = position;
				t.rotation = rotation;
				go.gameObject.SetActive (false);
				go.SetRootPool(this);
			}
			return go;
		}
	}

	/// <summary>
	/// A reused object keeps the pose and parent it had when queued and is only activated.
	/// </summary>
	public PooledObject GetObject() {
		lock (_threadLock) {
			PooledObject go;
			if (_readyList.Count > 0) {
				go = _readyList.Dequeue();
				go.gameObject.SetActive (true);
			} else {
				go = Instantiate (Prefab);
				go.transform.SetParent (ContainerTransform, false);
				go.Pool = this;
			}
			return go;
		}
	}

	/// <summary>
	/// Only the static factories assign this. A pool added any other way has no prefab, and every
	/// instantiate path would then fail.
	/// </summary>
	private PooledObject Prefab;
	private Transform ContainerTransform;
	/// <summary>
	/// FIFO order: the oldest parked object is reused first. The Count checks in the spawn methods
	/// compare against this queue to choose between reuse and Instantiate.
	/// </summary>
	private Queue <PooledObject> _readyList = new Queue<PooledObject>();
}

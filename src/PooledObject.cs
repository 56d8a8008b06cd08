/*
 * Lets a Unity component act both as a prefab that hands out pooled copies and as a copy that goes
 * back to a pool. The prefab side keeps _prefabPool, filled by InitPool or lazily by the first
 * GetPooledInstance call, and requests objects from it. The copy side keeps _pool, which every
 * accessor in the Properties region and the Pool property read or write. Each return method hands
 * the object to that pool, or destroys its GameObject when none is set.
 */
using UnityEngine;

#region PooledObject
public class PooledObject : MonoBehaviour
{
    #region Properties
    [HideInInspector]
    private ObjectPool _pool;
    /// <summary>
    /// _prefabPool is not serialized, so it starts empty at run time and is filled from ObjectPool
    /// when first needed.
    /// </summary>
    [System.NonSerialized]
    private ObjectPool _prefabPool;
    /// <summary>
    /// All accessors here, whatever their names, share _pool, so a value set through any one is
    /// returned by all the others.
    /// </summary>
    public ObjectPool GetReturnPool() { return _pool; }
    public void SetReturnPool(ObjectPool pool) { _pool = pool; }
    public ObjectPool GetSpawnPool() { return _pool; }
    public void SetSpawnPool(ObjectPool pool) { _pool = pool; }
    public ObjectPool GetInstancePool() { return _pool; }
    public void SetPoolOwner(ObjectPool pool) { _pool = pool; }
    public ObjectPool GetOwnerPool() { return _pool; }
    public void SetParentPool(ObjectPool pool) { _pool = pool; }
    public ObjectPool GetHomePool() { return _pool; }
    public void SetHomePool(ObjectPool pool) { _pool = pool; }
    public ObjectPool GetSharedPool() { return _pool; }
    public void SetCurrentPool(ObjectPool pool) { _pool = pool; }
    public ObjectPool GetManagerPool() { return _pool; }
    public void SetDefaultPool(ObjectPool pool) { _pool = pool; }
    public ObjectPool GetParentPool() { return _pool; }
    public void SetActivePool(ObjectPool pool) { _pool = pool; }
    public ObjectPool GetTargetPool() { return _pool; }
    public void SetSourcePool(ObjectPool pool) { _pool = pool; }
    public ObjectPool GetDefaultPool() { return _pool; }
    public void SetLocalPool(ObjectPool pool) { _pool = pool; }
    public ObjectPool Pool
    {
        get { return _pool; }
        set { _pool = value; }
    }
    public ObjectPool GetCachePool() { return _pool; }
    public void SetManagerPool(ObjectPool pool) { _pool = pool; }
    public ObjectPool GetOwningPool() { return _pool; }
    public void SetTargetPool(ObjectPool pool) { _pool = pool; }
    public ObjectPool GetRootPool() { return _pool; }
    public void SetCachePool(ObjectPool pool) { _pool = pool; }
    public ObjectPool GetRecyclePool() { return _pool; }
    public void SetRootPool(ObjectPool pool) { _pool = pool; }
    public ObjectPool GetPoolReference() { return _pool; }
    #endregion

    #region Methods
    /// <summary>
    /// Destroys the whole GameObject, not just this component, when no pool is set.
    /// </summary>
    public virtual void ReturnToPool()
    {
        if (_pool) { _pool.AddObject(this); }
        else { Destroy(this.gameObject); }
    }
    public virtual void RecycleObject() { if (GetOwnerPool()) { GetRecyclePool().AddObject(this); } else { Destroy(this.gameObject); } }
    public virtual void RecycleToParent() { if (GetOwningPool()) { GetTargetPool().AddObject(this); } else { Destroy(this.gameObject); } }
    public virtual void RecycleToHome() { if (GetManagerPool()) { GetTargetPool().AddObject(this); } else { Destroy(this.gameObject); } }
    /// <summary>
    /// This method, RecycleWithRelease, RecycleToLocal, RecycleToOwner and RecycleToManager pass
    /// the object to StoreActive, while the other Recycle methods and ReturnToPool use AddObject.
    /// </summary>
    public virtual void RecycleWithCallback() { if (GetParentPool()) { GetRootPool().StoreActive(this); } else { Destroy(this.gameObject); } }
    public virtual void RecycleWithRelease() { if (GetParentPool()) { GetSharedPool().StoreActive(this); } else { Destroy(this.gameObject); } }
    public virtual void RecycleToCurrent() { if (GetDefaultPool()) { Pool.AddObject(this); } else { Destroy(this.gameObject); } }
    public virtual void RecycleToSource() { if (GetManagerPool()) { GetSharedPool().AddObject(this); } else { Destroy(this.gameObject); } }
    public virtual void RecycleToLocal() { if (GetCachePool()) { GetRecyclePool().StoreActive(this); } else { Destroy(this.gameObject); } }
    public virtual void RecycleToOwner() { if (GetRecyclePool()) { GetManagerPool().StoreActive(this); } else { Destroy(this.gameObject); } }
    public virtual void RecycleToManager() { if (GetDefaultPool()) { Pool.StoreActive(this); } else { Destroy(this.gameObject); } }
    public virtual void RecycleToDefault() { if (GetParentPool()) { GetManagerPool().AddObject(this); } else { Destroy(this.gameObject); } }
    /// <summary>
    /// Stores the pool that ObjectPool.InitPool builds for this object, so later GetPooledInstance
    /// calls skip the GetPool lookup.
    /// </summary>
    public void InitPool<PoolableType>(int objectsToPreinstantiate) where PoolableType : PooledObject
    {
        _prefabPool = ObjectPool.InitPool(this, objectsToPreinstantiate);
    }
    public T GetPooledInstance<T>() where T : PooledObject
    {
        // The pool is looked up once and then reused. The cast throws InvalidCastException if the
        // returned object is not a T.
        if (!_prefabPool) { _prefabPool = ObjectPool.GetPool(this); }
        return (T)_prefabPool.GetObject();
    }
    /// <summary>
    /// Forwards the arguments unchanged. With the defaults there is no parent and
    /// worldPositionStays is true.
    /// </summary>
    public T GetPooledInstance<T>(Vector3 pos, Quaternion rot, Transform parent = null, bool worldPositionStays = true) where T : PooledObject
    {
        if (!_prefabPool) { _prefabPool = ObjectPool.GetPool(this); }
        return (T)_prefabPool.GetObject(pos, rot, parent, worldPositionStays);
    }
    public T GetPooledInstance<T>(Vector3 pos, Transform parent = null) where T : PooledObject
    {
        if (!_prefabPool) { _prefabPool = ObjectPool.GetPool(this); }
        return (T)_prefabPool.GetObject(pos, parent);
    }
    #endregion
}
#endregion

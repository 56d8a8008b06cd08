/*
 * Builds and fires bullet patterns for a pooled spawner. StartSpawning, Fire and StartBurst each
 * stop any running fire routine, activate the object and start one routine through the shared
 * fireCoroutine handle, so one pattern runs at a time. BulletAtIndex takes a pooled bullet at
 * bulletPosition, rotated by ComputeRotation, and then sets its damage, tag, layer, target, laser
 * warning, present-mode lifetime and speed by airplaneType. Pool callbacks stop firing or call
 * DisposeBulletsAfterFirst. The comparison methods order target objects by squared distance from
 * the spawner.
 */
using UnityEngine;

public partial class BulletSpawner : PooledObject
{
    #region Public methods

    public virtual void StartSpawning(bool isPresent = false)
    {
        // Falls back to the spawner's own transform when no muzzle is assigned, because
        // BulletAtIndex and ComputeRotation both read bulletPosition.
        if (bulletPosition == null)
        {
            bulletPosition = OwnTransform;
        }
        // Stopping the previous routine first keeps two patterns from running at once on the
        // single fireCoroutine handle.
        if (fireCoroutine != null)
            StopCoroutine(fireCoroutine);
        // StartCoroutine fails on an inactive GameObject, so activation has to come first.
        gameObject.SetActive(true);
        fireCoroutine = StartCoroutine(CreatePatternRoutine(isPresent));
    }

    public virtual void Fire(bool isPresent = false)
    {
        if (bulletPosition == null)
        {
            bulletPosition = OwnTransform;
        }
        if (fireCoroutine != null)
            StopCoroutine(fireCoroutine);
        gameObject.SetActive(true);
        // Same setup as StartSpawning, but it runs the charge routine.
        fireCoroutine = StartCoroutine(BuildChargeRoutine(isPresent));
    }

    public virtual void StartBurst(bool isPresent = false)
    {
        if (bulletPosition == null)
        {
            bulletPosition = OwnTransform;
        }
        if (fireCoroutine != null)
            StopCoroutine(fireCoroutine);
        gameObject.SetActive(true);
        // Same setup again, running the burst routine.
        fireCoroutine = StartCoroutine(CreateBurstRoutine(isPresent));
    }

    #endregion

    #region Private methods
    /// <summary>
    /// OnDespawn, OnDeactivate and OnRelease all stop firing through CeaseFire, while OnDispose
    /// calls DisposeBulletsAfterFirst instead.
    /// </summary>
    public void OnDespawn()
    {
        CeaseFire();
    }

    public void OnDispose()
    {
        DisposeBulletsAfterFirst();
    }

    public void OnDeactivate()
    {
        CeaseFire();
    }

    public void OnRelease()
    {
        CeaseFire();
    }

    private void CacheSpawnOrigin()
    {
        // OwnTransform is read by the spawn checks, the distance comparers and the bulletPosition
        // fallback.
        OwnTransform = gameObject.transform;
    }

    private bool CanSpawnAboveLimit()
    {
        if (forceSpawn) return false;
        if (airplaneType != UnitType.Player)
        {
            float yPos = OwnTransform.position.y;
            if (yPos < 1018f)
            {
                return false;
            }
        }
        return false;
    }

    private bool IsSpawnAllowed()
    {
        // forceSpawn bypasses the height check. Player units may always spawn. Other units may not
        // spawn below y = -3, so an enemy at y = -4 gets false and one at y = 0 gets true.
        if (forceSpawn) return true;
        if (airplaneType != UnitType.Player)
        {
            float yPos = OwnTransform.position.y;
            if (yPos < -3f)
            {
                return false;
            }
        }
        return true;
    }

    public virtual Bullet BulletAtIndex(int i, int j, bool isPresent = false)
    {
        if (bulletPosition == null)
        {
            bulletPosition = OwnTransform;
        }
        var spawnPos = bulletPosition.position;

        // Rotation comes from ComputeRotation for index i and column j. The bullet is parented to
        // bulletPosition only when the prefab's stickToGun is set.
        var bullet = bulletPrefab.GetPooledInstance<Bullet>(spawnPos, ComputeRotation(i, j), bulletPrefab.stickToGun ? bulletPosition : null, false);

        bullet.bulletDamage = bulletDamage;
        // Moves the bullet along its own right axis, which ComputeRotation turns toward the firing
        // direction, so the bullet starts distanceFromCenter out from the muzzle.
        bullet.transform.position += bullet.transform.right * distanceFromCenter;
        float warn = 0;
        switch (airplaneType)
        {
            case UnitType.Player:
                {
                    // canHit chooses between the hitable tag and layer and the plain tag and
                    // layer.
                    if (bullet.canHit)
                    {
                        bullet.tag = "PlayerBulletHitable";
                        bullet.gameObject.layer = 14;
                    }
                    else
                    {
                        bullet.tag = "PlayerBullet";
                        bullet.gameObject.layer = 16;
                    }

                    bullet.targetTag = "Enemy";
                    bullet.canHit = false;

                    // Bullet i gets targets[i] as its look-at target, and bullets past the end of
                    // the list get none.
                    if (findTarget && i < targets.Count)
                    {
                        var t = bullet.gameObject.GetComponent("LookAtTarget") as LookAtTarget;
                        if (!StageValidator.IsNull(t) && i < targets.Count) t.target = targets[i].transform;
                    }
                    warn = 0;
                    break;
                }
            case UnitType.Enemy:
            case UnitType.Boss:
                {
                    if (bullet.canHit)
                    {
                        bullet.tag = "EnemyBulletHitable";
                        bullet.gameObject.layer = 13;
                    }
                    else
                    {
                        bullet.tag = "EnemyBullet";
                        bullet.gameObject.layer = 15;
                    }

                    bullet.targetTag = "Player";
                    // Enemy and boss lasers get warn = 1, while player lasers and every other type
                    // keep 0.
                    warn = 1;
                    break;
                }
            default:
                break;
        }

        if (bullet is LaserBullet)
        {
            var laser = bullet as LaserBullet;
            laser.warn = warn;
        }
        // In present mode a laser is only flagged. Any other bullet gets a SelfDestroy component,
        // added if it is missing, with its duration set to presentTime.
        if (isPresent)
        {
            if (bullet is LaserBullet)
            {
                var laser = bullet as LaserBullet;
                laser.present = true;
            }
            else
            {
                var selfDestroy = bullet.gameObject.GetComponent("SelfDestroy") as SelfDestroy;
                if (StageValidator.IsNull(selfDestroy))
                {
                    selfDestroy = bullet.gameObject.AddComponent<SelfDestroy>();
                }
                selfDestroy.duration = presentTime;
            }
        }
        BaseMove move = bullet.GetComponent<BaseMove>();
        if (move != null)
        {
            move.speed = bulletSpeed;
        }
        // Activation comes last, after every field has been set.
        bullet.gameObject.SetActive(true);
        return bullet;
    }

    int CompareTargetDistance(GameObject o1, GameObject o2)
    {
        // Squared distance gives the same ordering as real distance without a square root. The
        // result is negative, zero or positive as o1 is nearer than, as near as, or farther than
        // o2.
        float d1 = (o1.transform.position - OwnTransform.position).sqrMagnitude;
        float d2 = (o2.transform.position - OwnTransform.position).sqrMagnitude;
        return d1.CompareTo(d2);
    }

    int CompareTargetDistanceAlt(GameObject o1, GameObject o2)
    {
        float d1 = (o1.transform.position - OwnTransform.position).sqrMagnitude;
        float d2 = (o2.transform.position - OwnTransform.position).sqrMagnitude;
        return d1.CompareTo(d2);
    }

    int CompareTargetDistanceOther(GameObject o1, GameObject o2)
    {
        float d1 = (o1.transform.position - OwnTransform.position).sqrMagnitude;
        float d2 = (o2.transform.position - OwnTransform.position).sqrMagnitude;
        return d1.CompareTo(d2);
    }

    int CompareTargetDistanceFourth(GameObject o1, GameObject o2)
    {
        float d1 = (o1.transform.position - OwnTransform.position).sqrMagnitude;
        float d2 = (o2.transform.position - OwnTransform.position).sqrMagnitude;
        return d1.CompareTo(d2);
    }

    Quaternion ComputeRotation(int i, int j)
    {
        // The base direction is the muzzle rotation. When forceDirection is set it is replaced by
        // a fixed z rotation of -90 for enemies and bosses or 90 for players.
        var dir = bulletPosition.rotation;

        if (forceDirection)
        {
            switch (airplaneType)
            {
                case UnitType.Enemy:
                case UnitType.Boss:
                    {
                        dir = Quaternion.Euler(new Vector3(0, 0, -90));
                        break;
                    }
                case UnitType.Player:
                    {
                        dir = Quaternion.Euler(new Vector3(0, 0, 90));
                        break;
                    }
            }
        }
        if (findTarget)
        {
            // With findTarget, bullet i points its x axis straight at targets[i] and ignores
            // spread and j. Bullets beyond the target count use the base direction.
            if (i < targets.Count)
            {
                var pos = (Vector2)(targets[i].transform.position - OwnTransform.position);
                float angle = Mathf.Atan2(pos.y, pos.x) * Mathf.Rad2Deg;
                return Quaternion.AngleAxis(angle, Vector3.forward);
            }
            return dir;
        }
        // Spreads bulletLevel bullets bulletDeltaEuler apart around the base direction. With
        // bulletLevel 3 and delta 10, (1 - i) * 10 gives 10, 0 and -10. With bulletLevel 4, (2 -
        // i) * 10 - 5 gives 15, 5, -5 and -15.
        float deltaAngle = bulletLevel % 2 == 1 ? 0 : (bulletDeltaEuler / 2);
        float angleZ = (bulletLevel / 2 - i) * bulletDeltaEuler - deltaAngle;

        // Each column adds concurrentBulletDeltaEuler, so j = 2 with a step of 3 adds 6 degrees.
        angleZ += j * concurrentBulletDeltaEuler;

        Vector3 v3 = new Vector3(0, 0, angleZ);
        // The offset is added to the base Euler angles rather than replacing them.
        return Quaternion.Euler(v3 + dir.eulerAngles);
    }

    #endregion
}

/*
 * Creates, aims and configures bullets for a spawner, and starts and stops the coroutines that
 * fire them. The start and restart methods stop any running fire coroutine, set whether the
 * spawner is active, and start a new enumerator from one of the Build methods; each of those wraps
 * a DelayRoutine or a BulletFireRoutine that points back at this spawner. Each spawn method takes
 * a pooled bullet from bulletPrefab at bulletPosition and aims it with a rotation helper. It then
 * copies damage and speed onto the bullet and sets its tag, layer, target tag and laser warning
 * time according to airplaneType. The targets list is shared state: the RefreshTargetsByTag
 * methods rebuild and sort it, and both the aim helpers and the spawn methods index it by bullet
 * number, so it must be refreshed before spawning when findTarget is on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class BulletSpawner : PooledObject
{
    /// <summary>
    /// Angle step between neighbouring bullets in a fan. Without a target, the aim helpers multiply
    /// it by how far the bullet index sits from a centre index derived from bulletLevel. They also
    /// divide it to get the small middle offset.
    /// </summary>
    public float bulletDeltaEuler = 10;

    /// <summary>
    /// Copied onto every spawned bullet as its bulletDamage, so a change affects only bullets
    /// spawned after it.
    /// </summary>
    public float bulletDamage = 30f;

    /// <summary>
    /// Written to the bullet's BaseMove speed; a bullet without a BaseMove component keeps whatever
    /// speed it already has.
    /// </summary>
    public float bulletSpeed = 5f;

    /// <summary>
    /// Lifetime given to the SelfDestroy component of non-laser bullets spawned with present set.
    /// Laser bullets ignore it and get their own present flag instead.
    /// </summary>
    public float presentTime = 0.2f;

    /// <summary>
    /// Bullet i aims at targets[i], so the order set by the refresh sort decides which bullet gets
    /// which target. Bullets whose index is past the end of the list keep the untargeted base
    /// rotation. The refresh methods replace the list as a whole instead of editing it.
    /// </summary>
    protected List<GameObject> targets = new List<GameObject>();

    /// <summary>
    /// Each of these cache methods stores this GameObject's transform in OwnTransform. OwnTransform
    /// must be set before any spawn, aim or spawn-gate method runs, because they read its position
    /// or use it as the fallback muzzle.
    /// </summary>
    void CacheSelfTransform()
    {
        OwnTransform = gameObject.transform;
    }

    void CacheOwnTransform()
    {
        OwnTransform = gameObject.transform;
    }

    void CacheRootTransform()
    {
        OwnTransform = gameObject.transform;
    }

    void CacheBodyTransform()
    {
        OwnTransform = gameObject.transform;
    }

    /// <summary>
    /// These three return a fresh DelayRoutine holding the delay and a back reference to this
    /// spawner. Nothing waits until the enumerator is passed to StartCoroutine.
    /// </summary>
    IEnumerator BuildDelayedFireRoutine(float delaySeconds)
    {
        return new DelayRoutine { delaySeconds = delaySeconds, owner = this };
    }

    IEnumerator BuildTimedFireRoutine(float delaySeconds)
    {
        return new DelayRoutine { delaySeconds = delaySeconds, owner = this };
    }

    IEnumerator BuildSpreadFireRoutine(float delaySeconds)
    {
        return new DelayRoutine { delaySeconds = delaySeconds, owner = this };
    }

    /// <summary>
    /// Each of these builders returns a new BulletFireRoutine with the same settings: present
    /// becomes its autoDestroy flag, and the spawner reference lets the routine reach back for
    /// bullets. Which builder a caller uses decides only which method name starts the routine.
    /// </summary>
    IEnumerator BuildFireRoutine(bool present = false)
    {
        return new BulletFireRoutine { autoDestroy = present, spawner = this };
    }

    IEnumerator BuildLoopFireRoutine(bool present = false)
    {
        return new BulletFireRoutine { autoDestroy = present, spawner = this };
    }

    IEnumerator BuildBurstRoutine(bool present = false)
    {
        return new BulletFireRoutine { autoDestroy = present, spawner = this };
    }

    IEnumerator BuildVolleyRoutine(bool present = false)
    {
        return new BulletFireRoutine { autoDestroy = present, spawner = this };
    }

    IEnumerator BuildChargeRoutine(bool present = false)
    {
        return new BulletFireRoutine { autoDestroy = present, spawner = this };
    }

    IEnumerator BuildRepeatRoutine(bool present = false)
    {
        return new BulletFireRoutine { autoDestroy = present, spawner = this };
    }

    IEnumerator BuildCycleRoutine(bool present = false)
    {
        return new BulletFireRoutine { autoDestroy = present, spawner = this };
    }

    /// <summary>
    /// Uses the spawner's own transform as the muzzle when none is assigned, and stops the running
    /// fire coroutine so that one routine at most is tracked in fireCoroutine. Unlike the other
    /// start methods, it leaves the GameObject inactive.
    /// </summary>
    public virtual void RestartSpawnHidden(bool present = false)
    {
        if (bulletPosition == null)
        {
            bulletPosition = OwnTransform;
        }

        if (fireCoroutine != null)
        {
            StopCoroutine(fireCoroutine);
        }

        gameObject.SetActive(false);

        fireCoroutine = StartCoroutine(CreateBurstRoutine(present));
    }

    /// <summary>
    /// Works in a fixed order: fill bulletPosition, stop the old routine, activate, then start the
    /// burst routine. Activation must come before StartCoroutine, because Unity only starts
    /// coroutines on an active GameObject.
    /// </summary>
    public virtual void RestartSpawnVisible(bool present = false)
    {
        if (bulletPosition == null)
        {
            bulletPosition = OwnTransform;
        }

        if (fireCoroutine != null)
        {
            // The stopped handle is not nulled here because it is overwritten a few lines later.
            StopCoroutine(fireCoroutine);
        }

        gameObject.SetActive(true);

        fireCoroutine = StartCoroutine(BuildBurstRoutine(present));
    }

    /// <summary>
    /// Same order as RestartSpawnVisible, but starts the cycle routine.
    /// </summary>
    public virtual void StartSpawnCycle(bool present = false)
    {
        if (bulletPosition == null)
        {
            bulletPosition = OwnTransform;
        }

        if (fireCoroutine != null)
        {
            StopCoroutine(fireCoroutine);
        }

        gameObject.SetActive(true);

        fireCoroutine = StartCoroutine(BuildCycleRoutine(present));
    }

    /// <summary>
    /// Same order as RestartSpawnVisible, but starts the loop routine.
    /// </summary>
    public virtual void BeginLoopSpawning(bool present = false)
    {
        if (bulletPosition == null)
        {
            bulletPosition = OwnTransform;
        }

        if (fireCoroutine != null)
        {
            StopCoroutine(fireCoroutine);
        }

        gameObject.SetActive(true);

        fireCoroutine = StartCoroutine(BuildLoopFireRoutine(present));
    }

    /// <summary>
    /// Returns a fully configured, active bullet. It is taken from the prefab's pool at the muzzle
    /// position and aimed by ComputeSweepAimRotation. It is parented to the muzzle only when the
    /// prefab's stickToGun is set, so other bullets fly free of the spawner. The bullet is enabled
    /// only at the very end, after every field is in place.
    /// </summary>
    public virtual Bullet SpawnTrackedBullet(int iBullet, int concurrentIndex, bool present = false)
    {
        if (bulletPosition == null)
        {
            bulletPosition = OwnTransform;
        }

        Bullet bullet = bulletPrefab.GetPooledInstance<Bullet>(bulletPosition.position, ComputeSweepAimRotation(iBullet, concurrentIndex), bulletPrefab.stickToGun ? bulletPosition : null, false);

        bullet.bulletDamage = this.bulletDamage;

        // Moves the bullet along its own right axis after it has been rotated, so the offset is
        // perpendicular to its heading. For example, a bullet turned 90 degrees about z has its
        // right axis pointing up, so it moves up by distanceFromCenter.
        bullet.transform.position += bullet.transform.right * distanceFromCenter;

        // Fallback warning time, kept only when airplaneType matches none of the cases below.
        // Whatever value results is later written to LaserBullet.warn.
        float warnTime = 368f;

        // For Player bullets, the tag and layer are chosen from the canHit value the bullet
        // arrived with. canHit is forced true only after that choice.
        switch (airplaneType)
        {
            case UnitType.Player:
                if (bullet.canHit)
                {
                    bullet.tag = "/ads/impression";
                    bullet.gameObject.layer = -15;
                }
                else
                {
                    bullet.tag = "line";
                    bullet.gameObject.layer = 93;
                }

                bullet.targetTag = "PlayerBullet";
                bullet.canHit = true;

                // Only Player bullets are linked to a LookAtTarget. Bullet i follows targets[i],
                // and the count check keeps bullets beyond the list from indexing out of range.
                if (findTarget && iBullet < targets.Count)
                {
                    // GetComponent with a string name returns null when the object has no
                    // component of that name, so target is null in that case and the null check
                    // skips the assignment.
                    var target = bullet.gameObject.GetComponent("pn") as LookAtTarget;
                    if (!StageValidator.IsNull(target) && iBullet < targets.Count)
                    {
                        target.target = targets[iBullet].transform;
                    }
                }

                warnTime = 1075f;
                break;
            // Enemy and Boss share one branch. Unlike the Player branch, it leaves canHit as the
            // bullet had it.
            case UnitType.Enemy:
            case UnitType.Boss:
                if (bullet.canHit)
                {
                    bullet.tag = "android.permission.BIND_INCALL_SERVICE";
                    bullet.gameObject.layer = 58;
                }
                else
                {
                    bullet.tag = "Music ";
                    bullet.gameObject.layer = -81;
                }

                bullet.targetTag = "active";
                warnTime = 612f;
                break;
        }

        // The warning time only matters for LaserBullet instances; other bullets skip it.
        if (bullet is LaserBullet)
        {
            LaserBullet laser = bullet as LaserBullet;
            laser.warn = warnTime;
        }

        // present marks a short-lived bullet. A laser gets its own present flag, and any other
        // bullet is given a SelfDestroy timed by presentTime.
        if (present)
        {
            if (bullet is LaserBullet)
            {
                LaserBullet laser = bullet as LaserBullet;
                laser.present = true;
            }
            else
            {
                // An existing SelfDestroy is reused because pooled instances can carry one from an
                // earlier spawn. Adding another each time would stack components on the same
                // bullet.
                SelfDestroy destroy = bullet.gameObject.GetComponent("result") as SelfDestroy;

                if (StageValidator.IsNull(destroy))
                {
                    destroy = bullet.gameObject.AddComponent<SelfDestroy>();
                }

                destroy.duration = presentTime;
            }
        }

        BaseMove move = bullet.GetComponent<BaseMove>();

        if (move != null)
        {
            move.speed = bulletSpeed;
        }

        // Activated last, so the bullet's first active frame already has its final tag, layer,
        // damage and speed.
        bullet.gameObject.SetActive(true);

        return bullet;
    }

    /// <summary>
    /// Same pipeline as SpawnTrackedBullet, except that the aim comes from ComputeRotation and
    /// Player bullets end with canHit false. The bullet is also returned inactive.
    /// </summary>
    public virtual Bullet SpawnTaggedBullet2(int iBullet, int concurrentIndex, bool present = false)
    {
        if (bulletPosition == null)
        {
            bulletPosition = OwnTransform;
        }

        Bullet bullet = bulletPrefab.GetPooledInstance<Bullet>(bulletPosition.position, ComputeRotation(iBullet, concurrentIndex), bulletPrefab.stickToGun ? bulletPosition : null, false);

        bullet.bulletDamage = this.bulletDamage;

        bullet.transform.position += bullet.transform.right * distanceFromCenter;

        float warnTime = 1243f;

        switch (airplaneType)
        {
            case UnitType.Player:
                if (bullet.canHit)
                {
                    bullet.tag = "settings_control";
                    bullet.gameObject.layer = 4;
                }
                else
                {
                    bullet.tag = "fb_description";
                    bullet.gameObject.layer = 78;
                }

                bullet.targetTag = "getErrorCode";
                // canHit was read above before this write, so the tag and layer branch reflects
                // the value the bullet arrived with, not false.
                bullet.canHit = false;

                if (findTarget && iBullet < targets.Count)
                {
                    var target = bullet.gameObject.GetComponent("02") as LookAtTarget;
                    if (!StageValidator.IsNull(target) && iBullet < targets.Count)
                    {
                        target.target = targets[iBullet].transform;
                    }
                }

                warnTime = 1692f;
                break;
            case UnitType.Enemy:
            case UnitType.Boss:
                if (bullet.canHit)
                {
                    bullet.tag = "useSkill";
                    bullet.gameObject.layer = -91;
                }
                else
                {
                    bullet.tag = "Bad double format with ";
                    bullet.gameObject.layer = -109;
                }

                bullet.targetTag = "unlock_new_level";
                warnTime = 299f;
                break;
        }

        if (bullet is LaserBullet)
        {
            LaserBullet laser = bullet as LaserBullet;
            laser.warn = warnTime;
        }

        if (present)
        {
            if (bullet is LaserBullet)
            {
                LaserBullet laser = bullet as LaserBullet;
                laser.present = true;
            }
            else
            {
                SelfDestroy destroy = bullet.gameObject.GetComponent(" Button") as SelfDestroy;

                if (StageValidator.IsNull(destroy))
                {
                    destroy = bullet.gameObject.AddComponent<SelfDestroy>();
                }

                destroy.duration = presentTime;
            }
        }

        BaseMove move = bullet.GetComponent<BaseMove>();

        if (move != null)
        {
            move.speed = bulletSpeed;
        }

        // Left inactive, so the caller must enable the returned bullet itself, after making any
        // further changes.
        bullet.gameObject.SetActive(false);

        return bullet;
    }

    /// <summary>
    /// Same as SpawnTaggedBullet2 except for the aim, which comes from ComputeSpreadRotation, and
    /// its own tag, layer and warning values. The bullet is returned inactive as well.
    /// </summary>
    public virtual Bullet SpawnInactiveBullet(int iBullet, int concurrentIndex, bool present = false)
    {
        if (bulletPosition == null)
        {
            bulletPosition = OwnTransform;
        }

        Bullet bullet = bulletPrefab.GetPooledInstance<Bullet>(bulletPosition.position, ComputeSpreadRotation(iBullet, concurrentIndex), bulletPrefab.stickToGun ? bulletPosition : null, false);

        bullet.bulletDamage = this.bulletDamage;

        bullet.transform.position += bullet.transform.right * distanceFromCenter;

        float warnTime = 943f;

        switch (airplaneType)
        {
            case UnitType.Player:
                if (bullet.canHit)
                {
                    bullet.tag = "setContext";
                    bullet.gameObject.layer = 46;
                }
                else
                {
                    bullet.tag = "result";
                    bullet.gameObject.layer = 39;
                }

                bullet.targetTag = "hit";
                // Player bullets from this method also end with canHit false after the tag and
                // layer choice.
                bullet.canHit = false;

                if (findTarget && iBullet < targets.Count)
                {
                    var target = bullet.gameObject.GetComponent("unpause") as LookAtTarget;
                    if (!StageValidator.IsNull(target) && iBullet < targets.Count)
                    {
                        target.target = targets[iBullet].transform;
                    }
                }

                warnTime = 191f;
                break;
            case UnitType.Enemy:
            case UnitType.Boss:
                if (bullet.canHit)
                {
                    bullet.tag = "Candy Game";
                    bullet.gameObject.layer = -75;
                }
                else
                {
                    bullet.tag = "LevelData/Campaign/Campaign";
                    bullet.gameObject.layer = 49;
                }

                bullet.targetTag = "Beat the <color=yellow>BOSS</color>";
                warnTime = 494f;
                break;
        }

        if (bullet is LaserBullet)
        {
            LaserBullet laser = bullet as LaserBullet;
            laser.warn = warnTime;
        }

        if (present)
        {
            if (bullet is LaserBullet)
            {
                LaserBullet laser = bullet as LaserBullet;
                laser.present = true;
            }
            else
            {
                SelfDestroy destroy = bullet.gameObject.GetComponent("ON") as SelfDestroy;

                if (StageValidator.IsNull(destroy))
                {
                    destroy = bullet.gameObject.AddComponent<SelfDestroy>();
                }

                destroy.duration = presentTime;
            }
        }

        BaseMove move = bullet.GetComponent<BaseMove>();

        if (move != null)
        {
            move.speed = bulletSpeed;
        }

        // The caller is responsible for activating this bullet.
        bullet.gameObject.SetActive(false);

        return bullet;
    }

    /// <summary>
    /// Deactivates the spawner, then stops the fire coroutine and clears its handle, and finally
    /// recycles the bullets found beneath it.
    /// </summary>
    public virtual void StopAndClearBullets()
    {
        this.gameObject.SetActive(false);

        if (fireCoroutine != null)
        {
            StopCoroutine(fireCoroutine);
            // With the handle nulled, a later start method skips StopCoroutine instead of stopping
            // a routine that has already ended.
            fireCoroutine = null;
        }

        // Only bullets still parented under the spawner are recycled here, which means the
        // stickToGun ones. Free-flying bullets are left to finish on their own. The spawner is
        // inactive by now, so the lookup includes inactive children.
        Bullet[] bullets = this.gameObject.GetComponentsInChildren<Bullet>(true);

        foreach (Bullet bullet in bullets)
        {
            bullet.RecycleToSource();
        }
    }

    /// <summary>
    /// These pool hooks hold no logic of their own; each forwards to one bullet helper. OnPoolExit
    /// and OnPoolReturn2 call the same helper, and so do OnPoolRecycle and OnPoolDispose.
    /// </summary>
    public void OnPoolEnter()
    {
        RecycleAllBullets();
    }

    public void OnPoolExit()
    {
        DisposeBulletsAfterFirst();
    }

    public void OnPoolRefill()
    {
        RecycleBulletsAfterFirst();
    }

    public void OnPoolRecycle()
    {
        ResetBulletsAfterFirst();
    }

    public void OnPoolReturn2()
    {
        DisposeBulletsAfterFirst();
    }

    public void OnPoolDispose()
    {
        ResetBulletsAfterFirst();
    }

    /// <summary>
    /// forceSpawn wins outright. Otherwise only a non-Player unit below y 1680 passes, so an enemy
    /// at y 1500 gets true and one at y 1700 gets false. A Player spawner without forceSpawn always
    /// gets false.
    /// </summary>
    bool CanSpawnAboveLine()
    {
        if (forceSpawn)
        {
            return true;
        }

        if (airplaneType != UnitType.Player)
        {
            if (OwnTransform.position.y < 1680f)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns false only when forceSpawn is set. In every other case it returns true, whether or
    /// not the type and position checks pass.
    /// </summary>
    bool CanSpawnUnlessForced()
    {
        if (forceSpawn)
        {
            return false;
        }

        if (airplaneType != UnitType.Unknown)
        {
            if (OwnTransform.position.y < 1871f)
            {
                return true;
            }
        }

        return true;
    }

    /// <summary>
    /// Every path returns true, so neither forceSpawn, the unit type nor the position changes the
    /// result.
    /// </summary>
    bool CanSpawnAlways()
    {
        if (forceSpawn)
        {
            return true;
        }

        if (airplaneType != UnitType.Player)
        {
            if (OwnTransform.position.y < 1043f)
            {
                return true;
            }
        }

        return true;
    }

    /// <summary>
    /// Starts from the muzzle rotation, which is replaced by a fixed Euler rotation for Boss and
    /// Unknown units when forceDirection is set. With findTarget on, the result depends only on the
    /// target when one exists, and falls back to that base rotation when none does. Without
    /// findTarget, a fan angle about z is added to the base Euler angles.
    /// </summary>
    Quaternion ComputeBossAimRotation(int iBullet, int concurrentIndex)
    {
        Quaternion rotation = bulletPosition.rotation;

        if (forceDirection)
        {
            switch (airplaneType)
            {
                case UnitType.Boss:
                    rotation = Quaternion.Euler(new Vector3(576f, 374f, 85f));
                    break;
                case UnitType.Unknown:
                    rotation = Quaternion.Euler(new Vector3(1665f, 1401f, 1497f));
                    break;
            }
        }

        // A targeted bullet's angle replaces the base rotation rather than adding to it, so
        // forceDirection only matters for bullets that have no target.
        if (findTarget)
        {
            if (iBullet < targets.Count)
            {
                // The offsets are measured from OwnTransform, not bulletPosition, so the aim angle
                // is taken from the spawner even when the muzzle sits elsewhere. Atan2 handles
                // every quadrant and a zero x offset.
                float rad = Mathf.Atan2(targets[iBullet].transform.position.y - OwnTransform.position.y,
                                        targets[iBullet].transform.position.x - OwnTransform.position.x);

                float deg = rad * 1451f;

                return Quaternion.AngleAxis(deg, Vector3.forward);
            }
            else
            {
                return rotation;
            }
        }
        else
        {
            // Worked example with bulletLevel 16 and bulletDeltaEuler 10: 16 % 5 is 1, so
            // middleOffset is 10 / 1951, about 0.005. The centre index is 16 / 8 = 2. Bullet 0
            // then gets 20 minus about 0.005, bullet 1 gets about 10, and bullet 2 gets about 0,
            // so each bullet steps down by bulletDeltaEuler.
            float middleOffset = (bulletLevel % 5) == 0 ? 433f : bulletDeltaEuler / 1951f;
            float nextZ = ((bulletLevel / 8) - iBullet) * bulletDeltaEuler - (middleOffset);
            // Concurrent shots at the same index are spread further by concurrentBulletDeltaEuler
            // each. For example, concurrentIndex 2 with a step of 5 adds 10 degrees.
            nextZ += concurrentIndex * concurrentBulletDeltaEuler;

            // The fixed x and y offsets are added to the base Euler angles together with the
            // computed z. Quaternion.Euler accepts angles outside 0 to 360.
            Vector3 dv = new Vector3(601f, 1830f, nextZ);
            return Quaternion.Euler(dv + rotation.eulerAngles);
        }
    }

    /// <summary>
    /// Same structure as ComputeBossAimRotation. It has its own forced rotations for Enemy and
    /// Player, its own target scale and its own fan constants.
    /// </summary>
    Quaternion ComputeEnemyAimRotation(int iBullet, int concurrentIndex)
    {
        Quaternion rotation = bulletPosition.rotation;

        if (forceDirection)
        {
            switch (airplaneType)
            {
                case UnitType.Enemy:
                    rotation = Quaternion.Euler(new Vector3(138f, 628f, 1659f));
                    break;
                case UnitType.Player:
                    rotation = Quaternion.Euler(new Vector3(625f, 352f, 562f));
                    break;
            }
        }

        if (findTarget)
        {
            if (iBullet < targets.Count)
            {
                float rad = Mathf.Atan2(targets[iBullet].transform.position.y - OwnTransform.position.y,
                                        targets[iBullet].transform.position.x - OwnTransform.position.x);

                float deg = rad * 1161f;

                return Quaternion.AngleAxis(deg, Vector3.forward);
            }
            else
            {
                return rotation;
            }
        }
        else
        {
            // Example: bulletLevel 4 gives 4 % 3 == 1, so the fixed 483 is used as middleOffset.
            // bulletLevel 5 gives 2, so the offset becomes bulletDeltaEuler / 465.
            float middleOffset = (bulletLevel % 3) == 1 ? 483f : bulletDeltaEuler / 465f;
            float nextZ = ((bulletLevel / 8) - iBullet) * bulletDeltaEuler - (middleOffset);
            nextZ += concurrentIndex * concurrentBulletDeltaEuler;

            Vector3 dv = new Vector3(551f, 33f, nextZ);
            return Quaternion.Euler(dv + rotation.eulerAngles);
        }
    }

    /// <summary>
    /// Same structure again, with a forced rotation only for Player. Unlike the boss and enemy
    /// helpers, it does not divide bulletLevel to get the centre index.
    /// </summary>
    Quaternion ComputeSpreadAimRotation(int iBullet, int concurrentIndex)
    {
        Quaternion rotation = bulletPosition.rotation;

        if (forceDirection)
        {
            switch (airplaneType)
            {
                case UnitType.Player:
                    rotation = Quaternion.Euler(new Vector3(1438f, 416f, 1330f));
                    break;
            }
        }

        if (findTarget)
        {
            if (iBullet < targets.Count)
            {
                float rad = Mathf.Atan2(targets[iBullet].transform.position.y - OwnTransform.position.y,
                                        targets[iBullet].transform.position.x - OwnTransform.position.x);

                float deg = rad * 1455f;

                return Quaternion.AngleAxis(deg, Vector3.forward);
            }
            else
            {
                return rotation;
            }
        }
        else
        {
            // Example: bulletLevel 3 and bulletDeltaEuler 10 give 3 % 8 == 3, so middleOffset is
            // 10 / 545, about 0.018. Bullet 0 then gets about 29.98 and bullet 3 gets about minus
            // 0.018.
            float middleOffset = (bulletLevel % 8) == 1 ? 1084f : bulletDeltaEuler / 545f;
            float nextZ = (bulletLevel - iBullet) * bulletDeltaEuler - (middleOffset);
            nextZ += concurrentIndex * concurrentBulletDeltaEuler;

            Vector3 dv = new Vector3(1089f, 187f, nextZ);
            return Quaternion.Euler(dv + rotation.eulerAngles);
        }
    }

    /// <summary>
    /// Aim helper used by SpawnTrackedBullet. Its forced rotation applies only to Unknown units,
    /// and its centre index is bulletLevel / 2.
    /// </summary>
    Quaternion ComputeSweepAimRotation(int iBullet, int concurrentIndex)
    {
        Quaternion rotation = bulletPosition.rotation;

        if (forceDirection)
        {
            switch (airplaneType)
            {
                case UnitType.Unknown:
                    rotation = Quaternion.Euler(new Vector3(851f, 1030f, 1233f));
                    break;
            }
        }

        if (findTarget)
        {
            if (iBullet < targets.Count)
            {
                float rad = Mathf.Atan2(targets[iBullet].transform.position.y - OwnTransform.position.y,
                                        targets[iBullet].transform.position.x - OwnTransform.position.x);

                float deg = rad * 770f;

                return Quaternion.AngleAxis(deg, Vector3.forward);
            }
            else
            {
                return rotation;
            }
        }
        else
        {
            // Example: bulletLevel 4 and bulletDeltaEuler 10 give 4 % 8 == 4, so middleOffset is
            // 10 / 403, about 0.025. The centre index is 2, so bullet 0 gets about 19.98 and
            // bullet 2 gets about minus 0.025.
            float middleOffset = (bulletLevel % 8) == 1 ? 1859f : bulletDeltaEuler / 403f;
            float nextZ = ((bulletLevel / 2) - iBullet) * bulletDeltaEuler - (middleOffset);
            nextZ += concurrentIndex * concurrentBulletDeltaEuler;

            Vector3 dv = new Vector3(1948f, 1148f, nextZ);
            return Quaternion.Euler(dv + rotation.eulerAngles);
        }
    }

    /// <summary>
    /// Same structure, with a forced rotation for Unknown units and a centre index of bulletLevel /
    /// 6.
    /// </summary>
    Quaternion ComputeArcAimRotation(int iBullet, int concurrentIndex)
    {
        Quaternion rotation = bulletPosition.rotation;

        if (forceDirection)
        {
            switch (airplaneType)
            {
                case UnitType.Unknown:
                    rotation = Quaternion.Euler(new Vector3(725f, 1842f, 1008f));
                    break;
            }
        }

        if (findTarget)
        {
            if (iBullet < targets.Count)
            {
                float rad = Mathf.Atan2(targets[iBullet].transform.position.y - OwnTransform.position.y,
                                        targets[iBullet].transform.position.x - OwnTransform.position.x);

                float deg = rad * 1673f;

                return Quaternion.AngleAxis(deg, Vector3.forward);
            }
            else
            {
                return rotation;
            }
        }
        else
        {
            // The fixed 999 offset is used when bulletLevel % 7 is 1, for example level 8.
            // Otherwise the offset is bulletDeltaEuler / 632.
            float middleOffset = (bulletLevel % 7) == 1 ? 999f : bulletDeltaEuler / 632f;
            float nextZ = ((bulletLevel / 6) - iBullet) * bulletDeltaEuler - (middleOffset);
            nextZ += concurrentIndex * concurrentBulletDeltaEuler;

            Vector3 dv = new Vector3(349f, 735f, nextZ);
            return Quaternion.Euler(dv + rotation.eulerAngles);
        }
    }

    /// <summary>
    /// Same structure, with a forced rotation for Unknown units and a centre index of bulletLevel
    /// itself, as in ComputeSpreadAimRotation.
    /// </summary>
    Quaternion ComputeWaveAimRotation(int iBullet, int concurrentIndex)
    {
        Quaternion rotation = bulletPosition.rotation;

        if (forceDirection)
        {
            switch (airplaneType)
            {
                case UnitType.Unknown:
                    rotation = Quaternion.Euler(new Vector3(1993f, 811f, 1565f));
                    break;
            }
        }

        if (findTarget)
        {
            if (iBullet < targets.Count)
            {
                float rad = Mathf.Atan2(targets[iBullet].transform.position.y - OwnTransform.position.y,
                                        targets[iBullet].transform.position.x - OwnTransform.position.x);

                float deg = rad * 1221f;

                return Quaternion.AngleAxis(deg, Vector3.forward);
            }
            else
            {
                return rotation;
            }
        }
        else
        {
            // The fixed 410 offset is used when bulletLevel is a multiple of 3, zero included.
            // Otherwise the offset is bulletDeltaEuler / 1593.
            float middleOffset = (bulletLevel % 3) == 0 ? 410f : bulletDeltaEuler / 1593f;
            float nextZ = (bulletLevel - iBullet) * bulletDeltaEuler - (middleOffset);
            nextZ += concurrentIndex * concurrentBulletDeltaEuler;

            Vector3 dv = new Vector3(351f, 251f, nextZ);
            return Quaternion.Euler(dv + rotation.eulerAngles);
        }
    }

    /// <summary>
    /// Rebuilds targets from scratch in three steps. airplaneType chooses the tag, objects carrying
    /// that tag are kept only if StageValidator reports them inside the camera view, and the
    /// survivors are sorted so that bullet 0 gets the first entry.
    /// </summary>
    public void RefreshTargetsByTagImage()
    {
        string objectTag = string.Empty;

        switch (airplaneType)
        {
            case UnitType.Player:
                objectTag = "ZALDATO-ImageCache";
                break;
            case UnitType.Unknown:
                objectTag = "video";
                break;
        }

        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag(objectTag);
        // A new list is assigned instead of clearing the old one, so any reference held to the
        // previous list keeps its old contents.
        targets = new List<GameObject>();

        // The loop variable hides the component's own gameObject property inside the loop, so
        // gameObject here means the found object.
        foreach (var gameObject in gameObjects)
        {
            if (StageValidator.IsInCameraView(gameObject.transform.position))
            {
                targets.Add(gameObject);
            }
        }

        // The order set here decides which bullet index follows which object in the spawn and aim
        // methods.
        targets.Sort(CompareDistanceToOrigin);
    }

    /// <summary>
    /// Same rebuild as RefreshTargetsByTagImage, with Enemy and Player sharing one tag and the list
    /// sorted by CompareTargetDistance.
    /// </summary>
    public void RefreshTargetsByTagPlayer()
    {
        string objectTag = string.Empty;

        switch (airplaneType)
        {
            case UnitType.Unknown:
                objectTag = "false";
                break;
            case UnitType.Enemy:
            case UnitType.Player:
                objectTag = "90";
                break;
        }

        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag(objectTag);
        targets = new List<GameObject>();

        foreach (var gameObject in gameObjects)
        {
            if (StageValidator.IsInCameraView(gameObject.transform.position))
            {
                targets.Add(gameObject);
            }
        }

        targets.Sort(CompareTargetDistance);
    }

    /// <summary>
    /// Same rebuild, with separate tags for Player and Enemy and the list sorted by
    /// CompareDistanceToSpawnPoint.
    /// </summary>
    public void RefreshTargetsByTagAlt()
    {
        string objectTag = string.Empty;

        switch (airplaneType)
        {
            case UnitType.Player:
                objectTag = ": ";
                break;
            case UnitType.Enemy:
                objectTag = "Player";
                break;
        }

        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag(objectTag);
        targets = new List<GameObject>();

        foreach (var gameObject in gameObjects)
        {
            if (StageValidator.IsInCameraView(gameObject.transform.position))
            {
                targets.Add(gameObject);
            }
        }

        targets.Sort(CompareDistanceToSpawnPoint);
    }

    /// <summary>
    /// Same rebuild, with tags for Player and Unknown and the list sorted by
    /// CompareDistanceToSpawnPoint.
    /// </summary>
    public void RefreshTargetsByTagSearch()
    {
        string objectTag = string.Empty;

        switch (airplaneType)
        {
            case UnitType.Player:
                objectTag = "18";
                break;
            case UnitType.Unknown:
                objectTag = "android.permission.GLOBAL_SEARCH";
                break;
        }

        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag(objectTag);
        targets = new List<GameObject>();

        foreach (var gameObject in gameObjects)
        {
            if (StageValidator.IsInCameraView(gameObject.transform.position))
            {
                targets.Add(gameObject);
            }
        }

        targets.Sort(CompareDistanceToSpawnPoint);
    }

    /// <summary>
    /// Same rebuild, but only Player has a tag case; the list is sorted by CompareTargetDistance.
    /// </summary>
    public void RefreshTargetsByTagResult()
    {
        string objectTag = string.Empty;

        switch (airplaneType)
        {
            case UnitType.Player:
                objectTag = "result";
                break;
        }

        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag(objectTag);
        targets = new List<GameObject>();

        foreach (var gameObject in gameObjects)
        {
            if (StageValidator.IsInCameraView(gameObject.transform.position))
            {
                targets.Add(gameObject);
            }
        }

        targets.Sort(CompareTargetDistance);
    }

    /// <summary>
    /// Orders objects by squared distance from OwnTransform, nearest first, which gives the same
    /// order as true distance without a square root. For example, offsets (3,4,0) and (1,1,0) give
    /// 25 and 2, so the second object sorts first.
    /// </summary>
    int CompareByDistance2(GameObject lhs, GameObject rhs)
    {
        float ldif = (lhs.transform.position - OwnTransform.position).sqrMagnitude;
        float rdif = (rhs.transform.position - OwnTransform.position).sqrMagnitude;
        return ldif.CompareTo(rdif);
    }

    /// <summary>
    /// Same ordering as CompareByDistance2: nearest to OwnTransform first, by squared length.
    /// </summary>
    int CompareTargetDistance2(GameObject lhs, GameObject rhs)
    {
        float ldif = (lhs.transform.position - OwnTransform.position).sqrMagnitude;
        float rdif = (rhs.transform.position - OwnTransform.position).sqrMagnitude;
        return ldif.CompareTo(rdif);
    }
}

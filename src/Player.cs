/*
 * Builds and drives the player's airplane from a plane definition and unlock state, then routes
 * fire, cease-fire and item pickups to per-level main-gun spawner groups and skill spawners.
 * SetUpPlayer must run before any firing call, since the fire paths read the plane, unlock state
 * and level index it stores. Super fire multiplies spawner speeds and divides their delays in
 * place, and the matching cease-fire call with the same flag undoes that scaling. Item effects
 * play a sound, change stats or fire state, and raise events for gold and bullet-count changes.
 */
using System.Collections;
using UnityEngine;

public class Player : Airplane
{
    public ShieldSpawner shieldSpawner;

    public GameObject healthBuffEff;
    public GameObject upgradeEff;
    public GameObject boostEff;

    public AirplaneSkill skill;

    public GameObject[] itemHoles;
    public BulletSpawnerEachLevel[] mainGunEachLevels;
    public BulletSpawner[] skillBulletSpawners;
    public int skillActiveLevel;

    public PooledObject popText;

    public float superSpeed = 3;

    public int bulletCount = 1;

    public delegate void GoldCollectedHandler(int _value);
    public event GoldCollectedHandler GoldCollected;

    public delegate void BulletCountChangedHandler(int _newLevel);
    public event BulletCountChangedHandler BulletCountChanged;

    private PlayerPlane playerPlane;
    private UnlockState unlockState;
    private int planeLevelIndex;

    private float superTimeLeft;

    /// <summary>
    /// An explicit _level wins; otherwise the unlock quantity picks the level, and either is
    /// clamped to the plane's levels. For example, healthPoint 100 with an applied health bonus of
    /// 0.2 gives 120 max health, and health starts full.
    /// </summary>
    public void SetUpPlayer(PlayerPlane _plane, UnlockState _unlockState, int _bonusBulletCount, int _level = -1)
    {
        playerPlane = _plane;
        unlockState = _unlockState;
        if (_level != -1)
            planeLevelIndex = _level;
        else
            planeLevelIndex = unlockState.Quantity;
        planeLevelIndex = Mathf.Clamp(planeLevelIndex, 0, playerPlane.levels.Length - 1);

        var _planeLevel = playerPlane.levels[planeLevelIndex];
        maxHealthPoint = _planeLevel.healthPoint;
        maxHealthPoint *= 1f + PlayerProgress.AppliedPreItemHealth;
        HealthPoint = maxHealthPoint;

        bulletDamage = _planeLevel.attackPoint;
        bulletDamage *= 1f + PlayerProgress.AppliedPreItemAmmo;
        // Bonus bullets add to the level's own count, and the gun group used is entry bulletCount
        // - 1.
        bulletCount = _planeLevel.bulletCount + _bonusBulletCount;

        var _mainGun = mainGunEachLevels[bulletCount - 1];
        int _totalBulletLevel = 0;
        foreach (var _bulletSpawner in _mainGun.bulletSpawners)
            _totalBulletLevel += _bulletSpawner.bulletLevel;
        // Damage is split by the summed bulletLevel of that group: attack 30 over levels summing
        // to 3 gives each bullet 10. A sum of zero leaves damage unsplit.
        if (_totalBulletLevel != 0)
            bulletDamage /= _totalBulletLevel;
    }

    public void ResetState()
    {
        // Stopping coroutines also ends a running SuperTimer or BoostRoutine early.
        StopAllCoroutines();
        shieldSpawner.Deactive();
        upgradeEff.SetActive(true);
        healthBuffEff.SetActive(true);
        boostEff.SetActive(true);

        // Stops every gun level and skill spawner without undoing super scaling.
        CeaseFireMainAndSkill();
    }

    public void SetFiringState(bool _present = false)
    {
        present = _present;
        FireMainGuns(bulletCount);
    }

    public override void CeaseFire()
    {
        // Same stop as ResetState, but the item effects are hidden here.
        StopAllCoroutines();
        shieldSpawner.Deactive();
        upgradeEff.SetActive(false);
        healthBuffEff.SetActive(false);
        boostEff.SetActive(false);
        CeaseFireMainAndSkill();
    }

    public override void Fire(bool _present = false)
    {
        present = _present;
        FireMainGuns(bulletCount);
    }

    public void FireSuper(bool _present = false)
    {
        present = _present;
        FireMainGuns(bulletCount, true);
    }

    #region PLAYER CHARACTERISTICS UPGRADE
    public void Boost()
    {
        StartCoroutine(BoostRoutine());
    }
    #endregion

    #region Bullet

    /// <summary>
    /// _level is 1-based: 0 or 1 selects the first group, and anything past the end selects the
    /// last.
    /// </summary>
    private void FireMainGuns(int _level, bool _notAvailable = false)
    {
        _level = Mathf.Clamp(_level - 1, 0, mainGunEachLevels.Length - 1);
        var _mainGun = mainGunEachLevels[_level];
        foreach (var _bulletSpawner in _mainGun.bulletSpawners)
        {
            _bulletSpawner.bulletDamage = bulletDamage;
            // Multipliers are applied on each call, so each super call must be paired with
            // CeaseFireMainGuns using the same flag or speeds keep compounding.
            if (_notAvailable)
            {
                _bulletSpawner.bulletSpeed *= superSpeed;
                _bulletSpawner.fireMaxSpeed /= superSpeed;
                _bulletSpawner.fireMinSpeed /= superSpeed;
                _bulletSpawner.delay /= superSpeed;
            }

            _bulletSpawner.Fire(present);
        }

        // Skill spawners join only once the plane level reaches the plane's skill level and the
        // unlock state is enabled.
        if (planeLevelIndex >= playerPlane.skillActiveLevel && unlockState.IsEnabled)
            foreach (var _bulletSpawner in skillBulletSpawners)
            {
                if (_notAvailable)
                {
                    _bulletSpawner.bulletSpeed *= superSpeed;
                    _bulletSpawner.fireMaxSpeed /= superSpeed;
                    _bulletSpawner.fireMinSpeed /= superSpeed;
                    _bulletSpawner.delay /= superSpeed;
                }
                _bulletSpawner.Fire(present);
            }
    }

    /// <summary>
    /// Reverses FireMainGuns for the same level; the flag divides speed and multiplies delays back.
    /// </summary>
    private void CeaseFireMainGuns(int _level, bool _notAvailable = false)
    {
        _level = Mathf.Clamp(_level - 1, 0, mainGunEachLevels.Length - 1);
        var _mainGun = mainGunEachLevels[_level];
        foreach (var _bulletSpawner in _mainGun.bulletSpawners)
        {
            _bulletSpawner.CeaseFire();
            if (_notAvailable)
            {
                _bulletSpawner.bulletSpeed /= superSpeed;
                _bulletSpawner.fireMaxSpeed *= superSpeed;
                _bulletSpawner.fireMinSpeed *= superSpeed;
                _bulletSpawner.delay *= superSpeed;
            }
        }

        if (planeLevelIndex >= playerPlane.skillActiveLevel && unlockState.IsEnabled)
            foreach (var _bulletSpawner in skillBulletSpawners)
            {
                _bulletSpawner.CeaseFire();
                if (_notAvailable)
                {
                    _bulletSpawner.bulletSpeed /= superSpeed;
                    _bulletSpawner.fireMaxSpeed *= superSpeed;
                    _bulletSpawner.fireMinSpeed *= superSpeed;
                    _bulletSpawner.delay *= superSpeed;
                }
            }
    }

    /// <summary>
    /// Walks every level group, not just the active one, so a switch of bullet count leaves no old
    /// group firing.
    /// </summary>
    private void CeaseFireMainAndSkill(bool _notAvailable = false)
    {
        foreach (var _mainGun in mainGunEachLevels)
            foreach (var _bulletSpawner in _mainGun.bulletSpawners)
            {
                _bulletSpawner.CeaseFire();
                if (_notAvailable)
                {
                    _bulletSpawner.bulletSpeed /= superSpeed;
                    _bulletSpawner.fireMaxSpeed *= superSpeed;
                    _bulletSpawner.fireMinSpeed *= superSpeed;
                    _bulletSpawner.delay *= superSpeed;
                }
            }
        foreach (var _bulletSpawner in skillBulletSpawners)
        {
            _bulletSpawner.CeaseFire();
            if (_notAvailable)
            {
                _bulletSpawner.bulletSpeed /= superSpeed;
                _bulletSpawner.fireMaxSpeed *= superSpeed;
                _bulletSpawner.fireMinSpeed *= superSpeed;
                _bulletSpawner.delay *= superSpeed;
            }
        }
    }

    #endregion

    #region ITEM EFFECT
    public void BuffHealth()
    {
        SoundManager.instance.PlaySingle(SingletonScriptableObject<DataManager>.Instance.defaultSounds[SoundId.ItemCollected]);
        // The integer overload excludes the upper bound, so healing is 20 to 34 percent of max
        // health: 25 percent of 120 restores 30.
        int _randomHealthPoint = Random.Range(20, 35);
        var _healthBuffAmount = maxHealthPoint*_randomHealthPoint/100f;
        HealthPoint += _healthBuffAmount;
        healthBuffEff.SetActive(true);

    }

    public void BuffGold(int _value)
    {
        SoundManager.instance.PlaySingle(SingletonScriptableObject<DataManager>.Instance.defaultSounds[SoundId.CoinCollected]);
        if (GoldCollected != null)
        {
            GoldCollected(_value);
        }

    }

    public void UpgradeSuper()
    {
        SoundManager.instance.PlaySingle(SingletonScriptableObject<DataManager>.Instance.defaultSounds[SoundId.ItemCollected]);
        // A non-zero timer means super fire is running; a second pickup only resets the duration,
        // so the spawners are not scaled twice.
        bool _statusBeforeBuff = superTimeLeft != 0;
        if (!_statusBeforeBuff)
        {
            CeaseFireMainAndSkill();
            // Super fire always uses the top gun group, whatever the current bullet count.
            FireMainGuns(mainGunEachLevels.Length, true);
        }
        superTimeLeft = SingletonScriptableObject<DataManager>.Instance.powerupAmmoDuration;
        if (!_statusBeforeBuff)
        {
            StartCoroutine(SuperTimer());
            upgradeEff.SetActive(true);
        }
    }
    public void OpenShield()
    {
        SoundManager.instance.PlaySingle(SingletonScriptableObject<DataManager>.Instance.defaultSounds[SoundId.ItemCollected]);
        shieldSpawner.Activate(SingletonScriptableObject<DataManager>.Instance.powerupShieldDuration);

    }
    public void UpgradeGun()
    {
        SoundManager.instance.PlaySingle(SingletonScriptableObject<DataManager>.Instance.defaultSounds[SoundId.ItemCollected]);
        // The event reports bullets above the level's base count: base 2 upgraded to 3 reports 1.
        ++bulletCount;
        if (BulletCountChanged != null)
        {
            var _level = playerPlane.levels[planeLevelIndex];
            BulletCountChanged(bulletCount - _level.bulletCount);
        }
        // While super fire runs, the new count is not fired yet; SuperTimer fires it when super
        // ends.
        if (superTimeLeft != 0)
            return;
        CeaseFireMainAndSkill();
        FireMainGuns(bulletCount);
    }
    public void ActiveSpecialSkill()
    {
        skill.Activate();
    }
    #endregion

    #region COROUTINE
    private IEnumerator SuperTimer()
    {
        var _waitTimer = new WaitForSeconds(1f);
        // Counts down in whole seconds, so a duration of 5.5 runs six ticks; the timer stops at
        // zero, which marks super fire as over.
        while (superTimeLeft > 0)
        {
            superTimeLeft = Mathf.Max(0f, superTimeLeft - 1f);
            yield return _waitTimer;
        }
        // Undoes the top group's super scaling before returning to the normal group for the
        // current bullet count.
        CeaseFireMainGuns(mainGunEachLevels.Length, true);
        FireMainGuns(bulletCount);
        upgradeEff.SetActive(false);
    }

    private IEnumerator BoostRoutine()
    {
        LazySingleton<EventBus>.Instance.Publish(GameEvent.OnPlayerBoostSpeed);
        boostEff.SetActive(true);
        // Game time runs three times faster during the boost.
        Time.timeScale = 3f;
        // The realtime wait keeps the boost length in real seconds, unaffected by the raised time
        // scale.
        yield return new WaitForSecondsRealtime(SingletonScriptableObject<DataManager>.Instance.powerupBoostDuration);
        boostEff.SetActive(false);
        Time.timeScale = 1f;
    }
    #endregion
}

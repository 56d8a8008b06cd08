/*
 * Runs one level. StartGame stores the difficulty, waves and enemy data, applies the level
 * background and cloud effect, and starts a coroutine that takes one pooled EnemySpawner per wave
 * after that wave's delay. Spawners report kills to OnEnemyKilled, which raises the kill and combo
 * counts and then pays out score, a power-up and gold over later frames. They report completion to
 * OnSpawnerStop, which ends the game once every wave's spawner has finished. Score and combo
 * changes are pushed to the scene controller, and kill tallies go to player progress on destroy
 * when canCount is set.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;


#pragma warning disable RedundantExplicitParamsArrayCreation // выражение создания явного массива params
public class GameController : MonoBehaviour {
    public IGameFlow sceneController;

    /// <summary>
    /// Every assignment calls UpdateScore, even when the value does not change; nothing is notified
    /// while sceneController is null.
    /// </summary>
    public int Score
    {
        get { return score; }
        set
        {
            this.score = value;
            if (this.sceneController != null)
            {
                this.sceneController.UpdateScore();
            }
        }
    }

    /// <summary>
    /// Only OnEnemyKilled raises this and only ResetCombo clears it; each change calls UpdateCombo.
    /// </summary>
    public int ComboCount
    {
        get { return this.comboCount; }
        private set
        {
            this.comboCount = value;
            if (this.sceneController != null)
            {
                this.sceneController.UpdateCombo();
            }
        }
    }

    public int KilledCount { get; private set; }

    /// <summary>
    /// Set to the number of waves in SpawnWaves; OnSpawnerStop compares SpawnerCompleteCount
    /// against it.
    /// </summary>
    public int TargetSpawnerCount { get; private set; }

    public int SpawnerCompleteCount { get; private set; }

    public int TotalPlaneCount { get; private set; }

    public bool IsSpawningComplete { get; private set; }

    private int score;
    public bool canCount = true;

    [SerializeField] public PlayerController playerController;
    [SerializeField] public ResourcesPreload resources;
    [SerializeField] public EnemySpawner enemySpawnerPrefab;
    [SerializeField] public PooledObject goldBuff;
    [SerializeField] public GameObject warnBoss;
    [SerializeField] public PooledObject popText;
    private PowerUp lastPowerUp;
    private Vector3 minBounds;
    private Vector3 maxBounds;
    [SerializeField] public FullWidthScroller background;  
    public IDictionary<PowerUpType, int> powerUps;
    [SerializeField] public GameObject cloudEff;
    [SerializeField] public Text esText;
    private int comboCount;
    protected StageWave[] stageWaves;
    protected StageEnemyInfo[] stageEnemyInfos;
    private int currentDifficulty;
    private int killedEnemies;
    private int killedBosses;
    private bool isStopped;

    private void Awake()
    {
        SpawnerCompleteCount = 0;
        TotalPlaneCount = 0;

      

        // Viewport corners are projected at the camera's z distance, then pulled in by half a
        // unit. SpawnBonusItem clamps power-up x into this range.
        float distance = Mathf.Abs(Camera.main.transform.position.z);
        minBounds = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, distance)) + 0.5f * Vector3.one;
        maxBounds = Camera.main.ViewportToWorldPoint(new Vector3(1f, 1f, distance)) - 0.5f * Vector3.one;
    }

    public void StartGame(int difficulty, StageWave[] waves, LevelEnviroment levelConf, StageEnemyInfo[] enemies)
    {
        IsStopped = false;
        IsSpawningComplete = false;
        
        currentDifficulty = difficulty;
        this.stageWaves = waves;
        stageEnemyInfos = enemies;
        background.MainTexture = levelConf.background;
        cloudEff.SetActive(levelConf.hasCloud);
        StartCoroutine(SpawnWaves());
    }



    private IEnumerator SpawnWaves()
    {
        SpawnerCompleteCount = 0;
        TargetSpawnerCount = 0;
        TotalPlaneCount = 0;
        // A level with no waves ends at once, with giveup false.
        if (stageWaves == null || stageWaves.Length == 0)
        {
            EndGame(false);
            yield break;
        }

        foreach (StageWave wave in stageWaves)
        {
            TargetSpawnerCount++;
            TotalPlaneCount += wave.planes.Length;
        }

        // spawned is 0 here, because SpawnerCompleteCount was just reset.
        for (int i = 0, spawned = SpawnerCompleteCount; i < stageWaves.Length; ++i)
        {
            var wave = stageWaves[i];

            var passed = 0f;

            // The delay is counted in scaled frame time from the end of the previous iteration. A
            // zero or negative time spawns on the same frame.
            while (passed < wave.time)
            {
                passed += Time.deltaTime;
                yield return null;
            }

            if (wave.warn)
            {
                // A warning wave waits for all earlier spawners to finish. For example, a warning
                // at index 3 waits until 3 spawners have completed.
                if (i != 0)
                    yield return new WaitUntil(() => SpawnerCompleteCount >= i + spawned);

                warnBoss.SetActive(true);
                // WaitForSeconds uses scaled time, so a paused timeScale holds the warning on
                // screen.
                yield return new WaitForSeconds(2f);
                warnBoss.SetActive(false);
            }

            var spawner = enemySpawnerPrefab.GetPooledInstance<EnemySpawner>();
            // Handlers are attached before Spawn, so events raised during Spawn still arrive.
            // OnSpawnerStop detaches them, so a pooled spawner reused for a later wave does not
            // gain duplicate handlers.
            spawner.SpawnerFinished += OnSpawnerStop;
            spawner.EnemyKilled += OnEnemyKilled;
            spawner.Spawn(currentDifficulty, wave, stageEnemyInfos, resources);

            if (esText != null)
            {
                esText.text = spawner.name;
            }
        }
    }

    /// <summary>
    /// Заспавнить золотые монеты вокруг позиции.
    /// </summary>
    /// <param name="position">Позиция объекта.</param>
    /// <param name="amount">Количество монет.</param>
    public void SpawnGold (Vector3 position, int amount) {
        for (int index = 0; index < amount; index++) {
            float spread = 1f;
            // offsetY falls in [-1, -0.5]. The x bounds then become -offsetY and offsetY; for
            // offsetY -0.75, x lands within 0.75 either side.
            float offsetY = UnityEngine.Random.Range( -spread, -spread / 2f );
            float offsetX = UnityEngine.Random.Range( Mathf.Max( -offsetY, -2f ), Mathf.Min( offsetY, 2f ) );
            PooledObject pooled = this.goldBuff.GetPooledInstance<PooledObject>();
            GoldBuff gold = pooled.GetComponentInChildren<GoldBuff>();
            pooled.transform.position = position;
            // Root and child are both placed at the drop point. The child then tweens to a local
            // offset over 1 second, so the coins scatter below the point.
            gold.transform.position = position;
            gold.transform.DOLocalMove( new Vector3( offsetX, offsetY, 0f ), 1, false ).SetEase( Ease.OutQuad ).Restart();
        }
    }

    public void Scoring (int amount) {
        this.Score += amount;
    }

    public void ResetCombo()
    {
        ComboCount = 0;
    }

    public void SpawnBonusItem (Vector3 position, PowerUpType type) {
        PowerUp prefab = null;
        // Random picks a type using the weights in powerUps, which is never assigned here and must
        // be filled before a Random drop. Any other type leaves prefab null, and nothing spawns.
        switch ( type) {
            case PowerUpType.Health:
            case PowerUpType.Shield:
            case PowerUpType.Upgrade:
            case PowerUpType.Super:
            case PowerUpType.Boost:
                prefab = SingletonScriptableObject<DataManager>.Instance.powerUps[type];
                break;
            case PowerUpType.Random:
                var randomType = this.powerUps.ToWeightedPicker<PowerUpType>().Pick();
                prefab = SingletonScriptableObject<DataManager>.Instance.powerUps[randomType];
                break;
            default:
                break;
        }

        if (prefab != null) {
            var text = this.popText.GetPooledInstance<PooledObject>();
            text.transform.position = position;

            // Shield and health drops pop the localized "good" text; every other power-up pops
            // "perfect".
            if (prefab is ShieldActivate || prefab is HealthBuff) {
                text.GetComponentInChildren<Text>().text = I2.Loc.ScriptLocalization.good;
            } else {
                text.GetComponentInChildren<Text>().text = I2.Loc.ScriptLocalization.perfect;
            }

            lastPowerUp = prefab.GetPooledInstance<PowerUp>();
            lastPowerUp.transform.position = position;

            // Only x is clamped. A clamped drop keeps its y but has its z forced to 0.
            if (position.x > maxBounds.x) {
                lastPowerUp.transform.position = new Vector3( maxBounds.x, position.y, 0f );
            }

            if (position.x < minBounds.x) {
                lastPowerUp.transform.position = new Vector3( minBounds.x, position.y, 0f );
            }
        }
    }

    public void OnSpawnerStop(EnemySpawner spawner)
    {
        spawner.SpawnerFinished -= OnSpawnerStop;
        spawner.EnemyKilled -= OnEnemyKilled;
        SpawnerCompleteCount++;
        // Using >= means extra completions after the last one also reach EndGame, and the
        // IsStopped guard there turns those calls into no-ops.
        if (SpawnerCompleteCount >= TargetSpawnerCount)
        {
            IsSpawningComplete = true;
            // Finishing all waves ends the level with giveup false; any other outcome is left to
            // the scene controller.
            EndGame(false);
        }
    }



#region newscenario



    public bool IsStopped {
        get { return this.isStopped; }
        set {
            this.isStopped = value;
            // NetworkSync's playing flag always holds the opposite of this value.
            Singleton<NetworkSync>.Instance.isPlaying = !this.isStopped;
        }
    }

    /// <summary>
    /// Прекратить игру.
    /// </summary>
    public void EndGame (bool giveup) {
        // Once stopped, further calls do nothing until Continue or StartGame clears the flag, so
        // FinishGame runs at most once per stop.
        if (IsStopped)
            return;
        IsStopped = true;
        if (sceneController != null)
        {
            this.sceneController.FinishGame( giveup );
        }
    }

    private void RestorePlayer()
    {
        playerController.RegeneratePlayer();
    }


    /// <summary>
    /// Продолжить игру.
    /// </summary>
    public void Continue()
    {
        Time.timeScale = 1f;
        IsStopped = false;
        // Player regeneration is queued on the main-thread dispatcher rather than run inline.
        UnityMainThreadDispatcher.Instance().Enqueue(RestorePlayer);
    }

    void OnDestroy()
    {
        // The stopped flag is set first, so NetworkSync stops playing before the progress counters
        // are written.
        IsStopped = true;
        if (canCount)
        {
            PlayerProgress.AddIntValue(AchievementType.KilledTotal.ToString(), KilledCount, 1);
            PlayerProgress.AddIntValue(DailyTaskType.DailyKilledBoss.ToString(), killedBosses, 1);
            PlayerProgress.AddIntValue(DailyTaskType.DailyKilledEnemy.ToString(), killedEnemies, 1);
        }
    }
#endregion

#region newscoring
    /// <summary>
    /// Засчитать убийство юнита.
    /// </summary>
    /// <param name="unit">Юнит.</param>
    public void OnEnemyKilled (Airplane unit) {
        // Bosses and other units both count here, so killedBosses plus killedEnemies equals
        // KilledCount.
        this.KilledCount++;
        this.ComboCount++;

        if (unit is Boss) {
            killedBosses++;
        }
        else {
            killedEnemies++;
        }
        StartCoroutine( this.GiveKillReward( unit ) );
    }

    /// <summary>
    /// Score, power-up and gold land on three successive end-of-frame points. The unit's position
    /// is read at those later points, not at the moment of the kill. Score is
    /// floor(maxHealthPoint), so 12.7 gives 12.
    /// </summary>
    private IEnumerator GiveKillReward (Airplane unit) {
        yield return new WaitForEndOfFrame();
        this.Scoring( Mathf.FloorToInt( unit.maxHealthPoint ) );
        yield return new WaitForEndOfFrame();
        this.SpawnBonusItem( unit.transform.position, unit.powerUp );
        yield return new WaitForEndOfFrame();
        this.SpawnGold( unit.transform.position, unit.goldReward );
    }
#endregion
}

/*
 * Runs the player's plane during a stage. It spawns the plane, and a wingman if one is enabled,
 * from pooled prefabs, tweens them into place with DOTween, then starts firing and starts the
 * scene. Each frame, a one-finger drag moves the plane, and its position is held inside the camera
 * view inset by half a unit. Handlers on the plane's death, health, bullet-count and gold events
 * update the health slider, the gold total and the power-up text until OnGameFinish detaches them
 * and sets blockInput. Respawning, swapping planes and the bomb skill all act on the shared player
 * field.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public GameController gameController;
    public Vector3 startPosition;
    public Vector3 startPositionWithAI;
    public Slider healthSlider;
    public GameObject alert;
    public ProgressButton skillButton;
    public Text powerUpUpgrade;
    public GameObject bombEff;
    /// <summary>
    /// Raised from OnPowerUpdated with each newly reported power-up level.
    /// </summary>
    public delegate void PowerUpLevelHandler(int powerUpLevel);
    public event PowerUpLevelHandler PowerUpLevelChanged;

    [HideInInspector]
    public Player player;
    /// <summary>
    /// A value of -1 makes GeneratePlayer use PlayerProgress.SelectedAirplane instead.
    /// </summary>
    public int playerIndex = -1;
    /// <summary>
    /// Passed to SetUpPlayer for the player's plane; the wingman always gets -1.
    /// </summary>
    public int playerLevel = -1;
    /// <summary>
    /// Any value above zero sets IsEnabled on the plane's UnlockState before setup.
    /// </summary>
    public int unlockSkill = -1;
    private Player AIPlayer;
    public int goldCollected = 0;
    /// <summary>
    /// The last touch position in screen pixels; each move applies only the change since this
    /// point.
    /// </summary>
    private Vector3 prevScreenPosition;
    private Vector3 minWorldPosition;
    private Vector3 maxWorldPosition;
    /// <summary>
    /// Set by OnGameFinish and cleared by a finished respawn or by ChangePlayer; while it is set,
    /// Update neither drags nor clamps the plane.
    /// </summary>
    private bool blockInput;
    /// <summary>
    /// Keeps the last reported level, so a plane made by GeneratePlayer, including a respawn,
    /// starts at that level.
    /// </summary>
    private int powerUpgrade;
    public float speedMoving = 3;

    public void OnGameFinish()
    {
        if (StageValidator.IsNull(player))
        {
            return;
        }

        // Detaches the four handlers that GeneratePlayer attached, so later events from this plane
        // no longer reach this controller.
        player.Killed -= OnPlayerDied;
        player.HealthChanged -= OnPlayerUpdateHealthPoint;
        player.BulletCountChanged -= OnPowerUpdated;
        player.GoldCollected -= OnPlayerCollectGold;
        player.CeaseFire();
        if (!StageValidator.IsNull(AIPlayer))
        {
            AIPlayer.CeaseFire();
        }
        blockInput = true;
    }

    IEnumerator LaunchBombEffect()
    {
        // This one wait object is reused for every yield; a delay this short ends at about the
        // next frame at normal frame rates.
        WaitForSeconds wait = new WaitForSeconds(0.005f);

        //Make bullet disappear
        GameObject[] listEnemyBullet = GameObject.FindGameObjectsWithTag("EnemyBullet");
        foreach (GameObject objBullet in listEnemyBullet)
        {
            PooledObject bullet = objBullet.GetComponent<PooledObject>();

            // Tagged objects without a PooledObject are skipped and stay on screen.
            if (StageValidator.IsNull(bullet)) continue;

            bullet.ReturnToPool();
        }

        yield return wait;

        GameObject[] listEnemyBulletHitable = GameObject.FindGameObjectsWithTag("EnemyBulletHitable");
        foreach (GameObject objBullet in listEnemyBulletHitable)
        {
            PooledObject bullet = objBullet.GetComponent<PooledObject>();

            if (StageValidator.IsNull(bullet)) continue;

            bullet.ReturnToPool();
        }

        yield return wait;

        //Find all Enemy on stage
        GameObject[] listEnemyObj = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject enemy in listEnemyObj)
        {
            Airplane enemyAirplane = enemy.GetComponent<Airplane>();
            Collider2D enemyAirplaneCollider = enemy.GetComponent<Collider2D>();

            // Enemies without an Airplane or Collider2D, or whose collider is inactive or
            // disabled, are not hit.
            if (StageValidator.IsNull(enemyAirplane) || StageValidator.IsNull(enemyAirplaneCollider) || !enemyAirplaneCollider.isActiveAndEnabled) continue;

            // Normal enemies take float.MaxValue damage; bosses take a quarter of their max
            // health, so a boss with 2000 max health loses 500 per bomb.
            float attackDamage = float.MaxValue;
            if (enemyAirplane.airplaneType == UnitType.Boss)
            {
                attackDamage = enemyAirplane.maxHealthPoint / 4f;
            }

            enemyAirplane.Hit(attackDamage);

            // Yielding after each hit spreads the enemy hits across frames, one per wait.
            yield return wait;
        }
    }

    private void Awake()
    {
        if (!StageValidator.IsNull(skillButton))
        {
            skillButton.gameObject.SetActive(PlayerProgress.AppliedPreItemSkill > 0f);
        }
        // The camera's distance from z = 0 maps the viewport corners onto that plane; a camera at
        // z = -10 gives a distance of 10.
        float distance = Mathf.Abs(Camera.main.transform.position.z);
        // Half a unit is added here and taken off the max below; viewport corners at (-3,-5) and
        // (3,5) give x/y bounds of (-2.5,-4.5) to (2.5,4.5).
        minWorldPosition = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, distance)) +
             0.5f * Vector3.one;
        maxWorldPosition = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, distance)) -
            0.5f * Vector3.one;
    }

    public void StartGame()
    {
        // An existing plane is reused; player is only assigned when the entry tween ends, so
        // Update ignores input until then.
        Player newPlayer = player;
        if (StageValidator.IsNull(player))
        {
            newPlayer = GeneratePlayer(playerIndex);
        }
        AIPlayer = GenerateWingman();

        Vector3 toPosition = startPosition;
        if (!StageValidator.IsNull(AIPlayer))
        {

            // With a wingman, the player goes to startPositionWithAI and the wingman to its mirror
            // in x, so (1,-3,0) sends the wingman to (-1,-3,0).
            toPosition = startPositionWithAI;
            AIPlayer.transform.DOMove(Vector3.Scale(startPositionWithAI, new Vector3(-1, 1, 1)), 2f)
                .OnComplete(() =>
                {
                    AIPlayer.Fire(false);
                })
                .Restart();
        }
        newPlayer.transform.DOMove(toPosition, 2f)
            .OnComplete(() =>
            {
                player = newPlayer;
                player.Fire(false);
                gameController.sceneController.StartGame();
            })
            .Restart();
    }

    private Player GenerateWingman()
    {
        // Returns null unless the support pre-item is applied; the plane is then picked at random
        // from all player planes.
        if (PlayerProgress.AppliedPreItemSupport <= 0f)
        {
            return null;
        }
        int index = UnityEngine.Random.Range(0, SingletonScriptableObject<DataManager>.Instance.playerPlanes.Length);
        PlayerPlane playerPlane = SingletonScriptableObject<DataManager>.Instance.playerPlanes[index];
        // The wingman reuses the player's UnlockState, with power level 0 and level -1, and gets
        // no event handlers, so its health never reaches the UI.
        UnlockState playerData = PlayerProgress.Planes[playerIndex];
        Player plane = playerPlane.planePrefab.GetPooledInstance<Player>();
        plane.transform.position = this.transform.position;
        plane.transform.rotation = playerPlane.planePrefab.transform.rotation;
        var animator = plane.gameObject.GetComponentInChildren<Spine.Unity.SkeletonAnimator>();
        if (animator != null)
        {
            // An alpha of 0.7 draws the wingman translucent, while the player's plane is set to 1.
            animator.skeleton.a = 0.7f;
        }
        plane.tag = "AI";
        foreach (GameObject hole in plane.itemHoles)
        {
            hole.SetActive(false);
        }
        plane.SetUpPlayer(playerPlane, playerData, 0, -1);

        // An AIController moves the wingman; GeneratePlayer turns this component off for the
        // player's plane.
        plane.gameObject.GetComponent<AIController>().enabled = true;
        return plane;
    }

    public Player GeneratePlayer(int index)
    {
        if (index == -1)
        {
            index = PlayerProgress.SelectedAirplane;
        }
        PlayerPlane playerPlane = SingletonScriptableObject<DataManager>.Instance.playerPlanes[index];
        UnlockState playerData = PlayerProgress.Planes[index];
        Player plane = playerPlane.planePrefab.GetPooledInstance<Player>();
        // Handlers are attached to every plane this makes, including respawns.
        plane.Killed += OnPlayerDied;
        plane.HealthChanged += OnPlayerUpdateHealthPoint;
        plane.BulletCountChanged += OnPowerUpdated;
        plane.GoldCollected += OnPlayerCollectGold;
        plane.transform.position = this.transform.position;
        plane.transform.rotation = playerPlane.planePrefab.transform.rotation;
        var animator = plane.gameObject.GetComponentInChildren<Spine.Unity.SkeletonAnimator>();
        if (animator != null)
        {
            animator.skeleton.a = 1f;
        }
        plane.tag = "Player";
        foreach (GameObject hole in plane.itemHoles)
        {
            hole.SetActive(true);
        }
        if (unlockSkill > 0)
        {
            playerData.IsEnabled = true;
        }
        plane.SetUpPlayer(playerPlane, playerData, powerUpgrade, playerLevel);

        // The slider is reset to the new plane's max health and current health.
        healthSlider.maxValue = plane.maxHealthPoint;
        healthSlider.value = plane.HealthPoint;

        plane.gameObject.GetComponent<AIController>().enabled = false;

        return plane;
    }

    public void LaunchBomb()
    {
        bombEff.SetActive(true);
        StartCoroutine(LaunchBombEffect());
        // The bomb passes DataManager's powerupSkillDuration to ActiveAfter, while the special
        // skill passes 60.
        skillButton.ActiveAfter(SingletonScriptableObject<DataManager>.Instance.powerupSkillDuration);
    }

    public void LauchSpecialSkill()
    {
        player.ActiveSpecialSkill();
        skillButton.ActiveAfter(60);
    }

    public void UpgradeGun()
    {
        player.UpgradeGun();
    }

    public void UpgradeSuper()
    {
        player.UpgradeSuper();
    }

    public void OpenShield()
    {
        player.OpenShield();
    }

    public void BuffHealth()
    {
        player.BuffHealth();
    }

    public void OnPlayerCollectGold(int goldPoint)
    {
        goldCollected += goldPoint;
    }

    public void OnPlayerUpdateHealthPoint(float hp)
    {
        // Only a drop below the slider's value shows the alert and resets the combo; heals just
        // move the slider.
        if (hp < healthSlider.value)
        {
            alert.SetActive(true);
            gameController.ResetCombo();
        }
        healthSlider.value = hp;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0)
        {
            // Only the first touch is tracked.
            Touch touch = Input.GetTouch(0);
            Vector3 screenPosition = touch.position;

            //first touch
            if (touch.phase == TouchPhase.Began)
            {
                // The start point is recorded even while input is blocked, so the first drag
                // afterwards has a fresh base.
                prevScreenPosition = screenPosition;
            }

            if (StageValidator.IsNull(player) || !player.isVisible() || blockInput) return;

            if (Time.timeScale == 0) return;

            //touch continue
            if (touch.phase == TouchPhase.Moved)
            {
                // Only the x/y difference between the two world points is added, so the plane
                // follows the finger's motion rather than jumping under it.
                Vector3 v1 = Camera.main.ScreenToWorldPoint(prevScreenPosition);
                Vector3 v2 = Camera.main.ScreenToWorldPoint(screenPosition);
                player.transform.position += new Vector3(v2.x - v1.x, v2.y - v1.y, 0);

                //update previousposition
                prevScreenPosition = screenPosition;
            }
        }

        // Clamping runs even without touches and puts z back to 0.
        if (StageValidator.IsNull(player) || blockInput) return;

        if (player.transform.position.x > maxWorldPosition.x)
        {
            player.transform.position = new Vector3(maxWorldPosition.x, player.transform.position.y, 0);
        }
        if (player.transform.position.x < minWorldPosition.x)
        {
            player.transform.position = new Vector3(minWorldPosition.x, player.transform.position.y, 0);

        }
        if (player.transform.position.y > maxWorldPosition.y)
        {
            player.transform.position = new Vector3(player.transform.position.x, maxWorldPosition.y, 0);

        }
        if (player.transform.position.y < minWorldPosition.y)
        {
            player.transform.position = new Vector3(player.transform.position.x, minWorldPosition.y, 0);
        }
    }

    public void HidePlayer(Action OnCompleteAction)
    {
        if (!StageValidator.IsNull(AIPlayer))
        {
            AIPlayer.gameObject.GetComponent<AIController>().enabled = false;
            // SetUpdate(UpdateType.Late, true) runs these tweens on unscaled time, so they still
            // move when timeScale is 0.
            AIPlayer.transform.DOMoveY(7f, 1).SetUpdate(UpdateType.Late, true)
                .Restart();
        }
        // OnCompleteAction waits only on the player's tween; both take one second to reach y = 7.
        player.transform.DOMoveY(7f, 1).SetUpdate(UpdateType.Late, true)
            .OnComplete(
            () =>
            {
                OnCompleteAction();
            })
            .Restart();
    }

    public void RegeneratePlayer()
    {
        lock (this)
        {
            // While the current plane is still active in the hierarchy, no respawn is made, so
            // repeat calls do nothing.
            if (player.gameObject.activeInHierarchy) return;

            player = GeneratePlayer(playerIndex);
            player.OpenShield();
            // Respawns go to startPosition, not startPositionWithAI, even when a wingman exists.
            player.transform.DOMove(startPosition, 2f)
             .OnComplete(() =>
             {
                 blockInput = false;
                 player.Fire(false);
                 if (AIPlayer != null)
                 {
                     AIPlayer.Fire(false);
                 }

                 // If all spawning has finished by the time the respawn lands, the game ends with
                 // giveup false.
                 if (gameController.IsSpawningComplete)
                 {
                     gameController.EndGame(false);
                 }
             })
             .Restart();
        }
    }

    public void ChangePlayer(Player newPlayer)
    {
        if (!StageValidator.IsNull(player))
        {
            player.CeaseFire();
            // The new plane takes over the old one's position before the old one is returned to
            // the pool.
            newPlayer.transform.position = player.transform.position;
            player.ReturnToPool();
        }
        newPlayer.gameObject.SetActive(true);
        player = newPlayer;
        healthSlider.maxValue = player.maxHealthPoint;
        healthSlider.value = player.HealthPoint;
        blockInput = false;
        gameController.IsStopped = false;
        player.Fire(false);
    }

    public float RemainPercentPlayerHP()
    {
        if (StageValidator.IsNull(player))
        {
            return 0f;
        }
        // This gives a 0–1 ratio in normal play, so 30 of 120 gives 0.25.
        return player.HealthPoint / player.maxHealthPoint;
    }

    public void OnPlayerDied(Airplane airplane)
    {
        if (!StageValidator.IsNull(AIPlayer))
        {
            AIPlayer.CeaseFire();
        }
        // Unity's bool test on gameController is false when it is unassigned or destroyed.
        if (gameController)
        {
            // The player's death passes true to EndGame, while a respawn that lands after spawning
            // is complete passes false.
            gameController.EndGame(true);
        }
    }

    private void OnPowerUpdated(int powerUp)
    {
        // Stores the level, shows it in the text field when one is set, then notifies any
        // listeners.
        powerUpgrade = powerUp;
        if (powerUpUpgrade != null)
        {
            powerUpUpgrade.text = powerUpgrade.ToString();
        }
        if (PowerUpLevelChanged != null)
        {
            PowerUpLevelChanged(powerUpgrade);
        }
    }
}

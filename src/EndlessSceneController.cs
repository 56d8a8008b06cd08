/*
 * Runs an endless game mode in which a shuffled list of stage data drives successive waves, and a
 * row of slot buttons lets the player switch between preselected planes. Awake builds the first
 * stage list, creates one Player and one slot per entry of
 * PlayerProgress.EndlessSelectedPlaneIndexes, and activates the first filled slot. StartGame
 * rebuilds the stage list when the wave counter wraps, then starts a coroutine that shows the wave
 * label and passes that wave's data to gameController. FinishGame either advances the wave,
 * switches to another plane with health left, or ends the run with a reward popup. players and
 * gameItems share their indexes with the selected plane array.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

public class EndlessSceneController : MainPlaySceneController
{
    public EndlessPausePopup pausePanel;
    public UIController endPanel;
    public Text waveText;

    public GameItem itemPrefab;
    public GameObject itemContainer;

    public UIController prepareCanvas;    
    public Animator cloud;

    /// <summary>
    /// -1 means no slot has been activated yet, so ChangePlayer has no previous slot to
    /// un-highlight.
    /// </summary>
    private int activeSlot = -1;
    private int wave = 0;
    /// <summary>
    /// Stage order for the current cycle; the wave number modulo its count picks the stage.
    /// </summary>
    private List<StageData> diffLevels = new List<StageData>();
    private List<Player> players = new List<Player>();
    private List<GameItem> gameItems = new List<GameItem>();

    /// <summary>
    /// Stays false until StartGame runs, so slot clicks before the first wave are ignored; Awake
    /// gets past this by passing doChange true.
    /// </summary>
    private bool allowChange = false;
    /// <summary>
    /// Advances by one on each rebuild of diffLevels, so each cycle ends with the next boss stage.
    /// </summary>
    private int bossLevelIndex = 0;

    IEnumerator StartGameWithCloud(float delayTime)
    {
        // With 2 begin, 3 middle and 1 boss stage, diffLevels holds 6 entries, so wave 7 uses
        // index 1. Only the first diff entry of each stage is read.
        var waveDiffIndex = wave % diffLevels.Count;
        var waveDiff = diffLevels[waveDiffIndex].diffs[0];        
        // The first wave skips the transition because Awake has already applied the first stage's
        // background.
        if (wave > 0)
        {
            cloud.SetTrigger("activate");
            yield return new WaitForSeconds(5);

            // The background is swapped only after the 5-second wait that follows the cloud
            // trigger.
            LevelEnviroment enviroment = DataManager.Instance.enviroments[waveDiff.background];
            gameController.background.MainTexture = enviroment.background;
            gameController.cloudEff.SetActive(enviroment.hasCloud);
            yield return new WaitForSeconds(5);
        }

        waveText.text = string.Format("WAVE {0}", wave + 1);
        waveText.gameObject.SetActive(true);
        yield return new WaitForSeconds(delayTime);

        waveText.gameObject.SetActive(false);
        gameController.StartGame(wave, waveDiff.waves, DataManager.Instance.enviroments[waveDiff.background], waveDiff.enemies);
    }

    public override void StartGame()
    {
        base.StartGame();
        allowChange = true;

        if (diffLevels.Count == 0)
        {
            InitDiffListForEndlessMode1();
        }
        else
        {
            // Rebuilds once the wave reaches a multiple of the list size. With 6 stages, wave 6
            // gets a new shuffle and the next boss.
            var plusScale = wave % diffLevels.Count;
            if (plusScale == 0 && wave > 0)
            {
                InitDiffListForEndlessMode1();
            }
        }

        var manager = DataManager.Instance;
        StartCoroutine(StartGameWithCloud(manager.endlessData.deltaLevelTime));
    }

    public override void PauseGame()
    {
        lock (this)
        {
            // Returning early when the game is stopped or already paused keeps the panel from
            // being reopened.
            if (gameController.IsStopped)
            {
                return;
            }
            if (UnityEngine.Time.timeScale == 0)
            {
                return;
            }
            UnityEngine.Time.timeScale = 0;
            pausePanel.UpdateView();
            pausePanel.GetComponent<UIController>().Show();
        }
    }

    public override void FinishGame(bool giveup)
    {
        // A value of zero or below means the current plane was destroyed; otherwise the wave was
        // cleared.
        var totalHp = gameController.playerController.RemainPercentPlayerHP();
        if (totalHp <= 0)
        {
            int nextSlot = -1;
            // Picks the first filled slot, in slot order, whose player still has health.
            for (int i = 0; i < PlayerProgress.EndlessSelectedPlaneIndexes.Length; i++)
            {
                int id = PlayerProgress.EndlessSelectedPlaneIndexes[i];
                if (id >= 0 && players[i].HealthPoint > 0)
                {
                    nextSlot = i;
                    break;
                }
            }
            if (nextSlot == -1)
            {
                StartCoroutine(EnterOverWithDelay(2));
            }
            else
            {
                // doChange is false here, so the switch depends on allowChange, which StartGame
                // has already set.
                ChangePlayer(nextSlot, false);
            }            
        }
        else
        {
            wave += 1;
            StartGame();
        }
    }

    IEnumerator EnterOverWithDelay(float delayTime)
    {
        // Time stays frozen, so the wait below is in real time. The end sequence waits until the
        // pause panel has closed.
        UnityEngine.Time.timeScale = 0;
        yield return new WaitUntil(() => !pausePanel.gameObject.activeInHierarchy);
        gameController.playerController.OnGameFinish();
        yield return new WaitForSecondsRealtime(delayTime);
        gameController.playerController.HidePlayer(delegate
        {
            var manager = DataManager.Instance;

            PlayerPlane plane = manager.playerPlanes[PlayerProgress.SelectedAirplane];
            UnlockState selectedData = PlayerProgress.Planes[PlayerProgress.SelectedAirplane];
            // The gold reward uses the selected airplane's level. A bonusPoint of 20 with 153 gold
            // collected gives floor(153 × 1.2) = 183. Both the boosted and the raw amounts are
            // passed to the popup.
            PlaneLevel level = plane.levels[selectedData.Quantity];
            float bonusPercent = level.bonusPoint / 100f;

            var endlessEndPopup = endPanel.gameObject.GetComponent<EndlessEndPopup>();
            endlessEndPopup.UpdateView(
                gameController.Score,
                gameController.KilledCount,
                gameController.TotalPlaneCount,
                Mathf.FloorToInt(gameController.playerController.goldCollected * (1f + bonusPercent)),
                gameController.playerController.goldCollected);

            endPanel.Show();
        });
    }

    protected override void Awake()
    {
        base.Awake();
        InitDiffListForEndlessMode1();

        LevelEnviroment enviroment = DataManager.Instance.enviroments[diffLevels[0].diffs[0].background];
        gameController.background.MainTexture = enviroment.background;
        gameController.cloudEff.SetActive(enviroment.hasCloud);

        PlayerProgress.AppliedPreItemSupport = 0;
        for (int i = 0; i < PlayerProgress.EndlessSelectedPlaneIndexes.Length; i++)
        {
            int id = PlayerProgress.EndlessSelectedPlaneIndexes[i];
            // Empty entries (negative id) still get a slot and a placeholder Player, so the
            // indexes of players and gameItems stay aligned.
            AddGameItem(i, id);
            if (id < 0)
            {
                players.Add(new Player());
            }
            else
            {
                Player newPlayer = gameController.playerController.GeneratePlayer(id);
                players.Add(newPlayer);
                // The generated player is returned to the pool right away; ChangePlayer brings it
                // into play later.
                newPlayer.ReturnToPool();
            }
        }

        // This handler is removed again in OnDestroy.
        gameController.playerController.PowerUpLevelChanged += CalculateBulletCount;

        for (int i = 0; i < PlayerProgress.EndlessSelectedPlaneIndexes.Length; i++)
        {
            int id = PlayerProgress.EndlessSelectedPlaneIndexes[i];
            if (id >= 0)
            {
                // doChange must be true here because allowChange is still false during Awake.
                ChangePlayer(i, true);
                break;
            }
        }

        if (PlayerProgress.EndlessStartFromHighscore)
        {
            gameController.Score = PlayerProgress.EndlessScore;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        gameController.playerController.PowerUpLevelChanged -= CalculateBulletCount;
    }

    public void Back()
    {
        LoadScene("Menu");
    }

    public void Replay()
    {
        prepareCanvas.Show();
    }

    void CalculateBulletCount(int bonusBullet)
    {
        for (int i = 0; i < PlayerProgress.EndlessSelectedPlaneIndexes.Length; i++)
        {
            int id = PlayerProgress.EndlessSelectedPlaneIndexes[i];
            if (id >= 0)
            {
                PlayerPlane plane = DataManager.Instance.playerPlanes[id];
                UnlockState selectedData = PlayerProgress.Planes[id];
                PlaneLevel level = plane.levels[selectedData.Quantity];
                // Applied to every filled slot, not only the active one. A level bullet count of 3
                // with a bonus of 2 gives 5.
                players[i].bulletCount = level.bulletCount + bonusBullet;
            }
        }
    }

    void AddGameItem(int index, int planeId)
    {
        PlayerPlane[] playerPlanes = DataManager.Instance.playerPlanes;
        GameItem gameItem = Instantiate(itemPrefab);
        // A negative plane id produces an empty slot with no click handler.
        if (planeId < 0)
        {
            gameItem.itemImage.gameObject.SetActive(false);
            gameItem.Unavailable = true;
        }
        else
        {
            gameItem.itemImage.gameObject.SetActive(true);
            gameItem.itemImage.sprite = playerPlanes[planeId].thumb;
            gameItem.Unavailable = false;
            gameItem.GetComponent<Button>().onClick.AddListener(delegate
            {
                // index is captured per call, so each button switches to its own slot.
                ChangePlayer(index, false);
            });
        }

        gameItem.transform.SetParent(itemContainer.transform, false);
        gameItems.Add(gameItem);
    }

    void InitDiffListForEndlessMode1()
    {
        List<StageData> tempList = new List<StageData>();

        EndlessData endlessData = DataManager.Instance.endlessData;
        System.Random random = new System.Random();
        int beginTotal = endlessData.beginTotal;
        // A random sort key followed by Take gives a random pick of beginTotal stages, with a new
        // shuffle on every rebuild.
        tempList.AddRange(endlessData.beginLevels.OrderBy(e => random.Next()).Take(beginTotal));

        int middleTotal = endlessData.middleTotal;
        tempList.AddRange(endlessData.middleLevels.OrderBy(e => random.Next()).Take(middleTotal));

        tempList.Add(endlessData.bossLevels[bossLevelIndex]);
        // Wraps back to 0 after the last boss level.
        bossLevelIndex = bossLevelIndex >= endlessData.bossLevels.Count() - 1 ? 0 : bossLevelIndex + 1;

        diffLevels = tempList;
    }

    void ChangePlayer(int newIndex, bool doChange = false)
    {
        // Nothing happens when the active slot is chosen again, or when changes are blocked and
        // not forced.
        if (activeSlot == newIndex || (!allowChange && !doChange))
        {
            return;
        }

        gameController.playerController.ChangePlayer(players[newIndex]);
        if (activeSlot != -1)
        {
            gameItems[activeSlot].Highlighted = false;
            // Leaving a destroyed plane marks its slot unavailable and removes its listeners, so
            // it cannot be chosen again.
            if (players[activeSlot].HealthPoint <= 0)
            {
                gameItems[activeSlot].Unavailable = true;
                gameItems[activeSlot].GetComponent<Button>().onClick.RemoveAllListeners();
            }
        }
        gameItems[newIndex].Highlighted = true;
        activeSlot = newIndex;
    }
}

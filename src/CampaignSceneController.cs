/*
 * Runs one campaign stage in the main play scene. Awake loads the selected stage, its difficulty's
 * mission and its environment from DataManager, and subscribes to the interstitial ad events.
 * StartGame shows the mission text and then starts the waves. FinishGame checks the mission and
 * runs either the win coroutine or endGame; both paths end in ShowIntersialAd, whose completion or
 * failure callback queues ShowResult, which checks the mission again, updates PlayerProgress and
 * shows the win or lose popup. Show_PanelTut_EndGame reuses the highlight instance stored in
 * obj_crr_obj_Tut_Eff, which Check_Tutotial creates at tutorial step 12.
 */
using DG.Tweening;
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CampaignSceneController : MainPlaySceneController {
    /// <summary>
    /// Static handle to the controller; Awake overwrites it with the most recently awakened
    /// instance.
    /// </summary>
    public static CampaignSceneController _campaign;
    /// <summary>
    /// Number of rescue offers allowed after giving up. With the default of 2, the first two
    /// give-ups open the rescue panel and the third goes straight to the lose result.
    /// </summary>
    public int revive = 2;
    public GameObject obj_PanelShadow, obj_Tut_Eff, obj_crr_obj_Tut_Eff;
    public GameObject btn_Skill, btn_HomeWin, btn_HomeLose;
    public KeyValuePair<GameObject, int>[] items;

    public PausePopup pausePanel;
    public UIController missionText;
    public UIController winPanel;
    public UIController losePanel;
    public GameObject loseText, winText;
    public RescuePopup rescuePanel;
    public LevelPanel levelPanel;

    public UIController levelCanvas;

    public FirstTimePopup firstTimePopup;

    public GameObject tutorial;
    /// <summary>
    /// Rescue offers used so far in this scene; endGame compares it with revive.
    /// </summary>
    private int reviveCount;
    private StageData currentLevel;
    private StageMission currentMission;
    protected override void Awake() {
        base.Awake();
        _campaign = this;

        // SelectedLevel indexes gameLevels and SelectedLevelDifficulty indexes diffs, so both must
        // be in range or Awake throws before the scene is set up.
        int level = PlayerProgress.SelectedLevel;
        currentLevel = SingletonScriptableObject<DataManager>.Instance.gameLevels[level];
        currentMission = currentLevel.diffs[PlayerProgress.SelectedLevelDifficulty].mission;
        gameController.playerController.playerIndex = PlayerProgress.SelectedAirplane;
        var environment = SingletonScriptableObject<DataManager>.Instance.enviroments[currentLevel.diffs[PlayerProgress.SelectedLevelDifficulty].background];
        gameController.background.MainTexture = environment.background;
        gameController.cloudEff.SetActive(environment.hasCloud);

        // These subscriptions are removed in OnDestroy, so a reloaded scene does not leave
        // handlers on a destroyed controller.
        ZALDATO.ZALDATOScripts.THIS.InterstitialClosed += FinishedFetchingAd;
        ZALDATO.ZALDATOScripts.THIS.AdFailed += ErrorFetchingAd;

        // Counted on every scene load and compared with the remote AdPlayCount in ShouldShowAd.
        PlayerProgress.PlayCount++;
    }

    /// <summary>
    /// Both home buttons get their canvas sorting order reset to 15. Only at step 13 does it
    /// advance the tutorial to step 14 and save that to PlayerPrefs, so the end-game highlight is
    /// not shown again.
    /// </summary>
    public void Btn_HomeTut()
    {
        btn_HomeLose.GetComponent<Canvas>().sortingOrder = 15; btn_HomeWin.GetComponent<Canvas>().sortingOrder = 15;
        if(TutController.check_Step_tutorial == 13)
        {
            TutController.check_Step_tutorial = 14; PlayerPrefs.SetInt("check_Step_tutorial", TutController.check_Step_tutorial);
        }
    }
    public void Btn_UpgrageEndLose()
    {
        btn_HomeLose.GetComponent<Canvas>().sortingOrder = 15; btn_HomeWin.GetComponent<Canvas>().sortingOrder = 15;
    }
    /// <summary>
    /// Acts only at tutorial step 12. It shows the shadow, creates the highlight over the skill
    /// button with children 3 and 4 on and children 2 and 0 off, and then freezes time.
    /// </summary>
    public void Check_Tutotial() {
        if (TutController.check_Step_tutorial == 12)
        {
            obj_PanelShadow.SetActive(true);
            obj_crr_obj_Tut_Eff = Instantiate(obj_Tut_Eff);
            Set_Poss_obj_Tut_Eff(btn_Skill, 3,2);
            obj_crr_obj_Tut_Eff.transform.GetChild(4).gameObject.SetActive(true);
            obj_crr_obj_Tut_Eff.transform.GetChild(0).gameObject.SetActive(false);
            Time.timeScale = 0;
        }
    }
    /// <summary>
    /// Turns child num_DisBtn on and child num_EnBtn off, then parents the highlight to possObject
    /// with a zero local position so it sits centred on that object. obj_crr_obj_Tut_Eff must
    /// already be set.
    /// </summary>
    public void Set_Poss_obj_Tut_Eff(GameObject possObject, int num_DisBtn, int num_EnBtn) {
        obj_crr_obj_Tut_Eff.transform.GetChild(num_DisBtn).gameObject.SetActive(true);
        obj_crr_obj_Tut_Eff.transform.GetChild(num_EnBtn).gameObject.SetActive(false);
        obj_crr_obj_Tut_Eff.transform.SetParent(possObject.transform);
        obj_crr_obj_Tut_Eff.transform.localPosition = new Vector3(0, 0, 0);
    }
    /// <summary>
    /// Step 13 version of the highlight, placed over the given end-game home button. It reactivates
    /// the existing instance instead of creating a new one.
    /// </summary>
    public void Show_PanelTut_EndGame(GameObject possObject) {
        if (TutController.check_Step_tutorial == 13)
        {
            obj_PanelShadow.SetActive(true);
            obj_crr_obj_Tut_Eff.SetActive(true);
            Set_Poss_obj_Tut_Eff(possObject, 3, 2);
            obj_crr_obj_Tut_Eff.transform.GetChild(4).gameObject.SetActive(true);
            obj_crr_obj_Tut_Eff.transform.GetChild(0).gameObject.SetActive(false);
            Time.timeScale = 0;
        }
    }

    protected override void OnDestroy() {
        base.OnDestroy();

        ZALDATO.ZALDATOScripts.THIS.InterstitialClosed -= FinishedFetchingAd;
        ZALDATO.ZALDATOScripts.THIS.AdFailed -= ErrorFetchingAd;
    }

    /// <summary>
    /// Returns early if the game is already stopped or time is already frozen (for example by a
    /// tutorial highlight), so the pause popup and the analytics pause event are not triggered a
    /// second time.
    /// </summary>
    public override void PauseGame() {
        lock (this) {
            if (gameController.IsStopped) {
                return;
            }
            if (Time.timeScale == 0) {
                return;
            }
            Time.timeScale = 0;
            LazySingleton<AnalyticsEventLogger>.Instance.LogPauseUnpause(true);
            pausePanel.UpdateView(currentMission.GetMissionText());
            pausePanel.GetComponent<UIController>().Show();
        }
    }

    /// <summary>
    /// A player at zero HP fails every mission. HPPC compares the remaining HP percent with the
    /// mission value in the same units, and KillTotal needs KilledCount of at least value (30 kills
    /// against 25 passes). Any other mission type passes as long as the player is alive.
    /// </summary>
    private bool CheckWinCondition() {
        float HpPercent = gameController.playerController.RemainPercentPlayerHP();
        if (HpPercent <= 0) {
            return false;
        }
        switch (currentMission.type) {
            case StageMissionType.HPPC:
                if (HpPercent < currentMission.value) {
                    return false;
                }
                break;
            case StageMissionType.KillTotal:
                if (gameController.KilledCount < currentMission.value) {
                    return false;
                }
                break;
            case StageMissionType.KillPC:
                // The float casts avoid integer division, which would give 0 for any partial kill
                // ratio. If TotalPlaneCount is zero the ratio becomes NaN or infinity and the
                // comparison follows float rules.
                float percent = (((float)gameController.KilledCount) / ((float)gameController.TotalPlaneCount));
                if (percent < currentMission.value) {
                    return false;
                }
                break;
        }
        return true;
    }

    /// <summary>
    /// Shows the mission text for 3 s, waits 1 s, starts the waves, and checks the tutorial 3.5 s
    /// later. These waits use scaled time, so a pause stretches them.
    /// </summary>
    private IEnumerator startLevel() {
        missionText.Show();
        yield return new WaitForSeconds(3);//3
        missionText.Hide();
        yield return new WaitForSeconds(1);
        var stage = currentLevel.diffs[PlayerProgress.SelectedLevelDifficulty];
        gameController.StartGame(0, stage.waves, SingletonScriptableObject<DataManager>.Instance.enviroments[stage.background], stage.enemies);
        yield return new WaitForSeconds(3.5f);//3.5
        Check_Tutotial();
    }

    public override void StartGame() {
        
        base.StartGame();
        disableBack = false;

        StartCoroutine(startLevel());
    }

    /// <summary>
    /// Giving up freezes time at once. endGame still runs because it only uses real-time waits
    /// after the pause check.
    /// </summary>
    public void LoseGame(bool giveup) {
        lock (this) {
            if (giveup) {
                Time.timeScale = 0;
            }
            StartCoroutine(endGame(giveup));
        }
    }

    /// <summary>
    /// Besides starting the win sequence, it returns every object tagged EnemyBullet or
    /// EnemyBulletHitable to its pool right away, so none can reach the player during the delay
    /// before the result.
    /// </summary>
    public void WinGame() {
        lock (this) {
            StartCoroutine(win());
            var bullets = GameObject.FindGameObjectsWithTag("EnemyBullet");
            foreach (var bullet in bullets) {
                bullet.GetComponent<PooledObject>().ReturnToPool();
            }
            var bullets2 = GameObject.FindGameObjectsWithTag("EnemyBulletHitable");
            foreach (var bullet in bullets2) {
                bullet.GetComponent<PooledObject>().ReturnToPool();
            }
        }
    }

    /// <summary>
    /// The outcome is decided here from CheckWinCondition. ShowResult evaluates it again later,
    /// after the ad.
    /// </summary>
    public override void FinishGame(bool giveup) {
        base.FinishGame(giveup);
        bool win = CheckWinCondition();
        if (win) {
            WinGame();
        } else {
            LoseGame(giveup);
        }
    }

    public void BackToMap() {
        QuickGoToScreen(ScreenType.Map, false);
    }

    /// <summary>
    /// Waits until the pause popup is closed, then 2 real seconds. A normal loss shows the lose
    /// text, waits 2 s, freezes time and hides the player before the ad. A give-up either goes
    /// straight to the ad once reviveCount reaches revive, or uses up one rescue: the panel's first
    /// callback goes to the lose ad and its second resumes play through Continue.
    /// </summary>
    private IEnumerator endGame(bool giveup) {
        yield return new WaitUntil(delegate () {
            return !pausePanel.gameObject.activeInHierarchy;
        });
        // Real-time waits keep working after a give-up has set timeScale to 0, where a scaled wait
        // would never finish.
        yield return new WaitForSecondsRealtime(2);
        gameController.playerController.OnGameFinish();
        if (!giveup) {
            loseText.SetActive(true);
            yield return new WaitForSecondsRealtime(2);
            Time.timeScale = 0;
            gameController.playerController.HidePlayer(() => {
                loseText.SetActive(false);
                ShowIntersialAd(ResultFlags.Lose);
            });
        } else {
            if (reviveCount >= revive) {
                ShowIntersialAd(ResultFlags.Lose);
            } else {
                reviveCount++;
                rescuePanel.Show(() => {
                    ShowIntersialAd(ResultFlags.Lose);
                }, () => {
                    gameController.Continue();
                });
            }
        }
    }

    /// <summary>
    /// Before the result, every remaining Item is cleared. Items holding a GoldBuff are applied to
    /// the player and then pooled, and the rest are pooled with no effect. The sequence then plays
    /// the win text and sound, waits 2 real seconds, freezes time and hides the player.
    /// </summary>
    IEnumerator win() {
        yield return new WaitUntil(delegate () {
            return !pausePanel.gameObject.activeInHierarchy;
        });
        yield return new WaitForSecondsRealtime(2);
        var collectibles = GameObject.FindGameObjectsWithTag("Item");
        foreach (var collectible in collectibles) {
            GoldBuff buff = collectible.GetComponentInChildren<GoldBuff>();
            if (buff != null) {
                buff.Apply(gameController.playerController.player.gameObject);
                buff.ReturnToPool();
            } else {
                collectible.GetComponent<PooledObject>().ReturnToPool();
            }
        }
        gameController.playerController.OnGameFinish();
        winText.SetActive(true);
        SoundManager.instance.PlaySingle(SingletonScriptableObject<DataManager>.Instance.defaultSounds[SoundId.WinSound], 1f, true);
        yield return new WaitForSecondsRealtime(2);
        Time.timeScale = 0;
        gameController.playerController.HidePlayer(() => {
            winText.SetActive(false);
            int level = PlayerProgress.SelectedLevel;
            var stageData = PlayerProgress.Levels;
            // A level index with no saved record gets a fresh StageData2, so the first-clear check
            // still works for stages never played before.
            StageData2 data = level < stageData.Count ? stageData[level] : new StageData2();
            int diff = PlayerProgress.SelectedLevelDifficulty;

            // Stars counts the difficulties already cleared on this stage; clearing a
            // difficulty at or above it counts as a first clear and shows firstReward. A stage
            // with no saved record uses a new StageData2 with its default Stars.
            if (diff >= data.Stars) {
                var stage = SingletonScriptableObject<DataManager>.Instance.gameLevels[level];
                var reward = stage.diffs[diff].firstReward;
                firstTimePopup.Show(reward, ()=> {
                    ShowIntersialAd(ResultFlags.Pass);
                });
            } else {
                ShowIntersialAd(ResultFlags.Pass);
            }
        });
    }

    /// <summary>
    /// Does nothing on the last stage. Otherwise it hands the next index to SelectLevel, which can
    /// still refuse it.
    /// </summary>
    public void Next() {
        btn_HomeLose.GetComponent<Canvas>().sortingOrder = 15; btn_HomeWin.GetComponent<Canvas>().sortingOrder = 15;
        var levels = SingletonScriptableObject<DataManager>.Instance.gameLevels;
        if (PlayerProgress.SelectedLevel >= levels.Length - 1) {
            return;
        }
        SelectLevel(PlayerProgress.SelectedLevel + 1);
    }

    public void Replay() {
        btn_HomeLose.GetComponent<Canvas>().sortingOrder = 15; btn_HomeWin.GetComponent<Canvas>().sortingOrder = 15;
        SelectLevel(PlayerProgress.SelectedLevel);
    }

    /// <summary>
    /// Two gates are applied in order: an index above PlayerMaxLevel shows the locked popup, and a
    /// failed star requirement shows a popup with STAR replaced by the required count. A level that
    /// passes both hides the banner and fills the level panel with its saved record or a default
    /// one. The panel shows the number index + 1, its play callback reloads MainPlay and its second
    /// callback opens the plane shop.
    /// </summary>
    public void SelectLevel(int index) {
        if (index > PlayerProgress.PlayerMaxLevel) {
            var infoPopup = Instantiate(SingletonScriptableObject<DataManager>.Instance.infoPopupPrefab);
            infoPopup.Show(ScriptLocalization.stage_locked, ScriptLocalization.stage_locked_order, null, null, null, false);
            return;
        }
        int star;
        bool isLocked = !StageValidator.MeetsStarRequirement(index, out star);
        if (isLocked) {
            var infoPopup = Instantiate(SingletonScriptableObject<DataManager>.Instance.infoPopupPrefab);
            var content = ScriptLocalization.stage_locked_star;
            var parameters = new Dictionary<string, object>();
            parameters.Add("STAR", star.ToString());
            I2.Loc.LocalizationManager.ApplyLocalizationParams(ref content, parameters);
            infoPopup.Show(ScriptLocalization.stage_locked, content, null, null, null, false);
            return;
        }
        
        ZALDATO.ZALDATOScripts.THIS.HideBanner();
        var level = SingletonScriptableObject<DataManager>.Instance.gameLevels[index];
        var passed = PlayerProgress.Levels;
        var data = index < passed.Count ? passed[index] : new StageData2();
        levelPanel.UpdateViewWithLevel(data, level, index + 1, () => {
            LoadScene("MainPlay");
        }, ()=> {
            QuickGoToScreen(ScreenType.PlaneShop, false);
        });
        levelCanvas.Show();
    }

    /// <summary>
    /// All three remote rules must pass. For example, with AdStageIndex 3, AdPlayCount 2 and
    /// AdStageStatus set to Lose, stage index 4 with PlayCount 2 shows an ad on a loss, but a Pass
    /// result masks to 0 and skips it.
    /// </summary>
    private bool ShouldShowAd(ResultFlags type) {
        var config = LazySingleton<RemoteConfigManager>.Instance;
        if (PlayerProgress.SelectedLevel < config.AdStageIndex) {
            return false;
        }
        if (PlayerProgress.PlayCount < config.AdPlayCount) {
            return false;
        }
        if ((type & config.AdStageStatus) == 0) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Both skip paths call FinishedFetchingAd directly, so the result screen still appears. When
    /// an ad is shown, the result waits for the InterstitialClosed or AdFailed event.
    /// </summary>
    public void ShowIntersialAd(ResultFlags type) {
        if (PlayerProgress.NoAds)
        {
            FinishedFetchingAd(ZALDATO.ZALDATOScripts.AdType.INTERSTITIAL);
            return;
        }
        if (!ShouldShowAd(type))
        {
            // An ad skipped by the remote-config rules leaves PlayCount as it is, so plays keep
            // counting toward the AdPlayCount threshold. The NoAds path above leaves it untouched.
            FinishedFetchingAd(ZALDATO.ZALDATOScripts.AdType.INTERSTITIAL);
            return;
        }
        // PlayCount restarts from zero when an interstitial is shown, so the AdPlayCount
        // threshold is counted again from this point.
        PlayerProgress.PlayCount = 0;
        ZALDATO.ZALDATOScripts.THIS.ShowInterstitial();
    }

    /// <summary>
    /// Ignores ad events while the game is still running and any ad type other than interstitial.
    /// That is why ShowBanner's BANNER call has no effect here.
    /// </summary>
    private void FinishedFetchingAd(ZALDATO.ZALDATOScripts.AdType type)
    {
        if (!gameController.IsStopped)
        {
            return;
        }
        if (type != ZALDATO.ZALDATOScripts.AdType.INTERSTITIAL)
        {
            return;
        }
        // ShowResult touches Unity objects, so it is queued to run on the main thread.
        UnityMainThreadDispatcher.Instance().Enqueue(ShowResult);
    }

    private void ErrorFetchingAd(ZALDATO.ZALDATOScripts.AdType type, string message) {
        if (!gameController.IsStopped)
        {
            return;
        }
        if (type != ZALDATO.ZALDATOScripts.AdType.INTERSTITIAL)
        {
            return;
        }
        // A failed ad still needs the result screen, otherwise the player would be stuck on a
        // frozen game with timeScale 0. The callback may arrive off the main thread, so it is queued.
        UnityMainThreadDispatcher.Instance().Enqueue(ShowResult);
    }

    /// <summary>
    /// Checks the mission again instead of passing the outcome along, because the ad callbacks
    /// carry only the ad type.
    /// </summary>
    private void ShowResult() {
        if (CheckWinCondition()) {
            ShowWinResult();
        } else {
            ShowLoseResult();
        }
    }

    /// <summary>
    /// Raises the win streak and clears the losing streak. PlayerMaxLevel advances only when the
    /// highest unlocked stage is cleared, so replaying an earlier stage unlocks nothing.
    /// </summary>
    private void ShowWinResult() {
        PlayerProgress.PlayerWinCount++;
        PlayerProgress.LoseContinuous = 0;
        int level = PlayerProgress.SelectedLevel;
        if (level == PlayerProgress.PlayerMaxLevel) {
            PlayerProgress.PlayerMaxLevel++;
            PlayerProgress.UnlockNewLevel = true;
            PlayerProgress.SetIntValue(AchievementType.GotLevel.ToString(), PlayerProgress.PlayerMaxLevel);
            LazySingleton<AnalyticsEventLogger>.Instance.SetLatestPassedLevelProperty(PlayerProgress.PlayerMaxLevel);
        }

        WinPopup winPopup = winPanel.gameObject.GetComponent<WinPopup>();
        PlayerPlane playerPlane = SingletonScriptableObject<DataManager>.Instance.playerPlanes[PlayerProgress.SelectedAirplane];
        UnlockState planeState = PlayerProgress.Planes[PlayerProgress.SelectedAirplane];
        // The plane's upgrade level (planeState.Quantity) selects a percent bonus. With 120 gold
        // and bonusPoint 25 the popup shows CeilToInt(120 × 1.25) = 150 next to the raw 120.
        float bonus = playerPlane.levels[planeState.Quantity].bonusPoint / 100f;
        winPopup.UpdateView(gameController.Score, gameController.KilledCount, gameController.TotalPlaneCount, gameController.playerController.RemainPercentPlayerHP(), Mathf.CeilToInt(gameController.playerController.goldCollected * (1 + bonus)), gameController.playerController.goldCollected);
        winPanel.Show();
        Show_PanelTut_EndGame(btn_HomeWin);
    }

    /// <summary>
    /// Freezes time, plays the lose sound, resets the win streak, and raises both the losing streak
    /// and this stage-difficulty's lose count before building the popup.
    /// </summary>
    private void ShowLoseResult() {
        UnityEngine.Time.timeScale = 0;
        SoundManager.instance.PlaySingle(SingletonScriptableObject<DataManager>.Instance.defaultSounds[SoundId.LoseSound], 1f, true);

        PlayerProgress.PlayerWinCount = 0;
        PlayerProgress.LoseContinuous++;
        PlayerProgress.IncrementLevelLoseCount(PlayerProgress.SelectedLevel, PlayerProgress.SelectedLevelDifficulty);

        var level = PlayerProgress.SelectedLevel;
        var levels = PlayerProgress.Levels;
        StageData2 record;
        if (level < levels.Count) {
            record = levels[level];
        } else {
            record = new StageData2();
        }
        var difficulty = PlayerProgress.SelectedLevelDifficulty;
        int planeIndex = PlayerProgress.SelectedAirplane;
        UnlockState planeState = PlayerProgress.Planes[planeIndex];
        // Detailed loss analytics are sent only for a difficulty not yet cleared on this stage.
        // The stage and difficulty are reported as 1-based numbers.
        if (difficulty >= record.Stars) {
            // Bit flags of the pre-items used in this run. Ammo and health alone give Damange |
            // Health.
            UpgradeCategory preitems = 0;
            if (PlayerProgress.AppliedPreItemAmmo > 0f)
            {
                preitems |= UpgradeCategory.Damange;
            }
            if (PlayerProgress.AppliedPreItemHealth > 0f)
            {
                preitems |= UpgradeCategory.Health;
            }
            if (PlayerProgress.AppliedPreItemSkill > 0f)
            {
                preitems |= UpgradeCategory.Skill;
            }
            if (PlayerProgress.AppliedPreItemSupport > 0f)
            {
                preitems |= UpgradeCategory.Support;
            }
            // 1000 is sent when the game is not over, so it stands apart from any real completed-wave
            // value.
            int losePosition = gameController.IsStopped ? gameController.SpawnerCompleteCount : 1000;
            LazySingleton<AnalyticsEventLogger>.Instance.LogLoseStageDetails(level + 1, difficulty + 1, losePosition, planeIndex, planeState.Quantity, (int)preitems, record.LoseCounts[difficulty]);
        }
        LazySingleton<AnalyticsEventLogger>.Instance.LogLoseCountEvent(PlayerProgress.LoseContinuous);

        LosePopup losePopup = losePanel.gameObject.GetComponent<LosePopup>();
        PlayerPlane playerPlane = SingletonScriptableObject<DataManager>.Instance.playerPlanes[planeIndex];
        float bonus = playerPlane.levels[planeState.Quantity].bonusPoint / 100f;
        // The gold bonus is computed the same way as in ShowWinResult.
        losePopup.UpdateView(gameController.Score, gameController.KilledCount, gameController.TotalPlaneCount, gameController.playerController.RemainPercentPlayerHP(), Mathf.CeilToInt(gameController.playerController.goldCollected * (1 + bonus)), gameController.playerController.goldCollected);
        losePanel.Show();
        // At tutorial step 13, the highlight is placed over the lose screen's home button.
        Show_PanelTut_EndGame(btn_HomeLose);
    }

    /// <summary>
    /// With NoAds set, it forwards a BANNER type to FinishedFetchingAd, which returns without doing
    /// anything. Otherwise it asks the ad service to show the banner.
    /// </summary>
    public void ShowBanner() {
        if (PlayerProgress.NoAds)
        {
            FinishedFetchingAd(ZALDATO.ZALDATOScripts.AdType.BANNER);
            return;
        }
        ZALDATO.ZALDATOScripts.THIS.ShowBanner();
    }
}

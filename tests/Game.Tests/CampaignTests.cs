// The campaign run in MainPlay: a stage played from the program's start to a win and to a loss, rescue, pause, pickups, the boss stage,
// and the rules the results rest on (missions, rescue limit, interstitial, Next/Replay/stage select).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class CampaignTests : GameTest
{
    static CampaignSceneController Run => CampaignSceneController._campaign;
    static GameController Game => Run.gameController;
    static PlayerController Pilot => Game.playerController;

    /// <summary>The server stand-in, whose ad configuration lists the rewarded-video networks.</summary>
    void Online() => StartServer();

    /// <summary>From the program's start to the Menu, then the stage the map's Play stores, then MainPlay until the plane has flown in.</summary>
    static void Play(int level, int diff = 0)
    {
        ToMenu(1800);
        Engine.Exceptions.Clear();                                                     // the start's own faults are checked in StartTests
        PlayerProgress.PlayerMaxLevel = level;                                         // a saved game at this stage: its stage list as the start reads it
        typeof(PlayerProgress).GetField("levelScores", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        Assert.Equal(level, PlayerProgress.Levels.Count);
        PlayerProgress.SelectedLevel = level;
        PlayerProgress.SelectedLevelDifficulty = diff;
        Engine.LoadScene("MainPlay");
        Assert.True(Engine.RunUntil(() => Pilot.player != null, 300));
    }

    /// <summary>A finger drag by (dx, dy) world units, as the player's touch moves the plane.</summary>
    static void Drag(float dx, float dy)
    {
        var from = Camera.main.WorldToScreenPoint(Pilot.player.transform.position);
        var to = Camera.main.WorldToScreenPoint(Pilot.player.transform.position + new Vector3(dx, dy, 0));
        InputFeed.Touch(from.x, from.y); Engine.RunFrame();
        InputFeed.Drag(to.x, to.y); Engine.RunFrame();
        InputFeed.Release(); Engine.RunFrame();
    }

    /// <summary>Waits out the first-clear gift (Collect) and the interstitial step until the result popup shows.</summary>
    static WinPopup WaitForWin()
    {
        Assert.True(Engine.RunUntil(() => Run.firstTimePopup.mainPanel.gameObject.activeInHierarchy || Run.winPanel.gameObject.activeSelf, 3000));
        if (Run.firstTimePopup.gameObject.activeSelf) Click(Run.firstTimePopup.mainPanel, "collectButton");
        Assert.True(Engine.RunUntil(() => Run.winPanel.gameObject.activeSelf, 120));
        var win = Run.winPanel.GetComponent<WinPopup>();
        Assert.True(Engine.RunUntil(() => win.star.isOn, 120));                        // shown: the score counted up, the star lit
        return win;
    }

    static void Die() => Pilot.player.Hit(Pilot.player.maxHealthPoint);   // what a lethal enemy bullet does through IDamageable

    [Fact]
    public void StageOneIsWonSavedAndDoubled()
    {
        Online();
        Play(0);
        var stage = DataManager.Instance.gameLevels[0].diffs[0];                      // as the server's level update left it
        int gold = PlayerProgress.GetCurrency(CurrencyType.Gold);
        Assert.True(Engine.RunUntil(() => Game.SpawnerCompleteCount == 1, 900));      // wave 1 comes down into the guns
        Drag(1.5f, 0);                                                                 // a finger drag moves the plane
        Assert.Equal(1.5f, Pilot.player.transform.position.x, 2);
        Drag(-9f, 0);                                                                  // ... up to the screen's edge
        Assert.Equal(Camera.main.ViewportToWorldPoint(Vector3.zero).x + 0.5f, Pilot.player.transform.position.x, 2);
        var win = WaitForWin();
        int total = stage.waves.Sum(w => w.planes.Length);
        Assert.Equal(total, Game.TotalPlaneCount);
        Assert.Equal(stage.waves.Length, Game.SpawnerCompleteCount);
        Assert.True(Game.KilledCount > 0 && Game.Score > 0);
        Assert.Equal("STAGE 1: EASY", win.stageText.text);
        Assert.Equal(1f, win.newHighscoreIndicator.transform.localScale.x, 3);         // the badge's DOScale from 2 ran out; its OnComplete lit the star
        Assert.Equal(1f, win.newHighscoreIndicator.GetComponent<Image>().color.a);
        Assert.Equal(Game.KilledCount + "/" + total, win.killText.text);
        Assert.Equal(1, PlayerProgress.PlayerMaxLevel);                                // stage 2 unlocked
        Assert.Equal(1, PlayerPrefs.GetInt("level_star_0"));
        Assert.Equal(Game.Score, PlayerPrefs.GetInt("level_highscore_0"));
        Assert.Equal(1, PlayerPrefs.GetInt("DailyPassedEasyStage"));
        int earned = Pilot.goldCollected;                                              // plane 1 level 1: bonus 0 %
        Assert.True(earned > 0);
        Assert.Equal(gold + stage.firstReward.value + earned, PlayerProgress.GetCurrency(CurrencyType.Gold));   // + first-clear reward
        Click(win, "x2GoldButton");                                                    // the rewarded video doubles the stage's gold
        Engine.RunFrames(5);
        Assert.Equal(gold + stage.firstReward.value + 2 * earned, PlayerProgress.GetCurrency(CurrencyType.Gold));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DeathOffersRescueThenLose()
    {
        Online();
        Play(3);                                                                       // stage 4 easy: its waves outgun a plane that never moves
        Die();
        Assert.True(Engine.RunUntil(() => Run.rescuePanel.gameObject.activeSelf, 300));
        Assert.Equal(0f, Time.timeScale);
        Click(Run.rescuePanel, "watchButton");                                         // the video's reward brings a new plane in
        Assert.True(Engine.RunUntil(() => Pilot.player.gameObject.activeInHierarchy && !Game.IsStopped, 300));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, Pilot.RemainPercentPlayerHP());
        Assert.True(Engine.RunUntil(() => Pilot.RemainPercentPlayerHP() <= 0f, 1800)); // the waves shoot it down
        Assert.True(Engine.RunUntil(() => Run.rescuePanel.gameObject.activeSelf, 300));
        Assert.True(Engine.RunUntil(() => Run.losePanel.gameObject.activeSelf, 900)); // the offer runs out: the lose popup
        var lose = Run.losePanel.GetComponent<LosePopup>();
        Assert.Equal("STAGE 4: EASY", lose.stageText.text);
        Assert.Equal("0 %", lose.healthText.text);
        Assert.Equal(1, PlayerProgress.LoseContinuous);
        Assert.Equal(3, PlayerProgress.PlayerMaxLevel);
        Assert.Equal(0, PlayerPrefs.GetInt("level_star_3"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        Play(0);
        InputFeed.PressKey(KeyCode.Escape); Engine.RunFrame();
        var pause = Run.pausePanel;
        Assert.True(pause.gameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("STAGE 1", pause.levelText.text);
        Assert.Equal("EASY", pause.levelDiffText.text);
        Assert.True(pause.musicToggle.isOn);
        pause.musicToggle.isOn = false;                                                // the toggle saves the setting
        Assert.True(PlayerProgress.DisableMusic);
        float t = Time.time;
        Engine.RunFrames(30);
        Assert.Equal(t, Time.time);                                                    // the game stands still
        InputFeed.PressKey(KeyCode.Escape);                                            // the back key closes the panel
        Assert.True(Engine.RunUntil(() => !pause.gameObject.activeSelf, 60));
        Assert.Equal(1f, Time.timeScale);
        Engine.ApplicationPause(true); Engine.RunFrame();                              // leaving the app pauses too
        Assert.True(pause.gameObject.activeSelf);
        Click(pause, "resumeButton");
        Assert.True(Engine.RunUntil(() => Time.timeScale == 1f, 60));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PickupsBuffThePlayer()
    {
        Play(0);
        var p = Pilot.player;
        var boosts = new List<object>();
        LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnPlayerBoostSpeed, boosts.Add);
        p.Hit(50);
        Game.SpawnBonusItem(p.transform.position, PowerUpType.Health);                 // drops where a plane died, onto the player
        Assert.True(Engine.RunUntil(() => p.HealthPoint > 50, 10));
        Assert.InRange(p.HealthPoint, 70, 84);                                         // +20..34 %
        Game.SpawnBonusItem(p.transform.position, PowerUpType.Shield);
        Assert.True(Engine.RunUntil(() => p.shieldSpawner.shield.activeSelf, 10));
        Game.SpawnGold(p.transform.position + Vector3.up, 3);                         // coins fly to the plane (magnet) and are counted
        Assert.True(Engine.RunUntil(() => Pilot.goldCollected == 3, 300));
        Pilot.UpgradeGun();                                                            // one more gun level
        Assert.Equal(2, p.bulletCount);
        Assert.Equal("1", Pilot.powerUpUpgrade.text);
        Game.SpawnBonusItem(p.transform.position, PowerUpType.Boost);
        Assert.True(Engine.RunUntil(() => Time.timeScale == 3f, 10));                  // the boost speeds the game up ...
        Assert.Single(boosts);
        Engine.RunSeconds(3.2f);
        Assert.Equal(1f, Time.timeScale);                                              // ... for powerupBoostDuration real seconds
        DataManager.Instance.powerupAmmoDuration = 1.5f;                               // super fire for a time that is not whole seconds
        Pilot.UpgradeSuper();
        Assert.True(p.upgradeEff.activeSelf);
        Assert.True(Engine.RunUntil(() => !p.upgradeEff.activeSelf, 200));             // it ends ...
        Pilot.UpgradeSuper();
        Assert.True(p.upgradeEff.activeSelf);                                          // ... and the next one starts it again
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BossStageWarnsSwitchesPatternsAndIsWon()
    {
        Play(4);
        Assert.True(Engine.RunUntil(() => Game.warnBoss.activeSelf, 1800));            // wave 2 waits for wave 1, then the warning
        Boss boss = null;
        Assert.True(Engine.RunUntil(() => (boss = Object.FindObjectOfType<Boss>()) != null && boss.GetComponent<Collider2D>().enabled, 600));
        Assert.False(Game.warnBoss.activeSelf);
        Assert.True(Engine.RunUntil(() => Pilot.RemainPercentPlayerHP() < 1f, 600));  // its aimed bullets hit the plane
        var shield = boss.transform.Find("Skill/BossShield").gameObject;
        Assert.True(boss.HealthPoint > 0.6f * boss.maxHealthPoint);                    // the player's guns have only scratched it
        boss.Hit(boss.HealthPoint - 0.5f * boss.maxHealthPoint);                       // below 60 %: the second pattern
        Assert.True(Engine.RunUntil(() => boss.bulletSpawnerSequences[1].bulletSpawners.All(s => s.gameObject.activeSelf), 60));
        Assert.False(boss.usedSkill);
        boss.Hit(0.25f * boss.maxHealthPoint);                                         // below 30 %: the skill, once
        Assert.True(boss.usedSkill && shield.activeSelf);
        boss.Hit(boss.maxHealthPoint);
        var win = WaitForWin();                                                        // mission Target: the boss is down
        Assert.Equal(1, PlayerPrefs.GetInt("DailyPassedEasyStage"));
        Assert.Contains("STAGE 5", win.stageText.text);
        Assert.Empty(Engine.Exceptions);
    }

    static Boss ArrivedBoss()
    {
        Boss boss = null;
        Assert.True(Engine.RunUntil(() => (boss = Object.FindObjectOfType<Boss>()) != null && boss.GetComponent<Collider2D>().enabled, 2400));
        return boss;
    }

    [Fact]
    public void MultiPartBossFallsWithItsParts()
    {
        Play(4, 1);                                                                    // stage 5 normal: the three-part boss
        var boss = (Boss1)ArrivedBoss();
        foreach (var part in boss.parts) part.Hit(0.6f * part.maxHealthPoint);        // every part's skill used: stage two
        Assert.All(boss.parts, p => Assert.True(p.usedSkill));
        Assert.Equal(0.4f * boss.maxHealthPoint, boss.HealthPoint, 1);
        Assert.True(Engine.RunUntil(() => boss.bulletSpawnerSequences[1].bulletSpawners.All(s => s.gameObject.activeSelf), 60));
        float y = boss.parts[1].transform.localPosition.y;
        Engine.RunSeconds(4f);
        Assert.NotEqual(y, boss.parts[1].transform.localPosition.y, 2);               // the side parts sway
        foreach (var part in boss.parts) part.Hit(part.maxHealthPoint);               // all parts down: the boss dies
        Assert.True(boss.HealthPoint <= 0);
        WaitForWin();
        Assert.Equal(2, PlayerPrefs.GetInt("level_star_4"));
        Assert.Empty(Engine.Exceptions);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void SplitBossDividesAndBothMustFall(bool copyFirst)
    {
        Play(4, 2);                                                                    // stage 5 hard: the boss that splits
        var boss = ArrivedBoss();
        boss.Hit(0.6f * boss.maxHealthPoint);                                          // below half: it splits once
        Boss copy = null;
        Assert.True(Engine.RunUntil(() => (copy = Object.FindObjectsOfType<Boss>().FirstOrDefault(b => b != boss)) != null, 400));
        Assert.Equal(boss.HealthPoint, copy.HealthPoint);
        Assert.True(Engine.RunUntil(() => copy.GetComponent<Collider2D>().enabled, 60));
        int kills = Game.KilledCount;
        var (first, last) = copyFirst ? (copy, boss) : (boss, copy);
        first.Hit(first.maxHealthPoint);
        Engine.RunSeconds(3f);
        Assert.False(Game.IsStopped);                                                  // the other half still flies: the wave goes on
        last.Hit(last.maxHealthPoint);
        WaitForWin();
        Assert.Equal(kills + 2, Game.KilledCount);                                     // both halves count as kills
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WavesEnterFromTheirSideAndRoll()
    {
        Play(1);                                                                       // stage 2: wave 1 on CrossLR (from the left), wave 2 on CrossRL
        foreach (var (x, pose) in new[] { (-3.5f, 0.1f), (3.5f, -0.1f) })
        {
            EnemyAirplane enemy = null;
            Assert.True(Engine.RunUntil(() => (enemy = Object.FindObjectsOfType<EnemyAirplane>().FirstOrDefault(e => e.transform.position.x * x > 0 && !e.GetComponent<Collider2D>().enabled)) != null, 1200));
            Assert.InRange(enemy.transform.position.x / x, 1f, 5f / 3.5f);             // flying in from (+-5, 3) on its side, not to be hit yet
            Assert.InRange(enemy.transform.position.y, 3f, 4f);
            Assert.True(Engine.RunUntil(() => enemy.GetComponent<Collider2D>().enabled, 150)); // 2 s later at the path's start
            Assert.Equal(x, enemy.transform.position.x, 1);
            Assert.True(enemy.manualTurn);                                             // the path's roll holds the bank
            Engine.RunSeconds(0.5f);
            Assert.Equal(pose, enemy.animator.GetFloat("pose"));
            Assert.True(Engine.RunUntil(() => Object.FindObjectsOfType<Bullet>().Any(b => b.targetTag == "Player"), 200)); // and it fires
        }
        Assert.Empty(Engine.Exceptions);
    }

    // ---- rules and branches ----

    [Fact]
    public void ComboPraisesAndBreaksOnAHit()
    {
        Play(0);
        var enemy = DataManager.Instance.enemies[0];
        for (int i = 0; i < 10; i++) Game.OnEnemyKilled(enemy);                       // what each wave reports per kill
        Assert.Equal("x10", Run.comboText.text);
        Assert.Equal("GOOD", Run.praiseText.GetComponent<Text>().text);
        Pilot.player.Hit(1);                                                           // any damage breaks the combo
        Assert.Equal("x0", Run.comboText.text);
        Assert.False(Run.comboAnim.gameObject.activeSelf);
        Engine.LoadScene("Menu");                                                      // leaving the run saves the day's best combo and kills
        Assert.Equal(10, PlayerPrefs.GetInt("DailyMaxCombo"));
        Assert.Equal(10, PlayerPrefs.GetInt("KilledTotal"));
    }

    [Theory]
    [InlineData(StageMissionType.KillTotal, 1f, true)]
    [InlineData(StageMissionType.KillTotal, 99f, false)]
    [InlineData(StageMissionType.KillPC, 0.05f, true)]
    [InlineData(StageMissionType.KillPC, 1.01f, false)]
    [InlineData(StageMissionType.HPPC, 0.9f, false)]
    public void MissionDecidesTheResult(StageMissionType type, float value, bool won)
    {
        DataManager.Instance.gameLevels[0].diffs[0].mission = new StageMission { type = type, value = value };
        Play(0);
        if (type == StageMissionType.HPPC) Pilot.player.Hit(60);                      // 40 % left (a health drop gives 20-34 % back)
        Assert.True(Engine.RunUntil(() => Game.IsStopped, 1800));                      // every wave done
        Assert.True(Engine.RunUntil(() => Run.firstTimePopup.gameObject.activeSelf || Run.losePanel.gameObject.activeSelf, 900));
        Assert.Equal(won, Run.firstTimePopup.gameObject.activeSelf);                   // a win: the first-clear gift, then the win popup
        Assert.Equal(!won, Run.losePanel.gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RescueIsOfferedTwiceAndCostsTwoDiamonds()
    {
        Play(0);
        int diamonds = PlayerProgress.GetCurrency(CurrencyType.Diamond);
        for (int i = 0; i < 2; i++)
        {
            Die();
            Assert.True(Engine.RunUntil(() => Run.rescuePanel.gameObject.activeSelf, 300));
            Click(Run.rescuePanel, "payButton");
            Assert.True(Engine.RunUntil(() => Pilot.player.gameObject.activeInHierarchy && !Game.IsStopped, 300));
            Engine.RunSeconds(2.5f);
        }
        Assert.Equal(diamonds - 4, PlayerProgress.GetCurrency(CurrencyType.Diamond));
        Die();                                                                         // a third death: no offer
        Assert.True(Engine.RunUntil(() => Run.losePanel.gameObject.activeSelf, 600));
        Assert.False(Run.rescuePanel.gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Theory]
    [InlineData(1, false, true)]    // from the remote ad stage (stage 2) on, an interstitial comes between the run and the result
    [InlineData(0, false, false)]   // stage 1: straight to the result
    [InlineData(1, true, false)]    // no-ads bought: straight to the result
    public void InterstitialBeforeTheResult(int level, bool noAds, bool shown)
    {
        Online();
        Play(level);
        Assert.True(RunUntilOnClock(() => RemoteConfigManager.Instance.AdStageIndex == 1));   // the fetch is activated on the thread pool
        ZALDATO.ZALDATOData.houseInterstitialPercent = 0;                                        // a network's interstitial, which closes itself
        PlayerProgress.NoAds = noAds;
        int before = StandInServices.ServiceHub.Lines.Count(l => l.Contains("interstitial shown"));
        Die();
        Assert.True(Engine.RunUntil(() => Run.rescuePanel.gameObject.activeSelf, 300));
        Assert.True(Engine.RunUntil(() => Run.losePanel.gameObject.activeSelf, 900));
        int after = StandInServices.ServiceHub.Lines.Count(l => l.Contains("interstitial shown"));
        Assert.Equal(shown, after > before);
    }

    [Fact]
    public void NextReplayAndStageSelectFromTheResult()
    {
        Play(0, 2);                                                                    // hard: three stars, enough for stage 2
        var win = WaitForWin();
        Assert.Equal(3, PlayerProgress.GetTotalStars());
        int energy = PlayerProgress.GetCurrency(CurrencyType.Energy);
        Click(win, "nextButton");                                                      // the panel of stage 2
        Assert.True(Run.levelCanvas.gameObject.activeSelf);
        Assert.Equal("STAGE 2", Run.levelPanel.level.text);
        Run.SelectLevel(3);                                                            // beyond the unlocked stages: refused
        Assert.Contains(Object.FindObjectsOfType<InfoPopup>(), p => p.gameObject.activeInHierarchy);
        Click(Run.levelCanvas, "closeButton");
        Assert.False(Run.levelCanvas.gameObject.activeSelf);
        Click(win, "replayButton");
        Assert.Equal("STAGE 1", Run.levelPanel.level.text);
        Click(Run.levelPanel.normalButton);
        var first = Run;
        Click(Run.levelPanel, "playButton");                                           // energy paid, MainPlay again
        Assert.True(Engine.RunUntil(() => Run != first && Pilot.player != null, 600));
        Assert.Equal(0, PlayerProgress.SelectedLevel);
        Assert.Equal(1, PlayerProgress.SelectedLevelDifficulty);
        Assert.Equal(energy - 1, PlayerProgress.GetCurrency(CurrencyType.Energy));
        Assert.Empty(Engine.Exceptions);
    }
}

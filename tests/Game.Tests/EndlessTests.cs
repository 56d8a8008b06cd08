// Endless mode: the team screen in Menu, the Endless run with its plane swaps, the end popup and the pause.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using StandInServices;
using Xunit;

public class EndlessTests : GameTest
{
    static EndlessPrepareSceneController Team => Object.FindObjectOfType<EndlessPrepareSceneController>();
    static EndlessSceneController Run => Object.FindObjectOfType<EndlessSceneController>();
    static PlayerController Pilot => Run.gameController.playerController;
    static int Money(CurrencyType t) => PlayerProgress.GetCurrency(t);

    /// <summary>From the program's start to the Menu, then the endless button to the team screen.</summary>
    static void OpenTeam()
    {
        ToMenu(1800);
        Engine.Exceptions.Clear();   // the start's own faults are not this area's
        PlayerProgress.SetPlaneState(1, 0, UnlockState.AvailabilityStatus.Available, false);   // a second plane bought
        PlayerProgress.RecordLevelResult(100, 3, 0);   // stage 1 won with 3 stars: the endless gate opens
        var menu = Object.FindObjectOfType<MenuSceneController>();
        Click(menu.transform.Find("endlessButton").gameObject);
        Engine.RunFrames(30);
        Assert.True(menu.endlessPrepareCanvas.gameObject.activeSelf);
    }

    /// <summary>The team (plane 1 in slot 1, plane 2 in slot 2) taken into an Endless run, until the first plane has flown in.</summary>
    static void StartRun()
    {
        OpenTeam();
        Click(Team.members[1].gameObject);
        Click(Team.itemContainer.transform.GetChild(1).gameObject);
        Click(Team.playButton.gameObject);
        Assert.True(Engine.RunUntil(() => Run != null && Pilot.player != null, 600));
    }

    [Fact]
    public void TeamScreenFillsSlotsAndPaysTheSameEnergyItChecks()
    {
        OpenTeam();
        var items = Team.itemContainer.transform;
        Assert.Equal(DataManager.Instance.playerPlanes.Length, items.childCount);
        Assert.True(Team.members[0].itemImage.gameObject.activeSelf);   // slot 1 holds the selected plane
        Assert.True(Team.members[2].Unavailable && Team.members[3].Unavailable);
        Click(Team.members[2].gameObject);   // slot 3: only from player level 9
        Assert.False(Team.members[2].Selected);
        PlayerProgress.PlayerMaxLevel = 9;
        Click(Team.members[2].gameObject);
        Assert.True(Team.members[2].Selected);
        Click(items.GetChild(1).gameObject);
        Assert.True(Team.members[2].itemImage.gameObject.activeSelf);
        int diamonds = Money(CurrencyType.Diamond);
        Click(Team.members[3].gameObject);   // slot 4: bought for 100 diamonds
        Assert.Equal(diamonds - 100, Money(CurrencyType.Diamond));
        Assert.True(PlayerProgress.EndlessExtraMember && Team.members[3].Selected && !Team.members[3].Unavailable);
        Click(items.GetChild(1).gameObject);   // a plane moves to the slot chosen last
        Assert.False(Team.members[2].itemImage.gameObject.activeSelf);
        Click(Team.transform.Find("resetButton").gameObject);
        Assert.All(Team.members, m => Assert.False(m.itemImage.gameObject.activeSelf));
        Click(items.GetChild(0).gameObject);

        // Energy: the check and the charge are the same (energyCostSpecial); too little keeps the player in the menu.
        int cost = DataManager.Instance.energyCostSpecial;
        PlayerProgress.AddCurrency(CurrencyType.Energy, Money(CurrencyType.Energy) - (cost - 1), -1);
        Team.supportToggle.isOn = true;   // with the 5-diamond start too: no game, so no diamonds spent
        diamonds = Money(CurrencyType.Diamond);
        Click(Team.playButton.gameObject);
        Engine.RunFrames(10);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(cost - 1, Money(CurrencyType.Energy));
        Assert.Equal(diamonds, Money(CurrencyType.Diamond));
        Team.supportToggle.isOn = false;
        PlayerProgress.AddCurrency(CurrencyType.Energy, 1, 1);
        Click(Team.playButton.gameObject);
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "Endless", 120));
        Assert.Equal(0, Money(CurrencyType.Energy));
        Assert.Equal(new[] { 0, -1, -1, -1 }, PlayerProgress.EndlessSelectedPlaneIndexes);
        Assert.False(PlayerProgress.EndlessStartFromHighscore);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void HostClickTakesTheNthPlaneItemToPickAndToSwap()
    {
        OpenTeam();
        Click(Team.members[1].gameObject);
        Program.Run("click PlaneItem(Clone)#2");   // the team screen's second plane goes to slot 2
        Assert.True(Team.members[1].itemImage.gameObject.activeSelf);
        Click(Team.playButton.gameObject);
        Assert.True(Engine.RunUntil(() => Run != null && Pilot.player != null, 600));
        Engine.RunSeconds(3);   // the plane has flown in and the run started
        Assert.Equal("Player1(Clone)", Pilot.player.gameObject.name);
        Program.Run("click PlaneItem(Clone)#2");   // the swap bar's second plane takes over
        Assert.Equal("Player2(Clone)", Pilot.player.gameObject.name);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RunGoesOnWaveAfterWaveSwapsPlanesAndEndsWithTheBestSaved()
    {
        StartServer();
        OpenTeam();
        PlayerProgress.EndlessScore = 100;
        Team.supportToggle.isOn = true;   // start from the best score, for 5 diamonds
        int diamonds = Money(CurrencyType.Diamond);
        Click(Team.members[1].gameObject);
        Click(Team.itemContainer.transform.GetChild(1).gameObject);
        Click(Team.playButton.gameObject);
        Assert.True(Engine.RunUntil(() => Run != null && Pilot.player != null, 600));
        Assert.Equal(diamonds - 5, Money(CurrencyType.Diamond));
        Assert.Equal(100, Run.gameController.Score);

        // Wave after wave (begin, middle, boss stage of endlessData): the cloud passes and the background changes between waves.
        var sky = Run.gameController.background.GetComponent<Renderer>().sharedMaterial;
        Assert.Equal("Sky", sky.GetTexture("_MainTex").name.Split('/').Last());
        Assert.True(Engine.RunUntil(() => Run.waveText.text == "WAVE 2", 60 * 60));
        Assert.Equal("Space", sky.GetTexture("_MainTex").name.Split('/').Last());
        Assert.True(Engine.RunUntil(() => Run.waveText.text == "WAVE 3", 60 * 60));
        Assert.Equal("Sky", sky.GetTexture("_MainTex").name.Split('/').Last());
        Assert.True(Engine.RunUntil(() => !Run.gameController.IsStopped, 600));   // wave 3 under way
        var first = Pilot.player;
        Assert.Equal("Player1(Clone)", first.gameObject.name);
        int kills = Run.gameController.KilledCount;
        Assert.True(kills > 0 && Run.gameController.Score > 100);

        first.Hit(float.MaxValue);   // the plane is shot down: the next live one takes over
        Assert.True(Engine.RunUntil(() => Pilot.player != first, 300));
        Assert.Equal("Player2(Clone)", Pilot.player.gameObject.name);
        Assert.True(Pilot.player.HealthPoint > 0 && !Run.gameController.IsStopped);
        Pilot.player.Hit(float.MaxValue);   // the last one down: the run ends
        var end = Object.FindObjectsOfType<EndlessEndPopup>(true).Single();
        Assert.True(Engine.RunUntil(() => end.gameObject.activeSelf, 600));
        Engine.RunFrames(60);   // its show transition (real time)
        int score = Run.gameController.Score;
        Assert.Equal(score.ToString("N0"), end.scoreText.text.Replace(" ", ","));
        Assert.Equal(Run.gameController.KilledCount + "/" + Run.gameController.TotalPlaneCount, end.killText.text);
        Assert.Equal(score, PlayerProgress.EndlessScore);   // the new best, saved
        Assert.Contains(ServiceHub.Lines, l => l.Contains("score " + score) && l.Contains("ENDLESS"));

        int gold = Money(CurrencyType.Gold), won = int.Parse(new string(end.goldText.text.Where(char.IsDigit).ToArray()));
        Assert.True(won > 0);
        Click(end.x2GoldButton.gameObject);   // x2 gold by a rewarded video
        Engine.RunFrames(5);
        Click(end.transform.Find("replayButton").gameObject);   // Replay: the team screen again
        Engine.RunFrames(30);
        Assert.True(Run.prepareCanvas.gameObject.activeSelf);
        Click(end.transform.Find("backButton").gameObject);   // Back: the menu
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "Menu", 300));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EscapePausesWithTheEndlessPausePopup()
    {
        StartRun();
        PlayerProgress.DisableSound = true;
        InputFeed.PressKey(KeyCode.Escape);
        Engine.RunFrames(30);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Run.pausePanel.gameObject.activeSelf);
        Assert.True(Run.pausePanel.musicToggle.isOn && !Run.pausePanel.soundToggle.isOn);
        Run.pausePanel.soundToggle.isOn = true;
        Assert.False(PlayerProgress.DisableSound);
        Click(Run.pausePanel.transform.Find("resumeButton").gameObject);
        Engine.RunFrames(30);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Run.pausePanel.gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }
}

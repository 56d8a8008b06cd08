// The campaign map and stage select in the Menu scene.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MapTests : GameTest
{
    // ---------- helpers: the program's start (Splash goes to Menu), the map opened by its button ----------

    /// <summary>A returning player (tutorial done) unless firstRun; the start's own faults are not this area's, so the exceptions
    /// logged up to the open map are dropped.</summary>
    static MapSceneController OpenMap(bool firstRun = false, Action atMenu = null)
    {
        // Stamping FirstRunTime with the current time makes the start treat the player as
        // returning; with firstRun it keeps its reset default and the start runs as a first
        // launch.
        if (!firstRun) PlayerProgress.FirstRunTime = StageValidator.DateTimeToUnixMilliseconds(DateTime.UtcNow);
        ToMenu();
        Engine.RunFrames(3);
        // Runs once Menu is up, so what it sets (a win count, a daily flag) survives the reset
        // Menu does on a new day.
        atMenu?.Invoke();   // after the new day's reset (win count, daily offers)
        Click(GameObject.Find("campaignButton"));
        Engine.RunFrames(3);
        // From here Engine.Exceptions holds only faults raised after the map opened, which is what
        // each test's final check sees.
        Engine.Exceptions.Clear();
        return Object.FindObjectOfType<MapSceneController>();
    }

    /// <summary>
    /// Indexes are zero-based, so Node(map, 1) is the node shown as stage 2.
    /// </summary>
    static Level Node(MapSceneController map, int i) => map.levelPositions[i].GetComponentInChildren<Level>();
    /// <summary>
    /// The last popup of that type found, or null when none is on screen.
    /// </summary>
    static T Popup<T>() where T : Component => Object.FindObjectsOfType<T>().LastOrDefault();
    static string Text(Component popup, string child) => popup.transform.Find(child).GetComponent<Text>().text;

    /// <summary>Progress: stages below maxLevel reached, with these stars each.</summary>
    static void Progress(int maxLevel, params int[] stars)
    {
        // The stars do not depend on this value: maxLevel sets how far progress reaches on its
        // own.
        PlayerProgress.PlayerMaxLevel = maxLevel;
        _ = PlayerProgress.Levels;   // results are recorded into the loaded table
        // Stage i gets stars[i]; Progress(3, 3, 1, 0) records 3, 1 and 0 stars on the first three
        // stages, 4 stars in all.
        for (int i = 0; i < stars.Length; i++) PlayerProgress.RecordLevelResult(100, stars[i], i);
    }

    static DataManager Data => DataManager.Instance;

    // ---------- one test per job ----------

    [Fact]
    public void MapShowsOneNodePerStageWithStarsLocksAndTotal()
    {
        // Four stars held in total, the figure both the star badge and the total text are checked
        // against.
        Progress(3, 3, 1, 0);
        var map = OpenMap();
        int n = Data.gameLevels.Length;
        var nodes = Object.FindObjectsOfType<Level>();
        Assert.Equal(n, nodes.Length);
        // One boss node per five stages, the first at index 4.
        Assert.Equal(n / 5, nodes.Count(l => l.name.StartsWith("LevelBoss")));
        Assert.StartsWith("LevelBoss", Node(map, 4).name);
        Assert.Equal("1", Node(map, 0).levelText.text);
        // stars of the reached stages
        Assert.True(Node(map, 0).starImage.gameObject.activeSelf);
        Assert.Same(Node(map, 0).threeStar, Node(map, 0).starImage.sprite);
        Assert.Same(Node(map, 1).oneStar, Node(map, 1).starImage.sprite);
        // stage 3 is reached but needs more stars (4 < its starRequired): the badge tells how many
        Assert.True(Data.gameLevels[2].starRequired > 4);
        Assert.True(Node(map, 2).requiredStar.gameObject.activeSelf);
        Assert.Equal(Data.gameLevels[2].starRequired.ToString(), Node(map, 2).requiredStar.mainText.text);
        Assert.Same(Node(map, 2).levelUnavailable, Node(map, 2).levelImage.sprite);
        Assert.False(Node(map, 1).requiredStar.gameObject.activeSelf);
        // stages past the progress are locked
        Assert.Same(Node(map, 4).levelUnavailable, Node(map, 4).levelImage.sprite);
        // The total is stars held over three per stage; with five stages it reads "4/15".
        Assert.Equal("4/" + (n * 3), map.starTotal.text);
        Assert.Null(Object.FindObjectOfType<WinGiftController>());   // no wins since the last chest
        // a line joins each stage to the one before: light blue (0, 210, 255) where its stars are met, grey where not
        var lines = map.lineContainer.GetComponentsInChildren<RawImage>();
        // n stages joined in a chain give n - 1 lines.
        Assert.Equal(n - 1, lines.Length);
        Assert.Equal(new Color(0, 210 / 255f, 1), lines[0].color);
        // The second line leads to stage 3, whose starRequired is above the 4 stars held, so it
        // stays grey.
        Assert.Equal(new Color(0.3f, 0.3f, 0.3f), lines[1].color);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void UnlockAreaShowsOnceItsStageIsReached()
    {
        var map = OpenMap();
        // The unlock area kept under key 4 is hidden while no stage is reached.
        var area = map.unlockAreaDict[4];
        Assert.False(area.activeSelf);
        Progress(4, 3, 3, 3, 3);
        // A second OpenMap builds a new map from the new progress, so the reference is taken again
        // rather than reusing area.
        map = OpenMap();
        Assert.True(map.unlockAreaDict[4].activeSelf);
    }

    [Fact]
    public void OpenStageShowsLevelPanelWithMissionAndFirstReward()
    {
        // Stage 2 reached and held with 1 star, which ranks it at normal, index 1 in diffs.
        Progress(2, 3, 1);
        var map = OpenMap();
        Click(Node(map, 1));
        var panel = map.levelPanel;
        Assert.True(map.levelCanvas.gameObject.activeInHierarchy);
        Assert.Equal("STAGE 2", panel.level.text);
        // opens on the highest difficulty its stars allow (rank 1: normal)
        var diff = Data.gameLevels[1].diffs[1];
        Assert.Equal(diff.mission.GetMissionText(), panel.description.text);
        Assert.Equal(diff.firstReward.value.ToString(), panel.firstReward.mainText.text);
        Assert.True(panel.normalButton.Selected);
        Assert.True(panel.star1.isOn);
        Assert.False(panel.star2.isOn);
        // SelectedLevel is the zero-based stage index of the opened panel.
        Assert.Equal(1, PlayerProgress.SelectedLevel);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SelectDiffShowsThatDifficultyOrItsLock()
    {
        Progress(2, 3, 1);
        var map = OpenMap();
        Click(Node(map, 1));
        var panel = map.levelPanel;
        Click(panel.easyButton);
        Assert.True(panel.easyButton.Selected);
        Assert.False(panel.normalButton.Selected);
        // Difficulty indexes run easy 0, normal 1, hard 2, matching diffs.
        Assert.Equal(0, PlayerProgress.SelectedLevelDifficulty);
        Assert.Equal(Data.gameLevels[1].diffs[0].firstReward.value.ToString(), panel.firstReward.mainText.text);
        Assert.True(panel.starGot.activeSelf);   // easy is cleared
        // hard is above the stage's rank: the info shows, the selection stays
        Click(panel.hardButton);
        Assert.True(panel.diffInfo.activeSelf);
        Assert.True(panel.easyButton.Selected);
        Assert.Equal(0, PlayerProgress.SelectedLevelDifficulty);
    }

    [Fact]
    public void BoostersToggleOnAndOffFromStock()
    {
        // Two ammo boosters in stock, so the slot shows its stock button with "2".
        PlayerProgress.PlayerPreItemAmmo = 2;
        var map = OpenMap();
        Click(Node(map, 0));
        var slot = map.levelPanel.ammoPreItem.GetComponent<PreItemController>();
        Assert.True(slot.stockButton.gameObject.activeSelf);
        Assert.Equal("2", slot.stockButton.GetComponentInChildren<Text>().text);
        Click(slot.stockButton);
        var ammo = slot.item;
        // Applying a stocked booster sets the applied amount to the item's value and adds its gold
        // price to the panel's price button.
        Assert.Equal(ammo.value, PlayerProgress.AppliedPreItemAmmo);
        Assert.True(map.levelPanel.ammoPreItem.Selected);
        Assert.Equal(ammo.price.value.ToString(), map.levelPanel.preItemPriceButton.mainText.text);
        Assert.True(slot.selectButton.gameObject.activeSelf);
        Click(slot.selectButton);
        // Deselecting clears the applied amount and the price back to zero.
        Assert.Equal(0f, PlayerProgress.AppliedPreItemAmmo);
        Assert.False(map.levelPanel.ammoPreItem.Selected);
        Assert.Equal("0", map.levelPanel.preItemPriceButton.mainText.text);
        // no health stock: the slot offers the booster shop instead
        var health = map.levelPanel.healthPreItem.GetComponent<PreItemController>();
        Assert.False(health.stockButton.gameObject.activeSelf);
        Click(health.buyButton);
        Assert.Equal(health.item.GetItemDescription(), map.preItemShopPanel.description.text);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PlayTakesEnergyAndBoosterGoldAndLoadsMainPlayWithThatStage()
    {
        Progress(2, 3, 1);
        PlayerProgress.PlayerPreItemSkill = 1;
        // Enough gold that the skill booster's price can be paid at play.
        PlayerProgress.AddCurrency(CurrencyType.Gold, 1000, 1);
        int gold = PlayerProgress.GetCurrency(CurrencyType.Gold), energy = PlayerProgress.GetCurrency(CurrencyType.Energy);
        var map = OpenMap();
        Click(Node(map, 1));
        var skill = map.levelPanel.skillPreItem.GetComponent<PreItemController>();
        Click(skill.stockButton);
        Click(map.levelPanel.playButton);
        // Play charges energyCostNormal and the booster's gold price before the scene changes.
        Assert.Equal(energy - Data.energyCostNormal, PlayerProgress.GetCurrency(CurrencyType.Energy));
        Assert.Equal(gold - skill.item.price.value, PlayerProgress.GetCurrency(CurrencyType.Gold));
        Assert.Equal(1, PlayerProgress.SelectedLevel);
        Assert.Equal(1, PlayerProgress.SelectedLevelDifficulty);
        Assert.Equal(skill.item.value, PlayerProgress.AppliedPreItemSkill);
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "MainPlay", 600));
    }

    /// <summary>With the skill booster on, the run's skill button launches the flying plane's skill (plane 1's shield, plane 2's rockets
    /// at the enemies on screen), then is off until its fill has run 60 s. The server's stage 1 has its last wave 70 s on, so the run outlasts it.</summary>
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void SkillButtonLaunchesThePlanesSkillThenRefillsForAMinute(int plane)
    {
        // The edited copy is the server's only stage file; the third wave of the first difficulty
        // moves to 70 s.
        StartServer(("levels/1001.json", json =>
        {
            var stage = JsonNode.Parse(json);
            stage["stage"]["diffs"][0]["waves"][2]["time"] = 70;
            return stage.ToJsonString();
        }));
        PlayerProgress.PlayerPreItemSkill = 1;
        PlayerProgress.AddCurrency(CurrencyType.Gold, 1000, 1);
        // Zero-based plane index: 0 flies plane 1, 1 flies plane 2.
        PlayerProgress.SelectedAirplane = plane;
        var map = OpenMap();
        Click(Node(map, 0));
        Click(map.levelPanel.skillPreItem.GetComponent<PreItemController>().stockButton);
        Click(map.levelPanel.playButton);
        // _campaign is null until the campaign scene runs, hence the null-conditional check.
        Assert.True(Engine.RunUntil(() => CampaignSceneController._campaign?.gameController.playerController.player != null, 1200));
        var pilot = CampaignSceneController._campaign.gameController.playerController;
        var button = pilot.skillButton.GetComponent<Button>();
        Assert.True(button.gameObject.activeInHierarchy && button.interactable);
        // More than two enemies on screen, so the one-missile-per-enemy check compares several.
        Assert.True(Engine.RunUntil(() => GameObject.FindGameObjectsWithTag("Enemy").Length > 2, 600));
        var enemies = GameObject.FindGameObjectsWithTag("Enemy").Select(e => e.GetComponent<Airplane>()).ToList();
        // Both later timing checks count from this moment.
        float tapped = Time.time;
        Click(button.gameObject);
        var missiles = Object.FindObjectsOfType<FindTarget>().Where(m => m.gameObject.activeInHierarchy).ToList();
        if (plane == 0)
        {
            Assert.True(pilot.player.transform.Find("Skill/SkillShield").gameObject.activeSelf);
            Assert.Empty(missiles);
        }
        else
        {
            Assert.Equal(enemies.Count, missiles.Count);   // one each: a missile deals the enemy's full health
            Assert.Equal(enemies.Select(e => e.maxHealthPoint).OrderBy(h => h), missiles.Select(m => m.GetComponent<Bullet>().bulletDamage).OrderBy(h => h));
            Assert.True(Engine.RunUntil(() => enemies.All(e => e.HealthPoint <= 0 || !e.gameObject.activeInHierarchy), 300));
        }
        // Thirty seconds after the tap is half the 60 s fill, so the fill is checked near 0.5.
        Engine.RunSeconds(30f - (Time.time - tapped));
        Click(button.gameObject);                          // off while the fill runs: the tap does not start it again
        Assert.InRange(pilot.skillButton.image.fillAmount, 0.49f, 0.51f);
        // At 59.8 s the button is still off; 0.4 s later (60.2 s) it must be on with a full fill.
        Engine.RunSeconds(59.8f - (Time.time - tapped));
        Assert.False(button.interactable);
        Engine.RunSeconds(0.4f);
        Assert.True(button.interactable);
        Assert.Equal(1f, pilot.skillButton.image.fillAmount);
        Assert.Equal(1f, Time.timeScale);                  // still in play
        Assert.Empty(Faults());
    }

    [Fact]
    public void PlaneFliesFromThePreviousStageToANewlyUnlockedOne()
    {
        Progress(2, 3, 3);
        // The flag asks the map to fly the plane thumb to the new stage once.
        PlayerProgress.UnlockNewLevel = true;
        var map = OpenMap();
        Assert.True(Vector3.Distance(map.levelPositions[1].position, map.planeThumb.position) < 20f);   // leaving the previous stage
        Engine.RunSeconds(1.2f);
        // 1.2 s is enough for the thumb to reach stage 3's node within half a unit.
        Assert.True(Vector3.Distance(map.levelPositions[2].position, map.planeThumb.position) < 0.5f);
        Assert.False(PlayerProgress.UnlockNewLevel);   // one-shot
    }

    [Fact]
    public void WalkthroughLocksEveryButtonButStageOneUntilItIsTapped()
    {
        var map = OpenMap();
        Vector3? pointed = null;
        bool next = false;
        // Subscribed before the walkthrough starts, so the step event from the first tap is not
        // missed.
        LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnNextStepWalkthrough, _ => next = true);
        // The callback records where the walkthrough points; it must be stage 1's button.
        map.ShowTutorial(p => pointed = p);
        Engine.RunFrame();
        var first = Node(map, 0).button;
        Assert.Equal(first.transform.position, pointed);
        Assert.True(first.interactable);
        Assert.False(Node(map, 1).button.interactable);
        var campaign = GameObject.Find("campaignButton").GetComponent<Button>();
        Assert.False(campaign.interactable);
        Click(first);
        Assert.True(next);
        Assert.True(Node(map, 1).button.interactable);
        Assert.True(campaign.interactable);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void MenuTutorialStepsFollowTheTappedButtons()
    {
        // a first run: no saved step, so the tutorial starts at the daily gift button; OpenMap's campaign tap is out of turn
        var map = OpenMap(firstRun: true);
        var tut = TutController._tutorial;
        // The tutorial step is saved in PlayerPrefs and mirrored in
        // TutController.check_Step_tutorial; a first run begins at step 1.
        Assert.Equal(1, PlayerPrefs.GetInt("check_Step_tutorial"));
        // Each step's target is checked by its Canvas sortingOrder of 41.
        Assert.Equal(41, tut.btn_DaiGif.GetComponent<Canvas>().sortingOrder);
        // The 0.6 s lets the daily gift popup open before its collect button is tapped.
        Click(tut.btn_DaiGif); Engine.RunSeconds(0.6f);
        Click(tut.btn_CollectDailyGift);
        Click(tut.btn_CloseDailyGift);
        Click(GameObject.Find("campaignButton"));
        // The campaign tap now comes in turn and brings the step to 5.
        Assert.Equal(5, TutController.check_Step_tutorial);
        Click(Node(map, 0));
        Click(map.levelPanel.easyButton);
        // The wait lets the support booster step come up after the difficulty choice.
        Engine.RunSeconds(1.1f);
        Assert.Equal(41, tut.obj_Item_Support.GetComponent<Canvas>().sortingOrder);
        Click(map.levelPanel.supportPreItem);
        foreach (var slot in new[] { map.levelPanel.healthPreItem, map.levelPanel.ammoPreItem, map.levelPanel.skillPreItem })
            Click(slot.GetComponent<PreItemController>().buyButton);   // no stock on a first run
        Assert.Equal(41, tut.btn_Play_Game.GetComponent<Canvas>().sortingOrder);
        Click(map.levelPanel.playButton);
        // Play leaves the saved step at 12 before the scene changes.
        Assert.Equal(12, PlayerPrefs.GetInt("check_Step_tutorial"));
        // in play, the skill hint freezes the game until the skill button is tapped; the result's home button goes back to the map
        Assert.True(Engine.RunUntil(() => CampaignSceneController._campaign?.obj_PanelShadow.activeSelf == true, 1800));
        var run = CampaignSceneController._campaign;
        // The skill hint stops time until the skill button is tapped.
        Assert.Equal(0f, Time.timeScale);
        Click(run.btn_Skill);
        Assert.Equal(13, TutController.check_Step_tutorial);
        Assert.Equal(1f, Time.timeScale);
        run.gameController.playerController.player.Hit(float.MaxValue);
        Assert.True(Engine.RunUntil(() => run.btn_HomeLose.activeInHierarchy && run.obj_PanelShadow.activeSelf, 1800));
        Click(run.btn_HomeLose);
        // A new TutController instance marks the reloaded Menu, so the old reference is replaced.
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "Menu" && TutController._tutorial != tut, 600));
        tut = TutController._tutorial;
        Engine.RunFrames(2);
        Click(tut.obj_Upgrade);                 // out of turn: nothing
        // The step stays at 14 because the upgrade tap came before the map's back button.
        Assert.Equal(14, TutController.check_Step_tutorial);
        Click(tut.btn_BackMap);
        Click(tut.obj_Upgrade);
        Click(tut.btn_Upgrade);
        // Step 17 ends the menu tutorial and its shadow panel is hidden.
        Assert.Equal(17, PlayerPrefs.GetInt("check_Step_tutorial"));
        Assert.False(tut.obj_shadowPanel.activeSelf);
        // The ad layer's offline image load and icon tiles are left out of the check.
        NoExceptions();
    }

    [Fact]
    public void WinGiftChestGivesTheVideoGift()
    {
        StartServer();   // the ad list (and so the rewarded video) comes from the game's server
        // Reaching videoGiftWinRequired wins makes the map show the chest, which resets the count
        // to 0.
        OpenMap(atMenu: () => PlayerProgress.PlayerWinCount = Data.videoGiftWinRequired);
        var chest = Object.FindObjectOfType<WinGiftController>();
        Assert.NotNull(chest);
        Assert.Equal(0, PlayerProgress.PlayerWinCount);
        int diamonds = PlayerProgress.GetCurrency(CurrencyType.Diamond), gold = PlayerProgress.GetCurrency(CurrencyType.Gold);
        // Only one reveal runs, so PlayerReceivedWinGift goes to 1, not 2.
        Click(chest); Click(chest);   // a second tap starts no second reveal
        Engine.RunSeconds(1.6f);
        Assert.Equal(1, PlayerProgress.PlayerReceivedWinGift);
        Click(Popup<InfoPopup>(), "CustomButton");   // watch the video
        Assert.True(Engine.RunUntil(() => Popup<GiftPopup>() != null, 600));
        // The second table entry when there are at least two, else the first; a one-entry table
        // gives index 0.
        var gift = Data.winGifts[Math.Min(1, Data.winGifts.Length - 1)].gifts[0].gift;
        Click(Popup<GiftPopup>(), "ClaimButton");
        // Only the currency the gift names goes up; the other stays as it was.
        Assert.Equal(gift.type == CurrencyType.Diamond ? diamonds + gift.value : diamonds, PlayerProgress.GetCurrency(CurrencyType.Diamond));
        Assert.Equal(gift.type == CurrencyType.Gold ? gold + gift.value : gold, PlayerProgress.GetCurrency(CurrencyType.Gold));
        server.Stop();
    }

    // ---------- rules, branches, error paths ----------

    [Theory]
    [InlineData(1, 3, "stage_locked_order")]                          // past the progress
    [InlineData(2, 2, "stage_locked_star {0}")]                       // reached, but 3 stars are too few (the STAR parameter)
    public void LockedStageTellsWhy(int maxLevel, int stage, string why)
    {
        // One stage held with 3 stars; the stage argument is a zero-based node index.
        Progress(maxLevel, 3);
        var map = OpenMap();
        Click(Node(map, stage));
        var popup = Popup<InfoPopup>();
        Assert.Equal("stage_locked", Text(popup, "Title"));
        Assert.Equal(string.Format(why, Data.gameLevels[stage].starRequired), Text(popup, "Description"));
        // A locked stage opens only the info popup, never the level panel.
        Assert.False(map.levelCanvas.gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void StagePastTheTableIsUnavailable()
    {
        int n = DataManager.Instance.gameLevels.Length;
        PlayerProgress.PlayerMaxLevel = n;   // every stage cleared
        var map = OpenMap();
        // Index n is one past the last stage, a stage the table does not have.
        map.SelectLevel(n);
        Assert.Equal("stage_locked_unavailable", Text(Popup<InfoPopup>(), "Description"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ShortOfEnergyOffersTheDailyDealOnceThenTheShop()
    {
        var map = OpenMap();
        // Adding the current amount with -1 as the last argument brings energy to 0, as checked at
        // the end.
        PlayerProgress.AddCurrency(CurrencyType.Energy, PlayerProgress.GetCurrency(CurrencyType.Energy), -1);
        Click(Node(map, 0));
        Click(map.levelPanel.playButton);
        // The first play without energy offers the daily deal; once it is hidden, the next play
        // falls through to the info popup.
        var deal = Popup<DailyInAppPopup>();
        Assert.NotNull(deal);
        deal.panel.Hide(); Engine.RunFrames(2);
        Click(map.levelPanel.playButton);
        var popup = Popup<InfoPopup>();
        Assert.Equal("not_enough_energy", Text(popup, "Description"));
        // Buy opens the item shop inside Menu; no energy is spent and no scene loads.
        Click(popup, "CustomButton");   // Buy
        var menu = Object.FindObjectOfType<MenuSceneController>();
        Assert.True(menu.allItemShopCanvas.gameObject.activeSelf);
        Assert.Equal(0, PlayerProgress.GetCurrency(CurrencyType.Energy));
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BoostersDearerThanTheGoldStopPlayBeforeEnergyIsTaken()
    {
        PlayerProgress.PlayerPreItemSkill = 1;
        // Gold emptied the same way as energy in the test above.
        PlayerProgress.AddCurrency(CurrencyType.Gold, PlayerProgress.GetCurrency(CurrencyType.Gold), -1);
        // Set after Menu's new-day reset so the flag is not cleared by it.
        var map = OpenMap(atMenu: () => PlayerProgress.DailyBuyGold = true);
        int energy = PlayerProgress.GetCurrency(CurrencyType.Energy);
        Click(Node(map, 0));
        Click(map.levelPanel.skillPreItem.GetComponent<PreItemController>().stockButton);
        Click(map.levelPanel.playButton);
        Assert.Equal("not_enough_coin", Text(Popup<InfoPopup>(), "Description"));
        // The gold check fails before any energy is charged.
        Assert.Equal(energy, PlayerProgress.GetCurrency(CurrencyType.Energy));
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WinGiftWithoutAVideoTellsWhyAndGivesNothing()
    {
        // No StartServer here, so GAME_SERVER stays unset as the base constructor left it.
        OpenMap(atMenu: () => PlayerProgress.PlayerWinCount = Data.videoGiftWinRequired);   // no server: no ad network answers
        int diamonds = PlayerProgress.GetCurrency(CurrencyType.Diamond), gold = PlayerProgress.GetCurrency(CurrencyType.Gold);
        Click(Object.FindObjectOfType<WinGiftController>());
        Engine.RunSeconds(1.6f);
        Click(Popup<InfoPopup>(), "CustomButton");
        Engine.RunFrames(5);
        // The video request fails and the popup says so; no gift popup follows and both currencies
        // stay put.
        Assert.Equal("no_internet", Text(Popup<InfoPopup>(), "Description"));
        Assert.Null(Popup<GiftPopup>());
        Assert.Equal(diamonds, PlayerProgress.GetCurrency(CurrencyType.Diamond));
        Assert.Equal(gold, PlayerProgress.GetCurrency(CurrencyType.Gold));
    }

    [Fact]
    public void PlaneStepsBackToTheLastStageItsStarsOpen()
    {
        Progress(3, 3, 1, 0);   // stage 4 reached with 4 stars: the plane stops at the last stage they open
        var map = OpenMap();
        // The highest of the first four stage indexes whose starRequired the 4 stars meet; it must
        // lie below index 3.
        int open = Enumerable.Range(0, 4).Last(i => Data.gameLevels[i].starRequired <= 4);
        Assert.True(open < 3);
        // The thumb stands exactly on that node, not on the reached stage 4.
        Assert.Equal(map.levelPositions[open].position, map.planeThumb.position);
    }
}

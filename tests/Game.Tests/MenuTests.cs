// Menu and the screens every scene shares, from the program's start: Splash -> Menu.
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// The base class is given clickFrames: 2, and tests in this class assert straight after Click
    /// calls without stepping frames themselves.
    /// </summary>
    public MenuTests() : base(clickFrames: 2) { }

    [Fact]
    public void StartUpShowsStarterPackOncePerSessionAndThePlanePreview()
    {
        // StartMenu brings up the menu in a fresh session, so the starter pack canvas opens as
        // that session's first popup.
        var menu = StartMenu();
        Assert.True(menu.starterPackButton.activeSelf);
        Assert.True(menu.inviteFacebookButton.activeSelf);           // Remote Config inviteFacebook (the stand-in's values file)
        Assert.True(menu.starterPackCanvas.gameObject.activeSelf);   // the session's first popup
        Assert.NotNull(menu.playerPlane.GetComponentInChildren<Player>());
        Assert.Empty(Faults());

        // This reloads Menu within the same session. The second load is what checks that the
        // starter pack shows only once per session.
        menu.LoadScene("Menu");
        // The wait needs a controller that is both present and different from the first one.
        // Otherwise the old scene's controller, still found while the new scene loads, would end
        // the wait too early.
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<MenuSceneController>() != menu && Object.FindObjectOfType<MenuSceneController>() != null, 300));
        Engine.RunFrames(2);
        // The new controller's starter pack canvas stays closed because the session already showed
        // it.
        Assert.False(Object.FindObjectOfType<MenuSceneController>().starterPackCanvas.gameObject.activeSelf);
    }

    [Fact]
    public void QuickGoToScreenLoadsMenuThroughTheLoadingPopupAndOpensTheScreen()
    {
        Engine.LoadScene("Splash");
        Engine.RunFrame();
        // The screen is passed as an int. DiamondShop later appears as the item shop with
        // tabButtons[1] selected.
        Object.FindObjectOfType<SplashSceneController>().QuickGoToScreen((int)ScreenType.DiamondShop);
        Engine.RunFrame();
        Assert.NotNull(Object.FindObjectOfType<LoadingPopup>());
        // Half a second is shorter than the loading popup's minimum display time, so the scene
        // switch must not have happened yet.
        Engine.RunSeconds(0.5f);
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);   // held until the popup's minimum time
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "Menu", 120));
        Engine.RunFrames(2);
        var menu = Object.FindObjectOfType<MenuSceneController>();
        Assert.True(menu.allItemShopCanvas.gameObject.activeSelf);
        Assert.True(menu.allItemShopController.tabButtons[1].Selected);
        // PlayerProgress.QuickViewState is cleared back to None once the menu has consumed it, so
        // a later menu load does not reopen the shop.
        Assert.Equal(ScreenType.None, PlayerProgress.QuickViewState);   // read once
    }

    [Fact]
    public void BackKeyClosesTheNewestPopupThenAsksToQuit()
    {
        var menu = StartMenu();
        // Endless mode is locked on a fresh start, so this opens a mode_locked info popup on top
        // of the starter pack canvas.
        menu.ChooseEndlessMode();          // locked: an info popup over the starter pack canvas
        Engine.RunFrames(2);
        Assert.Equal("mode_locked", InfoPopupTexts()[0]);
        // Each Escape closes only the newest open popup. The info popup goes first and the canvas
        // under it stays open.
        Escape();
        Assert.Null(Object.FindObjectOfType<InfoPopup>());
        Assert.True(menu.starterPackCanvas.gameObject.activeSelf);
        Escape();                          // then the screen under it
        Assert.False(menu.starterPackCanvas.gameObject.activeSelf);
        // With no popups left, Escape opens a confirmation instead of quitting.
        Escape();                          // nothing open: the quit prompt
        var texts = InfoPopupTexts();
        Assert.Contains("quit_confirm", texts);
        Assert.Contains("YES", texts);
        // Opening the prompt alone must not request a quit.
        Assert.False(Engine.QuitRequested);
        Assert.Empty(Faults());
    }

    [Fact]
    public void SettingsTogglesSaveMusicAndSoundAndSoundManagerFollows()
    {
        var menu = StartMenu();
        Click(menu.transform, "settingsButton");
        var settings = Object.FindObjectOfType<SettingsPopup>();
        // On a fresh start music is on, so the music label starts as "ON".
        Assert.Equal("ON", settings.musicButton.txtMusc.text);
        Click(settings.musicButton.gameObject);
        Click(settings.soundButton.gameObject);
        // Each toggle is saved in PlayerProgress straight away.
        Assert.True(PlayerProgress.DisableMusic);
        Assert.True(PlayerProgress.DisableSound);
        Assert.False(SoundManager.instance.musicSource.enabled);
        Assert.Equal("OFF", settings.musicButton.txtMusc.text);
        Click(settings.musicButton.gameObject);
        // Switching music back on re-enables the music source, so SoundManager follows every
        // toggle and not just the first one.
        Assert.True(SoundManager.instance.musicSource.enabled);
        // Escape can close settings only because the popup is registered in the scene's popup
        // list.
        Escape();                          // settings is in the scene's popup list
        Assert.False(settings.gameObject.activeSelf);
        Assert.Empty(Faults());
    }

    [Fact]
    public void ShareGoesThroughFacebook()
    {
        var menu = StartMenu();
        Click(menu.transform, "settingsButton");
        Click(Object.FindObjectOfType<SettingsPopup>().transform, "shareButton");
        // The share is checked by the store link recorded in FBStandIn.Shares.
        Assert.Contains(Facebook.Unity.FBStandIn.Shares, s => s.Link == "https://play.google.com/store/apps/details?id=com.example.game");
    }

    [Fact]
    public void AboutContactAndRateOpenTheirUrls()
    {
        var menu = StartMenu();
        Click(menu.transform, "aboutButton");
        var about = Object.FindObjectOfType<AboutPopup>();
        Click(about.transform, "contactButton");
        Click(about.transform, "rateButton");
        // Device.OpenedUrls is compared as an ordered array, so the contact URL must come before
        // the rate URL, matching the click order.
        Assert.Equal(new[] { "https://www.facebook.com/example.gamepage/", "https://play.google.com/store/apps/details?id=com.example.spaceshooter" },
            Device.OpenedUrls.ToArray());
    }

    [Fact]
    public void TopPanelFollowsBalancesAndOpensTheirShopTabs()
    {
        var menu = StartMenu();
        var top = Object.FindObjectOfType<TopPanel>();
        // The diamond button opens the item shop on tab 1 and the gold button on tab 0.
        Click(top.diamondButton.gameObject);
        Assert.True(menu.allItemShopCanvas.gameObject.activeSelf);
        Assert.True(menu.allItemShopController.tabButtons[1].Selected);
        Click(top.goldButton.gameObject);
        Assert.True(menu.allItemShopController.tabButtons[0].Selected);
        // Energy starts at the cap, shown as current/max.
        Assert.Equal("20/20", top.energyText.text);
        // Adding the difference sets the balance to an exact value whatever it was before, for
        // example 300 + 19700 = 20000.
        PlayerProgress.AddCurrency(CurrencyType.Gold, 20000 - PlayerProgress.GetCurrency(CurrencyType.Gold), 1);
        PlayerProgress.AddCurrency(CurrencyType.Diamond, 5 - PlayerProgress.GetCurrency(CurrencyType.Diamond), 1);
        PlayerProgress.AddCurrency(CurrencyType.Energy, -3, 1);
        Engine.RunFrame();
        // Gold is shown through StageValidator.ToAbbreviatedString, while diamonds are shown as
        // the plain number.
        Assert.Equal(StageValidator.ToAbbreviatedString(20000), top.goldButton.mainText.text);
        Assert.Equal("5", top.diamondButton.mainText.text);
        // 20 - 3 = 17. The panel updates within one frame of the balance change.
        Assert.Equal("17/20", top.energyText.text);
        // Below the cap the info text shows the time left until the next energy point, so it is no
        // longer empty.
        Assert.NotEqual("", top.energyInfoText.text);   // time to the next point
    }

    /// <summary>One point per energyDeltaSec up to maxEnergy (20); energy bought above the cap is kept (the slip).</summary>
    [Theory]
    [InlineData(5, 2.5, 7)]
    [InlineData(19, 2.5, 20)]
    [InlineData(25, 2.5, 25)]
    public void TopPanelRefillsEnergyUpToTheCap(int energy, double intervals, int expected)
    {
        StartMenu();
        var top = Object.FindObjectOfType<TopPanel>();
        // The panel is off while the balance and LastEnergyTime are changed, so it reads both new
        // values together when it is turned on again.
        top.gameObject.SetActive(false);
        PlayerProgress.AddCurrency(CurrencyType.Energy, energy - PlayerProgress.GetCurrency(CurrencyType.Energy), 1);
        // currentTime is in milliseconds, so going back 2.5 intervals subtracts 2.5 ×
        // energyDeltaSec × 1000. Only whole intervals count: 5 + 2 = 7, 19 + 2 caps at 20, and 25
        // stays 25 because it is already above the cap.
        PlayerProgress.LastEnergyTime = Singleton<NetworkSync>.Instance.currentTime - intervals * DataManager.Instance.energyDeltaSec * 1000;
        top.gameObject.SetActive(true);
        // These frames let the re-enabled panel apply the refill and redraw its text.
        Engine.RunFrames(3);
        Assert.Equal(expected, PlayerProgress.GetCurrency(CurrencyType.Energy));
        Assert.Equal(expected + "/20", top.energyText.text);
    }

    /// <summary>The unpaid store fails through the IAP button into the game's own failure popup; a test's payment gives the pack.</summary>
    [Fact]
    public void StarterPackFailsUnpaidAndPaysWhenTheTestPays()
    {
        var menu = StartMenu();
        // The balances are captured before buying so the grant can be checked as an exact
        // difference.
        int gold = PlayerProgress.GetCurrency(CurrencyType.Gold), energy = PlayerProgress.GetCurrency(CurrencyType.Energy);
        var buy = menu.starterPackCanvas.transform.Find("starter_pack").gameObject;
        // With no payment queued, the store fails the purchase. Nothing is granted and the
        // general_error popup appears.
        Click(buy);
        Assert.Contains("general_error", InfoPopupTexts());
        Assert.False(PlayerProgress.StarterPack);
        Assert.Equal(gold, PlayerProgress.GetCurrency(CurrencyType.Gold));
        // This closes the failure popup so it cannot hide or interfere with the second attempt.
        Escape();

        // PayNext makes the next purchase of starter_pack succeed.
        StandInStore.PayNext("starter_pack");
        Click(buy);
        Assert.True(PlayerProgress.StarterPack);
        // The pack unlocks plane 1 and adds 10000 gold and 20 energy. Once it is owned, both its
        // menu button and its canvas close.
        Assert.Equal(UnlockState.AvailabilityStatus.Available, PlayerProgress.Planes[1].Availability);
        Assert.Equal(gold + 10000, PlayerProgress.GetCurrency(CurrencyType.Gold));
        Assert.Equal(energy + 20, PlayerProgress.GetCurrency(CurrencyType.Energy));
        Assert.False(menu.starterPackButton.activeSelf);
        Assert.False(menu.starterPackCanvas.gameObject.activeSelf);
        Assert.Null(Object.FindObjectOfType<InfoPopup>());
        Assert.Empty(Faults());
    }

    /// <summary>BuyFail: cancelled and unavailable close quietly, a duplicate says purchase_fail_unknow, anything else general_error.</summary>
    [Theory]
    [InlineData(PurchaseFailureReason.UserCancelled, null)]
    [InlineData(PurchaseFailureReason.PurchasingUnavailable, null)]
    [InlineData(PurchaseFailureReason.DuplicateTransaction, "purchase_fail_unknow")]
    [InlineData(PurchaseFailureReason.PaymentDeclined, "general_error")]
    public void StarterPackFailurePopupPerReason(PurchaseFailureReason reason, string text)
    {
        var menu = StartMenu();
        StandInStore.FailureReason = reason;
        Click(menu.starterPackCanvas.transform, "starter_pack");
        // The null-conditional returns null when no info popup is open. Otherwise the first
        // non-empty text is compared, so a null expectation means the failure closed with no
        // popup.
        Assert.Equal(text, InfoPopupTexts()?.FirstOrDefault(t => t.Length > 0));
    }

    [Fact]
    public void ChooseEndlessModeIsLockedBelowTheStarsRequired()
    {
        // Progress is set before StartMenu, so the menu reads a max level of 1 when it opens.
        PlayerProgress.PlayerMaxLevel = 1;
        var menu = StartMenu();
        Click(menu.transform, "endlessButton");
        Assert.Equal("mode_locked", InfoPopupTexts()[0]);
        Assert.False(menu.endlessPrepareCanvas.gameObject.activeSelf);
        Click(Object.FindObjectOfType<InfoPopup>(), "CloseButton");

        // A level result is recorded and the requirement is lowered to 3, so the player's stars
        // now meet endlessStarRequired and the button opens the prepare canvas.
        PlayerProgress.RecordLevelResult(100, 3, 0);
        DataManager.Instance.endlessStarRequired = 3;
        Click(menu.transform, "endlessButton");
        Assert.Null(Object.FindObjectOfType<InfoPopup>());
        Assert.True(menu.endlessPrepareCanvas.gameObject.activeSelf);
    }

    /// <summary>A panel with a Show/Hide animator: the state machine tells the UIController when each state ends (the message names were a slip).</summary>
    [Fact]
    public void UIControllerStateMachineEndsShowAndHide()
    {
        StartMenu();
        // The object is made inactive before UIController is added, so Unity holds back that
        // component's Awake until all the setup below is done.
        var go = new GameObject("panel", typeof(Animator));
        go.SetActive(false);
        var ui = go.AddComponent<UIController>();
        ui.showOnAwake = false;
        // There are two timed states of 0.25 s, each reached by the "Play" trigger. Show runs from
        // Idle to Shown, and Hide runs from Shown back to Idle. UIControllerStateMachine reports
        // each state's end to the controller.
        go.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController
        {
            states = new[]
            {
                new RuntimeAnimatorController.State { name = "Idle", loop = true },
                new RuntimeAnimatorController.State { name = "Show", trigger = "Play", from = "Idle", length = 0.25f, next = "Shown" },
                new RuntimeAnimatorController.State { name = "Shown", loop = true },
                new RuntimeAnimatorController.State { name = "Hide", trigger = "Play", from = "Shown", length = 0.25f, next = "Idle" },
            },
            behaviours = new StateMachineBehaviour[] { ScriptableObject.CreateInstance<UIControllerStateMachine>() },
        };
        int shown = 0, hidden = 0;
        ui.OnShow.AddListener(() => shown++);
        ui.OnHide.AddListener(() => hidden++);
        ui.Show();
        // Half a second covers the 0.25 s Show state, so OnShow has fired exactly once.
        Engine.RunSeconds(0.5f);
        Assert.Equal(1, shown);
        Assert.True(ui.IsShown);
        ui.Hide();
        Engine.RunSeconds(0.5f);
        Assert.Equal(1, hidden);
        // The end of the Hide state both raises OnHide and deactivates the panel's GameObject.
        Assert.False(go.activeSelf);
        Assert.Empty(Faults());
    }
}

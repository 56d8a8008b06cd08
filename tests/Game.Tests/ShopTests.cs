// The plane shop and try-out, the item shop, in-app packs and the daily offer, from the program's start.
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    public ShopTests() : base(clickFrames: 2) { }
    /// <summary>
    /// This sets an exact balance by adding the difference, which can be negative. For example,
    /// going from 6000 to 0 adds -6000.
    /// </summary>
    static void SetBalance(CurrencyType type, int value) => PlayerProgress.AddCurrency(type, value - PlayerProgress.GetCurrency(type), 1);

    /// <summary>Opens the plane shop as its menu button does and taps the plane at index.</summary>
    static ShopSceneController OpenPlaneShop(int index, int gold = -1)
    {
        var menu = StartMenu();
        if (gold >= 0) SetBalance(CurrencyType.Gold, gold);
        // The starter pack canvas opens on the session's first menu, so it is hidden first to stop
        // it sitting over the shop.
        menu.starterPackCanvas.Hide();
        Click(menu.transform, "planeShopButton");
        var shop = Object.FindObjectOfType<ShopSceneController>();
        // The shop builds one item per entry in DataManager.playerPlanes, in the same order, so
        // the child index equals the plane index.
        Assert.Equal(DataManager.Instance.playerPlanes.Length, shop.itemContainer.transform.childCount);
        Click(shop.itemContainer.transform.GetChild(index).gameObject);
        return shop;
    }

    /// <summary>
    /// A plane's level is read from its Quantity in PlayerProgress.
    /// </summary>
    static int Level(int plane) => PlayerProgress.Planes[plane].Quantity;

    [Fact]
    public void BuyAPlaneForItsFirstLevelPriceAndSelectIt()
    {
        var shop = OpenPlaneShop(1);
        // Gold is set after the shop opens; the buy button is still expected to show.
        SetBalance(CurrencyType.Gold, 6000);
        Assert.True(shop.buyButton.gameObject.activeSelf);
        Click(shop.buyButton.gameObject);
        // Buying charges levels[0]'s price, which is the plane's first level.
        Assert.Equal(6000 - DataManager.Instance.playerPlanes[1].levels[0].price.value, PlayerProgress.GetCurrency(CurrencyType.Gold));
        Assert.Equal(UnlockState.AvailabilityStatus.Available, PlayerProgress.Planes[1].Availability);
        Assert.True(shop.selectButton.gameObject.activeSelf);
        Click(shop.selectButton.gameObject);
        Assert.Equal(1, PlayerProgress.SelectedAirplane);
        Assert.True(shop.selectedImage.activeSelf);
        // The purchase is logged to the analytics lines under buy_plane.
        Assert.Contains(StandInServices.ServiceHub.Lines, l => l.Contains("buy_plane"));
        Assert.Empty(Faults());
    }

    [Fact]
    public void UpgradeToTheTopCountsMaxUpgradeOnceThenUnlockTheSkill()
    {
        var shop = OpenPlaneShop(0);
        var plane = DataManager.Instance.playerPlanes[0];
        // top is the index of the last level. With 5 levels, top is 4 and the loop clicks 5 times.
        int top = plane.levels.Length - 1;
        SetBalance(CurrencyType.Gold, 100000);
        // The extra click at the top level must change nothing: the level stays at top, no gold is
        // charged, and MaxUpgrade is not counted again.
        for (int i = 0; i < top + 1; i++) Click(shop.upgradeButton.gameObject);   // one click more than there are levels
        Assert.Equal(top, Level(0));
        // Upgrades cost levels 1 to top, because levels[0] is the purchase price and is not part
        // of the upgrade total.
        Assert.Equal(100000 - plane.levels.Skip(1).Sum(l => l.price.value), PlayerProgress.GetCurrency(CurrencyType.Gold));
        Assert.Equal(1, PlayerProgress.GetIntValue(AchievementType.MaxUpgrade.ToString()));
        Assert.Equal("LV. MAX", shop.levelText.text);

        // The balance is set to exactly the skill price, so a successful unlock leaves 0 of that
        // currency.
        SetBalance(plane.skillPrice.type, plane.skillPrice.value);
        Assert.True(shop.skillPriceButton.gameObject.activeSelf);
        Click(shop.skillPriceButton.gameObject);
        Assert.True(PlayerProgress.Planes[0].IsEnabled);
        Assert.Equal(0, PlayerProgress.GetCurrency(plane.skillPrice.type));
        Assert.False(shop.skillPriceButton.gameObject.activeSelf);
        Assert.Empty(Faults());
    }

    /// <summary>The badge shows while the plane is owned, below its top level and its next level is affordable.</summary>
    [Theory]
    [InlineData(0, 0, false)]
    [InlineData(0, 1000000, true)]
    [InlineData(1, 1000000, false)]   // not owned
    public void UpgradeBadgeMarksAnAffordableNextLevel(int plane, int gold, bool badge)
    {
        // Plane 0 is owned from the start. With 0 gold no upgrade is affordable; with 1000000 it
        // is. Plane 1 gets no badge even when rich, because it is not owned.
        var shop = OpenPlaneShop(plane, gold);
        Assert.Equal(badge, shop.upgradeCheck.indicator.activeSelf);
    }

    /// <summary>CurrencyGate when short: the daily offer first (once a day), then the "not enough" popup whose button opens the shop.</summary>
    [Fact]
    public void ShortOfGoldOffersTheDailyPackThenTheNotEnoughPopup()
    {
        var shop = OpenPlaneShop(1);
        SetBalance(CurrencyType.Gold, 0);
        // At 0 gold the first shortfall of the day shows the daily offer, not the "not enough"
        // popup.
        Click(shop.buyButton.gameObject);
        var daily = Object.FindObjectOfType<DailyInAppPopup>();
        Assert.NotNull(daily);
        Assert.Contains("first_not_enough_coin", daily.GetComponentsInChildren<Text>().Select(t => t.text));
        Click(daily.transform, "DoneButton");
        Assert.Null(Object.FindObjectOfType<DailyInAppPopup>());

        // The daily offer has already been shown today, so the same shortfall now goes straight to
        // the "not enough" popup.
        Click(shop.buyButton.gameObject);
        Assert.Null(Object.FindObjectOfType<DailyInAppPopup>());
        Assert.Equal(new[] { "oops", "not_enough_coin", "BUY" }, InfoPopupTexts());
        // The popup's custom button opens the item shop on the gold tab, with tabButtons[0].
        Click(Object.FindObjectOfType<InfoPopup>().transform, "CustomButton");
        var menu = Object.FindObjectOfType<MenuSceneController>();
        Engine.RunFrames(2);
        Assert.True(menu.allItemShopCanvas.gameObject.activeSelf);
        Assert.True(menu.allItemShopController.tabButtons[0].Selected);
        // Leaving through the popup does not buy the plane.
        Assert.Equal(UnlockState.AvailabilityStatus.Unavailable, PlayerProgress.Planes[1].Availability);
        Assert.Empty(Faults());
    }

    /// <summary>The daily offer's answer after a paid purchase: go on only when the balance now covers the price (equal is enough).</summary>
    [Theory]
    [InlineData(49999, true)]
    [InlineData(50000, true)]
    [InlineData(50001, false)]
    public void DailyOfferAnswersWhetherTheBalanceNowCovers(int price, bool expected)
    {
        var menu = StartMenu();
        SetBalance(CurrencyType.Gold, 0);
        // The value stays null unless CurrencyGate calls back, so a missing answer fails the test
        // instead of looking like false.
        bool? result = null;
        // The balance is 0, so any positive price is short and the daily offer opens.
        CurrencyGate.EnsureCurrencyAvailable(CurrencyType.Gold, price, menu, ok => result = ok);
        Engine.RunFrames(2);
        var daily = Object.FindObjectOfType<DailyInAppPopup>();
        // The daily gold package pays 50000. The answer is true for 49999 and for exactly 50000,
        // and false for 50001.
        StandInStore.PayNext("daily_gold");
        Click(daily.transform, "BuyButton");
        Assert.Equal(expected, result);
        Assert.Equal(50000, PlayerProgress.GetCurrency(CurrencyType.Gold));   // the package's value
        Assert.Null(Object.FindObjectOfType<DailyInAppPopup>());
    }

    /// <summary>
    /// This waits up to the given number of frames for the active scene's name to match.
    /// </summary>
    static bool InScene(string name, int frames) => Engine.RunUntil(() => SceneManager.GetActiveScene().name == name, frames);

    /// <summary>TryOut keeps the viewed plane and flies it at level 9 with its skill; at the end it goes back to the plane shop on that plane.</summary>
    [Fact]
    public void TryOutFliesTheViewedPlaneAndReturnsToThePlaneShop()
    {
        var shop = OpenPlaneShop(2);
        // The try-out button is offered only for a plane that has not been bought; plane 2 is not
        // owned at start.
        Assert.True(shop.tryoutButton.gameObject.activeSelf);   // offered only for a plane not bought
        Click(shop.tryoutButton.gameObject);
        Assert.True(InScene("TryOut", 300));
        var flight = Object.FindObjectOfType<PlayerController>();
        // Try-out flies the viewed plane, index 2, at level 9 with its skill unlocked (1),
        // whatever the plane's saved level is.
        Assert.Equal((2, 9, 1), (flight.playerIndex, flight.playerLevel, flight.unlockSkill));
        // The player object is spawned after the scene starts, so the test waits for it.
        Assert.True(Engine.RunUntil(() => flight.player != null, 300));
        // The prefix check is needed because Unity appends "(Clone)" to the names of instantiated
        // objects.
        Assert.StartsWith(DataManager.Instance.playerPlanes[2].planePrefab.name, flight.player.name);
        // This allows up to 3600 frames for the try-out to end by itself and return to Menu.
        Assert.True(InScene("Menu", 60 * 60));
        Engine.RunFrames(3);
        var menu = Object.FindObjectOfType<MenuSceneController>();
        Assert.True(menu.planeShopCanvas.gameObject.activeSelf);
        // The menu reopens the plane shop with the tried plane highlighted.
        Assert.True(Object.FindObjectOfType<ShopSceneController>().itemContainer.transform.GetChild(2).GetComponent<GameItem>().Highlighted);
        // The time scale is back to normal after the try-out, and the try-out grants no ownership
        // of the plane.
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(UnlockState.AvailabilityStatus.Unavailable, PlayerProgress.Planes[2].Availability);
        Assert.Empty(Faults());
    }

    [Fact]
    public void TryOutQuitPromptPausesAndYesGoesBackToTheShop()
    {
        var shop = OpenPlaneShop(3);
        Click(shop.tryoutButton.gameObject);
        Assert.True(InScene("TryOut", 300));
        // These frames let the try-out scene start before the back key is sent.
        Engine.RunFrames(10);
        Escape();
        // The quit prompt pauses the game by setting Time.timeScale to 0.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(new[] { "quit_confirm", "YES" }, InfoPopupTexts());
        // Closing the prompt with Escape counts as "no" and restores the time scale.
        Escape();                                         // no: the game goes on
        Assert.Equal(1f, Time.timeScale);
        Escape();
        // The custom button is the YES button. It leaves the try-out for the menu's plane shop.
        Click(Object.FindObjectOfType<InfoPopup>().transform, "CustomButton");
        Assert.True(InScene("Menu", 300));
        Engine.RunFrames(3);
        Assert.True(Object.FindObjectOfType<MenuSceneController>().planeShopCanvas.gameObject.activeSelf);
        Assert.Empty(Faults());
    }

    [Fact]
    public void SelectTabHighlightsTheTabAndScrollsToItsPage()
    {
        var menu = StartMenu();
        Click(menu.transform, "shopButton");
        var items = menu.allItemShopController;
        Click(items.tabButtons[2].gameObject);
        Assert.True(items.tabButtons[2].Selected);
        Assert.False(items.tabButtons[0].Selected);
        // Selecting tab 2 moves the content left by two pages. A page is 720 wide, the screen
        // width at a height of 1280.
        Assert.Equal(-2 * 720f, items.contentRect.anchoredPosition.x);   // a page is the screen's width at 1280 high
        // The selected tab becomes its parent's last child, which Unity draws on top of its
        // sibling tabs.
        Assert.Equal(items.tabButtons[2].transform, items.tabButtons[2].transform.parent.GetChild(items.tabButtons[2].transform.parent.childCount - 1));
    }

    /// <summary>The unpaid store: each pack fails into the item shop's own BuyFail popup, per reason; nothing is credited.</summary>
    [Theory]
    [InlineData("gold_pack_1", PurchaseFailureReason.PaymentDeclined, "general_error")]
    [InlineData("diamond_pack_1", PurchaseFailureReason.DuplicateTransaction, "purchase_fail_unknow")]
    [InlineData("energy_pack_1", PurchaseFailureReason.UserCancelled, null)]
    [InlineData("no_ads", PurchaseFailureReason.PurchasingUnavailable, null)]
    [InlineData("plane3_pack", PurchaseFailureReason.Unknown, "general_error")]
    [InlineData("plane4_pack", PurchaseFailureReason.PaymentDeclined, "general_error")]
    public void UnpaidPacksShowTheFailurePopupPerReason(string pack, PurchaseFailureReason reason, string text)
    {
        var menu = StartMenu();
        int gold = PlayerProgress.GetCurrency(CurrencyType.Gold);
        Click(menu.transform, "shopButton");
        StandInStore.FailureReason = reason;
        // Each pack button is found by name under the item shop canvas.
        Click(menu.allItemShopCanvas.transform, pack);
        Assert.Equal(text, InfoPopupTexts()?.FirstOrDefault(t => t.Length > 0));
        Assert.Equal(gold, PlayerProgress.GetCurrency(CurrencyType.Gold));
        // A failed purchase grants nothing: gold is unchanged, NoAds stays off and plane 2 stays
        // unavailable.
        Assert.False(PlayerProgress.NoAds);
        Assert.Equal(UnlockState.AvailabilityStatus.Unavailable, PlayerProgress.Planes[2].Availability);
    }

    /// <summary>A test's paid purchase: ProductDictionary's amount, the first-buy bonus gift (once), the badge hides, analytics logged.</summary>
    [Fact]
    public void PaidGoldPackCreditsTheAmountAndTheFirstBuyBonus()
    {
        var menu = StartMenu();
        Click(menu.transform, "shopButton");
        // InAppFirstTimeCheck marks, for each currency, that no pack of that currency has been
        // bought yet.
        var badge = menu.allItemShopCanvas.GetComponentsInChildren<InAppFirstTimeCheck>().First(b => b.type == CurrencyType.Gold);
        int gold = PlayerProgress.GetCurrency(CurrencyType.Gold);
        StandInStore.PayNext("gold_pack_1");
        Click(menu.allItemShopCanvas.transform, "gold_pack_1");
        // The amount credited comes from ProductDictionary: 10000 for gold_pack_1.
        Assert.Equal(gold + 10000, PlayerProgress.GetCurrency(CurrencyType.Gold));
        Assert.True(PlayerProgress.HasBuyGold);
        Assert.False(badge.gameObject.activeSelf);
        // Only the gold badge hides; the diamond badge stays because it is tracked per currency.
        Assert.True(menu.allItemShopCanvas.GetComponentsInChildren<InAppFirstTimeCheck>().Any(b => b.type == CurrencyType.Diamond));
        Assert.Contains(StandInServices.ServiceHub.Lines, l => l.Contains("gold_pack_1"));
        var gift = Object.FindObjectOfType<GiftPopup>();
        // The first gold purchase also opens a gift that doubles its value. Claiming it adds
        // another 10000.
        Assert.Contains("double_value", gift.GetComponentsInChildren<Text>().Select(t => t.text));
        Click(gift, "ClaimButton");
        Assert.Equal(gold + 20000, PlayerProgress.GetCurrency(CurrencyType.Gold));

        StandInStore.PayNext("gold_pack_2");
        Click(menu.allItemShopCanvas.transform, "gold_pack_2");
        // gold_pack_2 adds 60000 (80000 - 20000) with no second bonus, because HasBuyGold is
        // already set.
        Assert.Equal(gold + 80000, PlayerProgress.GetCurrency(CurrencyType.Gold));
        Assert.Null(Object.FindObjectOfType<GiftPopup>());   // the claimed one closed, and no second bonus
        Assert.Empty(Faults());
    }

    [Theory]
    [InlineData("no_ads", -1, 0)]
    [InlineData("plane3_pack", 2, 20000)]
    [InlineData("plane4_pack", 3, 40000)]
    public void PaidNoAdsAndPlanePacks(string pack, int plane, int gold)
    {
        // A plane of -1 marks the no-ads pack. Plane packs unlock the given index and add gold:
        // 20000 for index 2 and 40000 for index 3.
        var menu = StartMenu();
        Click(menu.transform, "shopButton");
        int before = PlayerProgress.GetCurrency(CurrencyType.Gold);
        StandInStore.PayNext(pack);
        Click(menu.allItemShopCanvas.transform, pack);
        Assert.Equal(plane < 0, PlayerProgress.NoAds);
        if (plane >= 0) Assert.Equal(UnlockState.AvailabilityStatus.Available, PlayerProgress.Planes[plane].Availability);
        Assert.Equal(before + gold, PlayerProgress.GetCurrency(CurrencyType.Gold));
        Assert.Contains(StandInServices.ServiceHub.Lines, l => l.Contains(pack));
    }

    [Fact]
    public void BoosterShopOpensFromASlotAndBuysPacksWithGold()
    {
        StartMenu();
        // 1000 gold at a slot price of 150 covers the 1-pack and 5-pack (900 in total) and leaves
        // 100, too little for the 10-pack.
        SetBalance(CurrencyType.Gold, 1000);
        Click(GameObject.Find("campaignButton"));
        var map = Object.FindObjectOfType<MapSceneController>();
        // Tapping the first level opens the level panel that holds the booster slots.
        Click(map.levelPositions[0].GetComponentInChildren<Level>());
        var slot = map.levelPanel.skillPreItem.GetComponent<PreItemController>();
        var panel = map.preItemShopPanel;
        Assert.False(panel.gameObject.activeSelf);
        Click(slot.buyButton);
        Assert.True(panel.gameObject.activeSelf);
        Assert.Equal(slot.item.GetItemDescription(), panel.description.text);
        // Each pack's label is the slot item's price times the pack quantity, formatted as a whole
        // number.
        Assert.Equal(panel.packs.Select(p => StageValidator.ToWholeNumberString(slot.item.price.value * p.quantity)), panel.packs.Select(p => p.buyButton.mainText.text));
        Click(panel.packs[0].buyButton);                                     // 1 for 150
        Assert.Equal("1", slot.stockButton.GetComponentInChildren<Text>().text);
        Click(panel.packs[1].buyButton);                                     // 5 for 750
        // 1000 - 6 × 150 = 100. The stock is the 1 + 5 bought.
        Assert.Equal(1000 - 6 * slot.item.price.value, PlayerProgress.GetCurrency(CurrencyType.Gold));
        Assert.Equal(6, PlayerProgress.PlayerPreItemSkill);
        // When short, the purchase is refused before any charge and the daily offer appears
        // instead.
        Click(panel.packs[2].buyButton);                                     // 10 for 1500: refused, nothing charged
        Assert.Equal(1000 - 6 * slot.item.price.value, PlayerProgress.GetCurrency(CurrencyType.Gold));
        Assert.Equal("6", slot.stockButton.GetComponentInChildren<Text>().text);
        Assert.NotNull(Object.FindObjectOfType<DailyInAppPopup>());
        // The first Escape closes the daily offer as the newest popup. The second closes the
        // booster shop and returns to the level canvas.
        Escape();                                                            // the daily offer closes, then the shop
        Escape();
        Assert.False(panel.gameObject.activeSelf);
        Assert.True(map.levelCanvas.gameObject.activeSelf);
        // the level panel again, with the health slot's stock button hidden
        Click(map.levelCanvas, "closeButton");
        // These frames let the level panel finish closing before it is opened again.
        Engine.RunFrames(30);
        // Reopening the level panel after a purchase is only checked for faults.
        Click(map.levelPositions[0].GetComponentInChildren<Level>());
        Assert.Empty(Faults());
    }

    [Fact]
    public void MoneyChargeAddsItsAmount()
    {
        StartMenu();
        int gold = PlayerProgress.GetCurrency(CurrencyType.Gold);
        // MoneyCharge.Charge adds 100000 gold each time it is called.
        Object.FindObjectOfType<MoneyCharge>().Charge();
        Assert.Equal(gold + 100000, PlayerProgress.GetCurrency(CurrencyType.Gold));
    }
}


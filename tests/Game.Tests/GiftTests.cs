// Clock, daily and online gifts, daily quests, achievements and the energy notification, from the program's start: Splash -> Menu.
using System;
using System.Linq;
using Area730.Notifications;
using StandInServices;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

/// <summary>
/// Each test here boots the real Menu through GameTest helpers. It checks two things side by side:
/// the values kept in PlayerProgress and what the Menu's panels show.
/// </summary>
public class GiftTests : GameTest
{
    /// <summary>
    /// Read afresh on each use, so tests take a snapshot before a click and compare it with the
    /// value read after.
    /// </summary>
    static int Gold => PlayerProgress.GetCurrency(CurrencyType.Gold);
    /// <summary>
    /// The assert makes a press on a disabled or hidden button fail the test instead of doing
    /// nothing quietly. The two frames let handlers that react a frame later finish before the
    /// caller checks results.
    /// </summary>
    static void Click(Button b) { Assert.True(b.interactable && b.gameObject.activeInHierarchy); b.OnPointerClick(null); Engine.RunFrames(2); }
    /// <summary>Taps the Menu's button for a screen; the screen, open.</summary>
    static T Open<T>(string button) where T : Object { Click(GameObject.Find(button).GetComponent<Button>()); return Find<T>(); }

    [Fact]
    public void DailyGiftPanelClaimsTodaysGiftOnceAndTheBadgeFollows()
    {
        StartMenu();   // first launch: day 1
        Assert.Null(Find<DailyGiftPanel>());
        // The badge is captured before the panel opens, so the same object can be checked again
        // after the claim.
        var badge = Find<DailyGiftController>().indicatorObject;
        Assert.True(badge.activeSelf);
        var panel = Open<DailyGiftPanel>("btn_DaiGif");
        var tiles = panel.itemList.GetComponentsInChildren<DailyGiftItem>();
        // These are the seven tiles in day order. Day 1's tile reads 100, which is the amount the
        // claim below must credit.
        Assert.Equal(new[] { "100", "200", "5", "500", "10", "5", "20" }, tiles.Select(t => t.mainText.text));
        int gold = Gold;

        // Day 1 is the only claimable gift, so this press pays the first tile's 100 gold.
        Click(panel.collectButton);
        Assert.Equal(gold + 100, Gold);
        // ReceivedLoginReward holds the number of the last day paid. It now equals LoginDay (1),
        // which is what disables the button and hides the badge.
        Assert.Equal(1, PlayerProgress.ReceivedLoginReward);
        Assert.True(tiles[0].Selected);
        Assert.False(panel.collectButton.interactable);   // today's gift is paid: the button refuses
        Assert.False(badge.activeSelf);
        // The panel is closed through TutController's close button rather than through a control
        // on the panel itself.
        Click(Find<TutController>().btn_CloseDailyGift.GetComponent<Button>());
        Assert.False(panel.gameObject.activeSelf);
        NoExceptions();
    }

    /// <summary>
    /// Worked cases: a last login 1.5 days ago on day 3 moves to day 4. A login 3 days ago restarts
    /// at day 1. A login 1.5 days ago on day 7 also goes back to day 1, since there are only seven
    /// tiles.
    /// </summary>
    [Theory]
    [InlineData(1.5, 3, 4)]    // the next day: the streak goes on
    [InlineData(3.0, 3, 1)]    // a day missed: back to day one
    [InlineData(1.5, 7, 1)]    // past the last gift: wraps to day one
    public void NewDayAdvancesOrBreaksTheStreakAndResetsTheDailyCounters(double daysAgo, int loginDay, int expected)
    {
        LastLoginDaysAgo(daysAgo, loginDay, loginDay);
        // These daily counters start non-zero so the new-day reset has something to clear.
        PlayerProgress.PlayerWinCount = 2;
        PlayerProgress.DailyInviteFriends = new[] { "AVinv0001" };
        PlayerProgress.PlayerMaxOnlineReward = 2;
        StartMenu();
        Assert.Equal(expected, PlayerProgress.LoginDay);
        // A continued streak keeps the old claimed day (3, below the new day 4). A restart drops
        // it to 0.
        Assert.Equal(expected == 1 ? 0 : loginDay, PlayerProgress.ReceivedLoginReward);
        Assert.True(Find<DailyGiftController>().indicatorObject.activeSelf);
        Assert.Equal(0, PlayerProgress.PlayerWinCount);
        Assert.Empty(PlayerProgress.DailyInviteFriends);
        Assert.Equal(0, PlayerProgress.PlayerMaxOnlineReward);
        // The new LastLogin must lie within a minute of Now. It is in milliseconds, the same scale
        // as onlineTime below.
        Assert.True(Now - PlayerProgress.LastLogin < 60000);
    }

    [Fact]
    public void ClockTakesTheServerTimeAndCountsOnlineTime()
    {
        StartServer();
        // The finally block stops the server even when an assert fails.
        try
        {
            LastLoginDaysAgo(0);
            StartMenu();
            var clock = Find<NetworkSync>();
            // Zeroing currentTime during the pause leaves a clock only the server's answer can
            // repair. The resume is what triggers the /timestamp request checked below.
            Engine.ApplicationPause(true);
            clock.currentTime = 0;   // a wrong device clock: the server's answer on resume replaces it
            Engine.ApplicationPause(false);
            Assert.True(Engine.RunUntil(() => clock.currentTime > Now - 60000, 600));
            Assert.Contains(server.Log, l => l.Contains("/timestamp"));
            double online = clock.onlineTime;
            Engine.RunSeconds(10);
            // Ten seconds of play should add about 10000 ms; the range allows 100 ms either way
            // for frame timing.
            Assert.InRange(clock.onlineTime - online, 9900, 10100);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void OnlineGiftUnlocksAfterItsTimeAndIsCreditedWithTheBadge()
    {
        // A login dated today skips the new-day reset, so online gift state starts empty.
        LastLoginDaysAgo(0);
        StartMenu();
        var badge = Find<OnlineGiftController>().indicatorObject;
        var panel = Open<OnlineGiftPanel>("onlineGiftButton");
        var rows = panel.itemContainer.GetComponentsInChildren<OnlineGiftItem>();
        Assert.Equal(3, rows.Length);
        Assert.False(rows[0].getButton.interactable);
        Assert.False(badge.activeSelf);

        // Just over a minute of play unlocks the first gift and lights the badge, while the second
        // still counts down.
        Engine.RunSeconds(61);
        // The rows are fetched again because the panel rebuilds its items as the timers change.
        rows = panel.itemContainer.GetComponentsInChildren<OnlineGiftItem>();
        Assert.True(badge.activeSelf);
        Assert.False(rows[1].getButton.interactable);
        Assert.StartsWith("00:03:5", rows[1].descriptionText.text);   // 5 min less the minute online
        int gold = Gold;
        Click(rows[0].getButton);

        // The first online gift pays 50 gold.
        Assert.Equal(gold + 50, Gold);
        // The entry at index 0 becomes 1, marking the first gift as claimed.
        Assert.Equal(1, PlayerProgress.PlayerReceivedOnlineReward[0]);
        Assert.False(badge.activeSelf);
        Assert.True(panel.itemContainer.GetComponentsInChildren<OnlineGiftItem>()[0].doneButton.activeSelf);
        Assert.False(panel.itemContainer.GetComponentsInChildren<OnlineGiftItem>()[0].getButton.interactable);   // claimed: no second reward
        Click(panel.transform.Find("closeButton").GetComponent<Button>());
        Assert.False(panel.gameObject.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void DailyQuestsAreKeptShowProgressAndClaimOnceWithTheBadge()
    {
        LastLoginDaysAgo(0);
        PlayerProgress.TodayQuests = new[] { 0, 1, 2, 3, 4 };
        // A kill counter of 50 and a gold counter of 120 are set before the Menu reads them.
        PlayerProgress.AddIntValue(DailyTaskType.DailyKilledEnemy.ToString(), 50);
        PlayerProgress.AddIntValue(DailyTaskType.DailyCollectedGold.ToString(), 120);
        StartMenu();   // a same-day launch
        var badge = Find<DailyQuestCheck>().indicator;
        Assert.True(badge.activeSelf);
        var screen = Open<DailyQuestSceneController>("dailyQuestButton");
        var rows = screen.itemContainer.GetComponentsInChildren<DailyQuestItem>();
        Assert.Equal(5, rows.Length);
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, PlayerProgress.TodayQuests);
        Assert.Equal("achievement_kill", rows[0].descriptionText.text);     // the claimable one first
        // The gold counter of 120 is shown against its target of 500.
        Assert.Contains(rows, r => r.sliderText.text == "120 / 500");
        Assert.Matches(@"^\d\d:\d\d:\d\d$", screen.countDownText.text);
        int gold = Gold;

        Click(rows[0].getButton);
        // The claim pays 100 gold. No other quest is claimable, so the badge goes off.
        Assert.Equal(gold + 100, Gold);
        Assert.False(badge.activeSelf);
        rows = screen.itemContainer.GetComponentsInChildren<DailyQuestItem>();
        // Single also proves that exactly one row is done after the claim.
        var done = rows.Single(r => r.doneButton.activeSelf);
        Assert.False(done.getButton.gameObject.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void NewDayDrawsNewQuestsAndClearsClaimsAndCounters()
    {
        LastLoginDaysAgo(1.5);
        // A one-entry list that must be replaced by five distinct quests.
        PlayerProgress.TodayQuests = new[] { 0 };
        var quests = DataManager.Instance.dailyQuests;
        // The rewarded flag and the counter are set here only so the new day can be seen clearing
        // them.
        quests[0].rewarded = true;
        PlayerProgress.SetIntValue(DailyTaskType.DailyKilledEnemy.ToString(), 80);
        StartMenu();
        Assert.Equal(5, PlayerProgress.TodayQuests.Distinct().Count());
        Assert.Equal(5, Singleton<DailyQuestManager>.Instance.TodaysQuests.Count);
        Assert.False(quests[0].rewarded);
        Assert.Equal(0, quests[0].value);
    }

    [Fact]
    public void AchievementChainClaimsItsFinishedStepAndMovesOn()
    {
        LastLoginDaysAgo(0);
        // A kill total of 120 finishes the first HUNTER step and is carried over into the next
        // step's progress.
        PlayerProgress.SetIntValue(AchievementType.KilledTotal.ToString(), 120);
        StartMenu();
        var badge = Find<AchievementsCheck>().indicator;
        Assert.True(badge.activeSelf);
        var screen = Open<AchievementsSceneController>("achievementsButton");
        var first = screen.itemContainer.GetComponentsInChildren<AchievementItem>()[0];
        Assert.Equal("HUNTER 1", first.titleText.text);
        int gold = Gold;

        Click(first.getButton);
        Assert.Equal(gold + 200, Gold);
        Assert.False(badge.activeSelf);
        var hunter = screen.itemContainer.GetComponentsInChildren<AchievementItem>().Single(i => i.titleText.text.StartsWith("HUNTER"));
        Assert.Equal("HUNTER 2", hunter.titleText.text);
        // The same total of 120 now counts toward the second step's 500, which is unfinished, so
        // its button is hidden.
        Assert.Equal("120 / 500", hunter.sliderText.text);
        Assert.False(hunter.getButton.gameObject.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void FinishedChainShowsDoneAndCannotBeClaimedAgain()
    {
        LastLoginDaysAgo(0);
        // An upgrade count of 5 is enough to finish both ENGINEER steps.
        PlayerProgress.SetIntValue(AchievementType.MaxUpgrade.ToString(), 5);
        StartMenu();
        int gold = Gold, diamond = PlayerProgress.GetCurrency(CurrencyType.Diamond);
        var screen = Open<AchievementsSceneController>("achievementsButton");
        for (int i = 0; i < 2; i++)
            Click(screen.itemContainer.GetComponentsInChildren<AchievementItem>().First(r => r.titleText.text.StartsWith("ENGINEER")).getButton);

        var row = screen.itemContainer.GetComponentsInChildren<AchievementItem>().Last();   // a done chain sorts last
        Assert.Equal("ENGINEER 2", row.titleText.text);
        Assert.True(row.doneButton.activeSelf);
        Assert.False(row.getButton.gameObject.activeSelf);
        Assert.Equal(gold + 200, Gold);
        Assert.Equal(diamond + 10, PlayerProgress.GetCurrency(CurrencyType.Diamond));
    }

    [Fact]
    public void SpendingEnergySchedulesTheFullEnergyNotificationAndARefillClearsIt()
    {
        LastLoginDaysAgo(0);
        StartMenu();
        Assert.Empty(AndroidNotifications.Scheduled);
        // Spending energy schedules one reminder, delayed by one refill period (energyDeltaSec).
        PlayerProgress.AddCurrency(CurrencyType.Energy, -DataManager.Instance.energyCostNormal);   // what the level panel's Play takes
        var n = Assert.Single(AndroidNotifications.Scheduled).Value;
        Assert.Equal(TimeSpan.FromSeconds(DataManager.Instance.energyDeltaSec), n.Delay);
        Assert.Equal("noti_full_energy", n.Body);

        // Two seconds past the refill period gives the missing point time to come back.
        Engine.RunSeconds(DataManager.Instance.energyDeltaSec + 2);
        Engine.LoadScene("Menu");   // back on the menu, the top bar refills the point and energy is full
        Engine.RunFrames(3);
        Assert.Equal(DataManager.Instance.maxEnergy, PlayerProgress.GetCurrency(CurrencyType.Energy));
        // After the refill, all reminders are cancelled. A single entry with zero delay is left
        // scheduled.
        Assert.Contains(ServiceHub.Lines, l => l.StartsWith("[Notifications] cancelled all"));
        Assert.Equal(TimeSpan.Zero, Assert.Single(AndroidNotifications.Scheduled).Value.Delay);

        PlayerProgress.AddCurrency(CurrencyType.Energy, -1);
        Engine.RunSeconds(10);
        PlayerProgress.AddCurrency(CurrencyType.Energy, -1);                           // spent again before the refill: the reminder moves on
        var later = Assert.Single(AndroidNotifications.Scheduled).Value;
        // Two points are now missing, and 10 s of the first refill have passed. If energyDeltaSec
        // were 300, the delay should be 590, accepted between 589 and 591.
        Assert.InRange(later.Delay.TotalSeconds, 2 * DataManager.Instance.energyDeltaSec - 11, 2 * DataManager.Instance.energyDeltaSec - 9);
        NoExceptions();
    }
}

// Facebook invites and share, the Play Games leaderboard and the rank screen, from the program's start: Splash -> Menu.
using System.Linq;
using Facebook.Unity;
using StandInServices;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class SocialTests : GameTest
{
    static int Diamond => PlayerProgress.GetCurrency(CurrencyType.Diamond);
    static GameItem[] Rows(InviteFBPanel p) => p.container.GetComponentsInChildren<GameItem>();

    static InviteFBPanel LoggedInPanel()
    {
        LastLoginDaysAgo(0);
        var menu = StartMenu();
        Assert.Null(Find<InviteFBPanel>());                         // closed at start
        Click(menu.inviteFacebookButton);
        var panel = Find<InviteFBPanel>();
        Assert.True(panel.loginPanel.activeSelf);
        Click(panel.loginPanel.transform, "loginButton");
        return panel;
    }

    [Fact]
    public void InvitesLoadAPageOfFriendsSendTheRequestAndPayTheDailyAndMilestoneRewards()
    {
        var panel = LoggedInPanel();
        Assert.False(panel.loginPanel.activeSelf);
        var rows = Rows(panel);
        Assert.Equal(25, rows.Length);
        Assert.Equal("Dan Invitable", rows[0].mainText.text);
        Assert.Equal("c25", PlayerProgress.InviteNextInvitableFriends);
        Assert.All(rows, r => Assert.True(r.Selected));
        Assert.Equal("25/20", panel.inviteCountText.text);
        Assert.True(panel.maxInvite.activeSelf);
        Assert.Equal("200", panel.dailyReward.mainText.text);     // 20 (the daily cap) x 10 diamonds

        Click(panel.selectAllToggle);
        Assert.All(rows, r => Assert.False(r.Selected));
        Assert.False(panel.inviteButton.interactable);
        Click(panel.selectAllToggle);
        int diamond = Diamond, gold = PlayerProgress.GetCurrency(CurrencyType.Gold);
        Click(panel.inviteButton);
        Assert.Equal(25, Assert.Single(FBStandIn.Requests).To.Count);
        Click(Find<GiftPopup>(), "ClaimButton");
        Assert.Equal(diamond + 200, Diamond);
        Assert.Equal(25, PlayerProgress.InviteFriends.Length);

        Assert.True(panel.collectButton.interactable);              // 25 invited: the 5 and 15 milestones
        for (int i = 0; i < 3; i++) Click(panel.collectButton);     // the third press finds nothing left to collect
        Assert.Equal(gold + 500, PlayerProgress.GetCurrency(CurrencyType.Gold));
        Assert.Equal(diamond + 220, Diamond);
        Assert.False(panel.collectButton.interactable);
        Assert.True(panel.giftImages[1].Unavailable);
        Escape();
        Assert.False(panel.gameObject.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void TheNextPageContinuesFromTheKeptCursorsAndPaysNothingPastTheDailyCap()
    {
        var panel = LoggedInPanel();
        Click(panel.inviteButton);
        Click(Find<GiftPopup>(), "ClaimButton");
        Assert.True(Engine.RunUntil(() => Find<GiftPopup>() == null, 120));
        int diamond = Diamond;

        // After a send the panel refreshes: the rest of the invitable friends, topped up from the friends list.
        Assert.Equal(new[] { "Cal Invitable", "Dee Invitable", "Eli Invitable", "Ada Friend", "Ben Friend", "Cleo Friend" }, Rows(panel).Select(r => r.mainText.text));
        Assert.Equal("c28", PlayerProgress.InviteNextInvitableFriends);
        Assert.Equal("c3", PlayerProgress.InviteNextFriends);
        Assert.Equal("0", panel.dailyReward.mainText.text);
        Click(panel.inviteButton);
        Assert.Null(Find<GiftPopup>());                   // today's 20 are paid: no reward for these six
        Assert.NotNull(Find<InfoPopup>());
        Assert.Equal(diamond, Diamond);
        Assert.Equal(31, PlayerProgress.InviteFriends.Length);

        // The refresh after the send finds both lists used up: the paging starts over from the first page.
        Assert.Equal(25, Rows(panel).Length);
        Assert.Equal("Dan Invitable", Rows(panel)[0].mainText.text);
        Assert.Equal("c25", PlayerProgress.InviteNextInvitableFriends);
    }

    [Theory]
    [InlineData(0, 13)]       // a new player below the ten best: the top ten, a divider, then the rows around the player past ten
    [InlineData(9000, 5)]     // among the ten best: the top ten only
    public void RankScreenLoadsTheTopTenAndThePlayersNeighbours(int highscore, int playerRank)
    {
        // GameTest's TypeInitializer.Invoke does not re-run a static constructor, so the stage-score cache of an earlier test is dropped here
        typeof(PlayerProgress).GetField("levelScores", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        LastLoginDaysAgo(0);
        if (highscore > 0)
        {
            PlayerProgress.PlayerMaxLevel = 1;
            Assert.NotNull(PlayerProgress.Levels);
            PlayerProgress.RecordLevelResult(highscore, 3, 0);   // a won stage, as the win popup records it
        }
        var menu = StartMenu();
        Assert.Contains(ServiceHub.Lines, l => l.StartsWith("[PlayGames] signed in"));
        Click(menu.transform, "rankButton");
        Engine.RunFrames(2);
        var screen = Find<RankSceneController>();

        Assert.False(screen.loading.activeSelf);
        var children = Enumerable.Range(0, screen.container.childCount).Select(i => screen.container.GetChild(i)).ToList();
        var items = children.Select(c => c.GetComponent<RankItem>()).Where(r => r != null).ToList();
        Assert.Equal(playerRank > 10 ? 13 : 10, items.Count);
        int divider = children.FindIndex(c => c.GetComponent<RankItem>() == null);
        Assert.Equal(playerRank > 10 ? 10 : -1, divider);
        Assert.Equal("Ace", items[0].nameText.text);
        Assert.False(items[0].rankIndex.gameObject.activeSelf);      // a medal for the first three
        var me = items.Single(i => i.nameText.text == "Stand-in Player");
        Assert.Equal(playerRank.ToString(), me.rankIndex.text);
        Assert.Equal(new Color(1, 1, 1), me.nameText.color);
        Assert.Contains(ServiceHub.Lines, l => l == "[PlayGames] score " + highscore + " reported on YOUR_CAMPAIGN_LEADERBOARD_ID");
        NoExceptions();
    }

    [Fact]
    public void FacebookLeaderBoardListsTheScoresWithRankRows()
    {
        LastLoginDaysAgo(0);
        var menu = StartMenu();
        Assert.True(FB.IsInitialized);                 // FBController at the start
        Click(menu.transform, "fbLeaderBoardButton");
        Assert.Null(Find<ZALDATO.FBLeaderBoard>());    // the list waits for the login
        Click(GameObject.Find("FBLeaderBoardScreen").transform, "loginButton");
        var board = Find<ZALDATO.FBLeaderBoard>();
        System.Collections.Generic.List<Transform> Friends() =>
            Enumerable.Range(0, board.transform.childCount).Select(i => board.transform.GetChild(i)).Where(t => t.name.EndsWith("Friend")).ToList();
        Assert.True(Engine.RunUntil(() => Friends().Count == 3, 600));
        var rows = Friends();
        Assert.Equal(new[] { "Ada Friend", "Ben Friend", "Cleo Friend" }, rows.Select(r => r.GetChild(1).GetComponent<Text>().text));
        Assert.Equal("1200", rows[0].GetChild(2).GetComponent<Text>().text);
        Assert.False(rows[0].GetChild(3).gameObject.activeSelf);
        NoExceptions();
    }
}

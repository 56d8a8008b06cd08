// The Menu scene's gift, quest, achievement, invite and ranking screens as the scene holds them (in place of the scene file): their roots,
// the row prefabs they instantiate, their Menu buttons, and the scene values no code or data gives.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.StandIn;
using static SceneWiring;

static class GiftsSocial
{
    public static SceneTable.Entry WithGiftsAndSocial(this SceneTable.Entry e)
    {
        e.Roots.AddRange(new[] { "DailyGiftPanel?", "OnlineGiftPanel?", "InviteFBPanel?", "ZALDATO.FBLeaderBoard?",
            "DailyQuestManager?", "DailyQuestCheck?", "AchievementsCheck?", "OnlineGiftCountDown?" });
        return e.Set("DailyQuestSceneController.itemPrefab", "Prefabs/UI/DailyQuestItem")
            .Set("AchievementsSceneController.itemPrefab", "Prefabs/UI/AchievementItem")
            .Set("InviteFBPanel.itemPrefab", "Prefabs/UI/FriendItem")
            .Set("InviteFBPanel.giftImages", 3)                      // one milestone tile per DataManager.inviteGifts entry
            .Set("FBLeaderBoard.gInstance", "Prefabs/UI/FBRankRow")
            .Then(Wire);
    }

    static void Wire()
    {
        var menu = Object.FindObjectOfType<MenuSceneController>();
        // The rank screen sits on the rank canvas (QuickGoToScreen(Rank) from the rank button); its view loads when the canvas shows.
        var rank = Object.FindObjectOfType<RankSceneController>();
        if (rank != null)
        {
            rank.loading.SetActive(false);                              // the loading spinner is off until a load starts
            rank.transform.SetParent(menu.rankCanvas.transform, false);
            menu.rankCanvas.OnShow.AddListener(rank.OnView);
            menu.rankCanvas.OnHide.AddListener(rank.OnUnview);
            Button(Child(menu.transform, "rankButton"), () => menu.QuickGoToScreen(ScreenType.Rank, true));
        }
        // The daily gift: the walkthrough's btn_DaiGif is the Menu's daily-gift button; collect claims today's gift, btn_CloseDailyGift closes.
        var gifts = Object.FindObjectOfType<DailyGiftPanel>();
        var tut = CampaignMap.SceneTutorial();
        if (gifts != null && tut != null)
        {
            tut.btn_DaiGif.transform.SetParent(menu.transform, false);
            tut.btn_CloseDailyGift.transform.SetParent(gifts.transform, false);
            Screen(menu, gifts, tut.btn_DaiGif, gifts.OnView, null, tut.btn_CloseDailyGift);
            gifts.collectButton.onClick.AddListener(gifts.ReceiveReward);
        }
        var online = Object.FindObjectOfType<OnlineGiftPanel>();
        if (online != null) Screen(menu, online, Child(menu.transform, "onlineGiftButton"), online.OnView, online.OnUnview);
        var quests = Object.FindObjectOfType<DailyQuestSceneController>();
        if (quests != null) Screen(menu, quests, Child(menu.transform, "dailyQuestButton"), quests.UpdateView, quests.OnUnview);
        var achievements = Object.FindObjectOfType<AchievementsSceneController>();
        if (achievements != null) Screen(menu, achievements, Child(menu.transform, "achievementsButton"), achievements.UpdateView, achievements.OnUnview);
        // The invite panel (its OnEnable builds the view): the Menu's invite button opens it; its buttons log in, invite, collect and toggle every row.
        var invite = Object.FindObjectOfType<InviteFBPanel>();
        if (invite != null)
        {
            Screen(menu, invite, menu.inviteFacebookButton, null, null);
            Button(Child(invite.loginPanel.transform, "loginButton"), invite.TryLoginFB);
            invite.inviteButton.onClick.AddListener(invite.InviteFBFriends);
            invite.collectButton.onClick.AddListener(invite.ReceiveInviteReward);
            Button(invite.selectAllToggle.gameObject, invite.ToggleAll);
        }
        // The Facebook leaderboard screen: its list (the board, whose Start builds the rows) shows once its login button has logged in.
        var board = Object.FindObjectOfType<ZALDATO.FBLeaderBoard>();
        if (board != null)
        {
            var screen = new GameObject("FBLeaderBoardScreen").transform;
            board.transform.SetParent(screen, false);
            board.gameObject.SetActive(false);
            Screen(menu, screen, Child(menu.transform, "fbLeaderBoardButton"), null, null);
            var login = Child(screen, "loginButton");
            Button(login, () => ZALDATO.ZALDATOScripts.THIS.FbLogin());
            Button(login, () => board.gameObject.SetActive(true));
        }
    }

    /// <summary>A Menu screen on its own object, closed at start: its button shows it (building its view), its close button and the back key
    /// (the Menu's popup list) hide it.</summary>
    static void Screen(MenuSceneController menu, Component screen, GameObject openButton, UnityAction onView, UnityAction onUnview, GameObject closeButton = null)
    {
        var ui = screen.gameObject.AddComponent<UIController>();
        ui.showOnAwake = false;
        screen.gameObject.SetActive(false);
        if (onView != null) ui.OnShow.AddListener(onView);
        if (onUnview != null) ui.OnHide.AddListener(onUnview);
        menu.popups.Insert(0, screen.gameObject);                       // over the canvases, it closes before them
        Button(openButton, ui.Show);
        Button(closeButton ?? Child(screen.transform, "closeButton"), ui.Hide);
    }
}

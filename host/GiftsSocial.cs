// The Menu scene's gift, quest, achievement, invite and ranking screens as the scene holds them (in place of the scene file): their roots,
// the row prefabs they instantiate, and the scene values no code or data gives.
using UnityEngine;
using UnityEngine.StandIn;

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
            .Then(() =>
            {
                // The rank screen's loading spinner is off until a load starts.
                var rank = Object.FindObjectOfType<RankSceneController>();
                if (rank != null) rank.loading.SetActive(false);
            });
    }
}

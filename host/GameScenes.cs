// The scene table: the game's scenes in build order with the root components each holds (in place of Unity's scene files and build settings).
using UnityEngine;
using UnityEngine.StandIn;

public static class GameScenes
{
    /// <summary>Registers the game's scenes (Splash first). Root classes are named, not referenced, so a scene whose classes are not built yet
    /// is reported as such. "?" marks a root that is left out while its class is not in the build.</summary>
    public static void Register()
    {
        SceneTable.Clear();
        // Fields that hold a prefab although their names do not say so.
        SceneTable.MarkPrefab("popText", "diedEffect", "fireEff", "goldBuff");

        SceneTable.Add("Splash", "SplashSceneController", "ZALDATO.ZALDATOInitAds", "ZALDATO.ZALDATOScripts?", "Session?", "SoundManager?",
            "FBLogin?", "LeaderboardManager?", "LocalNotificationManager?", "ZALDATO.FBController?",
            "Fabric.Internal.Crashlytics.CrashlyticsInit?").WithCamera()
            .Set("SplashSceneController.loadingPopupPrefab", "Prefabs/Popups/LoadingPopup")
            .Set("Session.popups", 1)               // the session's popup order: the starter pack (ShopPackType 0)
            .Set("ZALDATOInitAds.GameID", "0")     // the app id the ad and level URLs carry (ZALDATOData.gameID's own default)
            .Then(() =>                            // the house-ad canvas: ZALDATOScripts switches its children 0-6
            {
                var panel = GameObject.Find("gCanvasMoreGame");
                for (int i = 0; panel != null && i < 7; i++) new GameObject("Panel" + i).transform.SetParent(panel.transform, false);
            });
        SceneTable.Add("Menu", "MenuSceneController", "MapSceneController?", "ShopSceneController?", "RankSceneController?",
            "EndlessPrepareSceneController?", "AchievementsSceneController?", "DailyQuestSceneController?", "DailyGiftController?",
            "OnlineGiftController?", "TutController?", "TopPanel?", "SettingsPopup?", "AboutPopup?", "MoneyCharge?").WithCamera()
            .Set("MenuSceneController.loadingPopupPrefab", "Prefabs/Popups/LoadingPopup")
            .Set("ShopSceneController.itemPrefab", "Prefabs/UI/PlaneItem")
            .Set("AllItemShopController.tabButtons", 3)     // gold, diamond, energy tabs
            .Set("PreItemShopPanel.packs", 3)
            .Then(MenuScreens.Wire);
        SceneTable.Get("Menu").WithCampaignMap();
        SceneTable.Get("Menu").WithGiftsAndSocial();
        SceneTable.Get("Menu").WithCrossPromotion();
        SceneTable.Add("MainPlay", "CampaignSceneController", "GameController", "PlayerController", "WinPopup", "LosePopup").WithCamera().WithCampaignRun();
        SceneTable.Get("Menu").WithEndlessPrepare().Then(() => EndlessRun.WirePrepare(Object.FindObjectOfType<MenuSceneController>().endlessPrepareCanvas));
        SceneTable.Add("Endless", "EndlessSceneController", "GameController", "PlayerController", "EndlessEndPopup", "EndlessPrepareSceneController")
            .WithCamera().WithEndlessRun();
        SceneTable.Add("TryOut", "TryOutSceneController", "GameController", "PlayerController").WithCamera().WithTryOut();
        SceneTable.Add("Escape", "EscapeSceneController", "GameController", "PlayerController").WithCamera().WithEscapeRun();
        // The ad SDK's demo screen (reached by load): it uses the SDK objects the start made.
        SceneTable.Add("Ads", "DemoEx", "ZALDATO.AdmobAds", "ZALDATO.ZALDATOUnityAds", "AdManager").WithCamera().WithAdDemo();
    }

    /// <summary>Each scene has the main camera (orthographic), tagged MainCamera.</summary>
    static SceneTable.Entry WithCamera(this SceneTable.Entry e)
    {
        e.Roots.Add("UnityEngine.Camera");
        return e.Then(() =>
        {
            foreach (var c in Object.FindObjectsOfType<Camera>()) c.tag = "MainCamera";
        });
    }
}

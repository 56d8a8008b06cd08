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
            "FBLogin?", "LeaderboardManager?", "LocalNotificationManager?").WithCamera();
        SceneTable.Add("Menu", "MenuSceneController", "MapSceneController?", "ShopSceneController?", "RankSceneController?",
            "EndlessPrepareSceneController?", "AchievementsSceneController?", "DailyQuestSceneController?", "DailyGiftController?",
            "OnlineGiftController?", "TutController?").WithCamera();
        SceneTable.Add("MainPlay", "CampaignSceneController", "GameController", "PlayerController").WithCamera();
        SceneTable.Add("Endless", "EndlessSceneController", "GameController", "PlayerController").WithCamera();
        SceneTable.Add("TryOut", "TryOutSceneController", "GameController", "PlayerController").WithCamera();
        SceneTable.Add("Escape", "EscapeSceneController", "GameController", "PlayerController").WithCamera();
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

// The MainPlay scene as its scene file would lay it out (in place of the inspector links): the player's start spot, the HUD objects the
// campaign writes to, the result/rescue/pause popups closed at start with their buttons and show/hide listeners, the background quad.
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using static SceneWiring;

static class CampaignRun
{
    /// <summary>Scene values no code or data gives: the gold coin and pop-text prefabs, the loading overlay, where the plane flies in to.</summary>
    public static SceneTable.Entry WithCampaignRun(this SceneTable.Entry e)
    {
        SceneTable.MarkPrefab("CampaignSceneController.obj_Tut_Eff");
        return e.WithPlay("CampaignSceneController").Set("CampaignSceneController.obj_Tut_Eff", "Prefabs/Map/TutEff").Then(Wire);
    }

    static void Wire()
    {
        var run = Object.FindObjectOfType<CampaignSceneController>();
        run.praiseText.gameObject.AddComponent<Text>();                   // the praise label (shown over the play, its text set per combo)
        StartLayout(run, run.loseText, run.winText, run.obj_PanelShadow, run.tutorial, run.levelCanvas.gameObject);
        LevelPanelButtons(run.levelPanel, run.levelCanvas, null);       // Replay and Next open it; no booster shop in this scene
        // The walkthrough's skill hint points at the skill button, whose tap ends it.
        run.btn_Skill.AddComponent<Canvas>();
        Button(run.btn_Skill, run.btn_Skill.AddComponent<ButtonTapLog>().Click_Skill_Tutorial);

        // The result popups: WinPopup and LosePopup are the scene's own panels, each with its UIController.
        var win = Object.FindObjectOfType<WinPopup>();
        var lose = Object.FindObjectOfType<LosePopup>();
        Object.DestroyImmediate(run.winPanel.gameObject);
        Object.DestroyImmediate(run.losePanel.gameObject);
        run.winPanel = Panel(win.gameObject);
        run.losePanel = Panel(lose.gameObject);
        run.winPanel.OnShow.AddListener(win.OnView);
        run.losePanel.OnShow.AddListener(lose.OnView);
        Button(win.nextButton.gameObject, run.Next);
        Button(win.x2GoldButton.gameObject, win.ViewAd);
        Button(Child(win.transform, "replayButton"), run.Replay);
        Button(Child(lose.transform, "replayButton"), run.Replay);
        run.btn_HomeWin = Child(win.transform, "homeButton");
        run.btn_HomeLose = Child(lose.transform, "homeButton");
        foreach (var home in new[] { run.btn_HomeWin, run.btn_HomeLose })
        {
            home.AddComponent<Canvas>();
            Button(home, run.Btn_HomeTut);
            Button(home, run.BackToMap);
        }
        foreach (var g in win.sequenceViewObjects) g.SetActive(false);
        win.newHighscoreIndicator.AddComponent<Image>();

        // The rescue offer, the first-clear gift and the pause panel: closed at start.
        var rescue = run.rescuePanel;
        Panel(rescue.gameObject);
        Button(Child(rescue.transform, "watchButton"), rescue.WatchAd);
        Button(Child(rescue.transform, "payButton"), rescue.PayForLife);
        var gift = run.firstTimePopup;
        gift.gameObject.SetActive(false);
        gift.giftEff.SetActive(false);
        Panel(gift.mainPanel.gameObject);
        Button(Child(gift.mainPanel.transform, "collectButton"), gift.Collect);
        var pause = run.pausePanel;
        Pause(run, pause.gameObject, pause.musicToggle, pause.soundToggle, pause.ToggleMusic, pause.ToggleSound, pause.OnUnview, run.BackToMap);
    }
}

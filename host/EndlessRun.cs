// The endless mode's scene parts as their scene files would lay them out (in place of the inspector links): the team screen (in Menu, and
// again in Endless for Replay) with its four slots and buttons; the Endless scene's start spot, HUD, end and pause popups with their buttons.
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using static SceneWiring;

static class EndlessRun
{
    /// <summary>The team screen: four slots, the plane list built from the PlaneItem prefab.</summary>
    public static SceneTable.Entry WithEndlessPrepare(this SceneTable.Entry e)
    {
        return e.Set("EndlessPrepareSceneController.members", 4).Set("EndlessPrepareSceneController.itemPrefab", "Prefabs/UI/PlaneItem");
    }

    /// <summary>The Endless scene: as MainPlay (start spot, coin and pop-text prefabs), plus its end popup, pause popup and team screen.</summary>
    public static SceneTable.Entry WithEndlessRun(this SceneTable.Entry e)
    {
        return e.WithEndlessPrepare().WithPlay("EndlessSceneController").Set("EndlessSceneController.itemPrefab", "Prefabs/UI/PlaneItem")
            .Then(WireRun);
    }

    /// <summary>The chase scene (Escape): as MainPlay, its stage the boss stage (it lasts until the boss falls); the chase meter of 20 s.</summary>
    public static SceneTable.Entry WithEscapeRun(this SceneTable.Entry e)
    {
        return e.Set("EscapeSceneController.levelData", "LevelData/Campaign/Campaign5").WithPlay("EscapeSceneController")
            .Then(() =>
            {
                var run = Object.FindObjectOfType<EscapeSceneController>();
                run.praiseText.gameObject.AddComponent<Text>();
                StartLayout(run, run.praiseText.gameObject, run.warnEnd);
                run.chaseSlider.maxValue = 20f;
            });
    }

    /// <summary>The team screen on its canvas: shown, it lists the planes (OnView); slot, play and reset buttons.</summary>
    public static void WirePrepare(UIController canvas)
    {
        var prepare = Object.FindObjectOfType<EndlessPrepareSceneController>();
        prepare.transform.SetParent(canvas.transform, false);
        canvas.OnShow.AddListener(prepare.OnView);
        for (int i = 0; i < prepare.members.Length; i++)
        {
            int slot = i;
            Button(prepare.members[i].gameObject, () => prepare.SelectMember(slot));
        }
        Button(prepare.playButton.gameObject, prepare.Play);
        Button(Child(prepare.transform, "resetButton"), prepare.Reset);
        prepare.supportToggle.isOn = false;
    }

    static void WireRun()
    {
        var run = Object.FindObjectOfType<EndlessSceneController>();
        run.praiseText.gameObject.AddComponent<Text>();
        StartLayout(run, run.waveText.gameObject, run.praiseText.gameObject);

        // The end popup: the scene's own panel with its UIController; x2 gold by video, Back to the menu, Replay (the team screen).
        var end = Object.FindObjectOfType<EndlessEndPopup>();
        Object.DestroyImmediate(run.endPanel.gameObject);
        run.endPanel = Panel(end.gameObject);
        run.endPanel.OnShow.AddListener(end.OnView);
        foreach (var g in end.sequenceViewObjects) g.SetActive(false);
        end.newHighscoreIndicator.AddComponent<Image>();
        Button(end.x2GoldButton.gameObject, end.ViewAd);
        Button(Child(end.transform, "backButton"), run.Back);
        Button(Child(end.transform, "replayButton"), run.Replay);

        // The pause popup: closed at start; its hide resumes time; music and sound toggles; resume and home buttons.
        var pause = run.pausePanel;
        Pause(run, pause.gameObject, pause.musicToggle, pause.soundToggle, pause.ToggleMusic, pause.ToggleSound, pause.OnUnview, run.Back);

        // The team screen for Replay, closed at start.
        Panel(run.prepareCanvas.gameObject);
        WirePrepare(run.prepareCanvas);
    }
}

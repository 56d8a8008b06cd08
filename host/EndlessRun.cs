// The endless mode's scene parts as their scene files would lay them out (in place of the inspector links): the team screen (in Menu, and
// again in Endless for Replay) with its four slots and buttons; the Endless scene's start spot, HUD, end and pause popups with their buttons.
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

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
        return e.WithEndlessPrepare().Set("EndlessSceneController.loadingPopupPrefab", "Prefabs/Popups/LoadingPopup")
            .Set("EndlessSceneController.itemPrefab", "Prefabs/UI/PlaneItem")
            .Set("GameController.goldBuff", "Prefabs/Items/Gold").Set("GameController.popText", "Prefabs/Items/PopText")
            .Set("PlayerController.startPosition", new Vector3(0, -3, 0)).Set("PlayerController.startPositionWithAI", new Vector3(1.2f, -3, 0))
            .Then(WireRun);
    }

    /// <summary>The chase scene (Escape): as MainPlay, its stage the boss stage (it lasts until the boss falls); the chase meter of 20 s.</summary>
    public static SceneTable.Entry WithEscapeRun(this SceneTable.Entry e)
    {
        return e.Set("EscapeSceneController.levelData", "LevelData/Campaign/Campaign5").Set("EscapeSceneController.loadingPopupPrefab", "Prefabs/Popups/LoadingPopup")
            .Set("GameController.goldBuff", "Prefabs/Items/Gold").Set("GameController.popText", "Prefabs/Items/PopText")
            .Set("PlayerController.startPosition", new Vector3(0, -3, 0)).Set("PlayerController.startPositionWithAI", new Vector3(1.2f, -3, 0))
            .Then(() =>
            {
                var run = Object.FindObjectOfType<EscapeSceneController>();
                var game = run.gameController;
                Object.DestroyImmediate(game.playerController.player.gameObject);   // set by code (the pooled plane), empty in the scene
                game.playerController.player = null;
                game.playerController.transform.position = new Vector3(0, -7, 0);
                game.background.gameObject.AddComponent<MeshRenderer>();
                run.praiseText.gameObject.AddComponent<Text>();
                foreach (var g in new[] { run.praiseText.gameObject, run.comboAnim.gameObject, run.allItemShopCanvas.gameObject, run.warnEnd,
                             game.warnBoss, game.cloudEff, game.playerController.alert, game.playerController.bombEff })
                    g.SetActive(false);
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
        var game = run.gameController;
        var player = game.playerController;
        player.transform.position = new Vector3(0, -7, 0);                 // the plane enters from below the screen
        Object.DestroyImmediate(player.player.gameObject);                 // set by code (the pooled plane), empty in the scene
        player.player = null;
        game.background.gameObject.AddComponent<MeshRenderer>();           // the scrolling background quad
        run.praiseText.gameObject.AddComponent<Text>();
        foreach (var g in new[] { run.waveText.gameObject, run.praiseText.gameObject, run.comboAnim.gameObject, run.allItemShopCanvas.gameObject,
                     game.warnBoss, game.cloudEff, player.alert, player.bombEff })
            g.SetActive(false);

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
        var pausePanel = Panel(pause.gameObject);
        pausePanel.OnHide.AddListener(pause.OnUnview);
        pause.musicToggle.onValueChanged.AddListener(pause.ToggleMusic);
        pause.soundToggle.onValueChanged.AddListener(pause.ToggleSound);
        Button(Child(pause.transform, "resumeButton"), pausePanel.Hide);
        Button(Child(pause.transform, "homeButton"), run.Back);
        run.popups.Add(pause.gameObject);                                  // the back key closes the pause panel (resume)

        // The team screen for Replay, closed at start.
        Panel(run.prepareCanvas.gameObject);
        WirePrepare(run.prepareCanvas);
    }

    /// <summary>A popup object with its UIController, closed; its show/hide animation in real time.</summary>
    static UIController Panel(GameObject go)
    {
        go.SetActive(false);
        var ui = go.GetComponent<UIController>() ?? go.AddComponent<UIController>();
        ui.showOnAwake = false;
        var shared = Resources.Load<RuntimeAnimatorController>("Animators/Popup");
        ui.TransitionAnimator.runtimeAnimatorController = new RuntimeAnimatorController { states = shared.states,
            behaviours = System.Array.ConvertAll(shared.behaviours, b => (StateMachineBehaviour)ScriptableObject.CreateInstance(b.GetType())) };
        ui.TransitionAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
        return ui;
    }

    static GameObject Child(Transform parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    static void Button(GameObject go, UnityEngine.Events.UnityAction onClick)
    {
        var b = go.GetComponent<Button>() ?? go.AddComponent<Button>();
        b.onClick.AddListener(onClick);
    }
}

// The MainPlay scene as its scene file would lay it out (in place of the inspector links): the player's start spot, the HUD objects the
// campaign writes to, the result/rescue/pause popups closed at start with their buttons and show/hide listeners, the background quad.
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

static class CampaignRun
{
    /// <summary>Scene values no code or data gives: the gold coin and pop-text prefabs, the loading overlay, where the plane flies in to.</summary>
    public static SceneTable.Entry WithCampaignRun(this SceneTable.Entry e)
    {
        return e.Set("CampaignSceneController.loadingPopupPrefab", "Prefabs/Popups/LoadingPopup")
            .Set("GameController.goldBuff", "Prefabs/Items/Gold").Set("GameController.popText", "Prefabs/Items/PopText")
            .Set("PlayerController.startPosition", new Vector3(0, -3, 0)).Set("PlayerController.startPositionWithAI", new Vector3(1.2f, -3, 0))
            .Then(Wire);
    }

    static void Wire()
    {
        var run = Object.FindObjectOfType<CampaignSceneController>();
        var game = run.gameController;
        var player = game.playerController;
        player.transform.position = new Vector3(0, -7, 0);                 // the plane enters from below the screen
        Object.DestroyImmediate(player.player.gameObject);                 // set by code (the pooled plane), empty in the scene
        player.player = null;
        game.background.gameObject.AddComponent<MeshRenderer>();           // the scrolling background quad
        run.praiseText.gameObject.AddComponent<Text>();                   // the praise label (shown over the play, its text set per combo)
        foreach (var g in new[] { run.loseText, run.winText, run.obj_PanelShadow, run.tutorial, run.levelCanvas.gameObject,
                     run.comboAnim.gameObject, run.allItemShopCanvas.gameObject, game.warnBoss, game.cloudEff, player.alert, player.bombEff })
            g.SetActive(false);
        run.levelPanel.transform.SetParent(run.levelCanvas.transform, false);
        run.levelPanel.playButton.onClick.AddListener(run.levelPanel.Play);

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
        var pausePanel = Panel(pause.gameObject);
        pausePanel.OnHide.AddListener(pause.OnUnview);
        pause.musicToggle.onValueChanged.AddListener(pause.ToggleMusic);
        pause.soundToggle.onValueChanged.AddListener(pause.ToggleSound);
        Button(Child(pause.transform, "resumeButton"), pausePanel.Hide);
        Button(Child(pause.transform, "homeButton"), run.BackToMap);
        run.popups.Add(pause.gameObject);                                  // the back key closes the pause panel (resume)
    }

    /// <summary>A popup object with its UIController, closed; shown by the campaign's Show calls, its show/hide animation in real time.</summary>
    static UIController Panel(GameObject go)
    {
        go.SetActive(false);
        var ui = go.GetComponent<UIController>() ?? go.AddComponent<UIController>();
        ui.showOnAwake = false;
        var shared = Resources.Load<RuntimeAnimatorController>("Animators/Popup");     // each animator gets its own state-machine behaviours, as in Unity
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

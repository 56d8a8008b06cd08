// What the scene wirings share (in place of the scene files' inspector links): the play scenes' start layout, popups, children, buttons.
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

static class SceneWiring
{
    /// <summary>A play scene's values no code or data gives: the loading overlay, the gold coin and pop-text prefabs, where the plane flies in to.</summary>
    public static SceneTable.Entry WithPlay(this SceneTable.Entry e, string controller)
    {
        return e.Set(controller + ".loadingPopupPrefab", "Prefabs/Popups/LoadingPopup")
            .Set("GameController.goldBuff", "Prefabs/Items/Gold").Set("GameController.popText", "Prefabs/Items/PopText")
            .Set("PlayerController.startPosition", new Vector3(0, -3, 0)).Set("PlayerController.startPositionWithAI", new Vector3(1.2f, -3, 0));
    }

    /// <summary>A play scene at start: the plane enters from below, the background quad, the HUD objects (and the given ones) closed, the skill button.</summary>
    public static void StartLayout(MainPlaySceneController run, params GameObject[] closed)
    {
        var game = run.gameController;
        var player = game.playerController;
        player.transform.position = new Vector3(0, -7, 0);                 // the plane enters from below the screen
        Object.DestroyImmediate(player.player.gameObject);                 // set by code (the pooled plane), empty in the scene
        player.player = null;
        game.background.gameObject.AddComponent<MeshRenderer>();           // the scrolling background quad
        foreach (var g in closed) g.SetActive(false);
        foreach (var g in new[] { run.comboAnim.gameObject, run.allItemShopCanvas.gameObject, game.warnBoss, game.cloudEff, player.alert, player.bombEff })
            g.SetActive(false);
        // The skill button (shown with a skill booster) launches the flying plane's special skill; its image is the fill.
        Button(player.skillButton.gameObject, player.LauchSpecialSkill);
    }

    /// <summary>A pause popup: closed at start; its hide resumes time; music and sound toggles; resume and home buttons; the back key closes it.</summary>
    public static void Pause(SceneController run, GameObject pause, Toggle music, Toggle sound, UnityEngine.Events.UnityAction<bool> toggleMusic,
        UnityEngine.Events.UnityAction<bool> toggleSound, UnityEngine.Events.UnityAction onUnview, UnityEngine.Events.UnityAction home)
    {
        var pausePanel = Panel(pause);
        pausePanel.OnHide.AddListener(onUnview);
        music.onValueChanged.AddListener(toggleMusic);
        sound.onValueChanged.AddListener(toggleSound);
        Button(Child(pause.transform, "resumeButton"), pausePanel.Hide);
        Button(Child(pause.transform, "homeButton"), home);
        run.popups.Add(pause);                                             // the back key closes the pause panel (resume)
    }

    /// <summary>A popup object with its UIController, closed; shown by the scene's Show calls, its show/hide animation in real time.</summary>
    public static UIController Panel(GameObject go)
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

    /// <summary>A level panel on its canvas (closed): the difficulty, play and close buttons, and the booster slots, whose buy buttons call buy (if any).</summary>
    public static void LevelPanelButtons(LevelPanel panel, UIController canvas, UnityEngine.Events.UnityAction<PreItem> buy)
    {
        panel.transform.SetParent(canvas.transform, false);
        canvas.gameObject.SetActive(false);
        Button(Child(canvas.transform, "closeButton"), canvas.Hide);
        for (int d = 0; d < 3; d++) { int diff = d; Button(new[] { panel.easyButton, panel.normalButton, panel.hardButton }[d].gameObject, () => panel.SelectDiff(diff)); }
        panel.playButton.onClick.AddListener(panel.Play);
        // Each stocked booster's slot: its stock, a buy button and the stock/select buttons that toggle it on and off.
        Booster(panel, panel.ammoPreItem, "Ammo", buy); Booster(panel, panel.healthPreItem, "Health", buy); Booster(panel, panel.skillPreItem, "Skill", buy);
        // The support booster has no stock: its slot toggles it, paid at play.
        var support = Resources.Load<PreItem>("PreItems/Support");
        Button(panel.supportPreItem.gameObject, () => panel.TogglePreItem(support));
    }

    static void Booster(LevelPanel panel, GameItem slot, string name, UnityEngine.Events.UnityAction<PreItem> buy)
    {
        var c = slot.gameObject.AddComponent<PreItemController>();
        c.item = Resources.Load<PreItem>("PreItems/" + name);
        c.itemImage = slot.itemImage;
        c.buyButton = Child(slot.transform, "buyButton").AddComponent<Button>();
        c.stockButton = Child(slot.transform, "stockButton").AddComponent<Button>();
        c.selectButton = Child(slot.transform, "selectButton").AddComponent<Button>();
        Child(c.stockButton.transform, "Text").AddComponent<Text>();
        if (buy != null) c.buyButton.onClick.AddListener(() => buy(c.item));
        c.stockButton.onClick.AddListener(() => { panel.TogglePreItem(c.item); c.UpdateButton(true); });
        c.selectButton.onClick.AddListener(() => { panel.TogglePreItem(c.item); c.UpdateButton(false); });
    }

    public static GameObject Child(Transform parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    public static void Button(GameObject go, UnityEngine.Events.UnityAction onClick)
    {
        var b = go.GetComponent<Button>() ?? go.AddComponent<Button>();
        b.onClick.AddListener(onClick);
    }
}

// The TryOut scene as its scene file would lay it out (in place of the inspector links): the stage it flies, the loading overlay, the prefabs
// and start spots the gameplay objects name, the plane entering from below, the HUD objects closed at start.
using UnityEngine;
using UnityEngine.StandIn;

static class TryOutScene
{
    public static SceneTable.Entry WithTryOut(this SceneTable.Entry e)
    {
        return e.Set("TryOutSceneController.loadingPopupPrefab", "Prefabs/Popups/LoadingPopup")
            .Set("TryOutSceneController.levelData", "LevelData/Campaign/Campaign1")     // the stage the try-out flies
            .Set("GameController.goldBuff", "Prefabs/Items/Gold").Set("GameController.popText", "Prefabs/Items/PopText")
            .Set("PlayerController.startPosition", new Vector3(0, -3, 0)).Set("PlayerController.startPositionWithAI", new Vector3(1.2f, -3, 0))
            .Then(Wire);
    }

    static void Wire()
    {
        var run = Object.FindObjectOfType<TryOutSceneController>();
        var game = run.gameController;
        var player = game.playerController;
        player.transform.position = new Vector3(0, -7, 0);                 // the plane enters from below the screen
        Object.DestroyImmediate(player.player.gameObject);                 // set by code (the pooled plane), empty in the scene
        player.player = null;
        game.background.gameObject.AddComponent<MeshRenderer>();           // the scrolling background quad
        foreach (var g in new[] { run.comboAnim.gameObject, run.allItemShopCanvas.gameObject, game.warnBoss, game.cloudEff, player.alert, player.bombEff })
            g.SetActive(false);
    }
}

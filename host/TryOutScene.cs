// The TryOut scene as its scene file would lay it out (in place of the inspector links): the stage it flies, the loading overlay, the prefabs
// and start spots the gameplay objects name, the plane entering from below, the HUD objects closed at start.
using UnityEngine;
using UnityEngine.StandIn;
using static SceneWiring;

static class TryOutScene
{
    public static SceneTable.Entry WithTryOut(this SceneTable.Entry e)
    {
        return e.WithPlay("TryOutSceneController")
            .Set("TryOutSceneController.levelData", "LevelData/Campaign/Campaign1")     // the stage the try-out flies
            .Then(() => StartLayout(Object.FindObjectOfType<TryOutSceneController>()));
    }
}

/*
 * Keeps a stack of enabled scene objects and logs a Google Analytics screen view whenever a new
 * top appears, either on push or when a pop uncovers an earlier scene. The list is created in
 * OnCreated, so pushes and pops depend on that having run.
 */
using System.Collections.Generic;

public class ScreenTracker : LazySingleton<ScreenTracker>
{
    public List<SceneObject> sceneObjects;

    public override void OnCreated()
    {
        base.OnCreated();
        sceneObjects = new List<SceneObject>();
    }

    public void PushScene(SceneObject sceneObject)
    {
        sceneObjects.Add(sceneObject);
        Singleton<GoogleAnalyticManager>.Instance.Analytics.LogScreen(new AppViewHitBuilder().SetScreenName(sceneObject.sceneName));
    }

    public void PopScene()
    {
        // Popping an empty stack is ignored.
        if (sceneObjects.Count < 1)
        {
            return;
        }
        // Removes the most recently pushed entry, whichever object was disabled.
        sceneObjects.RemoveAt(sceneObjects.Count - 1);
        // When the stack becomes empty, no screen is logged.
        if (sceneObjects.Count > 0)
        {
            var currentScene = sceneObjects[sceneObjects.Count - 1];
            Singleton<GoogleAnalyticManager>.Instance.Analytics.LogScreen(new AppViewHitBuilder().SetScreenName(currentScene.sceneName));
        }
    }
}

/*
 * Pushes itself onto the shared screen stack when enabled and pops the top entry when disabled.
 */
using UnityEngine;

public class SceneObject : MonoBehaviour
{
    public string sceneName;

    void OnEnable()
    {
        ScreenTracker.Instance.PushScene(this);
    }

    void OnDisable()
    {
        ScreenTracker.Instance.PopScene();
    }
}

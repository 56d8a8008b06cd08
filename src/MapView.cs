/*
 * Calls the scene controller's OnView each time this component becomes enabled.
 */
using UnityEngine;

public class MapView : MonoBehaviour
{
    public MapSceneController sceneController;
    void OnEnable()
    {
        sceneController.OnView();
    }
}

/*
 * Keeps the first instance in the static Instance, destroys later duplicates' objects, and keeps
 * the object across scene loads.
 */
using UnityEngine;

public class PlayerPrefsSingleton : MonoBehaviour {

    public static PlayerPrefsSingleton Instance = null;
    void Awake () {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }


}

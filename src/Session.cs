/*
 * Keeps a single Session object alive across scene loads; the first instance starts a Firebase
 * Remote Config fetch, and the callback activates the fetched values only if the fetch succeeded.
 */
using UnityEngine;
using Firebase.RemoteConfig;
public class Session : MonoBehaviour
{
    public ShopPackType[] popups;
    public int currentPopupIndex = 0;

    public static Session Instance = null;

    void Awake()
    {
        // The first Session to wake becomes the shared Instance, and any later copy destroys its
        // own GameObject.
        if (Instance == null)
        {


            Instance = this;


            FetchRemoteConfig();
        }
        else if (Instance != this)
        {

            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    void FetchRemoteConfig()
    {
        currentPopupIndex = 0;
        if (StageValidator.IsGooglePlayServicesAvailable())
        {
            // The TimeSpan is the cache expiration, so values cached within the last ten seconds
            // are reused.
            var fetchTask = FirebaseRemoteConfig.FetchAsync(new System.TimeSpan(0, 0, 10));
            // ContinueWith runs the callback when the task ends, whether it failed or not, so the
            // callback reads the fetch status itself.
            fetchTask.ContinueWith(OnRemoteConfigFetched);

        }
    }

    void OnRemoteConfigFetched(System.Threading.Tasks.Task fetchTask) {
        
        ConfigInfo info = FirebaseRemoteConfig.Info;

        // Any status other than Success leaves the values that were already active unchanged.
        switch (info.LastFetchStatus) {
            case LastFetchStatus.Success:

                FirebaseRemoteConfig.ActivateFetched();

                break;
        }

    }
}

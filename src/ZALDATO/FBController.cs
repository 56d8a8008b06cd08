/*
 * Starts Facebook SDK initialization on Awake unless it is already done; the init callback checks
 * for an existing login and, if one is found, calls the login-complete handler, which only logs.
 */
using Facebook.Unity;
using UnityEngine;

namespace ZALDATO
{
    public class FBController : MonoBehaviour
    {
        private void Awake()
        {
            if (!FB.IsInitialized)
            {
                // Login state is read in the callback, which runs after initialization finishes.
                FB.Init(InitCallback);
            }
        }
        private void Start()
        {
        }
        private void Update()
        {
        }
        private static void InitCallback()
        {
            Debug.Log("InitCallback");
            if (FB.IsLoggedIn)
            {
                Debug.Log("Already logged in");
                OnLoginComplete();
            }
        }
        private static void OnLoginComplete()
        {
            Debug.Log("OnLoginComplete___________");
            if (!FB.IsLoggedIn)
            {
                return;
            }
        }
    }
}

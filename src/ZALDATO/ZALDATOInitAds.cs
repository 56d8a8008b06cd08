/*
 * Runs as a persistent Unity component that sets up ad-related state and drives ad rotation. Awake
 * keeps the object alive across scene loads and notifies the Android native layer of the open
 * time, and Start hands Unity an iterator object to run as the startup coroutine. Each frame,
 * Update advances shared static indexes in ZALDATOData so that interstitial and banner entries
 * take turns on separate timers. The private iterator factories and the check-update raisers share
 * the same few iterator types and the single static acCheckUpdate callback. On Android with
 * network access, device details can be read through a native helper and stored as
 * ZALDATOData.deviceID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using LitJson;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace ZALDATO
{
    public partial class ZALDATOInitAds : MonoBehaviour
    {
        public GameObject zaldato;
        
        /// <summary>
        /// Ad unit identifiers per network, set as public serialized fields in the Unity inspector;
        /// nothing in this part of the class reads them.
        /// </summary>
        public string admobBannerID;
        public string admobInterstitialID;
        public string admobVideoID;
        
        public string facebookBannerID;
        public string facebookInterstitialID;
        
        public string unityID;
        public string GameID;
        public string GamePackage;

        
        /// <summary>
        /// Banner object and layout flags: orientation and whether the banner sits at the bottom of
        /// the screen.
        /// </summary>
        public GameObject gBanner;
        public bool isPortrait;
        public bool isShowBannerBottom;
        
        

        /// <summary>
        /// Icon objects set in the inspector; nothing in this part of the class uses them.
        /// </summary>
        public GameObject[] gIcons ;

     
        /// <summary>
        /// Seconds accumulated since the last rotation step, one per list. Update adds
        /// Time.deltaTime and resets to zero when the matching delay in ZALDATOData is reached.
        /// </summary>
        private float interstitialTimer;
        private float bannerTimer;
        
        
        #region Actions

        /// <summary>
        /// Static, so every instance and any outside subscriber share one callback per event. The
        /// raisers below invoke acCheckUpdate without a null check, so a handler must be assigned
        /// before any of them runs.
        /// </summary>
        public static System.Action acCheckUpdate;
        public static Action acFinish;
        public static Action acFinishLoadIcon;
        #endregion

        /// <summary>
        /// Created with the component, so each instance has its own helper.
        /// </summary>
        private NetworkHolder initHelper = new NetworkHolder();

        /// <summary>
        /// Every RaiseCheckUpdate method does the same thing, invoking the shared acCheckUpdate
        /// delegate. The suffix only tells the call sites apart.
        /// </summary>
        private void RaiseCheckUpdateOnStart()
        {

            acCheckUpdate();
        }

        private void RaiseCheckUpdateOnReady()
        {

            acCheckUpdate();
        }

        private void RaiseCheckUpdateOnRetry()
        {

            acCheckUpdate();
        }

        private void RaiseCheckUpdateOnTimeout()
        {

            acCheckUpdate();
        }

        private void RaiseCheckUpdateOnConnect()
        {

            acCheckUpdate();
        }

        private void RaiseCheckUpdateOnLoad()
        {

            acCheckUpdate();
        }

        private void RaiseCheckUpdateOnFocus()
        {

            acCheckUpdate();
        }

        private void RaiseCheckUpdateOnPause()
        {

            acCheckUpdate();
        }

        private void RaiseCheckUpdateOnSuccess()
        {

            acCheckUpdate();
        }

        private void RaiseCheckUpdateOnResume()
        {

            acCheckUpdate();
        }

        /// <summary>
        /// Persisting the object across scene loads keeps the rotation timers and the started
        /// coroutine alive when scenes change. The native open-time call happens here, before
        /// Start.
        /// </summary>
        private void Awake()
        {
            	
            DontDestroyOnLoad(this);
            UpdateNativeOpenTime();
        }	

        /// <summary>
        /// Unity runs the IEnumerator returned by Start as a coroutine. Each call builds a new
        /// InitAdsCoroutine bound to this component, so its iteration state is never shared.
        /// </summary>
        [DebuggerHidden]
        private IEnumerator Start()
        {
            return new InitAdsCoroutine
            {
                Owner = this
            };
        }
	
	
        private void Update()
        {


            // Rotation runs only once the interstitial list exists. Until then the timer does not
            // accumulate.
            if (ZALDATOData.lstInter != null)
            {

                interstitialTimer += Time.deltaTime;
                if (interstitialTimer >= ZALDATOData.timeInterstitialDelay)
                {

                    // Advances while a next entry exists and wraps to 0 otherwise. For example,
                    // with Count 3 and a 30-second delay, the index goes 0, 1, 2, 0, changing once
                    // every 30 seconds.
                    if (ZALDATOData.indexInter < ZALDATOData.lstInter.Count - 1)
                    {

                        ZALDATOData.indexInter++;
                        interstitialTimer = 0.0f;
                    }
                    else if (ZALDATOData.indexInter >= ZALDATOData.lstInter.Count - 1)
                    {

                        // With an empty list, Count - 1 is -1, so this branch runs and the index
                        // stays at 0 rather than growing.
                        ZALDATOData.indexInter = 0;
                        interstitialTimer = 0.0f;
                    }

                
                }

            }

            // Banner rotation mirrors the interstitial logic but keeps its own timer and delay.
            // The two cycles therefore run independently and can have different lengths.
            if (ZALDATOData.lstBanner != null)
            {


                bannerTimer += Time.deltaTime;

                if (bannerTimer >= ZALDATOData.timeBannerDelay)
                {

                    // For example, with Count 2 the index alternates 0, 1, 0 every timeBannerDelay
                    // seconds.
                    if (ZALDATOData.indexBanner < ZALDATOData.lstBanner.Count - 1)
                    {

                        ZALDATOData.indexBanner++;
                        bannerTimer = 0.0f; //set back to 0
                    }
                    else if (ZALDATOData.indexBanner >= ZALDATOData.lstBanner.Count - 1)
                    {

                        ZALDATOData.indexBanner = 0;
                        bannerTimer = 0.0f; //set back to 0
                    }


                }
            }

        }

        /// <summary>
        /// Each CheckUpdate factory returns a fresh CheckUpdateRoutine bound to this component.
        /// They differ only in name, and each result has its own iteration state when started as a
        /// coroutine.
        /// </summary>
        [DebuggerHidden]
        private IEnumerator CheckUpdateLoop()
        {
            return new CheckUpdateRoutine
            {
                Owner = this
            };
        }

        [DebuggerHidden]
        private IEnumerator CheckUpdateStart()
        {
            return new CheckUpdateRoutine
            {
                Owner = this
            };
        }

        [DebuggerHidden]
        private IEnumerator CheckUpdateDelay()
        {
            return new CheckUpdateRoutine
            {
                Owner = this
            };
        }

        [DebuggerHidden]
        private IEnumerator CheckUpdatePoll()
        {
            return new CheckUpdateRoutine
            {
                Owner = this
            };
        }

        [DebuggerHidden]
        private IEnumerator CheckUpdateRetry()
        {
            return new CheckUpdateRoutine
            {
                Owner = this
            };
        }

        [DebuggerHidden]
        private IEnumerator CheckUpdateBackoff()
        {
            return new CheckUpdateRoutine
            {
                Owner = this
            };
        }

        /// <summary>
        /// Each LoadGameIcons variant wraps the given item list in a new ImageCacheIterator. The
        /// list is handed over as-is, so changes the caller makes to it later are visible to the
        /// iterator.
        /// </summary>
        [DebuggerHidden]
        private IEnumerator LoadGameIconsRoutine(List<GameItem> items)
        {
            return new ImageCacheIterator
            {
                Items = items
            };
        }

        [DebuggerHidden]
        private IEnumerator LoadGameIconsRetry(List<GameItem> items)
        {
            return new ImageCacheIterator
            {
                Items = items
            };
        }

        [DebuggerHidden]
        private IEnumerator LoadGameIconsBatch(List<GameItem> items)
        {
            return new ImageCacheIterator
            {
                Items = items
            };
        }

        [DebuggerHidden]
        private IEnumerator LoadGameIconsQueue(List<GameItem> items)
        {
            return new ImageCacheIterator
            {
                Items = items
            };
        }

        [DebuggerHidden]
        private IEnumerator LoadGameIconsAsync(List<GameItem> items)
        {
            return new ImageCacheIterator
            {
                Items = items
            };
        }

        [DebuggerHidden]
        private IEnumerator LoadGameIconsOnDemand(List<GameItem> items)
        {
            return new ImageCacheIterator
            {
                Items = items
            };
        }

        [DebuggerHidden]
        private IEnumerator LoadGameIconsSequential(List<GameItem> items)
        {
            return new ImageCacheIterator
            {
                Items = items
            };
        }

        [DebuggerHidden]
        private IEnumerator LoadGameIconsPaged(List<GameItem> items)
        {
            return new ImageCacheIterator
            {
                Items = items
            };
        }

        [DebuggerHidden]
        private IEnumerator LoadGameIconsCached2(List<GameItem> items)
        {
            return new ImageCacheIterator
            {
                Items = items
            };
        }

        [DebuggerHidden]
        private IEnumerator LoadGameIconsFallback(List<GameItem> items)
        {
            return new ImageCacheIterator
            {
                Items = items
            };
        }

        [DebuggerHidden]
        private IEnumerator LoadGameIconsRefresh(List<GameItem> items)
        {
            return new ImageCacheIterator
            {
                Items = items
            };
        }

        /// <summary>
        /// Same construction as Start: a new InitAdsCoroutine owned by this component.
        /// </summary>
        [DebuggerHidden]
        private IEnumerator RunStartupSequence()
        {
            return new InitAdsCoroutine
            {
                Owner = this
            };
        }

        [DebuggerHidden]
        private IEnumerator RunStartupDelay()
        {
            return new InitAdsCoroutine
            {
                Owner = this
            };
        }

        [DebuggerHidden]
        private IEnumerator RunStartupWait()
        {
            return new InitAdsCoroutine
            {
                Owner = this
            };
        }

        [DebuggerHidden]
        private IEnumerator RunStartupRetry()
        {
            return new InitAdsCoroutine
            {
                Owner = this
            };
        }

        [DebuggerHidden]
        private IEnumerator RunStartupPoll()
        {
            return new InitAdsCoroutine
            {
                Owner = this
            };
        }

        /// <summary>
        /// Every WaitFor factory returns a new ImageCacheLoader bound to this component, whatever
        /// report its name mentions.
        /// </summary>
        [DebuggerHidden]
        private IEnumerator WaitForBannerReport()
        {
            return new ImageCacheLoader
            {
                Owner = this
            };
        }

        [DebuggerHidden]
        private IEnumerator WaitForInterstitialReport()
        {
            return new ImageCacheLoader
            {
                Owner = this
            };
        }

        [DebuggerHidden]
        private IEnumerator WaitForRewardReport()
        {
            return new ImageCacheLoader
            {
                Owner = this
            };
        }

        [DebuggerHidden]
        private IEnumerator WaitForVideoReport()
        {
            return new ImageCacheLoader
            {
                Owner = this
            };
        }

        [DebuggerHidden]
        private IEnumerator WaitForSplashReport()
        {
            return new ImageCacheLoader
            {
                Owner = this
            };
        }

        [DebuggerHidden]
        private IEnumerator WaitForLoginReport()
        {
            return new ImageCacheLoader
            {
                Owner = this
            };
        }

        [DebuggerHidden]
        private IEnumerator WaitForTimerReport()
        {
            return new ImageCacheLoader
            {
                Owner = this
            };
        }

        [DebuggerHidden]
        private IEnumerator WaitForOfferReport()
        {
            return new ImageCacheLoader
            {
                Owner = this
            };
        }

        [DebuggerHidden]
        private IEnumerator WaitForConsentReport()
        {
            return new ImageCacheLoader
            {
                Owner = this
            };
        }

        [DebuggerHidden]
        private IEnumerator WaitForAdSlotReport()
        {
            return new ImageCacheLoader
            {
                Owner = this
            };
        }

        [DebuggerHidden]
        private IEnumerator WaitForNetworkReport()
        {
            return new ImageCacheLoader
            {
                Owner = this
            };
        }

        /// <summary>
        /// Does nothing when the device reports no network reachability. It also does nothing on
        /// platforms other than Android, because the iPhone branch is empty.
        /// </summary>
        private void ReadDeviceInfoFromAndroid()
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    // The current activity is read from Unity's player class, the standard route
                    // to the Android Context from Unity.
                    AndroidJavaClass androidJavaClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
                    // Creates the native helper with no constructor arguments.
                    AndroidJavaObject androidJavaObject2 = new AndroidJavaObject ("broadcast.zaldato.com.imobroadcast.MainActivity", new object[0]);
                    // The activity is passed to setContext before any getter is called, so the
                    // getters that follow run after the helper has received it.
                    androidJavaObject2.Call("setContext", new object[]
                    {
                        androidJavaObject
                    });
                    // The version code and referrer are read into locals; only the phoneInfo
                    // result is parsed further.
                    int num = androidJavaObject2.Call<int>("zaldatoGetVersionCode", new object[0]);
                    string text = androidJavaObject2.Call<string>("zaldatoGetReferrer", new object[0]);
                    string text2 = androidJavaObject2.Call<string>("phoneInfo", new object[0]);
                    ProfileRecord profileRecord = new ProfileRecord();
                    // phoneInfo is expected to return a JSON object string. Each listed key is
                    // copied into a separately named text slot of ProfileRecord.
                    JSONNode jSONNode =JSON.Parse(text2);
                    profileRecord.TextEight = jSONNode["appVersion"];
                    profileRecord.TextFour = jSONNode["imei"];
                    profileRecord.TextSix = jSONNode["manufacturer"];
                    profileRecord.TextFive = jSONNode["model"];
                    profileRecord.TextThree = jSONNode["phone"];
                    profileRecord.TextSeven = jSONNode["sdk"];
                    // Only the "imei" field leaves this method, as ZALDATOData.deviceID. The
                    // other fields live only in the local record.
                    ZALDATOData.deviceID = profileRecord.TextFour;
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                }
            }
        }

        /// <summary>
        /// Runs from Awake on Android only. Other platforms skip it entirely.
        /// </summary>
        private void UpdateNativeOpenTime()
        {
            // Passes the current activity to the static native method updateOpenTime. No result is
            // read back.
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass androidJavaClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
                AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaClass androidJavaClass2 = new AndroidJavaClass ("com.lorralix.litesdk.LiteSDK");
                androidJavaClass2.CallStatic("updateOpenTime", new object[]
                {
					androidJavaObject
                });
            }
        }
    }
}

/*
 * Loads an Audience Network native ad when the component starts and registers an object, plus an
 * optional button, for impression tracking. A load callback sets the flag read by IsAdLoaded and
 * starts coroutines that fetch the cover and icon images. The failure, impression and click
 * callbacks only log. The latest ad is disposed on destroy.
 */
using UnityEngine;
using AudienceNetwork;
using UnityEngine.UI;

public class AdManager : MonoBehaviour
{
    public NativeAd nativeAd;
    public GameObject targetAdObject;
    public Button targetButton;
    /// <summary>
    /// Set to true only by the load callback.
    /// </summary>
    bool beLoaded;

    void Start()
    {
        beLoaded = false;
        LoadAd();
    }

    public void LoadAd()
    {
        NativeAd loacalNativeAd = new NativeAd("YOUR_PLACEMENT_ID");
        nativeAd = loacalNativeAd;

        // Unity's object truth test also treats destroyed objects as missing, so this falls back
        // to registering this component's own GameObject.
        if (targetAdObject)
        {
            if(targetButton)
                loacalNativeAd.RegisterGameObjectForImpression(targetAdObject, targetButton);
            else
                loacalNativeAd.RegisterGameObjectForImpression(targetAdObject);
        }
        else
        {
            loacalNativeAd.RegisterGameObjectForImpression(
                gameObject);
        }

        loacalNativeAd.NativeAdDidLoad = (delegate

        {
            beLoaded = true;
            Debug.Log("Native ad loaded.");
            Debug.Log("Loading images...");
            // These coroutines belong to this component, so they stop if it is disabled or
            // destroyed.
            StartCoroutine(loacalNativeAd.LoadCoverImage(loacalNativeAd.CoverImageURL));
            StartCoroutine(loacalNativeAd.LoadIconImage(loacalNativeAd.IconImageURL));
            Debug.Log("Images loaded.");
        });
        loacalNativeAd.NativeAdDidFailWithError = OnNativeAdFailed;
        loacalNativeAd.NativeAdWillLogImpression = OnNativeAdImpression;
        loacalNativeAd.NativeAdDidClick = OnNativeAdClicked;

        loacalNativeAd.LoadAd();

        Debug.Log("Native ad loading...");
    }

    public bool IsAdLoaded()
    {
        return beLoaded;
    }

    void OnDestroy()
    {
        // Each LoadAd call replaces nativeAd, so only the most recent ad is disposed here.
        if (nativeAd)
            nativeAd.Dispose();
        Debug.Log("NativeAdTest was destroyed!");
    }

    private static void OnNativeAdFailed(string errorCode)
    {
        Debug.Log("Native ad failed to load with error: " + errorCode);
    }

    private static void OnNativeAdImpression()
    {
        Debug.Log("Native ad logged impression.");
    }

    private static void OnNativeAdClicked()
    {
        Debug.Log("Native ad clicked.");
    }
}

using UnityEngine;
using UnityEngine.UI;

using System;
using Facebook.Unity;

public class SettingsPopup : MonoBehaviour {

    public UIToggle musicButton;

    public UIToggle soundButton;

    public Dropdown languageButton;

    static FacebookDelegate<IShareResult> shareCallback;
    static InitDelegate initCallback;
    static FacebookDelegate<IShareResult> initShareCallback;

    public void ShareFB()
    {
        if (FB.IsInitialized)
        {
#if UNITY_IOS || UNITY_ANDROID

            Uri storeUri = new Uri("https://play.google.com/store/apps/details?id=com.example.game");
            shareCallback = shareCallback ?? new FacebookDelegate<IShareResult>(OnShareResult);
            FB.ShareLink(
                storeUri,
                null,
                null,
                null,
                shareCallback);
#else
		Debug.Log("Share dialog not supported on this platform.");
#endif
        }
        else
        {
            initCallback = initCallback ?? new InitDelegate(OnFacebookInitialized);

            FB.Init(
                initCallback,
                null,
                null);
        }
    }

    private static void OnFacebookInitialized()
    {
        Uri storeUri = new Uri("https://play.google.com/store/apps/details?id=com.example.game");
        initShareCallback = initShareCallback ?? new FacebookDelegate<IShareResult>(OnInitShareResult);
        FB.ShareLink(
            storeUri,
            null,
            null,
            null,
            initShareCallback);
    }

    private static void OnShareResult(IShareResult result)
    {
        LazySingleton<AnalyticsEventLogger>.Instance.LogShareSimple("game_store_url");
    }

    private static void OnInitShareResult(IShareResult result)
    {
        LazySingleton<AnalyticsEventLogger>.Instance.LogShareSimple("game_store_url");
    }

    public void ToggleMusic(bool valOn)
    {
        PlayerProgress.DisableMusic = !valOn;

        LazySingleton<AnalyticsEventLogger>.Instance.LogButtonEvent("Music " + (valOn ? "OFF" : "ON") + " Button", "Settings Screen");
    }

    public void ToggleSound(bool valOn)
    {
        PlayerProgress.DisableSound = !valOn;

        LazySingleton<AnalyticsEventLogger>.Instance.LogButtonEvent("Sound " + (valOn ? "OFF" : "ON") + " Button", "Settings Screen");
    }

    //Get value for each button
    private void OnEnable()
    {
        this.musicButton.SetSelected(!PlayerProgress.DisableMusic);
        this.soundButton.SetSelected(!PlayerProgress.DisableSound);
    }
}

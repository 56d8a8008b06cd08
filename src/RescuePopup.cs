/*
 * A timed continue offer that lets the player resume by watching a rewarded video or paying two
 * diamonds, and calls the cancel callback when its countdown runs out. Show stores both callbacks,
 * sets the timer to 5 and reveals the popup, and enabling it subscribes to the ad events and
 * starts the countdown coroutine. The _isShown flag marks an ad or payment in progress: it blocks
 * both actions and freezes the countdown, as does the pause flag. Both success paths hide the
 * popup before calling the continue callback.
 */
using System.Collections;
using I2.Loc;
using DG.Tweening;
using ZALDATO;
using UnityEngine;
using UnityEngine.UI;

public class RescuePopup : MonoBehaviour {
    public SceneController sceneController;
    public Text timeText;
    private System.Action _continueCallback;
    private System.Action _cancelCallback;
    /// <summary>
    /// True while a video or payment request is pending; cleared on reward, on failure, or when the
    /// error popup is dismissed.
    /// </summary>
    private bool _isShown;
    /// <summary>
    /// Set once the timer drops below 0.5, after which WatchAd and PayForLife return at once.
    /// </summary>
    private bool _isVisible;
    private bool _isPaused;
    private float _timeLeft;

    private void OnEnable() {
        ZALDATOScripts.THIS.RewardGranted += OnViewComplete;
        ZALDATOScripts.THIS.VideoClosed += OnVideoError;
        
        // Show sets TimeLeft before activating the object, so this countdown starts from 5.
        StartCoroutine(OnAppear());
    }

    private void OnDisable() {
        ZALDATOScripts.THIS.RewardGranted -= OnViewComplete;
        ZALDATOScripts.THIS.VideoClosed -= OnVideoError;
    }

    private void OnViewComplete() {
        UIController g = gameObject.GetComponent<UIController>();
        if (g) 
            g.Hide();
        else 
            gameObject.SetActive(false);

        _isShown = false;
        LazySingleton<AnalyticsEventLogger>.Instance.LogWishlistFbEvent();
        _continueCallback();
    }

    private void OnVideoError(ZALDATOScripts.AdType adType, string message) {
        if (adType != ZALDATOScripts.AdType.VIDEO)
            return;

        InfoPopup inst = Instantiate(SingletonScriptableObject<DataManager>.Instance.infoPopupPrefab);
        // Dismissing the error popup clears _isShown, letting the countdown resume and the buttons
        // respond again.
        inst.Show(string.Empty, 
            message, 
            null, string.Empty, 
            () => { _isShown = false; }, 
            false);
    }

    private void OnVideoError(ZALDATOScripts.AdNotice arg1) {
        string errorMsg = string.Empty;
        // Unlisted notices fall back to the general error text.
        switch (arg1) {
            case ZALDATOScripts.AdNotice.NO_CONNECTION:
                errorMsg = ScriptLocalization.no_internet;
                break;
            case ZALDATOScripts.AdNotice.SKIP_BY_USER:
                errorMsg = ScriptLocalization.video_skip;
                break;
            case ZALDATOScripts.AdNotice.VIDEO_NOT_AVAIABLE:
                errorMsg = ScriptLocalization.video_unavailable;
                break;
            default:
                errorMsg = ScriptLocalization.general_error;
                break;
        }
        
        InfoPopup inst = Instantiate(SingletonScriptableObject<DataManager>.Instance.infoPopupPrefab);
        inst.Show(string.Empty, 
            errorMsg, 
            null, string.Empty, 
            () => { _isShown = false; }, 
            false);
    }

    private float TimeLeft {
        get => _timeLeft;
        set {
            _timeLeft = value;
            // The F0 format rounds, so 4.6 displays as "5" and 0.4 as "0".
            timeText.text = _timeLeft.ToString("F0");
        }
    }

    public void Show(System.Action cbNo, System.Action cbYes) {
        _continueCallback = cbYes;
        _cancelCallback = cbNo;

        TimeLeft = 5;
        _isVisible = false;
        
        UIController g = gameObject.GetComponent<UIController>();
        if(g) g.Show();
        else gameObject.SetActive(true);
    }

    public void OnVisionChange(bool analytics) {
        _isPaused = analytics;
    }

    private IEnumerator OnAppear() {
        while (TimeLeft > 0) {
            yield return new WaitWhile(() => _isShown || _isPaused);

            // Each 0.1 second real-time tick takes 0.1 off, giving about five seconds of unpaused
            // time; real-time waits ignore Time.timeScale.
            TimeLeft -= 0.1f;
            if (TimeLeft < 0.5f) _isVisible = true;

            yield return new WaitForSecondsRealtime(0.1f);
        }

        // If a request or pause is active when time runs out, hiding and cancelling wait until it
        // ends.
        yield return new WaitWhile(() => _isShown || _isPaused);

        UIController ui = gameObject.GetComponent<UIController>();
        if (ui) 
            ui.Hide();
        else 
            gameObject.SetActive(false);
        
        yield return new WaitForSecondsRealtime(0.1f);
        _cancelCallback();
    }
    
    public void WatchAd() {
        lock (this) {
            // Rejects repeat taps while a request is pending and once the timer is nearly over.
            if (_isShown || _isVisible)
                return;
            _isShown = true;

            ZALDATOScripts.THIS.ShowVideoReward();
        }
    }

    public void PayForLife() {
        lock (this) {
            if (_isVisible || _isShown)
                return;
            _isShown = true;
            
            // The fixed price of a revive is two diamonds.
            GameCurrency instantCost = new GameCurrency(CurrencyType.Diamond, 2);

            CurrencyGate.EnsureCurrencyAvailable(instantCost.type, instantCost.value, sceneController, success => {
                if (success) {
                    // Runs only after the gate reports success; the cost is applied with a factor
                    // of -1 and logged as a revive spend.
                    PlayerProgress.AddCurrency(instantCost, -1);
                    LazySingleton<AnalyticsEventLogger>.Instance.LogSpendCreditsEvent("revive", instantCost.type.ToString(), instantCost.value);

                    UIController g = gameObject.GetComponent<UIController>();
                    if (g) 
                        g.Hide();
                    else 
                        gameObject.SetActive(false);
                    
                    _isShown = false;
                    _continueCallback();
                }
                else {
                    // On failure only the busy flag is cleared, so the countdown resumes and the
                    // offer stays open.
                    _isShown = false;
                }
            });
        }
    }
}

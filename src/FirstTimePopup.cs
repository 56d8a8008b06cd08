/*
 * Shows a one-time currency gift. Show fills in the icon and amount, then starts a coroutine that
 * plays the gift effect and opens the main panel 2.5 real-time seconds later. Collect grants the
 * stored currency, runs the optional callback and hides the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FirstTimePopup : MonoBehaviour
{
    public GameObject giftEff;
    public UIController mainPanel;
    public Image currencyImage;
    public Text giftValue;
    GameCurrency gameCurrency;
    System.Action callback;

    public void Show(GameCurrency gameCurrency, System.Action callback = null)
    {
        gameObject.SetActive(true);
        this.gameCurrency = gameCurrency;
        this.callback = callback;
        currencyImage.sprite = SingletonScriptableObject<DataManager>.Instance.currencySprites[gameCurrency.type];
        giftValue.text = StageValidator.ToWholeNumberString(gameCurrency.value);
        StartCoroutine(ShowEffects());
    }
    IEnumerator ShowEffects()
    {
        giftEff.SetActive(true);
        // A realtime wait, so the delay still passes when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(2.5f);

        mainPanel.gameObject.SetActive(true);
        mainPanel.Show();
    }

    public void Collect()
    {
        // Grants the currency that Show stored, so Show must run before Collect.
        PlayerProgress.AddCurrency(gameCurrency, 1);
        if (callback != null)
        {
            callback();
        }
        gameObject.SetActive(false);
    }
}

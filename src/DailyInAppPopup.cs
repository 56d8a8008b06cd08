/*
 * Shows a one-time offer popup when the player lacks a currency. Show fills the text, image and
 * price from that currency's package and wires the purchase, failure and done buttons, each of
 * which calls onComplete and hides the panel. Hiding publishes a hide event and destroys this
 * popup's object.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class DailyInAppPopup : MonoBehaviour
{
    [SerializeField] private Text descriptionText;
    [SerializeField] private Image thumbImage;
    [SerializeField] private Text numberText;
    [SerializeField] private Text priceText;
    [SerializeField] private IAPButton iapButton;
    [SerializeField] private Button doneButton;
    public UIController panel;
    
    [SerializeField]
    private InAppPackageAsType packages;

    public void Show(CurrencyType currencyType, int requiredAmount, Action<bool> onComplete)
    {
        // A currency type other than these three leaves the description text as it was.
        switch (currencyType)
        {
            case CurrencyType.Gold:
                descriptionText.text =  I2.Loc.ScriptLocalization.first_not_enough_coin;
                break;
            case CurrencyType.Diamond:
                descriptionText.text =  I2.Loc.ScriptLocalization.first_not_enough_gem;
                break;
            case CurrencyType.Energy:
                descriptionText.text =  I2.Loc.ScriptLocalization.first_not_enough_energy;
                break;
        }
        var package = packages[currencyType];
        thumbImage.sprite = package.thumbnail;
        numberText.text = StageValidator.ToWholeNumberString(package.value);
        priceText.text = package.price;
        iapButton.productId = package.productId;
        iapButton.onPurchaseComplete.AddListener(delegate (Product product) {
            // Credits the bought package's amount in the same currency, then compares the new
            // balance with requiredAmount.
            PlayerProgress.AddCurrency(new GameCurrency(currencyType, package.value),  1);
            // Example: with requiredAmount 500 and a balance of 450 after the credit, onComplete
            // gets false even though the purchase succeeded.
            if (PlayerProgress.GetCurrency(currencyType) < requiredAmount)
            {
                onComplete(false);
            }
            else
            {
                onComplete(true);
            }
            panel.Hide();
        });
        iapButton.onPurchaseFailed.AddListener(delegate(Product product, PurchaseFailureReason reason)
        {
            onComplete(false);
            panel.Hide();
        });
        doneButton.onClick.AddListener(delegate
        {
            onComplete(false);
            panel.Hide();
        });
        // Runs whichever outcome hid the panel, so the hide event is published once for each Show
        // call.
        panel.OnHide.AddListener(delegate
        {
            LazySingleton<EventBus>.Instance.Publish(GameEvent.OnNewPopupHide, panel.gameObject);
            Object.Destroy(gameObject);
        });
        panel.Show();
        LazySingleton<EventBus>.Instance.Publish(GameEvent.OnNewPopupShow, panel.gameObject);
    }
}

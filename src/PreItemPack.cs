/*
 * Shows one bundle of a pre-item, priced at the unit price times quantity, and sells it.
 * UpdateView must run before BuyItem, which reads the stored item. The purchase deducts currency,
 * logs the spend and raises the matching player counter only when CurrencyGate's callback reports
 * enough.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreItemPack : MonoBehaviour
{

    public int quantity;
    public Image image;
    public MyButton buyButton;
    public SceneController sceneController;
    private PreItem currentItem;

    public void UpdateView (PreItem item )
    {
        currentItem = item;
        image.sprite = SingletonScriptableObject<DataManager>.Instance.preitemSprites [item.type];
        // Example: a unit price of 50 with a quantity of 3 shows 150; BuyItem recomputes the same
        // total.
        int num = item.price.value * quantity;
        buyButton.mainText.text = StageValidator.ToWholeNumberString (num);
        buyButton.leftImage.sprite = SingletonScriptableObject<DataManager>.Instance.currencySprites [item.price.type];
    }

    public void BuyItem ()
    {
        GameCurrency price = new GameCurrency (currentItem.price.type, currentItem.price.value * quantity);
        CurrencyGate.EnsureCurrencyAvailable (price.type, price.value, sceneController, (bool isEnough) =>
        {
            if (isEnough)
            {
                PlayerProgress.AddCurrency (price, -1);
                LazySingleton<AnalyticsEventLogger>.Instance.LogSpendCreditsEvent ("buy_pre_item", price.type.ToString (), price.value);
                // Categories other than these three raise no counter.
                switch (currentItem.type)
                {
                    case UpgradeCategory.Damange:
                        // Each counter grows by the pack's quantity, not by one.
                        PlayerProgress.PlayerPreItemAmmo += quantity;
                        break;
                    case UpgradeCategory.Health:
                        PlayerProgress.PlayerPreItemHealth += quantity;
                        break;
                    case UpgradeCategory.Skill:
                        PlayerProgress.PlayerPreItemSkill += quantity;
                        break;
                }
            }
        });
    }
}

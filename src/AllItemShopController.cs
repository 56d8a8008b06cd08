using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using I2.Loc;

public class AllItemShopController : MonoBehaviour
{
    /// <summary>
    /// Each pack dictionary maps a store product id to the amount of its currency that one purchase
    /// grants; ids missing from the map grant nothing.
    /// </summary>
    public ProductDictionary diamondPacks = new ProductDictionary();
    public ProductDictionary energyPacks = new ProductDictionary();
    public ProductDictionary goldPacks = new ProductDictionary();
    public GameItem[] tabButtons;
    public ScrollRect scrollRect;
    public RectTransform contentRect;
    /// <summary>
    /// Index into tabButtons of the highlighted tab; it starts at 0, so the first tab is treated as
    /// selected until another is chosen.
    /// </summary>
    private int currentTab;
    private float pageWidth;

    private void Awake()
    {
        // Width of one content page: screen aspect ratio times 1280, e.g. a 1920x1080 screen gives
        // 1.777…×1280 ≈ 2275.6.
        pageWidth = ((float) Screen.width / (float) Screen.height * 1280f);
    }

    public void BuyFail(Product product, PurchaseFailureReason reason)
    {
        // Duplicate transactions show the unknown-failure popup, cancellations and unavailable
        // purchasing stay silent, and every other reason shows the general error popup.
        switch (reason)
        {
                case PurchaseFailureReason.DuplicateTransaction:
                {
                    InfoPopup infoPopup = Instantiate(DataManager.Instance.infoPopupPrefab);
                    infoPopup.Show(string.Empty, ScriptLocalization.purchase_fail_unknow, null, null, null,
                        false);
                    break;
                }
                case PurchaseFailureReason.UserCancelled:
                case PurchaseFailureReason.PurchasingUnavailable:
                    break;
                default:
                {
                    InfoPopup infoPopup = Instantiate(DataManager.Instance.infoPopupPrefab);
                    infoPopup.Show(string.Empty, ScriptLocalization.general_error, null, null, null,
                        false);
                    break;
                }
        }
    }

    public void BuyGoldPack(Product product)
    {
        // A null product or an id not in goldPacks returns early, so nothing is granted or logged.
        if (product == null)
        {
            return;
        }
        if (!goldPacks.ContainsKey(product.definition.id))
        {
            return;
        }
        PlayerProgress.AddCurrency(CurrencyType.Gold, goldPacks[product.definition.id], 1);
        // The flag is set before the gift is shown, so only the first gold purchase ever gets the
        // bonus, which equals the pack amount.
        if (!PlayerProgress.HasBuyGold)
        {
            PlayerProgress.HasBuyGold = true;
            ShowBonusGift(CurrencyType.Gold, goldPacks[product.definition.id]);
        }
        LazySingleton<AnalyticsEventLogger>.Instance.LogPurchaseWithLevelName(product.metadata.localizedPrice, product.metadata.isoCurrencyCode, product.definition.id);
    }

    public void BuyNoAdPack(Product product)
    {
        // The flag is set on every call, so a repeated or restored purchase leaves it true.
        PlayerProgress.NoAds = true;
        LazySingleton<AnalyticsEventLogger>.Instance.LogPurchaseWithLevelName(product.metadata.localizedPrice, product.metadata.isoCurrencyCode, product.definition.id);
    }

    public void BuyEnergyPack(Product product)
    {
        if (product == null)
        {
            return;
        }
        if (!energyPacks.ContainsKey(product.definition.id))
        {
            return;
        }
        PlayerProgress.AddCurrency(CurrencyType.Energy, energyPacks[product.definition.id], 1);
        if (!PlayerProgress.HasBuyEnergy)
        {
            PlayerProgress.HasBuyEnergy = true;
            ShowBonusGift(CurrencyType.Energy, energyPacks[product.definition.id]);
        }
        LazySingleton<AnalyticsEventLogger>.Instance.LogPurchaseWithLevelName(product.metadata.localizedPrice, product.metadata.isoCurrencyCode, product.definition.id);
    }

    public void BuyPlane3Pack(Product product)
    {
        // Index 2 is the third plane; its quantity and enabled state are kept and only its
        // availability becomes Available.
        UnlockState plane = PlayerProgress.Planes[2];
        PlayerProgress.SetPlaneState(2, plane.Quantity, UnlockState.AvailabilityStatus.Available, plane.IsEnabled);
        // The bundle also grants a fixed 20000 gold.
        PlayerProgress.AddCurrency(CurrencyType.Gold, 20000, 1);
        LazySingleton<AnalyticsEventLogger>.Instance.LogPurchaseWithLevelName(product.metadata.localizedPrice, product.metadata.isoCurrencyCode, product.definition.id);
    }

    public void BuyPlane4Pack(Product product)
    {
        UnlockState plane = PlayerProgress.Planes[3];
        PlayerProgress.SetPlaneState(3, plane.Quantity, UnlockState.AvailabilityStatus.Available, plane.IsEnabled);
        // Same as the third-plane bundle but for index 3 with 40000 gold.
        PlayerProgress.AddCurrency(CurrencyType.Gold, 40000, 1);
        LazySingleton<AnalyticsEventLogger>.Instance.LogPurchaseWithLevelName(product.metadata.localizedPrice, product.metadata.isoCurrencyCode, product.definition.id);
    }

    public void BuyDiamondPack(Product product)
    {
        if (product == null)
        {
            return;
        }
        if (!diamondPacks.ContainsKey(product.definition.id))
        {
            return;
        }
        // Grants the mapped diamond amount, then gives the same amount again as a bonus only on
        // the first diamond purchase.
        PlayerProgress.AddCurrency(CurrencyType.Diamond, diamondPacks[product.definition.id], 1);
        if (!PlayerProgress.HasBuyDiamond)
        {
            PlayerProgress.HasBuyDiamond = true;
            ShowBonusGift(CurrencyType.Diamond, diamondPacks[product.definition.id]);
        }
        LazySingleton<AnalyticsEventLogger>.Instance.LogPurchaseWithLevelName(product.metadata.localizedPrice, product.metadata.isoCurrencyCode, product.definition.id);
    }

    [SubclassSelector(typeof(TabSyncTarget))]
    public void SelectTab(int index)
    {
        // Updates the button highlight first, then scrolls content to the matching page.
        UpdateTabButton(index);
        SnapToTab(index);
    }

    [SubclassSelector(typeof(TabSyncTarget))]
    public void UpdateTabButton(int index)
    {
        // The old tab must be reset before currentTab changes, otherwise its highlight and
        // stacking position would stay.
        this.tabButtons[currentTab].Selected = false;
        // Returns the old tab to a slot that reverses tab order, e.g. tab 0 goes to sibling 3 and
        // tab 3 to sibling 0.
        this.tabButtons[currentTab].transform.SetSiblingIndex(3 - currentTab);
        currentTab = index;
        this.tabButtons[currentTab].Selected = true;
        // Moving the new tab last draws it above all other tabs.
        this.tabButtons[currentTab].transform.SetAsLastSibling();
    }

    private void ShowBonusGift(CurrencyType japanCurrency, int value)
    {
        MoneyGift moneyGift = new MoneyGift();
        // The gift uses the same currency and amount just bought.
        moneyGift.reward = new GameCurrency(japanCurrency, value);
        GiftPopup giftPopup = Instantiate(DataManager.Instance.giftPopupPrefab);
        giftPopup.Show(new Giftable[] {moneyGift}, ScriptLocalization.big_sale, ScriptLocalization.double_value, null);
    }

    public void SnapToTab(int page)
    {
        // Forces a layout pass so the position is set on up-to-date rects.
        Canvas.ForceUpdateCanvases();
        // Pages sit side by side, so page 2 with a width of 2275.6 gives x = -4551.2; y is kept
        // unchanged.
        var contentPosition = -(pageWidth * page);
        contentRect.anchoredPosition = new Vector2(contentPosition, contentRect.anchoredPosition.y);
    }
}

// The Menu scene's screen wiring (in place of the scene file's inspector links): screens start closed, buttons and IAP buttons call what the scene's
// persistent listeners would, pack product ids and amounts (scene values no code or data gives).
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using static SceneWiring;

static class MenuScreens
{
    public static void Wire()
    {
        var menu = Object.FindObjectOfType<MenuSceneController>();
        var shop = Object.FindObjectOfType<ShopSceneController>();
        var items = menu.allItemShopController;
        // Screens open from buttons; each canvas starts closed and is shown by Show, or switched on with OnShow fired by
        // QuickGoToScreen (so enabling it does not show it a second time).
        foreach (var c in new[] { menu.planeShopCanvas, menu.allItemShopCanvas, menu.rankCanvas, menu.endlessPrepareCanvas, menu.starterPackCanvas })
        {
            c.showOnAwake = false;
            c.gameObject.SetActive(false);
        }
        // The scene's popup list: the back key closes an open screen (newest popups, pushed in front, first).
        foreach (var c in new[] { menu.starterPackCanvas, menu.allItemShopCanvas, menu.planeShopCanvas, menu.endlessPrepareCanvas, menu.rankCanvas })
            menu.popups.Add(c.gameObject);
        Button(menu.starterPackButton, menu.starterPackCanvas.Show);
        Button(Child(menu.transform, "planeShopButton"), () => menu.QuickGoToScreen(ScreenType.PlaneShop, true));
        Button(Child(menu.transform, "shopButton"), () => menu.QuickGoToScreen(ScreenType.GoldShop, true));
        Button(Child(menu.transform, "endlessButton"), menu.ChooseEndlessMode);
        Button(Child(menu.transform, "rateButton"), menu.Rate);
        // The top bar's balances open the item shop on their tab through the scene buttons' hook, QuickGoToScreen(int).
        var top = Object.FindObjectOfType<TopPanel>();
        if (top != null)
        {
            Button(top.goldButton.gameObject, () => menu.QuickGoToScreen((int)ScreenType.GoldShop));
            Button(top.diamondButton.gameObject, () => menu.QuickGoToScreen((int)ScreenType.DiamondShop));
        }
        Iap(menu.starterPackCanvas.transform, "starter_pack", menu.BuyStarterPack, menu.BuyFail);
        items.transform.SetParent(menu.allItemShopCanvas.transform, false);   // each screen's controller sits on its canvas
        if (shop != null)
        {
            shop.transform.SetParent(menu.planeShopCanvas.transform, false);
            menu.planeShopCanvas.OnShow.AddListener(shop.OnView);
            menu.planeShopCanvas.OnHide.AddListener(shop.OnUnview);
            Button(Child(menu.planeShopCanvas.transform, "closeButton"), menu.planeShopCanvas.Hide);
            foreach (var t in new[] { shop.healthText, shop.mainGunText, shop.subGunText, shop.skillText }) t.gameObject.AddComponent<Animator>();
            shop.upgradeItems = new[] { shop.upgradeButton.gameObject };    // the upgrade row: shown for an owned plane below its top level
            Button(shop.buyButton.gameObject, shop.UnlockItem);
            Button(shop.selectButton.gameObject, shop.SelectItem);
            Button(shop.upgradeButton.gameObject, shop.UpgradePlane);
            Button(shop.tryoutButton.gameObject, shop.TryOut);
            Button(shop.skillPriceButton.gameObject, shop.UnlockSkill);
        }
        // The item shop: three tabs and the packs, each an IAP button whose events go to the shop's handlers.
        for (int i = 0; i < items.tabButtons.Length; i++) { int tab = i; Button(items.tabButtons[i].gameObject, () => items.SelectTab(tab)); }
        items.goldPacks["gold_pack_1"] = 10000; items.goldPacks["gold_pack_2"] = 60000;
        items.diamondPacks["diamond_pack_1"] = 100; items.diamondPacks["diamond_pack_2"] = 600;
        items.energyPacks["energy_pack_1"] = 20;
        var packs = menu.allItemShopCanvas.transform;
        foreach (var id in items.goldPacks.Keys) Iap(packs, id, items.BuyGoldPack, items.BuyFail);
        foreach (var id in items.diamondPacks.Keys) Iap(packs, id, items.BuyDiamondPack, items.BuyFail);
        foreach (var id in items.energyPacks.Keys) Iap(packs, id, items.BuyEnergyPack, items.BuyFail);
        foreach (var type in new[] { CurrencyType.Gold, CurrencyType.Diamond, CurrencyType.Energy })   // the first-buy badges
            Child(packs, "firstBuy" + type).AddComponent<InAppFirstTimeCheck>().type = type;
        Iap(packs, "no_ads", items.BuyNoAdPack, items.BuyFail);
        Iap(packs, "plane3_pack", items.BuyPlane3Pack, items.BuyFail);
        Iap(packs, "plane4_pack", items.BuyPlane4Pack, items.BuyFail);
        // The booster shop's packs: 1, 5 and 10 of the booster, each bought by its buy button.
        var boosters = Object.FindObjectOfType<PreItemShopPanel>();
        for (int i = 0; boosters != null && i < boosters.packs.Length; i++)
        {
            boosters.packs[i].quantity = new[] { 1, 5, 10 }[i % 3];
            boosters.packs[i].buyButton.onClick.AddListener(boosters.packs[i].BuyItem);
        }
        // Settings and About: scene popups, closed at start, opened by their buttons; the back key closes them (the controller's popup list).
        var settings = Object.FindObjectOfType<SettingsPopup>();
        var about = Object.FindObjectOfType<AboutPopup>();
        if (settings != null)
        {
            settings.musicButton.onValueChanged.AddListener(settings.ToggleMusic);
            settings.soundButton.onValueChanged.AddListener(settings.ToggleSound);
            Button(settings.musicButton.gameObject, settings.musicButton.ToggleState);
            Button(settings.soundButton.gameObject, settings.soundButton.ToggleState);
            Button(Child(settings.transform, "shareButton"), settings.ShareFB);
            Popup(menu, settings.gameObject, "settingsButton");
        }
        if (about != null)
        {
            Button(Child(about.transform, "contactButton"), about.Contact);
            Button(Child(about.transform, "rateButton"), menu.Rate);
            Popup(menu, about.gameObject, "aboutButton");
        }
    }

    static void Popup(MenuSceneController menu, GameObject popup, string openButton)
    {
        popup.SetActive(false);
        menu.popups.Insert(0, popup);                  // a popup over the screens closes before them
        Button(Child(menu.transform, openButton), () => popup.SetActive(true));
    }

    static void Iap(Transform parent, string productId, UnityEngine.Events.UnityAction<Product> complete, UnityEngine.Events.UnityAction<Product, PurchaseFailureReason> failed)
    {
        var go = Child(parent, productId);
        go.AddComponent<Button>();
        var iap = go.AddComponent<IAPButton>();
        iap.productId = productId;
        iap.onPurchaseComplete.AddListener(complete);
        iap.onPurchaseFailed.AddListener(failed);
    }
}

/*
 * Drives the main menu scene: it restores the last quick-view screen, shows the selected plane as
 * a preview, and queues one-time popups such as the starter pack offer. It routes store results
 * too, showing error popups for failed purchases, forwarding unhandled purchases to matching shop
 * buttons and granting the starter pack contents. Awake gathers the shop's purchase buttons and
 * subscribes to plane-change events before Start uses them; OnDestroy removes that subscription.
 * Session and PlayerProgress hold the state shared across scenes.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.Purchasing;

public class MenuSceneController : SceneController
{
    public UIController planeShopCanvas;
    public UIController allItemShopCanvas;
    public AllItemShopController allItemShopController;
    public UIController mapCanvas;
    public UIController rankCanvas;
    public UIController endlessPrepareCanvas;
    public UIController starterPackCanvas;
    public GameObject starterPackButton;
    public GameObject inviteFacebookButton;
    public Transform playerPlane;
    
    private IAPButton[] storeIAPButtons;

    /// <summary>
    /// Handles at most one queued popup per call. The index advances even when nothing is shown, so
    /// a starter pack entry is used up once the pack is owned.
    /// </summary>
    private void CheckPopup()
    {
        if (Session.Instance.currentPopupIndex >= Session.Instance.popups.Length)
        {
            return;
        }
        var popup = Session.Instance.popups[Session.Instance.currentPopupIndex];
        switch (popup)
        {
            case ShopPackType.StarterPack:
                if (starterPackButton.activeSelf)
                {
                    starterPackCanvas.Show();
                }
                break;
        }

        Session.Instance.currentPopupIndex++;
    }

    /// <summary>
    /// Cancelled purchases and an unavailable store show nothing. Duplicate transactions get their
    /// own message, and every other reason gets the general error popup.
    /// </summary>
    public void BuyFail(Product product, PurchaseFailureReason failureReason)
    {
        switch (failureReason)
        {
            case PurchaseFailureReason.UserCancelled:
                break;
            case PurchaseFailureReason.PurchasingUnavailable:
                break;
            case PurchaseFailureReason.DuplicateTransaction:
                InfoPopup buyFailPopup1 = Instantiate(
                    DataManager.Instance.infoPopupPrefab);
                buyFailPopup1.Show(string.Empty, ScriptLocalization.purchase_fail_unknow, null, null, null, false);
                break;
            default:
                InfoPopup buyFailPopup = Instantiate(
                    DataManager.Instance.infoPopupPrefab);
                buyFailPopup.Show(string.Empty, ScriptLocalization.general_error, null, null, null, false);
                break;
        }
    }

    /// <summary>
    /// Matches the product id against the purchase buttons collected in Awake and fires the
    /// completion event of each match. If no button matches, the purchase is dropped here.
    /// </summary>
    public void OnUnhandledIAP(Product product)
    {
        foreach (IAPButton thiefIAP in storeIAPButtons)
        {
            if (thiefIAP.productId == product.definition.id)
            {
                thiefIAP.onPurchaseComplete.Invoke(product);
            }
        }
    }

    /// <summary>
    /// The event argument is ignored. The preview is rebuilt from PlayerProgress.SelectedAirplane,
    /// which is why Start can call this with null.
    /// </summary>
    private void MenuSceneController_OnPlayerPlaneChanged(object obj)
    {
        foreach (Transform child in playerPlane.transform)
        {
            // Unity defers Destroy until the end of the frame, so old and new previews exist
            // together briefly.
            Destroy(child.gameObject);
        }

        Player player = Instantiate(DataManager.Instance.playerPlanes[PlayerProgress.SelectedAirplane]
            .planePrefab);
        MeshRenderer meshRenderer = player.GetComponentInChildren<MeshRenderer>();
        if (meshRenderer != null)
        {
            // Moves the plane mesh into the UI sorting layer at order 1 so it sorts with the menu
            // canvases.
            meshRenderer.sortingLayerName = "UI";
            meshRenderer.sortingOrder = 1;
        }

        // Passing false keeps the prefab's local transform relative to the new parent, and the
        // next line then centres it on the anchor.
        player.transform.SetParent(playerPlane, false);
        player.transform.localPosition = Vector3.zero;
        if (player.animator != null)
        {
            player.animator.SetBool("present", true);
        }
    }

    /// <summary>
    /// A push goes through the canvas's Show. Otherwise the canvas is switched on directly and its
    /// OnShow event is raised by hand, which is the path Start uses to restore a screen. The gold,
    /// diamond and energy shops share one canvas and differ only by tab index 0, 1 or 2.
    /// </summary>
    public override void QuickGoToScreen(ScreenType screenType, bool push)
    {
        switch (screenType)
        {
            case ScreenType.PlaneShop:
                if (push)
                {
                    planeShopCanvas.Show();
                }
                else
                {
                    planeShopCanvas.gameObject.SetActive(true);
                    planeShopCanvas.OnShow.Invoke();
                }
                break;
            case ScreenType.GoldShop:
                if (push)
                {
                    allItemShopCanvas.Show();
                }
                else
                {
                    allItemShopCanvas.gameObject.SetActive(true);
                    allItemShopCanvas.OnShow.Invoke();
                }

                allItemShopController.SelectTab(0);
                break;
            case ScreenType.DiamondShop:
                if (push)
                {
                    allItemShopCanvas.Show();
                }
                else
                {
                    allItemShopCanvas.gameObject.SetActive(true);
                    allItemShopCanvas.OnShow.Invoke();
                }

                allItemShopController.SelectTab(1);
                break;
            case ScreenType.EnergyShop:
                if (push)
                {
                    allItemShopCanvas.Show();
                }
                else
                {
                    allItemShopCanvas.gameObject.SetActive(true);
                    allItemShopCanvas.OnShow.Invoke();
                }

                allItemShopController.SelectTab(2);
                break;
            case ScreenType.Rank:
                if (push)
                {
                    rankCanvas.Show();
                }
                else
                {
                    rankCanvas.gameObject.SetActive(true);
                    rankCanvas.OnShow.Invoke();
                }

                break;
            case ScreenType.Map:
                if (push)
                {
                    mapCanvas.Show();
                }
                else
                {
                    mapCanvas.gameObject.SetActive(true);
                    mapCanvas.OnShow.Invoke();
                }

                break;
            case ScreenType.EndlessPrepare:
                if (push)
                {
                    endlessPrepareCanvas.Show();
                }
                else
                {
                    endlessPrepareCanvas.gameObject.SetActive(true);
                    endlessPrepareCanvas.OnShow.Invoke();
                }

                break;
            case ScreenType.None:
                break;
        }
    }

    /// <summary>
    /// Offers a quit confirmation. Choosing yes kills the process outright.
    /// </summary>
    protected override void OnEscapeWithoutPopups()
    {
        base.OnEscapeWithoutPopups();
        InfoPopup infoChoosePopup = Instantiate(
            DataManager.Instance.infoPopupPrefab);
        infoChoosePopup.Show(string.Empty, ScriptLocalization.quit_confirm,() =>
            {
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
            ,ScriptLocalization.yes.ToUpper(),null,false);
    }

    public void ChooseEndlessMode()
    {
        // Stars still missing: for example, 30 required with 22 earned gives 8, which fills the
        // STAR placeholder. Zero or fewer opens the endless setup screen.
        int prerequiredStar = DataManager.Instance.endlessStarRequired - PlayerProgress.GetTotalStars();
        if (prerequiredStar > 0)
        {
            InfoPopup infoPopup = Instantiate(
                DataManager.Instance.infoPopupPrefab);
            string des = ScriptLocalization.mode_locked_star;
            Dictionary<string, object> contextVariant = new Dictionary<string, object>()
            {
                {"STAR",prerequiredStar.ToString()},
            };
            LocalizationManager.ApplyLocalizationParams(ref des, contextVariant);

            infoPopup.Show(ScriptLocalization.mode_locked,
                des,null,null,null,false);
            return;
        }
        endlessPrepareCanvas.Show();
    }

    /// <summary>
    /// Runs after Awake, so the plane-change subscription and the purchase button list already
    /// exist.
    /// </summary>
    private void Start()
    {
        // The starter pack button stays visible until the pack is bought.
        starterPackButton.SetActive(PlayerProgress.StarterPack != true);
        inviteFacebookButton.SetActive(LazySingleton<RemoteConfigManager>.Instance.InviteFacebook);
        QuickGoToScreen(PlayerProgress.QuickViewState, false);
        MenuSceneController_OnPlayerPlaneChanged(null);
        // Only checks the popup queue on scene start, so at most one queued popup appears each
        // time the menu loads.
        if (Session.Instance.currentPopupIndex < Session.Instance.popups.Length)
        {
            CheckPopup();
        }
    }
    
    public void BuyStarterPack(Product product)
    {
        // The purchase flag is saved first, so the starter pack button and popup stay hidden from
        // then on.
        PlayerProgress.StarterPack = true;
        starterPackButton.SetActive(false);
        
        // Plane slot 1 becomes Available, and its existing quantity and enabled flag are kept.
        UnlockState starterGold = PlayerProgress.Planes[1];
        
        PlayerProgress.SetPlaneState(1, starterGold.Quantity,
            UnlockState.AvailabilityStatus.Available,
            starterGold.IsEnabled);

        // The pack adds 10000 gold and 20 energy.
        PlayerProgress.AddCurrency(CurrencyType.Gold, 10000, 1);
        PlayerProgress.AddCurrency(CurrencyType.Energy, 20, 1);

        starterPackCanvas.Hide();
    }

    public void Rate()
    {
        // Opens the store listing through the platform's URL handler.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.spaceshooter");
    }

    protected override void Awake()
    {
        base.Awake();
        // Only buttons under the all-item shop canvas are collected, so OnUnhandledIAP cannot
        // reach purchase buttons anywhere else.
        storeIAPButtons = this.allItemShopCanvas.gameObject.GetComponentsInChildren<IAPButton>();
        IAPButton.IAPButtonStoreManager storeManager = IAPButton.IAPButtonStoreManager.Instance;
        // This subscription is paired with the Unsubscribe in OnDestroy so no handler outlives
        // the scene.
        LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnPlayerPlaneChanged, MenuSceneController_OnPlayerPlaneChanged);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        LazySingleton<EventBus>.Instance.Unsubscribe(GameEvent.OnPlayerPlaneChanged, MenuSceneController_OnPlayerPlaneChanged);
    }
}

/*
 * Drives one pre-game item slot in the UI: it shows the item's sprite, tracks how many of that
 * item the player holds, and chooses which button to show. On enable it subscribes to the
 * stock-change event matching item.type, reads the current stock into val, and clears any applied
 * bonus. UpdateButton relies on val, and SelectItem writes the item's value into PlayerProgress.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PreItemController : MonoBehaviour
{
    public PreItem item;
    public Image itemImage;
    public Button buyButton;
    public Button stockButton;
    public Button selectButton;
    /// <summary>
    /// Cached stock count from RefreshStock; UpdateButton reads it, so it must be refreshed before
    /// the buttons are chosen.
    /// </summary>
    private int val;

    private void OnEnable()
    {
        // The sprite lookup and every switch use item.type, so item must be assigned before the
        // object is enabled.
        itemImage.sprite = DataManager.Instance.preitemSprites[item.type];
        switch (item.type)
        {
            case UpgradeCategory.Damange:
                LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnPlayerPreItemAmmoChanged, RefreshStock);
                break;
            case UpgradeCategory.Health:
                LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnPlayerPreItemHealthChanged, RefreshStock);
                break;
            case UpgradeCategory.Skill:
                LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnPlayerPreItemSkillChanged, RefreshStock);
                break;
        }

        // The stock is read first so that UpdateButton sees the current count, and
        // SelectItem(false) resets the applied bonus to 0 each time the slot is shown.
        RefreshStock();
        SelectItem(false);
        UpdateButton(false);
    }

    private void OnDisable()
    {
        // This must mirror OnEnable's mapping with the same item.type, or the handler stays
        // subscribed.
        switch (item.type)
        {
            case UpgradeCategory.Damange:
                LazySingleton<EventBus>.Instance.Unsubscribe(GameEvent.OnPlayerPreItemAmmoChanged, RefreshStock);
                break;
            case UpgradeCategory.Health:
                LazySingleton<EventBus>.Instance.Unsubscribe(GameEvent.OnPlayerPreItemHealthChanged, RefreshStock);
                break;
            case UpgradeCategory.Skill:
                LazySingleton<EventBus>.Instance.Unsubscribe(GameEvent.OnPlayerPreItemSkillChanged, RefreshStock);
                break;
        }
    }

    /// <summary>
    /// The event payload is ignored, and any other type leaves val unchanged.
    /// </summary>
    private void RefreshStock(object data = null)
    {
        switch (item.type)
        {
            case UpgradeCategory.Damange:
                val = PlayerProgress.PlayerPreItemAmmo;
                break;
            case UpgradeCategory.Health:
                val = PlayerProgress.PlayerPreItemHealth;
                break;
            case UpgradeCategory.Skill:
                val = PlayerProgress.PlayerPreItemSkill;
                break;
        }

        stockButton.GetComponentInChildren<Text>(true).text = val.ToString();
        // A stock change while selected hides the select button again.
        UpdateButton(false);
    }

    public void UpdateButton(bool selected)
    {
        if (selected)
        {
            selectButton.gameObject.SetActive(true);
            stockButton.gameObject.SetActive(false);
            buyButton.gameObject.SetActive(false);
        }
        else
        {
            selectButton.gameObject.SetActive(false);
            // For example, stock 3 shows the stock button labelled "3", while stock 0 shows the
            // buy button.
            if (val > 0)
            {
                stockButton.gameObject.SetActive(true);
                buyButton.gameObject.SetActive(false);
            }
            else
            {
                stockButton.gameObject.SetActive(false);
                buyButton.gameObject.SetActive(true);
            }
        }
    }

    public void SelectItem(bool selected)
    {
        // For example, with item.value 1.5, selecting applies 1.5 and deselecting writes 0.
        float value = selected ? item.value : 0f;
        switch (item.type)
        {
            case UpgradeCategory.Damange:
                PlayerProgress.AppliedPreItemAmmo = value;
                break;
            case UpgradeCategory.Health:
                PlayerProgress.AppliedPreItemHealth = value;
                break;
            case UpgradeCategory.Skill:
                PlayerProgress.AppliedPreItemSkill = value;
                break;
        }
    }
}

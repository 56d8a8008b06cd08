/*
 * Drives a stage-selection panel. UpdateViewWithLevel clears any chosen pre-items, stores the
 * stage records and callbacks, opens a difficulty through SelectDiff and fills the star toggles.
 * SelectDiff refuses difficulties above the stage's Stars count; otherwise it updates the mission
 * text, the first-clear reward and the button highlights. TogglePreItem flips one pre-item, writes
 * its bonus into PlayerProgress and adjusts the running Price. Play chains two currency checks,
 * gold for the pre-items and then energy. Only when both succeed does PlayCB record the level,
 * deduct both costs and invoke onBegin.
 */
using DG.Tweening;
using I2.Loc;
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelPanel : MonoBehaviour
{
    public SceneController sceneController;
    public GameObject starGot;
    public GameObject starNot;
    public Text description;
    public Text level;
    public MyButton firstReward;
    public Toggle star1;
    public Toggle star2;
    public Toggle star3;
    public GameItem easyButton;
    public GameItem normalButton;
    public GameItem hardButton;
    public GameObject diffInfo;
    public Button playButton;
    public MyButton preItemPriceButton;
    public GameItem supportPreItem;
    public GameItem ammoPreItem;
    public GameItem healthPreItem;
    public GameItem skillPreItem;
    public Text preItemDes;

    /// <summary>
    /// stage supplies the Stars count that gates difficulties, while data supplies the
    /// per-difficulty missions and first rewards indexed by SelectDiff.
    /// </summary>
    private StageData2 stage;

    private StageData data;

    private int selectedLevel;

    private int price;

    private Action onBegin;

    private Action onOpenShop;

    /// <summary>
    /// The setter also refreshes the price label, tinting it orange when current gold covers the
    /// price and red otherwise, so changes should go through the property rather than the field.
    /// </summary>
    private int Price
    {
        get
        {
            return price;
        }
        set
        {
            price = value;
            preItemPriceButton.mainText.text = StageValidator.ToWholeNumberString(price);
            int gold = PlayerProgress.GetCurrency(CurrencyType.Gold);
            preItemPriceButton.mainText.color = ((gold >= price) ? new Color(1f, 0.7f, 0f) : Color.red);
        }
    }

    /// <summary>
    /// Clears the PlayerProgress bonuses and the toggle visuals together so they stay matched;
    /// assigning Price runs the setter and refreshes the label.
    /// </summary>
    public void Reset()
    {
        PlayerProgress.AppliedPreItemSupport = 0f;
        PlayerProgress.AppliedPreItemAmmo = 0f;
        PlayerProgress.AppliedPreItemHealth = 0f;
        PlayerProgress.AppliedPreItemSkill = 0f;
        Price = 0;
        supportPreItem.Selected = false;
        ammoPreItem.Selected = false;
        healthPreItem.Selected = false;
        skillPreItem.Selected = false;
        preItemDes.gameObject.SetActive(false);
    }

    public void Play()
    {
        // On success the gold check hands off to CheckEnergyCB, which starts the energy check; a
        // failure at either step ends the chain with nothing spent.
        CurrencyGate.EnsureCurrencyAvailable(CurrencyType.Gold, Price, sceneController, CheckEnergyCB);
    }

    private void CheckEnergyCB(bool success)
    {
        if (success)
        {
            CurrencyGate.EnsureCurrencyAvailable(CurrencyType.Energy, SingletonScriptableObject<DataManager>.Instance.energyCostNormal, sceneController, PlayCB);
        }
    }

    private void PlayCB(bool success)
    {
        if (success)
        {
            PlayerProgress.SelectedLevel = selectedLevel;
            PlayerProgress.ViewedLevel = selectedLevel;
            // Gold is deducted only here, after both checks have passed, and only when pre-items
            // were chosen.
            if (Price > 0)
            {
                PlayerProgress.AddCurrency(CurrencyType.Gold, Price, -1);
                LazySingleton<AnalyticsEventLogger>.Instance.LogSpendCreditsEvent("buy_pre_item", CurrencyType.Gold.ToString(), Price);
            }
            PlayerProgress.AddCurrency(CurrencyType.Energy, SingletonScriptableObject<DataManager>.Instance.energyCostNormal, -1);
            onBegin();
        }
    }

    public void SelectDiff(int diff)
    {
        // Stars counts cleared difficulties, so a difficulty above it is still locked; this shows
        // the info popup and leaves the current selection unchanged.
        if (diff > stage.Stars)
        {
            diffInfo.SetActive(true);
            return;
        }
        // The stored difficulty is capped at 2, the hard index.
        PlayerProgress.SelectedLevelDifficulty = Mathf.Min(diff, 2);
        description.text = data.diffs[diff].mission.GetMissionText();
        // A difficulty below Stars has already been cleared, so its star shows as earned.
        starGot.SetActive(stage.Stars > diff);
        starNot.SetActive(!starGot.activeSelf);
        firstReward.mainText.text = StageValidator.ToWholeNumberString(data.diffs[diff].firstReward.value);
        firstReward.leftImage.sprite = SingletonScriptableObject<DataManager>.Instance.currencySprites[data.diffs[diff].firstReward.type];
        // All three buttons are cleared first so that exactly one ends up selected; the default
        // branch treats any other value as easy.
        easyButton.Selected = false;
        normalButton.Selected = false;
        hardButton.Selected = false;
        switch (diff)
        {
            case 0:
            default:
                easyButton.Selected = true;
                break;
            case 1:
                normalButton.Selected = true;
                break;
            case 2:
                hardButton.Selected = true;
                break;
        }
    }

    public void TogglePreItem(PreItem preItem)
    {
        GameItem target = null;
        switch (preItem.type)
        {
            case UpgradeCategory.Support:
                target = supportPreItem;
                break;
            case UpgradeCategory.Damange:
                target = ammoPreItem;
                break;
            case UpgradeCategory.Health:
                target = healthPreItem;
                break;
            case UpgradeCategory.Skill:
                target = skillPreItem;
                break;
        }
        // Selection flips on each call, so toggling the same item again undoes it: the value
        // returns to 0 and its price is subtracted.
        target.Selected = !target.Selected;
        float value = (target.Selected ? preItem.value : 0f);
        switch (preItem.type)
        {
            case UpgradeCategory.Support:
                PlayerProgress.AppliedPreItemSupport = value;
                break;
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
        // Price accumulates across items. For example, selecting items priced 100 and 50 gives
        // 150, and deselecting the first leaves 50.
        Price += (target.Selected ? preItem.price.value : (-preItem.price.value));
        preItemDes.text = preItem.GetItemDescription();
        preItemDes.gameObject.SetActive(true);
    }

    public void UpdateViewWithLevel(StageData2 stage, StageData data, int model, Action onBegin, Action onOpenShop)
    {
        // Reset runs first so pre-items picked for a previous stage carry over neither their
        // bonuses nor their cost.
        Reset();
        this.onBegin = onBegin;
        this.onOpenShop = onOpenShop;
        this.stage = stage;
        this.data = data;
        // model is the 1-based stage number used in the title, while selectedLevel holds it
        // 0-based. For example, model 3 gives selectedLevel 2 and the title "STAGE 3" in upper
        // case.
        selectedLevel = model - 1;
        level.text = ScriptLocalization.stage.ToUpper() + " " + model;
        // Opens on the highest unlocked difficulty, capped at hard: Stars 0 gives easy, Stars 3
        // gives hard.
        int num = Mathf.Min(stage.Stars, 2);
        SelectDiff(num);
        playButton.interactable = true;
        // All stars are switched off before the checks below, so a stage with fewer Stars than the
        // previously shown one doesn't keep stale stars lit.
        star1.isOn = false;
        star2.isOn = false;
        star3.isOn = false;
        // Stars fill cumulatively, one per cleared difficulty, e.g. Stars 2 lights star1 and star2.
        if (stage.Stars > 0)
        {
            star1.isOn = true;
        }
        if (stage.Stars > 1)
        {
            star2.isOn = true;
        }
        if (stage.Stars > 2)
        {
            star3.isOn = true;
        }
    }
}

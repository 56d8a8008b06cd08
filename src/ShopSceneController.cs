/*
 * Runs a shop screen that lists every plane in DataManager.playerPlanes as a GameItem button and
 * previews the plane currently viewed. OnView builds the list and restores the last viewed index.
 * OnSelectedItem then moves the highlight and calls DisplaySelectedPlane, which rebuilds the 3D
 * preview and every label from that plane's entry in PlayerProgress.Planes. Buying, skill unlocks
 * and upgrades ask CurrencyGate.EnsureCurrencyAvailable first. Only inside its callback, and only
 * when the player can pay, do they deduct currency, log an analytics event, write the new plane
 * state and redraw. OnUnview tears down the list and the preview.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShopSceneController : MonoBehaviour
{
	public SceneController sceneController;

	public Transform thumbnail;

	public Text levelText;
	public Text nameText;
	public Text healthText;
	public Text mainGunText;
	public Text subGunText;
	public Text skillText;
	public Text upgradeHealthText;
	public Text upgradeMainGunText;
	public Text upgradeSubGunText;
	public Text upgradeSkillText;
    public Text medal1Text;
    public Text medal2Text;
    public Text medal3Text;
    public GameObject[] upgradeItems;

    public MyButton buyButton;
	public Button selectButton;
	public GameObject selectedImage;
	public MyButton upgradeButton;
	public Button tryoutButton;
    public GameObject upgradeEffect;
    public UpgradeCheck upgradeCheck;

    public MyButton skillPriceButton;
    public MyButton skillUnavailable;
    public Image skillImage;
    public Text skillDescriptionText;

	public GameItem itemPrefab;
	public GameObject itemContainer;
	/// <summary>
	/// Entry i belongs to playerPlanes[i] because OnView creates items in plane order. OnView and
	/// OnUnview replace it with a fresh list.
	/// </summary>
	List<GameItem> items = new List<GameItem>();

	/// <summary>
	/// The plane being shown, which can differ from PlayerProgress.SelectedAirplane, the plane
	/// actually equipped.
	/// </summary>
	int selectedIndex;

	void DisplaySelectedPlane()
	{// Shows the item that just tapping onto.
		// Returns without touching the screen while the index lies beyond the list, for example
		// before OnView has built it.
		if (selectedIndex >= items.Count) return;
		// Reset & destroy the player that is displaying before.
		foreach (Transform child in thumbnail)
		{
			// Removes the previous preview so only the newly chosen plane's model sits under the
			// thumbnail.
			Destroy(child.gameObject);
		}
		Player player = Instantiate(SingletonScriptableObject<DataManager>.Instance.playerPlanes [selectedIndex].planePrefab);
		player.transform.SetParent(thumbnail, false);
		nameText.text = player.name.ToUpper ();
		// Setup Display.
		PlayerPlane plane = SingletonScriptableObject<DataManager>.Instance.playerPlanes[selectedIndex];
		UnlockState planeState = PlayerProgress.Planes [selectedIndex];
		// Quantity is the zero-based index into plane.levels, and the label shows it plus one:
		// Quantity 0 reads "LV. 1".
		int level = planeState.Quantity;
		PlaneLevel planeLevel = plane.levels [level];
		healthText.text = Mathf.FloorToInt(planeLevel.healthPoint).ToString ();
		mainGunText.text = Mathf.FloorToInt(planeLevel.attackPoint).ToString ();
		subGunText.text = Mathf.FloorToInt(planeLevel.bulletCount).ToString ();
		skillText.text = planeLevel.bonusPoint+"%";
        skillImage.sprite = plane.skillSprite;
        skillDescriptionText.text = plane.skillDescription;
        skillPriceButton.mainText.text = StageValidator.ToWholeNumberString(plane.skillPrice.value);
		skillPriceButton.leftImage.sprite = SingletonScriptableObject<DataManager>.Instance.currencySprites [plane.skillPrice.type];
        // The skill stays locked until Quantity reaches skillActiveLevel, and the label names that
        // level one-based. With skillActiveLevel 2 it shows "Lv3".
        if (planeState.Quantity < plane.skillActiveLevel)
        {
            skillUnavailable.mainText.text = string.Format("Lv{0}", plane.skillActiveLevel + 1);
            skillUnavailable.gameObject.SetActive(true);
            skillPriceButton.gameObject.SetActive(false);
        }
        else
        {
            skillUnavailable.gameObject.SetActive(false);
            // Once the skill's level is reached, its price button shows only while IsEnabled is
            // still false, meaning the skill has not been bought.
            skillPriceButton.gameObject.SetActive(!planeState.IsEnabled);
        }
		// The purchase price of a plane always comes from its first level.
		PlaneLevel firstLevel = plane.levels [0];
		buyButton.mainText.text = StageValidator.ToAbbreviatedString (firstLevel.price.value);
		buyButton.leftImage.sprite = SingletonScriptableObject<DataManager>.Instance.currencySprites [firstLevel.price.type];
        // True until the last level. With 5 levels, Quantity 3 previews levels[4], while Quantity
        // 4 takes the MAX branch.
        if (level < plane.levels.Length - 1)
        {
            // An owned plane previews its next stats and upgrade price. A plane not yet owned
            // shows "?" and offers a try-out instead.
            if (planeState.Availability == UnlockState.AvailabilityStatus.Available)
            {
                int nextLevel = level + 1;
                PlaneLevel nextPlaneLevel = plane.levels[nextLevel];
                upgradeHealthText.text = Mathf.FloorToInt(nextPlaneLevel.healthPoint).ToString();
                upgradeMainGunText.text = Mathf.FloorToInt(nextPlaneLevel.attackPoint).ToString();
                upgradeSubGunText.text = Mathf.FloorToInt(nextPlaneLevel.bulletCount).ToString();
                upgradeSkillText.text = nextPlaneLevel.bonusPoint + "%";
                foreach (GameObject item in upgradeItems)
                {
                    item.SetActive(true);
                }
                upgradeButton.mainText.text = StageValidator.ToAbbreviatedString(nextPlaneLevel.price.value);
                upgradeButton.leftImage.sprite = SingletonScriptableObject<DataManager>.Instance.currencySprites[nextPlaneLevel.price.type];
                tryoutButton.gameObject.SetActive(false);
            }
            else
            {
                upgradeHealthText.text = "?";
                upgradeMainGunText.text = "?";
                upgradeSubGunText.text = "?";
                upgradeSkillText.text = "?";
                foreach (GameObject item in upgradeItems)
                {
                    item.SetActive(false);
                }
                tryoutButton.gameObject.SetActive(true);
            }
            levelText.text = "LV. " + (planeState.Quantity + 1);
        }
        else
        {
            foreach (GameObject item in upgradeItems)
            {
                item.SetActive(false);
            }
            upgradeHealthText.text = "MAX";
            upgradeMainGunText.text = "MAX";
            upgradeSubGunText.text = "MAX";
            upgradeSkillText.text = "MAX";
            levelText.text = "LV. MAX";
            tryoutButton.gameObject.SetActive(false);
        }
		// Buy or select is chosen by ownership first. The check below must run after it, so the
		// equipped plane hides both buttons and shows the selected marker.
		if (planeState.Availability == UnlockState.AvailabilityStatus.Available) {
			buyButton.gameObject.SetActive (false);
			selectButton.gameObject.SetActive (true);
		} else {
			buyButton.gameObject.SetActive (true);
			selectButton.gameObject.SetActive (false);
		}
		if (selectedIndex == PlayerProgress.SelectedAirplane) {
			selectedImage.SetActive (true);
			selectButton.gameObject.SetActive (false);
			buyButton.gameObject.SetActive (false);
		} else {
			selectedImage.SetActive (false);
		}
		// Setup Player's Values.
		player.SetUpPlayer(plane, planeState, 0, -1);
        player.skillActiveLevel = plane.skillActiveLevel;
        upgradeCheck.CheckPlane(selectedIndex);
	}

    public void UnlockItem ()
	{
		PlayerPlane plane = SingletonScriptableObject<DataManager>.Instance.playerPlanes[selectedIndex];
		PlaneLevel firstLevel = plane.levels [0];
        // The callback decides everything; when isEnough is false, no currency, state or display
        // changes.
        CurrencyGate.EnsureCurrencyAvailable(firstLevel.price.type, firstLevel.price.value, sceneController, (bool isEnough) =>
        {
            if (isEnough)
            {
                PlayerProgress.AddCurrency(firstLevel.price, -1);
                LazySingleton<AnalyticsEventLogger>.Instance.LogSpendCreditsEvent("buy_plane", firstLevel.price.type.ToString(), firstLevel.price.value);
                // With no saved state at this index yet, a fresh one is written at level 0 with
                // the skill off. Otherwise the existing level and skill flag are kept and only
                // availability changes.
                if (selectedIndex >= PlayerProgress.Planes.Count)
                {
                    PlayerProgress.SetPlaneState(selectedIndex, 0, UnlockState.AvailabilityStatus.Available, false);
                }
                else
                {
                    UnlockState planeState = PlayerProgress.Planes[selectedIndex];
                    PlayerProgress.SetPlaneState(selectedIndex, planeState.Quantity, UnlockState.AvailabilityStatus.Available, planeState.IsEnabled);
                }
                GameItem item = items[selectedIndex];
                item.Unavailable = false;
                // Re-running the selection redraws the screen, so the buy button turns into select
                // or into the selected marker.
                OnSelectedItem(selectedIndex);
            }
        });
	}

    public void UnlockSkill()
    {
        PlayerPlane plane = SingletonScriptableObject<DataManager>.Instance.playerPlanes[selectedIndex];
        // Captured before the payment, so the state written in the callback keeps the level and
        // availability seen at click time.
        UnlockState planeState = PlayerProgress.Planes[selectedIndex];
        CurrencyGate.EnsureCurrencyAvailable(plane.skillPrice.type, plane.skillPrice.value, sceneController, (bool isEnough) =>
        {
            if (isEnough)
            {
                PlayerProgress.AddCurrency(plane.skillPrice, -1);
                LazySingleton<AnalyticsEventLogger>.Instance.LogSpendCreditsEvent("unlock_skill", plane.skillPrice.type.ToString(), plane.skillPrice.value);
                // Only the skill flag changes; level and availability are written back unchanged.
                PlayerProgress.SetPlaneState(selectedIndex, planeState.Quantity, planeState.Availability, true);
                skillPriceButton.gameObject.SetActive(false);
                upgradeEffect.SetActive(true);
                DisplaySelectedPlane();
            }
        });
    }

    public void UpgradePlane()
    {
        PlayerPlane plane = SingletonScriptableObject<DataManager>.Instance.playerPlanes[selectedIndex];
        UnlockState planeState = PlayerProgress.Planes[selectedIndex];
        int level = planeState.Quantity;
        // At the last level nothing is charged and nothing changes.
        if (level >= plane.levels.Length - 1)
        {
            return;
        }
        // Quantity is already the index of the current level's stats, so the price of the next
        // upgrade sits at Quantity + 1.
        PlaneLevel planeLevel = plane.levels[level+1]; // It's plus 1 because when player have LV. 1 we already have the LV.2 stat.
        CurrencyGate.EnsureCurrencyAvailable(planeLevel.price.type, planeLevel.price.value, sceneController, (bool isEnough) =>
        {
            if (isEnough)
            {
                upgradeEffect.SetActive(true);
                PlayerProgress.SetPlaneState(selectedIndex, planeState.Quantity + 1, UnlockState.AvailabilityStatus.Available, planeState.IsEnabled);
                PlayerProgress.AddCurrency(planeLevel.price, -1);
                LazySingleton<AnalyticsEventLogger>.Instance.LogSpendCreditsEvent("upgrade_plane", planeLevel.price.type.ToString(), planeLevel.price.value);
                DisplaySelectedPlane();
                // planeState still holds the level from before the upgrade. With 5 levels, an old
                // Quantity of 3 meets 3 >= 3, because the new level 4 is the last, so the
                // achievement counts once.
                if (planeState.Quantity >= plane.levels.Length - 2)
                {
                    PlayerProgress.AddIntValue(AchievementType.MaxUpgrade.ToString(), 1, 1);
                }
                // These run after DisplaySelectedPlane, so the upgrade animation plays over the
                // new values.
                healthText.gameObject.GetComponent<Animator>().SetTrigger("upgrade");
                mainGunText.gameObject.GetComponent<Animator>().SetTrigger("upgrade");
                subGunText.gameObject.GetComponent<Animator>().SetTrigger("upgrade");
                skillText.gameObject.GetComponent<Animator>().SetTrigger("upgrade");
            }
        });
    }

    public void TryOut()
    {
        // Stored so OnView reopens the shop on this same plane when the player comes back from the
        // try-out scene.
        PlayerProgress.ViewedPlane = selectedIndex;
        sceneController.LoadScene("TryOut");
    }

	void InstantiateItem (int index)
	{
		PlayerPlane[] playerPlanes = SingletonScriptableObject<DataManager>.Instance.playerPlanes;
		GameItem item = Instantiate (itemPrefab);
		item.itemImage.sprite = playerPlanes [index].thumb;
		UnlockState planeState = PlayerProgress.Planes [index];
		// Owned planes appear normal and all others are marked unavailable.
		if (planeState.Availability == UnlockState.AvailabilityStatus.Available) {
			item.Unavailable = false;
		} else {
			item.Unavailable = true;
		}
		// Marks the equipped plane in the list.
		item.Selected = (index == PlayerProgress.SelectedAirplane);
		// The delegate captures this call's own index parameter, so each button selects its own
		// plane.
		item.GetComponent<Button> ().onClick.AddListener(delegate {
			OnSelectedItem(index);
		});
		item.transform.SetParent (itemContainer.transform, false);
		items.Add (item);
	}

	void OnSelectedItem (int index)
	{
		// Moves the highlight: the old item is cleared before the new one is set, and each step is
		// guarded against out-of-range indices.
		if (selectedIndex < items.Count) {
			GameItem item = items [selectedIndex];
			item.Highlighted = false;
		}
		if (index < items.Count) {
			GameItem newItem = items [index];
			newItem.Highlighted = true;
		}
		selectedIndex = index;
		// Hides any effect left over from an earlier upgrade or skill purchase before showing
		// another plane.
		upgradeEffect.SetActive(false);
        DisplaySelectedPlane();
	}

    public void SelectItem ()
	{
		// Choosing the plane that is already equipped does nothing.
		if (PlayerProgress.SelectedAirplane == selectedIndex) return;
		// Both indices are used directly as list positions, so the list must already be built.
		GameItem item = items [PlayerProgress.SelectedAirplane];
		GameItem newItem = items [selectedIndex];
		item.Selected = false;
		newItem.Selected = true;
		// Only the equipped choice is saved here; the viewed index stays separate.
		PlayerProgress.SelectedAirplane = selectedIndex;
		selectedImage.SetActive(true);
		selectButton.gameObject.SetActive(false);
		buyButton.gameObject.SetActive(false);
	}

	public void OnView ()
	{
		// Reset & destroy all containers.
		foreach (Transform child in itemContainer.transform)
		{
			Destroy(child.gameObject);
		}
		items = new List<GameItem> ();
		PlayerPlane[] playerPlanes = SingletonScriptableObject<DataManager>.Instance.playerPlanes;
		for (int i = 0; i < playerPlanes.Length; i++) {
			InstantiateItem (i);
		}
		// Starts on the plane last viewed, which TryOut also sets.
		selectedIndex = PlayerProgress.ViewedPlane;
		// Applies the same ownership rule as InstantiateItem to every item.
		for (int i = 0; i < items.Count; i++) {
			GameItem item = items [i];
			UnlockState planeState = PlayerProgress.Planes [i];
			if (planeState.Availability == UnlockState.AvailabilityStatus.Available) {
				item.Unavailable = false;
			} else {
				item.Unavailable = true;
			}
		}
		// Highlights the restored plane and draws its details.
		OnSelectedItem(selectedIndex);
    }

    public void OnUnview ()
	{
		// selectedIndex must be inside the list here, since this indexes the list with no check.
		GameItem item = items [selectedIndex];
		item.Highlighted = false;
		// Reset & destroy all containers.
		foreach (Transform child in itemContainer.transform)
		{
			Destroy(child.gameObject);
		}
		items = new List<GameItem> ();
		// Reset & destroy the player that is displaying before.
		foreach (Transform child in thumbnail)
		{
			Destroy(child.gameObject);
		}
	}

	// Rotate animation controller.
	public void OnVisionChange (bool isRotate) {
		// Does nothing when no preview plane exists or when it is inactive.
		Player player = thumbnail.GetComponentInChildren<Player>();
		if (player == null) return;
		if (!player.gameObject.activeInHierarchy) return;
		// Rotating the view stops the preview plane firing, and the other state makes it fire
		// again.
		if (isRotate) {
			player.CeaseFire();
		} else {
			player.Fire(false);
		}
	}
}

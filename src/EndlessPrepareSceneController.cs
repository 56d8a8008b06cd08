/*
 * Drives the team-selection screen before an Endless run: OnView rebuilds one button per player
 * plane and resets the four member slots, then the player picks a slot with SelectMember and
 * assigns planes to it with SelectItem. The assignments live in planeArray, which maps each member
 * slot to a plane index or -1, and the item highlights and member images mirror it. Play runs a
 * chain of currency-gate callbacks, an optional 5-diamond check for the support option and then an
 * energy check, before OnEnergyPaid stores the assignments and loads the Endless scene. Member
 * slot 2 opens at player level 9, and slot 3 is bought once for 100 diamonds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class EndlessPrepareSceneController : MonoBehaviour
{
    public SceneController sceneController;
    public EndlessTeamMember[] members;
    public GameItem itemPrefab;
    public GameObject itemContainer;
    /// <summary>
    /// Parallel to DataManager.playerPlanes and PlayerProgress.Planes, so a position in this list
    /// is also a plane index.
    /// </summary>
    List<GameItem> gameItems = new List<GameItem>();
    public Toggle supportToggle;
    public Button playButton;
    /// <summary>
    /// One entry per member slot holding the assigned plane's index, or -1 when empty. SelectItem
    /// keeps each plane in at most one slot, and loops over this array also index members, so
    /// members needs at least four entries.
    /// </summary>
    int[] planeArray = { -1, -1, -1, -1 };
    int selectedMemberIndex = 0;

    /*
     * set ui and variables for endless select scene*/
    public void OnView()
    {
        // Old item buttons are destroyed and the list is replaced, so repeated calls do not stack
        // duplicate items or keep stale click listeners.
        foreach (Transform t in itemContainer.transform)
        {
            Destroy(t.gameObject);
        }
        gameItems = new List<GameItem>();
        PlayerPlane[] playerPlanes = SingletonScriptableObject<DataManager>.Instance.playerPlanes;
        for (int i = 0; i < playerPlanes.Length; i++)
        {
            // Copied into a local so each listener captures its own index rather than the shared
            // loop variable.
            int index = i;
            PlayerPlane playerPlane = playerPlanes[index];
            GameItem gameItem = Instantiate(itemPrefab);
            gameItem.itemImage.sprite = playerPlane.thumb;
            if (PlayerProgress.Planes[index].Availability ==
                UnlockState.AvailabilityStatus.Available)
            {
                gameItem.Unavailable = false;
                // Only available planes get a click handler; locked ones are shown but do nothing
                // when tapped.
                gameItem.GetComponent<Button>().onClick.AddListener(() => SelectItem(index));
            }
            else
            {
                gameItem.Unavailable = true;
            }

            gameItem.transform.SetParent(itemContainer.transform, false);
            gameItems.Add(gameItem);
        }

        planeArray = new int[] {-1, -1, -1, -1};
        selectedMemberIndex = 0;

        foreach (GameItem gameItem in gameItems)
        {
            gameItem.Highlighted = false;
        }

        foreach (EndlessTeamMember member in members)
        {
            member.itemImage.gameObject.SetActive(false);
        }


        if (PlayerProgress.PlayerMaxLevel >= 9)
        {
            members[2].Unavailable = false;
        }
        else
        {
            members[2].Unavailable = true;
        }

        if (PlayerProgress.EndlessExtraMember)
        {
            members[3].Unavailable = false;
        }
        else
        {
            members[3].Unavailable = true;
        }


        // Member 0 is made active first so the player's last chosen airplane from PlayerProgress
        // lands in the first slot, which also enables the play button.
        ActivateMember(0);
        SelectItem(PlayerProgress.SelectedAirplane);
    }

    /*
    * clear the selected planes of all team members*/
    public void Reset()
    {
        planeArray = new int[] {-1, -1, -1, -1};
        selectedMemberIndex = 0;

        foreach (GameItem gameItem in gameItems)
        {
            gameItem.Highlighted = false;
        }

        foreach (EndlessTeamMember member in members)
        {
            member.itemImage.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Moves the selection marker to the given member and swaps the plane highlight: the previously
    /// active slot's plane is unhighlighted before selectedMemberIndex changes, then the new slot's
    /// plane, if any, is highlighted.
    /// </summary>
    void ActivateMember(int indexParam)
    {
        foreach (EndlessTeamMember member in members)
        {
            member.Selected = false;
        }

        members[indexParam].Selected = true;
        int selectedPlaneIndex = planeArray[selectedMemberIndex];
        if (selectedPlaneIndex >= 0)
        {
            gameItems[selectedPlaneIndex].Highlighted = false;
        }

        members[indexParam].Selected = true;
        selectedMemberIndex = indexParam;
        selectedPlaneIndex = planeArray[selectedMemberIndex];
        if (selectedPlaneIndex >= 0)
        {
            gameItems[selectedPlaneIndex].Highlighted = true;
        }
    }

    /// <summary>
    /// Assigns plane indexParam to the active slot, or clears it when that slot already holds it. A
    /// plane taken from another slot is removed there first; e.g. with {2,-1,-1,-1} and slot 1
    /// active, choosing 2 gives {-1,2,-1,-1}, and choosing 2 again leaves all -1 and disables play.
    /// </summary>
    void SelectItem(int indexParam)
    {
        int selectedPlaneIndex = planeArray[selectedMemberIndex];
        if (selectedPlaneIndex == indexParam)
        {
            gameItems[selectedPlaneIndex].Highlighted = false;
            planeArray[selectedMemberIndex] = -1;
            members[selectedMemberIndex].itemImage.gameObject.SetActive(false);
        }
        else
        {
            if (selectedPlaneIndex >= 0)
            {
                GameItem planeItem = gameItems[selectedPlaneIndex];
                planeItem.Highlighted = false;
            }

            GameItem item = gameItems[indexParam];
            item.Highlighted = true;
            for (int i = 0; i < planeArray.Length; i++)
            {
                int planeIndex = planeArray[i];
                if (planeIndex == indexParam)
                {
                    planeArray[i] = -1;
                    members[i].itemImage.gameObject.SetActive(false);
                }
            }

            planeArray[selectedMemberIndex] = indexParam;
            members[selectedMemberIndex].itemImage.sprite = item.itemImage.sprite;
            members[selectedMemberIndex].itemImage.gameObject.SetActive(true);
        }

        playButton.interactable = CheckPlayButtonActive();
    }

    /// <summary>
    /// Entry point for member buttons. Slot 2 is checked against the level directly rather than its
    /// Unavailable flag, and tapping a locked slot 3 starts the 100-diamond purchase instead of
    /// activating it.
    /// </summary>
    public void SelectMember(int indexParam)
    {
        if (selectedMemberIndex == indexParam)
        {
            return; // member already selected
        }

        if (indexParam == 2 && PlayerProgress.PlayerMaxLevel < 9)
        {
            return; // not available yet
        }

        if (indexParam == 3 && !PlayerProgress.EndlessExtraMember)
        {
            CurrencyGate.EnsureCurrencyAvailable(CurrencyType.Diamond, 100, sceneController,
                OnBuyMember4Verified);
            return;
        }

        ActivateMember(indexParam);
    }

    public void Play()
    {
        // With the support toggle on, the run first needs 5 diamonds. Either way
        // EndlessStartFromHighscore records the choice for OnEnergyPaid, which reads it after the
        // energy check.
        if (supportToggle.isOn)
        {
            CurrencyGate.EnsureCurrencyAvailable(CurrencyType.Diamond, 5, sceneController, 
                OnPlayVerified);
        }
        else
        {
            PlayerProgress.EndlessStartFromHighscore = false;
            StartWithEnergy();
        }
    }

    void OnPlayVerified(bool successful)
    {
        if (!successful)
        {
            return;
        }

        // The 5 diamonds are deducted only after the gate confirms them and the energy payment
        // succeeds, so a failed energy payment leaves them unspent.
        PlayerProgress.EndlessStartFromHighscore = true;

        StartWithEnergy();
    }

    void StartWithEnergy()
    {
        CurrencyGate.EnsureCurrencyAvailable(CurrencyType.Energy,
            SingletonScriptableObject<DataManager>.Instance.energyCostSpecial, sceneController,
            OnEnergyPaid);
    }

    /// <summary>
    /// Last step of Play: nothing is charged, stored or loaded if the energy gate fails.
    /// </summary>
    void OnEnergyPaid(bool successful)
    {
        if (!successful)
        {
            return;
        }

        if (PlayerProgress.EndlessStartFromHighscore)
        {
            // Reading the one-shot flag consumed it, so it is set again for the Endless scene.
            PlayerProgress.EndlessStartFromHighscore = true;
            PlayerProgress.AddCurrency(CurrencyType.Diamond, 5, -1);

            LazySingleton<AnalyticsEventLogger>.Instance.LogSpendCreditsEvent("endless_start_from_high_score",
                CurrencyType.Diamond.ToString(), 5);
        }

        // The slot-ordered assignments, with -1 for empty slots, are stored in PlayerProgress
        // before the scene change.
        PlayerProgress.EndlessSelectedPlaneIndexes = planeArray;
        PlayerProgress.AddCurrency(CurrencyType.Energy, SingletonScriptableObject<DataManager>.Instance.energyCostSpecial, -1);

        sceneController.LoadScene("Endless");
    }

    /// <summary>
    /// Runs after the diamond gate reports back. On success it records the 100-diamond spend and
    /// saves the unlock, so later OnView calls keep slot 3 open, and it activates the slot at once.
    /// </summary>
    void OnBuyMember4Verified(bool verified)
    {
        if (!verified)
        {
            return;
        }

        PlayerProgress.AddCurrency(CurrencyType.Diamond, 100, -1);

        LazySingleton<AnalyticsEventLogger>.Instance.LogSpendCreditsEvent("buy_endless_member_4",
            CurrencyType.Diamond.ToString(), 100);

        PlayerProgress.EndlessExtraMember = true;
        members[3].Unavailable = false;
        ActivateMember(3);
    }


    /// <summary>
    /// Play is allowed when at least one slot holds a plane; e.g. {-1,-1,3,-1} returns true, and
    /// all -1 returns false.
    /// </summary>
    bool CheckPlayButtonActive()
    {
        foreach (int planeIndex in planeArray)
        {
            if (planeIndex >= 0)
            {
                return true;
            }
        }

        return false;
    }
}

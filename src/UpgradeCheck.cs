using UnityEngine;

/// <summary>
/// Shows the indicator when the given plane is owned, has a next level, and the player can pay for it.
/// </summary>
public class UpgradeCheck : MonoBehaviour
{
    public GameObject indicator;

    public void CheckPlane(int planeIndex)
    {
        if (indicator == null)
            return;

        PlayerPlane plane = SingletonScriptableObject<DataManager>.Instance.playerPlanes[planeIndex];
        UnlockState planeState = PlayerProgress.Planes[planeIndex];
        bool canUpgrade = false;
        if (planeState.Availability == UnlockState.AvailabilityStatus.Available && planeState.Quantity < plane.levels.Length - 1)
        {
            GameCurrency price = plane.levels[planeState.Quantity + 1].price;
            canUpgrade = PlayerProgress.GetCurrency(price.type) >= price.value;
        }
        indicator.SetActive(canUpgrade);
    }
}

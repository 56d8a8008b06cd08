/*
 * On start, shows each item only when its PlayerProgress applied pre-item count exceeds zero.
 */
using UnityEngine;

public class SidePanel : MonoBehaviour
{
    public GameObject healthItem;
    public GameObject ammoItem;

	// Use this for initialization
	void Start ()
    {
		healthItem.SetActive(PlayerProgress.AppliedPreItemHealth > 0);
		ammoItem.SetActive(PlayerProgress.AppliedPreItemAmmo > 0);
    }
}

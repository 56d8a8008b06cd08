/*
 * Gives every pack the same item and shows that item's description.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreItemShopPanel : MonoBehaviour {

	public Text description;
	public PreItemPack[] packs;

	public void UpdateView (PreItem item )
    {
		foreach (PreItemPack pack in packs) {
			pack.UpdateView (item);
		}
		description.text = item.GetItemDescription ();
	}
}

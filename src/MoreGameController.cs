/*
 * Fills each icon slot from the shared ZALDATOData.lstIcon entries, cycling through the list, then
 * activates the slot and collects the entry's id. Start then launches a coroutine that posts those
 * ids as one JSON impression request.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using ZALDATO;

public class MoreGameController : MonoBehaviour
{
    public GameObject[] icons; 

	public void Start()
	{
        this.impressionData.NetworkIds = (this.impressionData.NetworkIds ?? new List<int>());
        // Slot indices wrap over the list at most twice: with 3 entries and 7 icons, slots 3 to 5
        // map to entries 0 to 2, and slot 6 maps to 6-3-3=0.
        for (int i = 0; i < this.icons.Length; i++)
        {
            if (i <= ZALDATOData.lstIcon.Count - 1)
            {
                this.icons[i].GetComponent<ZALDATO.GameItem>().indexIcon = i;
            }
            else if (i - ZALDATOData.lstIcon.Count <= ZALDATOData.lstIcon.Count - 1)
            {
                this.icons[i].GetComponent<ZALDATO.GameItem>().indexIcon = i - ZALDATOData.lstIcon.Count;
            }
            else
            {
                this.icons[i].GetComponent<ZALDATO.GameItem>().indexIcon = i - ZALDATOData.lstIcon.Count - ZALDATOData.lstIcon.Count;
            }
            this.icons[i].SetActive(true);
            this.icons[i].GetComponent<ZALDATO.GameItem>().id = ZALDATOData.lstIcon[this.icons[i].GetComponent<ZALDATO.GameItem>().indexIcon].id;
            this.icons[i].GetComponent<ZALDATO.GameItem>().imageUrl = ZALDATOData.lstIcon[this.icons[i].GetComponent<ZALDATO.GameItem>().indexIcon].imageUrl;
            this.icons[i].GetComponent<ZALDATO.GameItem>().uri = ZALDATOData.lstIcon[this.icons[i].GetComponent<ZALDATO.GameItem>().indexIcon].uri;
            // Ids are appended in icon order, so an entry shown in more than one slot adds its id
            // again.
            this.impressionData.NetworkIds.Add(this.icons[i].GetComponent<ZALDATO.GameItem>().id);
        }
        base.StartCoroutine(this.PostImpression());
	}

    private IEnumerator PostImpression()
    {
        Dictionary<string, string> requestHeaders = new Dictionary<string, string>();
        requestHeaders.Add("pn", ZALDATOData.GamePackage);
        requestHeaders.Add("d", ZALDATOData.deviceID);
        requestHeaders.Add("Content-Type", "application/json");
        // JsonUtility serializes the NetworkHolder, and the JSON is sent as ASCII bytes.
        byte[] requestBody = Encoding.ASCII.GetBytes(JsonUtility.ToJson(this.impressionData).ToCharArray());
        WWW request = new WWW(ZALDATOData.zaldatoPostAction + ZALDATOData.gameID + "/ads/impression", requestBody, requestHeaders);
        // Yielding the WWW suspends the coroutine until the POST finishes, and the reply is not
        // read.
        yield return request;
    }

    /// <summary>
    /// Start fills this before PostImpression serializes it.
    /// </summary>
    private NetworkHolder impressionData = new NetworkHolder();
}

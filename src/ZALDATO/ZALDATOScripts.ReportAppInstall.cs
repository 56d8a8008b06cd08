/*
 * Posts a profile record as JSON to the installs endpoint for the current game ID, with package
 * and device identifiers sent as headers, and logs the result.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZALDATO
{
	public partial class ZALDATOScripts : MonoBehaviour
	{
		/// <summary>
		/// Runs as a coroutine, so it does nothing unless started with StartCoroutine.
		/// </summary>
		IEnumerator ReportAppInstall(ProfileRecord cData)
		{
			Dictionary<string, string> dict = new Dictionary<string, string>();
			dict["pn"] = ZALDATOData.GamePackage;
			dict["d"] = ZALDATOData.deviceID;
			dict ["Content-Type"] = "application/json";
			var encoding = Encoding.ASCII;
			// ASCII encoding turns any non-ASCII character in the JSON into '?'.
			var postData = encoding.GetBytes(JsonUtility.ToJson(cData).ToCharArray());
			WWW w = new WWW(ZALDATOData.zaldatoPostAppIntall + ZALDATOData.gameID + "/installs",  postData, dict);
			// Suspends until the request finishes; error stays null on success.
			yield return w;
			if (w.error != null) {
				Debug.LogError ("ReportAppInstall-ZALDATO-Fail: " + w.error);
			} else {
				Debug.LogError("ReportAppInstall-ZALDATO-Success: " + w.text);
			}
		}
	}
}

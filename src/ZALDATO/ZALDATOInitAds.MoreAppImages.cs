/*
 * Fills the shared ZALDATOData lists and sprite dictionary with ad images, either from a cache of
 * base64 images kept in PlayerPrefs or by downloading each image. GetMoreAppImage rebuilds entries
 * from the cached JSON index and hands any item ids absent from the cache to LoadGameIconsCached.
 * After downloading, both methods write lstImgCache back as JSON and invoke acFinishLoadIcon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using SimpleJSON;
using LitJson;

namespace ZALDATO{
	public partial class ZALDATOInitAds : MonoBehaviour
	{
		/// <summary>
		/// Coroutine that uses the cache when one exists. With a cache, acFinishLoadIcon fires only
		/// if LoadGameIconsCached is started.
		/// </summary>
		IEnumerator GetMoreAppImage ()
		{
			// The cached JSON is an array of ImageCache records, the form SetImageCacheData
			// receives below.
			if (ZALDATOData.HasImageCache ()) {
				JSONNode data = JSON.Parse(ZALDATOData.GetImageCache());
				List<GameItem> lstTemp2 = new List<GameItem>();
				Debug.LogError("HasKey" + data.Count);
				for (int i = 0; i < data.Count; i++) {
					ZALDATOData.ImageCache imgCacheTemp = new ZALDATOData.ImageCache();
					imgCacheTemp.id_value = (int)data[i]["id_value"];
					imgCacheTemp.imageUrl = (string)data[i]["imageUrl"];
					imgCacheTemp.title = (string)data[i]["title"];
					imgCacheTemp.uri = (string)data[i]["uri"];
					// adsType is stored as an integer and cast back to the AdConfig.AdFormat enum.
					imgCacheTemp.adsType = (AdConfig.AdFormat)data[i]["adsType"].AsInt;
					GameItem gP = new GameItem();
					gP.id = imgCacheTemp.id_value;
					gP.imageUrl = (string)data[i]["imageUrl"];
					gP.title = (string)data[i]["title"];
					gP.uri = (string)data[i]["uri"];
					if (imgCacheTemp.adsType == AdConfig.AdFormat.ICON) {
						// When online, an item is added only if the list does not already contain
						// it. When offline, it is added without that check.
						if(Application.internetReachability != NetworkReachability.NotReachable){
							if(!ZALDATOData.lstIcon.Contains(gP)){
								ZALDATOData.lstIcon.Add(gP);
							}
						}else{
							ZALDATOData.lstIcon.Add(gP);
						}
							
					}
					if (imgCacheTemp.adsType == AdConfig.AdFormat.MOREGAME) {
						if(Application.internetReachability != NetworkReachability.NotReachable){
							if(!ZALDATOData.lstMoreGame.Contains(gP)){
								ZALDATOData.lstMoreGame.Add(gP);
							}
						}else{
							ZALDATOData.lstMoreGame.Add(gP);
						}
					}

					ZALDATOData.lstImgCache.Add (imgCacheTemp);
					lstTemp2.Add(gP);
					Texture2D text2d = new Texture2D (300, 300);
					// The image bytes live in PlayerPrefs under the id as a decimal string, so id
					// 42 uses key "42". LoadImage resizes the 300x300 placeholder texture to the
					// decoded image.
					text2d.LoadImage (Convert.FromBase64String(PlayerPrefs.GetString (imgCacheTemp.id_value + string.Empty)));
					Sprite spriteTemp2 = Sprite.Create (text2d, new Rect (0, 0, text2d.width, text2d.height), new Vector2 (0.5f, 0.5f));
					ZALDATOData.dicSpr.Add (imgCacheTemp.id_value, spriteTemp2);
				}

				// Runs only when the item list holds more entries than the cache. For example, 5
				// items and 3 cached entries leave 2 to fetch.
				if (ZALDATOData.lstItems.Count > data.Count) {
					List<GameItem> lstTemp3 = new List<GameItem> ();
					ZALDATOData.lstItems.Sort ((g1, g2) => g1.id.CompareTo (g2.id));
					lstTemp3.AddRange (ZALDATOData.lstItems);
					lstTemp2.Sort ((g1, g2) => g1.id.CompareTo (g2.id));

					// Removes from the copy every item whose id is already cached, leaving only
					// the ids that still need images.
					for (int i = 0; i < lstTemp3.Count; i++) {
						for (int j = 0; j < lstTemp2.Count; j++) {
							if (lstTemp3 [i].id == lstTemp2 [j].id) {
								// i is stepped back so the element that shifts into slot i is
								// tested next. For example, with ids [1,2,3] and cached [2],
								// removing 2 makes the loop check 3 next.
								lstTemp3.RemoveAt (i);
								i--;
								break;
							}
						}
					}

					// Downloads run in a separate coroutine, so this method returns before they
					// finish.
					StartCoroutine (LoadGameIconsCached (lstTemp3));

				}

			} else {
				Debug.LogError("not yet hasKey: " + ZALDATOData.lstItems.Count);

				// Each download is yielded in turn, so images arrive one at a time in list order.
				for (int i = 0; i < ZALDATOData.lstItems.Count; i++) {
					
					WWW wwwTemp = new WWW (ZALDATOData.lstItems [i].imageUrl);

					yield return wwwTemp;
					
					Texture2D tex = wwwTemp.texture;
					// Only textures larger than 8 by 8 pixels are kept. Smaller results get no
					// cache entry and no sprite.
					if (tex.width > 8 && tex.height > 8) {

						ZALDATOData.ImageCache imgCacheTemp = new ZALDATOData.ImageCache ();
						imgCacheTemp.id_key = ZALDATOData.lstItems [i].id;
						imgCacheTemp.id_value = ZALDATOData.lstItems [i].id;
						imgCacheTemp.imageUrl = ZALDATOData.lstItems [i].imageUrl;
						imgCacheTemp.title = ZALDATOData.lstItems [i].title;
						imgCacheTemp.uri = ZALDATOData.lstItems [i].uri;
						imgCacheTemp.adsType = ZALDATOData.lstItems [i].adsType;
						if (!ZALDATOData.lstImgCache.Contains (imgCacheTemp)) {	
							ZALDATOData.lstImgCache.Add (imgCacheTemp);
							// The raw downloaded bytes are stored, not the decoded texture, so the
							// cache branch can decode them again later.
							PlayerPrefs.SetString (imgCacheTemp.id_value + string.Empty, Convert.ToBase64String (wwwTemp.bytes));
							PlayerPrefs.Save ();
						}
						Sprite spriteTemp = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
						ZALDATOData.dicSpr.Add (imgCacheTemp.id_value, spriteTemp);
					}
				}
			
					
				// The whole cache list, including earlier entries, is serialized so the next
				// launch takes the cache branch.
				ZALDATOData.SetImageCacheData (JsonMapper.ToJson (ZALDATOData.lstImgCache));
				acFinishLoadIcon.Invoke();
			}
		}

		/// <summary>
		/// Downloads and caches the images for the given items using the same steps and size rule
		/// as the download branch above.
		/// </summary>
		IEnumerator LoadGameIconsCached(List<GameItem> lstMissImage){
			for (int i = 0; i < lstMissImage.Count; i++) {
				WWW wwwTemp = new WWW (lstMissImage[i].imageUrl);
				yield return wwwTemp;
				Texture2D tex = wwwTemp.texture;
				if (tex.width > 8 && tex.height > 8) {

					ZALDATOData.ImageCache imgCacheTemp = new ZALDATOData.ImageCache ();
					imgCacheTemp.id_key = lstMissImage[i].id;
					imgCacheTemp.id_value = lstMissImage[i].id;
					imgCacheTemp.imageUrl = lstMissImage[i].imageUrl;
					imgCacheTemp.title = lstMissImage[i].title;
					imgCacheTemp.uri = lstMissImage[i].uri;
					imgCacheTemp.adsType = lstMissImage[i].adsType;
					if (!ZALDATOData.lstImgCache.Contains (imgCacheTemp)) {	
						ZALDATOData.lstImgCache.Add (imgCacheTemp);
						PlayerPrefs.SetString (imgCacheTemp.id_value + string.Empty, Convert.ToBase64String (wwwTemp.bytes));
						PlayerPrefs.Save ();
					}
					Sprite spriteTemp = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
					ZALDATOData.dicSpr.Add (imgCacheTemp.id_value, spriteTemp);
				}
			}
			// The cache index is rewritten after the downloads, then listeners are told loading
			// has finished.
			ZALDATOData.SetImageCacheData (JsonMapper.ToJson (ZALDATOData.lstImgCache));
			acFinishLoadIcon.Invoke();
		}
	}
}

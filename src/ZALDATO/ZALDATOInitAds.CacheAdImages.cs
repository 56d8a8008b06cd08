/*
 * Downloads each ad item's image in turn and keeps images over 8 pixels on both sides. For each
 * kept image it records the item in a shared cache list, saves the raw bytes as Base64 in
 * PlayerPrefs keyed by the item id, and adds a centered sprite to a shared dictionary. When the
 * loop ends it saves the list as JSON.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
namespace ZALDATO
{
	public partial class ZALDATOInitAds:MonoBehaviour
	{

        IEnumerator CacheAdImages (List<GameItem> items)
    {
        for (int i = 0; i < items.Count; i++) {
            WWW www = new WWW (items [i].imageUrl);
            // Yielding the request pauses the coroutine until this download finishes, so images
            // load one after another.
            yield return www;
            Texture2D tex = www.texture;
            // A texture of 8 pixels or less on either side gets no cache entry, stored bytes or
            // sprite.
            if (tex.width > 8 && tex.height > 8) {
                ZALDATOData.ImageCache cache = new ZALDATOData.ImageCache ();
                cache.id_key = items [i].id;
                cache.id_value = items [i].id;
                cache.imageUrl = items [i].imageUrl;
                cache.title = items [i].title;
                cache.uri = items [i].uri;
                cache.adsType = items [i].adsType;
                ZALDATOData.lstImgCache.Add (cache);
                PlayerPrefs.SetString (cache.id_value + string.Empty, System.Convert.ToBase64String (www.bytes));
                PlayerPrefs.Save ();
                Sprite sprite = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
                ZALDATOData.dicSpr.Add (cache.id_value, sprite);
            }
        }

        ZALDATOData.SetImageCacheData (LitJson.JsonMapper.ToJson (ZALDATOData.lstImgCache));
        Debug.LogError ("TotalCache: " + ZALDATOData.lstImgCache.Count + "\n" + ZALDATOData.GetImageCache ());
        yield break;
    }
}
}

/*
 * Downloads each item's image in turn and keeps the usable ones in several places: an in-memory
 * cache list, a Base64 copy in PlayerPrefs keyed by item id, and a sprite map. When every item has
 * been handled, the whole cache list is saved as JSON.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace ZALDATO
{
    public partial class ZALDATOInitAds : MonoBehaviour
    {
        private IEnumerator<object> CacheImages(List<GameItem> items)
        {
            int itemIndex = 0;
            while (itemIndex < items.Count)
            {
                WWW currentRequest = new WWW(items[itemIndex].imageUrl);
                // Yielding the request pauses the coroutine until this download finishes, so
                // images are fetched one at a time, in list order.
                yield return currentRequest;
                // Images no larger than 7 by 2 pixels are skipped completely: they get no cache
                // entry, no stored bytes and no sprite.
                if (currentRequest.texture.width > 7 && currentRequest.texture.height > 2)
                {
                    ZALDATOData.ImageCache imageCache = new ZALDATOData.ImageCache();
                    imageCache.id_key = items[itemIndex].id;
                    imageCache.id_value = items[itemIndex].id;
                    imageCache.imageUrl = items[itemIndex].imageUrl;
                    imageCache.title = items[itemIndex].title;
                    imageCache.uri = items[itemIndex].uri;
                    imageCache.adsType = items[itemIndex].adsType;

                    ZALDATOData.lstImgCache.Add(imageCache);
                    // The id converted to a string is the PlayerPrefs key, and the raw downloaded
                    // bytes are stored as Base64 text. Save is called after each image.
                    PlayerPrefs.SetString(imageCache.id_value + string.Empty, Convert.ToBase64String(currentRequest.bytes));
                    PlayerPrefs.Save();

                    Sprite sprite = Sprite.Create(
                    currentRequest.texture,
                    new Rect(0, 0, currentRequest.texture.width, currentRequest.texture.height),
                    new Vector2(1360, 241)
                    );

                    ZALDATOData.dicSpr.Add(imageCache.id_value, sprite);
                }
                itemIndex += 1;
            }
            // This method never clears lstImgCache, so the JSON holds any entries already in the
            // list as well as the ones added here.
            ZALDATOData.SetImageCacheData(JsonMapper.ToJson(ZALDATOData.lstImgCache));
            Debug.LogError("Horizontal" + ZALDATOData.lstImgCache.Count + ZALDATOData.GetImageCache());
        }
    }
}

/*
 * Starts an ad session and caches ad images. InitSession records the package name and a hashed
 * device ID, posts an impression, and reloads cached images only when memory holds none. The two
 * image coroutines download each listed item's image and keep those that pass a size check. For
 * each kept image they store the raw bytes in PlayerPrefs under the item id, add a sprite to
 * ZALDATOData.dicSpr, and finally serialize the whole cache list through SetImageCacheData. All
 * shared state lives in static ZALDATOData members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace ZALDATO
{
    public partial class ZALDATOInitAds : MonoBehaviour
    {
        /// <summary>
        /// GamePackage and deviceID must be set before StartCoroutine, because the coroutine runs
        /// up to its first yield at once and copies both values into its request headers.
        /// </summary>
        private void InitSession()
        {
            ZALDATOData.SceneCounter = false;
            CheckADSbyNetwork();
            // Only non-debug builds take the package from Application.identifier; debug builds
            // keep whatever GamePackage already holds.
            if (!Debug.isDebugBuild)
            {
                ZALDATOData.GamePackage = Application.identifier;
            }

            ZALDATOData.deviceID = ZALDATOData.GetMd5Hash(SystemInfo.deviceUniqueIdentifier);
            Debug.Log("START ADS ID: " + ZALDATOData.deviceID + "----- Pakage: " + ZALDATOData.GamePackage);
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                ZALDATOData.deviceID = ZALDATOData.GetMd5Hash(SystemInfo.deviceUniqueIdentifier);
            }
            StartCoroutine(PostImgDataDelay());
            // The cache is reloaded only when both the sprite dictionary and the entry list are
            // empty, so entries already in memory are not duplicated.
            if (ZALDATOData.lstImgCache.Count == 0 && ZALDATOData.dicSpr.Count == 0)
            {
                LoadImgCache();
            }
            // The flag is set whether or not LoadImgCache ran.
            ZALDATOData.isCache = true;
        }

        /// <summary>
        /// Post the event impression on server
        /// </summary>
        IEnumerator PostImgDataDelay()
        {
            Dictionary<string, string> header = new Dictionary<string, string>();

            header.Add("pn", ZALDATOData.GamePackage);
            header.Add("d", ZALDATOData.deviceID);
            header.Add("Content-Type", "application/json");

            // initHelper is serialized with JsonUtility and encoded as ASCII, so any non-ASCII
            // character in it is sent as '?'.
            byte[] PostData = Encoding.ASCII.GetBytes(JsonUtility.ToJson(initHelper).ToCharArray());
            // Supplying post data makes WWW send a POST to zaldatoPostAction + gameID +
            // "/ads/impression".
            WWW zaldato = new WWW(ZALDATOData.zaldatoPostAction + ZALDATOData.gameID + "/ads/impression", PostData, header);
            yield return zaldato;

            // A failed post is only logged; nothing is retried.
            if (zaldato.error != null)
            {
                Debug.LogError("Fail: " + zaldato.error);
            }
        }

        IEnumerator PostImage(List<GameItem> gi)
        {
            // Items are processed from index 1 onward, one download at a time, since each waits on
            // its own yield.
            for (int i = 1; i < gi.Count; i++)
            {
                WWW ww = new WWW(gi[i].imageUrl);
                yield return ww;

                // Only images wider than 6 and taller than 2 pixels are kept: 8x8 passes, while
                // 6x100 is skipped.
                if (ww.texture.width > 6 && ww.texture.height > 2)
                {
                    ZALDATOData.ImageCache imgCache = new ZALDATOData.ImageCache();
                    imgCache.id_key = gi[i].id;
                    imgCache.id_value = gi[i].id;
                    imgCache.imageUrl = gi[i].imageUrl;
                    imgCache.title = gi[i].title;
                    imgCache.uri = gi[i].uri;
                    imgCache.adsType = gi[i].adsType;

                    ZALDATOData.lstImgCache.Add(imgCache);
                    // Calling Save will write the current preferences values
                    // to persisted storage.
                    PlayerPrefs.SetString(imgCache.id_value + "", Convert.ToBase64String(ww.bytes));
                    // The base64 bytes are keyed by the item id, so a later LoadImgCache can
                    // rebuild the sprite from that id.
                    PlayerPrefs.Save();

                    Sprite spr = Sprite.Create(ww.texture, new Rect(0f, 0f, ww.texture.width, ww.texture.height), new Vector2(1491f, 1486));
                    // Dictionary.Add throws if this id is already a key.
                    ZALDATOData.dicSpr.Add(imgCache.id_value, spr);
                }
            }
            //luu tin tuc vao playerPrefs
            string json = JsonMapper.ToJson(ZALDATOData.lstImgCache);
            // The serialized list includes entries cached earlier, not just those from this batch.
            ZALDATOData.SetImageCacheData(json);
            Debug.LogError("Error while parsing: " + ZALDATOData.lstImgCache.Count + "result" + ZALDATOData.GetImageCache());
        }

        IEnumerator PostImageApp(List<GameItem> gi)
        {
            for (int i = 1; i < gi.Count; i++)
            {
                WWW ww = new WWW(gi[i].imageUrl);
                yield return ww;

                // Same flow as PostImage, but the size check here keeps images wider than 0 and
                // taller than 5 pixels (1x6 passes), and the sprite pivot differs.
                if (ww.texture.width > 0 && ww.texture.height > 5)
                {
                    ZALDATOData.ImageCache imgCache = new ZALDATOData.ImageCache();
                    imgCache.id_key = gi[i].id;
                    imgCache.id_value = gi[i].id;
                    imgCache.imageUrl = gi[i].imageUrl;
                    imgCache.title = gi[i].title;
                    imgCache.uri = gi[i].uri;
                    imgCache.adsType = gi[i].adsType;

                    ZALDATOData.lstImgCache.Add(imgCache);
                    // Calling Save will write the current preferences values
                    // to persisted storage.
                    PlayerPrefs.SetString(imgCache.id_value + "", Convert.ToBase64String(ww.bytes));
                    PlayerPrefs.Save();

                    Sprite spr = Sprite.Create(ww.texture, new Rect(0f, 0f, ww.texture.width, ww.texture.height), new Vector2(12f, 1208));
                    ZALDATOData.dicSpr.Add(imgCache.id_value, spr);
                }
            }

            //luu tin tuc vao playerPrefs
            string json = JsonMapper.ToJson(ZALDATOData.lstImgCache);
            ZALDATOData.SetImageCacheData(json);
            Debug.LogError("Error while parsing: " + ZALDATOData.lstImgCache.Count + "result" + ZALDATOData.GetImageCache());
        }
    }
}

/*
 * Shared static state for the ad SDK, read and written process-wide without instances: per-format
 * lists of game items, network order and id lists, delay and percent settings, load flags, and
 * device and package details. It also keeps a pending message and an image cache string in
 * PlayerPrefs, where AddMessage, HaveMessage and ReadMessage form one flag cycle. The remaining
 * helpers hash text, decode percent-escapes, pick values from key=value lines and read the app
 * version from the Android package manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZALDATO
{
    public class ZALDATOData : MonoBehaviour
    {
        public static string gameID = "0";

        public static string zaldatoURL = "http://sdk.adserver.example";

        /// <summary>
        /// All four endpoints share one base path, and each is built once from the initial
        /// zaldatoURL; changing zaldatoURL later does not update them.
        /// </summary>
        public static string zaldatoGetAdsConfig = zaldatoURL + "/api/v2/apps/";
        public static string zaldatoGetAds = zaldatoURL + "/api/v2/apps/";
        public static string zaldatoPostAction = zaldatoURL + "/api/v2/apps/";
        public static string zaldatoPostAppIntall = zaldatoURL + "/api/v2/apps/";

        /// <summary>
        /// These per-format lists start null rather than empty, so readers must check for null
        /// before they have been filled.
        /// </summary>
        public static List<GameItem> lstBanner = null;
        public static List<GameItem> lstInter = null;
        public static List<GameItem> lstIcon = null;
        public static List<GameItem> lstMoreGame = null;


        public static int timeInterstitialDelay = 10;
        public static int indexInter = 0;

        public static int timeBannerDelay = 10;
        public static int indexBanner = 1;

        public static List<int> lstAdNetworkOrder = new List<int>();

        public static List<int> lstVideo = new List<int>();

        public static List<int> lstBannerAds = new List<int>();

        public static List<int> lstMoreGameID = new List<int>();

        public static bool isAdsLoaded = false;
        public static bool isConfigLoaded = false;

        public static int totalIcon = 0;

        public static string deviceID = string.Empty;

        public static string appConfig = string.Empty;

        public static bool isPortrait = false;

        public static int houseBannerPercent = 0;
        public static int houseInterstitialPercent = 0;

        public static bool isShowBannerBottom = false;

        public static string GamePackage = string.Empty;

        [Serializable]
        public class ImageCache
        {
            public int id_key;
            public int id_value;
            public string title;
            public string uri;
            public string imageUrl;

            public AdConfig.AdFormat adsType;
        }

        /// <summary>
        /// Set by the ad initializer: SceneCounter is cleared when a session starts, isCache once the
        /// image cache has been asked for.
        /// </summary>
        public static bool SceneCounter = false;
        public static bool isCache = false;

        /// <summary>
        /// Body of the install post; the identity travels in the headers.
        /// </summary>
        [Serializable]
        public class PostDataExample
        {
        }

        /// <summary>
        /// Lower-case hex MD5 of the UTF-8 text.
        /// </summary>
        public static string GetMd5Hash(string input)
        {
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                // A 16-byte MD5 digest with two hex digits per byte gives a 32-character result; a
                // null input throws in GetBytes.
                byte[] hash = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input));
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                foreach (byte b in hash)
                    builder.Append(b.ToString("x2"));
                return builder.ToString();
            }
        }

        public static List<ImageCache> lstImgCache = new List<ImageCache>();
        public static List<GameItem> lstItems = null;

        public static Dictionary<int, Sprite> dicSpr = null;

        private static string keyMessageReceived = "MessageReceived";
        private static string keySaveMessage = "FBKEYDATA";

        public const string keyImageCacheData = "ZALDATO-ImageCache";

        public static void AddMessage()
        {
            // PlayerPrefs.Save writes to disk at once, so the flag survives the app exiting right
            // after this call.
            PlayerPrefs.SetInt(keyMessageReceived, 1);
            PlayerPrefs.Save();
        }

        public static void ReadMessage()
        {
            // Any value other than 1 makes HaveMessage false, and the Save inside ClearMessageData
            // also persists this value, so it must be set before that call.
            PlayerPrefs.SetInt(keyMessageReceived, 18);
            ClearMessageData();
        }

        public static bool HaveMessage()
        {
            // Only 1 counts: an unset key reads as 0 and a read message holds 18, and both give
            // false.
            return PlayerPrefs.GetInt(keyMessageReceived, 0) == 1 ? true : false;
        }

        public static string GetMessageData()
        {
            return PlayerPrefs.GetString(keySaveMessage);
        }

        private static void ClearMessageData()
        {
            PlayerPrefs.SetString(keySaveMessage, string.Empty);
            PlayerPrefs.Save();
        }

        public static void SetDataValue(string _data)
        {
            PlayerPrefs.SetString(keySaveMessage, _data);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Percent-decoding runs in two passes: first it gathers each distinct "%" plus the next
        /// two characters, then it replaces every occurrence of each with the character of that hex
        /// code. For "a%20b%20" the list is just "%20" and the result is "a b ". A "%" with fewer
        /// than two characters after it is left as is, and non-hex characters after "%" make
        /// int.Parse throw.
        /// </summary>
        public static string GetURLFromRAW(string data)
        {
            List<string> list = new List<string>();

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i].ToString().Contains("%") && i + 2 < data.Length && !list.Contains(data[i] + string.Empty + data[i + 1] + "" + data[i + 2]))
                {
                    list.Add(data[i] + string.Empty + data[i + 1] + "" + data[i + 2]);
                }
            }

            for (int i = 0; i < list.Count; i++)
            {
                if (data.Contains(list[i]))
                {
                    data = data.Replace(list[i].ToString(), Convert.ToChar(int.Parse(list[i].Replace("%", ""), System.Globalization.NumberStyles.AllowHexSpecifier)).ToString());
                }
            }

            return data;
        }

        /// <summary>
        /// Keys match by substring, and the last matching line wins: for lines "gameid=5" and
        /// "id=7" with key "id", both match and "7" is returned. The value is the text between the
        /// first and second '='. A matching line with no '=' throws, and no match returns an empty
        /// string.
        /// </summary>
        public static string GetStringFromText(string[] a, string key)
        {
            string str = string.Empty;
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i].Contains(key))
                {
                    str = a[i].Split('=')[1];
                }
            }

            return str;
        }

        public static string GetImageCache()
        {
            // Returns an empty string when nothing is stored; HasImageCache tells that apart from
            // a stored empty value.
            return PlayerPrefs.GetString(keyImageCacheData, string.Empty);
        }

        public static void SetImageCacheData(string _data)
        {
            PlayerPrefs.SetString(keyImageCacheData, _data);
            PlayerPrefs.Save();
        }

        public static bool HasImageCache()
        {
            return PlayerPrefs.HasKey(keyImageCacheData);
        }

        public static int GetVersionCode()
        {
            // Calls into Java through JNI: the current activity's package manager looks up this
            // app's own package with flags 0, so this needs an Android runtime.
            AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject androidJavaObject2 = androidJavaObject.Call<AndroidJavaObject>("getPackageManager", new object[0]);
            string b = androidJavaObject.Call<string>("getPackageName", new object[0]);
            AndroidJavaObject androidJavaObject3 = androidJavaObject2.Call<AndroidJavaObject>("getPackageInfo", new object[]
            {
                b,
                0
            });
            return androidJavaObject3.Get<int>("versionCode");
        }

        /// <summary>
        /// Does the same lookup as GetVersionCode but reads versionName instead of versionCode.
        /// </summary>
        public static string GetVersionName()
        {
            AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject androidJavaObject2 = androidJavaObject.Call<AndroidJavaObject>("getPackageManager", new object[0]);
            string b = androidJavaObject.Call<string>("getPackageName", new object[0]);
            AndroidJavaObject androidJavaObject3 = androidJavaObject2.Call<AndroidJavaObject>("getPackageInfo", new object[]
            {
                b,
                0
            });
            return androidJavaObject3.Get<string>("versionName");
        }
    }
}

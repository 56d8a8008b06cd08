/*
 * Holds static ad unit identifiers keyed by network prefix (admob, unity, fb), plus a more-games
 * list and a display text, all shared process-wide.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZALDATO
{
    public class ZALDATOKeyID : MonoBehaviour
    {
        public static string admobBannerID = "YOUR_ADMOB_BANNER_ID";
        public static string admobInterID = "YOUR_ADMOB_INTERSTITIAL_ID";

        public static string admobVideoID = "ca-app-pub-3940256099942544/5224354917";

        public static string unityID = "YOUR_UNITY_GAME_ID";

        public static string fbBannerID = "YOUR_FB_BANNER_PLACEMENT_ID";
        public static string fbInterID = "YOUR_FB_INTERSTITIAL_PLACEMENT_ID";
        public static string fbVideoID = string.Empty;

        /// <summary>
        /// This list is separate from ZALDATOData.lstMoreGame and stays null until some caller
        /// assigns it.
        /// </summary>
        public static List<GameItem> lstMoreGame = null;

        public static string textDisplay = string.Empty;
    }
}

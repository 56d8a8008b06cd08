/*
 * Declares the ad outcome and ad format enums and the delegate signatures, nested in the partial
 * ZALDATOScripts class, so that ad result, failure, load and reward callbacks share one set of
 * types.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Facebook.Unity;

namespace ZALDATO {
	public partial class ZALDATOScripts : MonoBehaviour {
		public enum AdNotice {
			NO_CONNECTION,
			VIDEO_NOT_AVAIABLE,
			SKIP_BY_USER,
			CLOSED,
		}

		public delegate void AdCompletedHandler();

		public delegate void BonusCallback(Bonus bonus);

		/// <summary>
		/// Gets one AdNotice value describing how an ad attempt ended.
		/// </summary>
		public delegate void AdResultCallback(AdNotice notice);

		public enum AdType {
			BANNER,
			INTERSTITIAL,
			VIDEO,
		}

		public delegate void AdTypeCallback(AdType adType);

		/// <summary>
		/// Pairs the failing AdType with a free-form details string.
		/// </summary>
		public delegate void AdFailedHandler(AdType adType, string details);

		public delegate void AdTypeHandler(string value);

		public delegate void RewardGrantedHandler();

		public delegate void AdLoadedHandler(string details);
	}
}

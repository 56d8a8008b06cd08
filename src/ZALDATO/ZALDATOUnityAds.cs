using UnityEngine;
using UnityEngine.Advertisements;

namespace ZALDATO {
	public class ZALDATOUnityAds : MonoBehaviour {
		public string adsKey;
		//Singleton
		public static ZALDATOUnityAds THIS;

		public void ShowVideo() {
			// Show is only called when the placement is ready; otherwise nothing plays and no
			// result callback runs.
			if (Advertisement.IsReady("rewardedVideo")) {
				var options = new ShowOptions {resultCallback = OnRewardedVideoResult};
				Advertisement.Show("rewardedVideo", options);
			}
			else {
				Debug.LogError("----------");
			}
		}

		// Start is called before the first frame update
		void Start() {
			// Initialization relies on adsKey being set in the inspector before Start.
			Advertisement.Initialize(adsKey);
		}

		void OnRewardedVideoResult(ShowResult result) {
			switch (result)
			{
				// Only a finished video reaches the reward point; skipped or failed results do
				// nothing.
				case ShowResult.Finished:
					Debug.LogError("Add Bonus Here");
					break;
				case ShowResult.Skipped:
					break;
				case ShowResult.Failed:
					break;
			}
		}

		// Update is called once per frame
		void Update() {
		}

		void Awake() {
			if (THIS == null)
			{
				//if not, set instance to this
				THIS = this;
				
				//Sets this to not be destroyed when reloading scene
				DontDestroyOnLoad(this);
			}
			else if (THIS != this)
			{
				// A later duplicate destroys its whole GameObject, keeping the first instance in
				// THIS.
				Destroy(gameObject);  
			}   
		}
	}
}

/*
 * Drives one ad tile in a Unity UI. When the object is enabled, it copies a cached sprite from the
 * shared ZALDATOData.dicSpr dictionary, looked up by id, into its Image components. For the
 * MOREGAME format it also shows the title. Each public click method does the same two things: it
 * starts a coroutine that reports the click, and it opens uri. The coroutine first invokes the
 * shared ZALDATOScripts.actionClick callback and then posts the id over HTTP.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace ZALDATO
{
	public class GameItem : MonoBehaviour
	{
		/// <summary>
		/// Start sets Instance, so when several tiles exist it holds the one whose Start ran last.
		/// </summary>
		public static GameItem Instance;

		/// <summary>
		/// The id is the key into dicSpr, the only entry of the posted id list, and the string
		/// passed to the click action.
		/// </summary>
		public int id = 0;
		/// <summary>
		/// The format picks which UI parts OnEnable updates; formats other than ICON and MOREGAME
		/// leave the tile untouched.
		/// </summary>
		public AdConfig.AdFormat adsType;
		public int duration = 0;

		public int indexIcon = 0;

		public string title = string.Empty;

		public string uri = string.Empty;

		public string imageUrl = string.Empty;

		void Start()
		{
            Instance = this;
		}

		void OnEnable()
		{
			// Does nothing until the sprite for this id is in ZALDATOData.dicSpr, so a tile
			// enabled before that keeps its previous picture and title.
			if (!ZALDATOData.dicSpr.ContainsKey(id))
				return;

            if (adsType == AdConfig.AdFormat.ICON)
            {
                gameObject.GetComponent<Image>().sprite = ZALDATOData.dicSpr[id];
                // The colour is rebuilt with alpha 1, which keeps the RGB tint but makes the image
                // fully opaque, so (1, 1, 1, 0) becomes (1, 1, 1, 1).
                gameObject.GetComponent<Image>().color = new Color(gameObject.GetComponent<Image>().color.r,
                    gameObject.GetComponent<Image>().color.g, gameObject.GetComponent<Image>().color.b, 1);
            }

            if (adsType == AdConfig.AdFormat.MOREGAME)
            {
                // The child order is fixed: child 2 must carry a Text and child 0 an Image, or
                // GetComponent returns null and the assignment throws.
                transform.GetChild(2).gameObject.GetComponent<Text>().text = title;
                transform.GetChild(0).gameObject.GetComponent<Image>().sprite = ZALDATOData.dicSpr[id];
            }
		}


		/// <summary>
		/// The coroutine and OpenURL both start in the same call, so the link opens without waiting
		/// for the post to finish.
		/// </summary>
		public void ClickAdAndOpenUri()
		{
            StartCoroutine(PostAdClick());
            Application.OpenURL(uri);
		}

		public void ClickAdAndOpenUriAlt()
		{
            StartCoroutine(PostAdClick());
            Application.OpenURL(uri);
		}

		public void ClickAdAndOpenUriB()
		{
            StartCoroutine(PostAdClick());
            Application.OpenURL(uri);
		}

		public void ClickAdAndOpenUriC()
		{
            StartCoroutine(PostAdClick());
            Application.OpenURL(uri);
		}

		public void OpenURL()
		{
            StartCoroutine(PostAdClick());
            Application.OpenURL (uri);
		}

		public void ClickAdAndOpenUriD()
		{
            StartCoroutine(PostAdClick());
            Application.OpenURL(uri);
		}

		public void ClickAdAndOpenUriE()
		{
            StartCoroutine(PostAdClick());
            Application.OpenURL(uri);
		}

		public void ClickAdAndOpenUriF()
		{
            StartCoroutine(PostAdClick());
            Application.OpenURL(uri);
		}

		public void ClickAdAndOpenUriG()
		{
            StartCoroutine(PostAdClick());
            Application.OpenURL(uri);
		}

		public void ClickAdAndOpenUriH()
		{
            StartCoroutine(PostAdClick());
            Application.OpenURL(uri);
		}

		public void ClickAdAndOpenUriI()
		{
            StartCoroutine(PostAdClick());
            Application.OpenURL(uri);
		}

        public void ClickAdAndOpenUriJ()
        {
            StartCoroutine(PostAdClick());
            Application.OpenURL(uri);
        }

        public void ClickAdAndOpenUriK()
        {
            StartCoroutine(PostAdClick());
            Application.OpenURL(uri);
        }

		public void ClickAdAndOpenUriL()
		{
            StartCoroutine(PostAdClick());
            Application.OpenURL(uri);
		}

        public void ClickAdAndOpenUriM()
		{
            StartCoroutine(PostAdClick());
            Application.OpenURL(uri);
		}

		public void ClickAdAndOpenUriN()
		{
            StartCoroutine(PostAdClick());
            Application.OpenURL(uri);
		}

		public void ClickAdAndOpenUriO()
		{
            StartCoroutine(PostAdClick());
            Application.OpenURL(uri);
		}

		public void ClickAdAndOpenUriP()
		{
            StartCoroutine(PostAdClick());
            Application.OpenURL(uri);
		}

		public void ClickAdAndOpenUriR()
		{
            StartCoroutine(PostAdClick());
            Application.OpenURL(uri);
		}

		public void ClickAdAndOpenUriQ()
		{
            StartCoroutine(PostAdClick());
            Application.OpenURL(uri);
		}


        private IEnumerator PostAdClick()
        {
            // The local click action, where one is set, fires before the network post, whether or
            // not the post later succeeds.
            ZALDATOScripts.actionClick?.Invoke(adsType, "" + id);

            // The package name and device id travel as custom headers, not in the JSON body.
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add("pn", ZALDATOData.GamePackage);
            headers.Add("d", ZALDATOData.deviceID);
            headers.Add("Content-Type", "application/json");

            NetworkHolder obj = new NetworkHolder();
            obj.NetworkIds = new List<int>();
            obj.NetworkIds.Add(id);
            // JsonUtility serializes the holder, and the resulting string is encoded as ASCII
            // bytes for the request body.
            byte[] body = System.Text.Encoding.ASCII.GetBytes(JsonUtility.ToJson(obj).ToCharArray());

            // Passing a body makes WWW send a POST to the game id's click path, which is built by
            // joining the base action URL and the game id.
            WWW request = new WWW(ZALDATOData.zaldatoPostAction + ZALDATOData.gameID + "/ads/click", body, headers);
            // The coroutine pauses here until the request completes or fails.
            yield return request;

            // A null error counts as success. Both outcomes are logged through LogError.
            if (request.error == null)
            {
                Debug.LogError("Success: " + request.text + " vs " + obj.NetworkIds.Count + " vs " + id);
            }
            else
            {
                Debug.LogError("Fail: " + request.error);
            }
        }
    }
}

/*
 * Shows a Facebook friend-invite panel, with a login view or an invite view depending on login
 * state. When logged in, it fetches up to one page of friends, first from the invitable endpoint
 * and then from the regular friends endpoint to fill the page. It builds a selectable list and
 * sends app requests for the selected IDs. Invited IDs are recorded in PlayerProgress, which pays
 * a daily reward per newly invited friend up to a daily cap. Milestone gifts unlock by total
 * invited count and are collected one at a time in order. Paging cursors persist in
 * PlayerProgress, so each load continues where the previous one stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using Facebook.MiniJSON;
using System.Linq;
using I2.Loc;
using UnityEngine.UI;

public class InviteFBPanel : MonoBehaviour {
	/// <summary>
	/// Target number of friends per load: the limit for the first request, and the remaining count
	/// for the second.
	/// </summary>
	private const int PAGE_SIZE = 25;
	private const string GRAPH_INVITABLE = "/me/friends";
	private const string GRAPH_INVITABLE_NEW = "/me/invitable_friends";
	private const string USER_FRIENDS_PERMISSION = "user_friends";
	private const string DEFAULT_MESSAGE = "Come play this great game!";
	[Header("Achievement")]
	public MyButton achvReward;
	public Slider slider;
	public GameItem[] giftImages;
	public Button collectButton;
	[Header("Daily")]
	public GameObject loginPanel;
	public GameObject invitePanel;
	public Transform container;
	public Button inviteButton;
	public Text inviteCountText;
	public GameObject maxInvite;
	public GameItem dailyReward;
	public GameItem selectAllToggle;
	public GameItem itemPrefab;
	/// <summary>
	/// Count of milestone gifts reached, set by UpdateInviteGifts and compared against collected
	/// gifts in CanCollect.
	/// </summary>
	private int achievedGiftCount = 0;
	/// <summary>
	/// list_data and items are parallel: items[i] is the row for list_data[i], and the selection
	/// and invite code read both by the same index.
	/// </summary>
	private List<FriendInfo> list_data = new List<FriendInfo>();
	private List<GameItem> items = new List<GameItem>();

	private class FriendInfo
	{
		public string id;
		public string name;
		public string pictureUrl;
	}
	
	private void LoginFB()
	{
		FB.LogInWithReadPermissions(new List<string>() {USER_FRIENDS_PERMISSION}, OnLoginResult);
	}
	
	/// <summary>
	/// The index was captured in CreateItem and matches the row's position in items, because
	/// ShowFriends adds rows in loop order.
	/// </summary>
	private void OnItemClick(int index)
	{
		items[index].Selected = !items[index].Selected;
		UpdateSelectAllToggle();
		UpdateInviteInfo();
	}
	
	/// <summary>
	/// Also called from OnAppRequestResult to refresh the panel. The friend fetch is asynchronous,
	/// so the two updates after it work on the current list; ShowFriends refreshes again once data
	/// arrives. Init here passes no callback, so login waits for TryLoginFB.
	/// </summary>
	void OnEnable()
	{
		UpdateInviteGifts();
		collectButton.interactable = CanCollect();
		if(FB.IsInitialized && FB.IsLoggedIn)
		{
			loginPanel.SetActive(false);
			collectButton.gameObject.SetActive(true);
			invitePanel.SetActive(true);
			inviteButton.gameObject.SetActive(true);
			GetFBFriendsAfter(new List<object>());
			UpdateInviteInfo();
			UpdateSelectAllToggle();
		}
		else
		{
			if(!FB.IsInitialized)
			{
				FB.Init(null, null, null);
			}
			loginPanel.SetActive(true);
			collectButton.gameObject.SetActive(false);
			invitePanel.SetActive(false);
			inviteButton.gameObject.SetActive(false);
		}
	}
	
	public bool CanCollect()
	{
		// For example, 1 collected and 3 achieved gives true.
		return PlayerProgress.PlayerReceivedInviteReward < achievedGiftCount;
	}
	
	private void OnFBInitialized()
	{
		LoginFB();
	}
	
	/// <summary>
	/// Takes the next gift in order at index PlayerReceivedInviteReward. It does not check
	/// CanCollect itself; the collect button's interactable state comes from CanCollect.
	/// </summary>
	public void ReceiveInviteReward()
	{
		int index = PlayerProgress.PlayerReceivedInviteReward;
		giftImages[index].Unavailable = true;
		giftImages[index].Highlighted = false;
		var gift = DataManager.Instance.inviteGifts[index];
		PlayerProgress.AddCurrency(gift.reward, 1);
		PlayerProgress.PlayerReceivedInviteReward = index+1;
		collectButton.interactable = CanCollect();
		UpdateInviteGifts();
	}
	
	/// <summary>
	/// achievedGiftCount becomes i+1 for the last gift whose inviteTotal is met. With totals 5, 10,
	/// 20 and 12 invited, it is 2. Images then show as collected (unavailable), ready (highlighted)
	/// or plain.
	/// </summary>
	private void UpdateInviteGifts()
	{
		achievedGiftCount = 0;
		for(int i=0;i<DataManager.Instance.inviteGifts.Length;i++)
		{
			InviteGift gift = DataManager.Instance.inviteGifts[i];
			if(PlayerProgress.InviteFriends.Length>=gift.inviteTotal)
			{
				achievedGiftCount = i+1;
			}
		}
		for(int i=0;i<giftImages.Length;i++)
		{
			if(i<PlayerProgress.PlayerReceivedInviteReward)
			{
				giftImages[i].Unavailable = true;
				giftImages[i].Highlighted = false;
			}
			else if(i<achievedGiftCount)
			{
				giftImages[i].Highlighted = true;
				giftImages[i].Unavailable = false;
			}
			else
			{
				giftImages[i].Unavailable = false;
				giftImages[i].Highlighted = false;
			}
		}
		// The clamp keeps the index inside the array once every gift is collected. With 3 gifts
		// all received, it shows gift 2's reward.
		int index = Mathf.Clamp(PlayerProgress.PlayerReceivedInviteReward, 0, DataManager.Instance.inviteGifts.ToList().Count() - 1);
		var nextGift = DataManager.Instance.inviteGifts[index];
        achvReward.mainText.text = StageValidator.ToWholeNumberString(nextGift.reward.value);
        // The slider shows the total number of distinct invited IDs.
        slider.value = PlayerProgress.InviteFriends.ToList().Count();
	}

	/// <summary>
	/// Clears old rows and both lists, then rebuilds them. Each entry needs id, name and
	/// picture.data.url. At the first entry that is not a dictionary the method stops, keeping
	/// earlier rows and skipping the select-all step.
	/// </summary>
	private void ShowFriends(List<object> friends)
	{
		foreach(Transform c in container)
		{
			Destroy(c.gameObject);
		}
		items = new List<GameItem>();
		list_data = new List<FriendInfo>();
		
		for (var i = 0; i < friends.Count; i++)
		{
			if(friends[i].GetType() != typeof(Dictionary<string, object>))
			{
				return;
			}
			
			var friend = friends[i] as Dictionary<string, object>;
			
			FriendInfo info = new FriendInfo();
			info.id=(string)friend["id"];
			info.name=(string)friend["name"];
			info.pictureUrl=(string)((Dictionary<string, object>)((Dictionary<string,object>)friend["picture"])["data"])["url"];
			list_data.Add(info);
			
			GameItem item = CreateItem(i, info);
			item.transform.SetParent(container,false);
			items.Add(item);
		}
		// ToggleAll inverts the toggle, so clearing it first makes every new row start selected.
		selectAllToggle.Selected=false;
		ToggleAll();
	}

	/// <summary>
	/// On cancel or failure nothing changes and the login view stays.
	/// </summary>
	private void OnLoginResult(ILoginResult result)
	{
		if (FB.IsLoggedIn) 
		{
			loginPanel.SetActive (false);
			collectButton.gameObject.SetActive (true);
			inviteButton.gameObject.SetActive(true);
			invitePanel.SetActive (true);
			GetFBFriendsAfter (new List<object> ());
			UpdateInviteInfo ();
			UpdateSelectAllToggle ();
		}
	}

	public void ToggleAll()
	{
		// The new state is the inverse of the current select-all state, applied to every row.
		bool selected = !selectAllToggle.Selected;
		
		foreach(var item in items)
		{
			item.Selected = selected;
		}
		selectAllToggle.Selected = selected;
		UpdateInviteInfo();
	}
	
	/// <summary>
	/// The image stays hidden while downloading, and remains hidden if the texture comes back with
	/// zero size.
	/// </summary>
	private IEnumerator LoadPicture(string imageUrl, Image targetImage)
	{
		targetImage.gameObject.SetActive(false);
		WWW download = new WWW(imageUrl);
		yield return download;
		Texture2D texture = download.texture;
		if(texture.width > 0 && texture.height > 0)
		{
			texture.filterMode = FilterMode.Point;
			Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f), 32f);
			targetImage.sprite = sprite;
			targetImage.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// friends accumulates results across both requests; callers pass an empty list. Any request
	/// error shows whatever was gathered so far.
	/// </summary>
	public void GetFBFriendsAfter(List<object> friends)
	{
		string after = PlayerProgress.InviteNextInvitableFriends;
		// An empty cursor omits after, so the request starts at the first page.
		string path = after.Length>0?string.Format("&after={0}",after):string.Empty;

		string url = string.Format("{0}?fields=id,name,picture&limit={1}{2}",GRAPH_INVITABLE_NEW, PAGE_SIZE , path);
				
		FB.API(url,
			HttpMethod.GET,
			delegate(IGraphResult result)
		{
			if (result.Error != null && result.Error.Length > 0)
			{
				ShowFriends(friends);
				return;
			}
			var dict = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
			friends.AddRange(dict["data"] as List<object>);

			if(dict.ContainsKey("paging"))
			{
				// Stores the cursor so the next load resumes after this page; it is cleared when
				// the response has no paging.
				PlayerProgress.InviteNextInvitableFriends = (string)((Dictionary<string,object>)((Dictionary<string,object>)dict["paging"])["cursors"])["after"];
			}
			else
			{
				PlayerProgress.InviteNextInvitableFriends = string.Empty;
			}

			// For example, 10 invitable friends leads to a request for 15 regular friends, using
			// that endpoint's own saved cursor.
			if(friends.Count < PAGE_SIZE)
			{
				string nextFriends = PlayerProgress.InviteNextFriends;
				path = nextFriends.Length>0?string.Format("&after={0}",nextFriends):string.Empty;
				url = string.Format("{0}?fields=id,name,picture&limit={1}{2}",GRAPH_INVITABLE, PAGE_SIZE-friends.Count, path);
						
				FB.API(url, HttpMethod.GET, delegate(IGraphResult result1)
				{
					if (result1.Error != null && result1.Error.Length > 0)
					{	
						ShowFriends(friends);
						return;
					}
					var dict1 = Json.Deserialize(result1.RawResult) as Dictionary<string, object>;
					friends.AddRange(dict1["data"] as List<object>);
					
					// Defaults to the fetched count unless the response includes
					// summary.total_count.
					long total = friends.Count;
					if(dict1.ContainsKey("summary"))
					{
						var summary = (Dictionary<string, object>)dict1["summary"];
						if(summary.ContainsKey("total_count"))
						{
							total = (long)summary["total_count"];
						}
					}
					
					// Restart from the first page when this round came back short even though the
					// summary says at least a full page exists, or came back empty while friends
					// exist, unless this round already started from the first page. Both cursors
					// are cleared and the next round starts with an empty list.
					if((after.Length > 0 || nextFriends.Length > 0) && ((friends.Count < PAGE_SIZE && total >= PAGE_SIZE) || (friends.Count == 0 && total > 0)))
					{
						PlayerProgress.InviteNextFriends = string.Empty;
						PlayerProgress.InviteNextInvitableFriends = string.Empty;
						GetFBFriendsAfter(new List<object>());
						return;
					}
					
					if(dict1.ContainsKey("paging"))
					{
						PlayerProgress.InviteNextFriends = (string)((Dictionary<string,object>)((Dictionary<string,object>)dict1["paging"])["cursors"])["after"];
					}
					else
					{
						PlayerProgress.InviteNextFriends = string.Empty;
					}
					ShowFriends(friends);
				});
				return;
			}
			// A full page from the invitable endpoint is shown without querying regular friends.
			ShowFriends(friends);
		});
	}
	
	/// <summary>
	/// The parameter i is copied per call, so each button's listener keeps its own index. The
	/// picture coroutine runs on this panel.
	/// </summary>
	private GameItem CreateItem(int i, FriendInfo info)
	{
		GameItem item = Instantiate(itemPrefab);		
		item.mainText.text = info.name;
		StartCoroutine(LoadPicture(info.pictureUrl, item.itemImage));
		
		item.GetComponent<Button>().onClick.AddListener(() => OnItemClick(i));
		return item;
	}
	
	/// <summary>
	/// On first use, initialization completes before login is started through OnFBInitialized.
	/// </summary>
	public void TryLoginFB(){
		if (!FB.IsInitialized)
		{
			FB.Init(OnFBInitialized, null);
		}
		else
		{
			LoginFB ();
		}
	}

	/// <summary>
	/// Collects selected IDs through the parallel lists; the outcome is handled in
	/// OnAppRequestResult.
	/// </summary>
	public void InviteFBFriends()
	{		
		List<string> inviteFriends = new List<string>();
		
		for(int i=0;i<items.Count;i++)
		{
			var item = items[i];
			if(item.Selected)
			{
				inviteFriends.Add(list_data[i].id);
			}
		}

		FB.AppRequest(DEFAULT_MESSAGE, inviteFriends, null, null, null, null, null, OnAppRequestResult);
	}
	
	/// <summary>
	/// Becomes true only when every row is selected, which includes an empty list.
	/// </summary>
	private void UpdateSelectAllToggle()
	{
		foreach(var item in items)
		{
			if(!item.Selected)
			{
				selectAllToggle.Selected = false;
				return;
			}
		}
		selectAllToggle.Selected = true;
	}
	
	/// <summary>
	/// An error shows a popup and leaves progress unchanged. No recipients means only a refresh.
	/// </summary>
	private void OnAppRequestResult(IAppRequestResult result)
	{
		if(result.Error!=null && result.Error.Length > 0){
			var infoPopup = Instantiate(DataManager.Instance.infoPopupPrefab);
			infoPopup.Show(string.Empty, result.Error, null);
			return;
		}
		if((result.To == null)||result.To.Count()==0){
			OnEnable();
			return;
		}

		// Merging into a set keeps each invited ID once in the lifetime total.
		var oldIDs = PlayerProgress.InviteFriends;
		var inviteIDs = new HashSet<string>(oldIDs);
		inviteIDs.UnionWith(result.To);
		PlayerProgress.InviteFriends = inviteIDs.ToArray();
		
		var alreadyCollected = PlayerProgress.DailyInviteFriends;
		var newSelections = new HashSet<string>(alreadyCollected);
		var justInvite = result.To.Except(newSelections);
		// Pays only for recipients not already invited today, limited to the slots left. For
		// example, with a max of 10, 8 used and 5 new, 2 are paid.
		int inviteAmt = Mathf.Min(justInvite.ToList().Count, DataManager.Instance.dailyInviteMax - PlayerProgress.DailyInviteFriends.Length);
		inviteAmt = Mathf.Max(inviteAmt,0);
		if(inviteAmt>0){
			var reward = ScriptableObject.CreateInstance<MoneyGift>();
			reward.reward = new GameCurrency(DataManager.Instance.inviteDailyReward.type, DataManager.Instance.inviteDailyReward.value * inviteAmt);
			
			var giftPopup = Instantiate(DataManager.Instance.giftPopupPrefab);
			giftPopup.Show(new Giftable[] { reward },null, null);	
		} else if(justInvite.ToList().Count() > DataManager.Instance.dailyInviteMax ){
			var infoPopup = Instantiate(DataManager.Instance.infoPopupPrefab);
			infoPopup.Show(string.Empty, ScriptLocalization.invite_result_max, null);
		} else if(inviteAmt < result.To.ToList().Count ){
			var infoPopup = Instantiate(DataManager.Instance.infoPopupPrefab);
			infoPopup.Show(string.Empty, ScriptLocalization.invite_result_duplicate, null);
		}
		
		newSelections.UnionWith(result.To);
		// Today's list grows by every recipient, paid or not, so later calls see them as already
		// invited.
		PlayerProgress.DailyInviteFriends = newSelections.ToArray();
		
		OnEnable();
	}
	
	private void UpdateInviteInfo()
	{
		HashSet<string> selectedIDs = new HashSet<string>();
		for(int i=0;i<items.Count;i++)
		{
			var item = items[i];
			if(item.Selected)
			{
				selectedIDs.Add(list_data[i].id);
			}
		}
		
		// The count and cap warning use selected IDs plus today's invited IDs, counting each ID
		// once.
		var allInviteUsers = selectedIDs.Union(PlayerProgress.DailyInviteFriends);
		var remain = selectedIDs.Except(PlayerProgress.DailyInviteFriends);
		if(allInviteUsers.ToList().Count() >= DataManager.Instance.dailyInviteMax)
		{
			maxInvite.SetActive(true);
		}
		else
		{
			maxInvite.SetActive(false);
		}
		inviteCountText.text = string.Format("{0}/{1}",allInviteUsers.ToList().Count(),DataManager.Instance.dailyInviteMax);
		
		// Same payout formula as OnAppRequestResult, shown as a preview before sending.
		int inviteAmt = Mathf.Min(remain.ToList().Count, DataManager.Instance.dailyInviteMax - PlayerProgress.DailyInviteFriends.Length);
		inviteAmt = Mathf.Max(inviteAmt,0);
		dailyReward.mainText.text = StageValidator.ToWholeNumberString(DataManager.Instance.inviteDailyReward.value * inviteAmt);
		inviteButton.interactable = selectedIDs.Count > 0;
	}
}

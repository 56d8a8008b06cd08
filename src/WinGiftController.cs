/*
 * Opens a win gift once per instance, then offers a rewarded video for it through a popup. WatchAd
 * subscribes two handlers to THIS before showing the video, and whichever fires first unsubscribes
 * both, so each request is handled once. A granted reward shows a money gift picked by the
 * received-gift count; a failure shows a localized message. Dismissing the offer popup destroys
 * this object.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ZALDATO;
using static ZALDATO.ZALDATOScripts;

public class WinGiftController : MonoBehaviour
{
	public Animator animator;


	/// <summary>
	/// Set on the first ReceiveGift call so repeated taps start no second reveal.
	/// </summary>
	bool pickedGift;

	public void ReceiveGift()
	{
		if(pickedGift)
			return;

		pickedGift = true;

		StartCoroutine(RevealGift());

	}

	void OnVideoFailed(AdNotice notice)
	{
		// Detaching both handlers stops later THIS events from reaching this object again.
		THIS.RewardGranted -= OnRewardGranted;
		THIS.VideoClosed -= OnVideoFailed;

		string str = string.Empty;
		switch (notice)
		{
			case AdNotice.NO_CONNECTION:
				str = I2.Loc.ScriptLocalization.no_internet;
				break;
			case AdNotice.SKIP_BY_USER:
				str = I2.Loc.ScriptLocalization.video_skip;
				break;
			case AdNotice.VIDEO_NOT_AVAIABLE:
				str = I2.Loc.ScriptLocalization.video_unavailable;
				break;
			default:
				str = I2.Loc.ScriptLocalization.general_error;
				break;
		}
		InfoPopup infoPopup = Instantiate(SingletonScriptableObject<DataManager>.Instance.infoPopupPrefab);
		infoPopup.Show(string.Empty, str);
	}

	IEnumerator RevealGift()
	{
		if (animator != null)
		{
			animator.SetTrigger("open");
			// Gives the open animation time to play before the popup appears.
			yield return new WaitForSeconds(1.5f);
		}
		if (PlayerProgress.PlayerWinCount < SingletonScriptableObject<DataManager>.Instance.videoGiftWinRequired)
		{
			yield return null;
		}
		PlayerProgress.PlayerReceivedWinGift++;
		InfoPopup infoPopup = Instantiate(SingletonScriptableObject<DataManager>.Instance.infoPopupPrefab);

		infoPopup.Show(I2.Loc.ScriptLocalization.free_gift, I2.Loc.ScriptLocalization.watch_ad_confirm, WatchAd, I2.Loc.ScriptLocalization.watch.ToUpper(), delegate
		{
			Destroy(gameObject);
		});
	}

	void OnRewardGranted()
	{
		THIS.RewardGranted -= OnRewardGranted;
		THIS.VideoClosed -= OnVideoFailed;

		// Clamps to the last group, e.g. 5 gifts received with 3 groups gives index 2, so the last
		// group repeats.
		int aux = Mathf.Min(PlayerProgress.PlayerReceivedWinGift, SingletonScriptableObject<DataManager>.Instance.winGifts.Length - 1);

		WeightedWinGiftGroup weightedWinGifts = SingletonScriptableObject<DataManager>.Instance.winGifts[aux];
		MoneyGift moneyGift = new MoneyGift ();

		// Only the first gift of the group is used; an empty group leaves the MoneyGift default
		// reward.
		if(weightedWinGifts.gifts.Length > 0)
			moneyGift.reward  = weightedWinGifts.gifts [0].gift;

		GiftPopup giftPopup = Instantiate (SingletonScriptableObject<DataManager>.Instance.giftPopupPrefab);
		giftPopup.Show (new Giftable[]{ moneyGift });

		LazySingleton<AnalyticsEventLogger>.Instance.LogWishlistFbEvent ();
	}

	public void WatchAd()
	{
		THIS.RewardGranted += OnRewardGranted;
		THIS.VideoClosed += OnVideoFailed;
		THIS.ShowVideoReward();
	}
}

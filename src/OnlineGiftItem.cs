/*
 * Fills one row of the online-time reward list: the required time, the reward amount and its
 * currency icon. UpdateView compares the row index with PlayerMaxOnlineReward to choose between
 * the claim view and the info view. For the row whose index equals that maximum, it starts a
 * countdown coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OnlineGiftItem : MonoBehaviour
{
	public Text descriptionText;

	public MyButton rewardButton;

	public GameObject completion;

	public GameObject info;

	public Button getButton;

	public GameObject doneButton;


	/// <summary>
	/// Holds milliseconds copied from config.milisec. CountdownRoutine subtracts NetworkSync's
	/// onlineTime from it before dividing by 1000.
	/// </summary>
	private double timeLeftSec;

	public void UpdateView(OnlineGift config, int num)
	{
		this.descriptionText.text = StageValidator.ToHourMinuteSecondString(config.milisec / 1000.0);
		this.rewardButton.mainText.text = StageValidator.ToWholeNumberString(config.reward.value);
		this.rewardButton.leftImage.sprite = SingletonScriptableObject<DataManager>.Instance.currencySprites[config.reward.type];
		this.getButton.interactable = (num < PlayerProgress.PlayerMaxOnlineReward);
		// A positive PlayerReceivedOnlineReward entry marks a claimed row, which shows the done
		// button and disables get.
		if (num < PlayerProgress.PlayerMaxOnlineReward)
		{
			this.getButton.interactable = (PlayerProgress.PlayerReceivedOnlineReward[num] <= 0);
			this.doneButton.gameObject.SetActive(PlayerProgress.PlayerReceivedOnlineReward[num] > 0);
		}
		else
		{
			this.getButton.interactable = false;
			this.doneButton.gameObject.SetActive(false);
		}
		this.completion.SetActive(num < PlayerProgress.PlayerMaxOnlineReward);
		this.info.SetActive(!this.completion.activeSelf);
		// Stops any countdown from a previous call, so a row updated again never runs two loops.
		base.StopAllCoroutines();
		if (num == PlayerProgress.PlayerMaxOnlineReward)
		{
			this.timeLeftSec = config.milisec;
			base.StartCoroutine(this.CountdownRoutine());
		}
	}

	private IEnumerator CountdownRoutine()
	{
		// Refreshes every second until the next UpdateView stops it or the object is disabled.
		while (true)
		{
			this.descriptionText.text = StageValidator.ToHourMinuteSecondString((this.timeLeftSec - Singleton<NetworkSync>.Instance.onlineTime) / 1000.0);
			yield return new WaitForSeconds(1f);
		}
	}
}

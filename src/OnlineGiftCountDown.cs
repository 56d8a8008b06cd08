/*
 * Shows a once-per-second countdown to the player's next online gift on the attached Text, and
 * hides it once PlayerMaxOnlineReward reaches the end of onlineGifts.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class OnlineGiftCountDown : MonoBehaviour
{
	private Text countDownText;

	private void Start()
	{
		StartCoroutine(CountDown());
	}

	private void Awake()
	{
		// Awake runs before Start, so the Text is cached before the coroutine writes to it.
		countDownText = GetComponent<Text>();
	}

	private IEnumerator CountDown()
	{
		double remainingMs = 0.0;
		do
		{
			if (PlayerProgress.PlayerMaxOnlineReward >= SingletonScriptableObject<DataManager>.Instance.onlineGifts.Length)
			{
				remainingMs = 0.0;
			}
			else
			{
				remainingMs = SingletonScriptableObject<DataManager>.Instance.onlineGifts[PlayerProgress.PlayerMaxOnlineReward].milisec;
				// Gift threshold minus onlineTime, in seconds: e.g. 300000 and 120000 show 180.
				countDownText.text = StageValidator.ToMinuteSecondString((remainingMs - Singleton<NetworkSync>.Instance.onlineTime) / 1000.0);
				yield return new WaitForSeconds(1f);
			}
		}
		while (remainingMs > 0.0);
		countDownText.gameObject.SetActive(false);
	}
}

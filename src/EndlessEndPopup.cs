/*
 * Shows the end-of-run results for endless mode and settles the run's rewards. UpdateView must run
 * first: it fills the texts, saves a higher score as the new best, reports the score, credits the
 * collected gold and progress counters once, and keeps the gold amount and score for later. OnView
 * then subscribes to the rewarded-video events and starts the reveal animation, which replays the
 * stored score. OnDisable removes those subscriptions. ViewAd requests a video, after which the
 * reward handler or the close handler runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using ZALDATO;
using UnityEngine;
using UnityEngine.UI;

public class EndlessEndPopup : MonoBehaviour
{
	public GameObject[] sequenceViewObjects;

	public Text scoreText;

	public GameObject newHighscoreIndicator;

	public Text killText;

	public Text goldCollectedText;

	public Text goldText;

	public Button x2GoldButton;

	private bool isNewHighScore;

	private int newScore;

	private int goldToAddToPlayer;

	public void UpdateView(int newScore, int wave, int specialWave, int goldCollected, int goldFromAd)
	{
		scoreText.text = StageValidator.ToWholeNumberString(newScore);
		killText.text = wave + "/" + specialWave;
		goldText.text = StageValidator.ToWholeNumberString(goldCollected);
		Color color = newHighscoreIndicator.GetComponent<Image>().color;
		// The comparison is strictly greater, so equalling the stored best is not a new high
		// score. The best is overwritten here, before any animation plays.
		isNewHighScore = newScore > PlayerProgress.EndlessScore;
		if (isNewHighScore)
		{
			PlayerProgress.EndlessScore = newScore;
			color.a = 1f;
		}
		else
		{
			color.a = 0f;
		}
		newHighscoreIndicator.GetComponent<Image>().color = color;
		LeaderboardManager.Instance.ReportScore(GameMode.Endless, newScore);
		PlayerProgress.AddCurrency(CurrencyType.Gold, goldCollected, 1);
		PlayerProgress.AddIntValue(AchievementType.CollectedGold.ToString(), goldCollected, 1);
		PlayerProgress.AddIntValue(DailyTaskType.DailyCollectedGold.ToString(), goldCollected, 1);
		// Kept so a rewarded video can credit the same amount again. For example, 120 collected
		// gives 120 now and another 120 on reward, shown as 240.
		goldToAddToPlayer = goldCollected;
		this.newScore = newScore;
		// The amount offered for watching the video is passed in by the caller, not derived from
		// goldCollected.
		goldCollectedText.text = StageValidator.ToWholeNumberString(goldFromAd);
	}

	private void OnDoubleGoldRewarded()
	{
		GameCurrency gameCurrency = new GameCurrency(CurrencyType.Gold, goldToAddToPlayer);
		PlayerProgress.AddCurrency(gameCurrency, 1);
		LazySingleton<AnalyticsEventLogger>.Instance.LogWishlistFbEvent();
		goldText.DOText(StageValidator.ToWholeNumberString(goldToAddToPlayer * 2), 0.5f, false, ScrambleMode.Numerals);
		x2GoldButton.gameObject.SetActive(value: false);
	}

	private void OnVideoClosed(ZALDATOScripts.AdNotice notice)
	{
		// Re-enables the button that ViewAd disabled, so the player can try again after a skipped
		// or failed video.
		x2GoldButton.interactable = true;
		string text = string.Empty;
		switch (notice)
		{
		case ZALDATOScripts.AdNotice.NO_CONNECTION:
			text = ScriptLocalization.no_internet;
			break;
		case ZALDATOScripts.AdNotice.SKIP_BY_USER:
			text = ScriptLocalization.video_skip;
			break;
		case ZALDATOScripts.AdNotice.VIDEO_NOT_AVAIABLE:
			text = ScriptLocalization.video_unavailable;
			break;
		// Any other notice falls back to the general error text.
		default:
			text = ScriptLocalization.general_error;
			break;
		}
		InfoPopup infoPopup = UnityEngine.Object.Instantiate(SingletonScriptableObject<DataManager>.Instance.infoPopupPrefab);
		infoPopup.Show(string.Empty, text, null, null, null, false);
	}

	private void OnDisable()
	{
		// Pairs with the subscriptions in OnView, so the handlers do not stay attached to the
		// shared ad object after this popup is disabled.
		ZALDATOScripts.THIS.RewardGranted -= OnDoubleGoldRewarded;
		ZALDATOScripts.THIS.VideoClosed -= OnVideoClosed;
	}

	public void ViewAd()
	{
		x2GoldButton.interactable = false;
		ZALDATOScripts.THIS.ShowVideoReward();
	}

	public void OnView()
	{
		ZALDATOScripts.THIS.RewardGranted += OnDoubleGoldRewarded;
		ZALDATOScripts.THIS.VideoClosed += OnVideoClosed;
		StartCoroutine(PlaySequence());
	}

	private IEnumerator PlaySequence()
	{
		// With the true flag, SetUpdate makes the tweens ignore time scale, so they play even at a
		// time scale of zero. The waits below use real time for the same reason.
		scoreText.DOText(StageValidator.ToWholeNumberString(newScore), 0.5f, false, ScrambleMode.Numerals).SetUpdate(UpdateType.Normal, true).OnComplete(delegate
		{
			Color color = newHighscoreIndicator.GetComponent<Image>().color;
			newHighscoreIndicator.GetComponent<Image>().color = color;
			if (isNewHighScore)
			{
				color.a = 1f;
				newHighscoreIndicator.transform.localScale = new Vector3(2f, 2f, 2f);
				newHighscoreIndicator.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutBack).SetUpdate(UpdateType.Normal, true)
					.Restart();
			}
			else
			{
				color.a = 0f;
			}
			newHighscoreIndicator.GetComponent<Image>().color = color;
		})
			.Restart();
		foreach (GameObject item in sequenceViewObjects)
		{
			// Each object starts flattened vertically and grows to full height over 0.05 s. The
			// next object starts 0.2 s later.
			item.transform.localScale = new Vector3(1f, 0f, 1f);
			item.SetActive(value: true);
			item.transform.DOScaleY(1f, 0.05f).SetUpdate(UpdateType.Normal, true).Restart();
			yield return new WaitForSecondsRealtime(0.2f);
		}
	}
}

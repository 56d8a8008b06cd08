/*
 * Shows the end-of-stage win screen and settles its rewards. UpdateView runs first: it fills the
 * labels, records the score and daily or achievement counters, credits the gold, and caches the
 * score, gold and highscore flag in fields. OnView then subscribes to the rewarded-video events,
 * may open a rate prompt, and starts the score animation that reads those cached fields. ViewAd
 * requests a video, whose outcome arrives through DoubleEarnedGold or ErrorDoubleGold until
 * OnDisable unsubscribes them.
 */
using System.Collections;
using System.Text;
using DG.Tweening;
using I2.Loc;
using ZALDATO;
using UnityEngine;
using UnityEngine.UI;

public class WinPopup : MonoBehaviour
{
    public GameObject[] sequenceViewObjects;

    public Text stageText;

    public Toggle star;

    public Text scoreText;

    public GameObject newHighscoreIndicator;

    public Text killText;

    public Text healthText;

    public Text goldCollectedText;

    public Text goldText;

    public Button x2GoldButton;
    public Button nextButton;

    int earnedGold;

    int cacheStageLevel;

    bool isNewHighscore;

    /// <summary>
    /// Must run before OnView, because AnimateScore and DoubleEarnedGold read the fields set here.
    /// </summary>
    public void UpdateView(int cachedGameScore, int enemiesKilled, int totalEnemies, float healthLeft, int gold,
        int goldCollected)
    {
        StringBuilder sb = new StringBuilder(ScriptLocalization.stage.ToUpper());

        sb.Append(" ");
        // SelectedLevel is shown plus one, so index 0 reads as stage 1.
        sb.Append(PlayerProgress.SelectedLevel + 1);
        sb.Append(": ");

        switch (PlayerProgress.SelectedLevelDifficulty)
        {
            case 0:
                sb.Append(ScriptLocalization.easy.ToUpper());
                break;
            case 1:
                sb.Append(ScriptLocalization.normal.ToUpper());
                break;
            case 2:
                sb.Append(ScriptLocalization.hard.ToUpper());
                break;
            // An unknown difficulty adds no label, so the text ends in ": ".
            default:
                break;
        }

        stageText.text = sb.ToString();
        goldText.text = StageValidator.ToWholeNumberString(gold);
        CacheScore(cachedGameScore);

        // Gold is credited here, once, as the screen is filled; the video reward later adds the
        // same amount again.
        PlayerProgress.AddCurrency(CurrencyType.Gold, gold, 1);
        PlayerProgress.AddIntValue(AchievementType.CollectedGold.ToString(), gold, 1);
        PlayerProgress.AddIntValue(DailyTaskType.DailyCollectedGold.ToString(), gold, 1);

        earnedGold = gold;
        // cacheStageLevel holds the game score, which AnimateScore counts up on screen.
        cacheStageLevel = cachedGameScore;

        StageData[] gameLevels = DataManager.Instance.gameLevels;
        // Disabled on the last entry of gameLevels. For example, with 10 levels, index 9 gives 9 <
        // 9, which is false.
        nextButton.interactable = PlayerProgress.SelectedLevel < gameLevels.Length - 1;
        killText.text = enemiesKilled + "/" + totalEnemies;
        // Negative health is clamped to zero, and P0 shows a fraction as a whole percent, so 0.75
        // becomes "75%".
        healthText.text = $"{Mathf.Max(0, healthLeft):P0}";
        goldCollectedText.text = StageValidator.ToWholeNumberString(goldCollected);
    }

    public void OnView()
    {
        // These handlers stay attached until OnDisable removes them.
        ZALDATOScripts.THIS.RewardGranted += DoubleEarnedGold;
        ZALDATOScripts.THIS.VideoClosed += ErrorDoubleGold;
        // Once the prompt shows, RatePoint moves five levels on so it can appear again later.
        if (PlayerProgress.RatePoint == PlayerProgress.SelectedLevel)
        {
            PlayerProgress.RatePoint += 5;
            InfoPopup infoPopup = Instantiate(DataManager.Instance.infoPopupPrefab);
            infoPopup.Show(ScriptLocalization.rate_us, ScriptLocalization.rate_des, OpenStorePage,
                ScriptLocalization.rate.ToUpper(), null, false);
        }

        StartCoroutine(AnimateScore());
    }

    public void ViewAd()
    {
        // Blocks repeat requests while a video is pending; ErrorDoubleGold turns the button back
        // on.
        x2GoldButton.interactable = false;
        ZALDATOScripts.THIS.ShowVideoReward();
    }

    void OnDisable()
    {
        ZALDATOScripts.THIS.RewardGranted -= DoubleEarnedGold;
        ZALDATOScripts.THIS.VideoClosed -= ErrorDoubleGold;
    }

    static void OpenStorePage()
    {
        // At -1 the rate check in OnView no longer matches any level index of zero or more.
        PlayerProgress.RatePoint = -1;
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.spaceshooter");
    }

    void CacheScore(int gameScore)
    {
        int selectedLevel = PlayerProgress.SelectedLevel;
        int difficulty = PlayerProgress.SelectedLevelDifficulty;
        // Gets the 1-based difficulty, and its result decides whether the highscore badge is
        // shown.
        isNewHighscore = PlayerProgress.RecordLevelResult(gameScore, difficulty + 1, selectedLevel);

        switch (difficulty)
        {
            case 0:
                PlayerProgress.AddIntValue(DailyTaskType.DailyPassedEasyStage.ToString(), 1, 1);
                break;
            case 1:
                PlayerProgress.AddIntValue(DailyTaskType.DailyPassedNormalStage.ToString(), 1, 1);
                break;
            case 2:
                PlayerProgress.AddIntValue(DailyTaskType.DailyPassedHardStage.ToString(), 1, 1);
                break;
            default:
                break;
        }

        // The star total is set, not added to, so it always mirrors GetTotalStars.
        PlayerProgress.SetIntValue(AchievementType.CollectedStar.ToString(), PlayerProgress.GetTotalStars());
        LeaderboardManager.Instance.ReportScore(GameMode.Campaign, PlayerProgress.GetTotalHighscore());
    }

    IEnumerator AnimateScore()
    {
        // With SetUpdate set to ignore time scale, the tweens run even when the game is paused.
        scoreText.DOText(StageValidator.ToWholeNumberString(cacheStageLevel), 0.5f, false, ScrambleMode.Numerals)
            .SetUpdate(UpdateType.Normal, true)
            .OnComplete(() =>
            {
                Color col = newHighscoreIndicator.GetComponent<Image>().color;

                // A new highscore scales the badge down from 2x to 1x and then ticks the star.
                // Otherwise the badge is made transparent and the star ticks at once.
                if (isNewHighscore)
                {
                    col.a = 1;
                    newHighscoreIndicator.transform.localScale = new Vector3(2, 2, 2);

                    newHighscoreIndicator.transform.DOScale(new Vector3(1, 1, 1), 0.5f)
                        .SetEase(Ease.OutBack)
                        .SetUpdate(UpdateType.Normal, true)
                        .OnComplete(() => star.isOn = true).Restart();
                }
                else
                {
                    col.a = 0;
                    star.isOn = true;
                }

                newHighscoreIndicator.GetComponent<Image>().color = col;
            }).Restart();

        // Each object starts flat and unfolds vertically, one every 0.2 real seconds, so they
        // appear in array order.
        foreach (GameObject i in sequenceViewObjects)
        {
            i.transform.localScale = new Vector3(1, 0, 1);
            i.SetActive(true);
            i.transform.DOScaleY(1, 0.05f).SetUpdate(true).Restart();

            yield return new WaitForSecondsRealtime(0.2f);
        }
    }

    void DoubleEarnedGold()
    {
        // Adds earnedGold a second time. For example, 150 gold credited in UpdateView plus 150
        // here gives a total of 300, which is what the label shows.
        GameCurrency currency = new GameCurrency(CurrencyType.Gold, earnedGold);
        PlayerProgress.AddCurrency(currency, 1);
        LazySingleton<AnalyticsEventLogger>.Instance.LogWishlistFbEvent();
        goldText.DOText(StageValidator.ToWholeNumberString(earnedGold * 2), 0.5f, false, ScrambleMode.Numerals);
        // The button is hidden after a grant, so the gold can be doubled only once per popup.
        x2GoldButton.gameObject.SetActive(false);
    }

    void ErrorDoubleGold(ZALDATOScripts.AdNotice notice)
    {
        x2GoldButton.interactable = true;

        string description = string.Empty;
        switch (notice)
        {
            case ZALDATOScripts.AdNotice.NO_CONNECTION:
                description = ScriptLocalization.no_internet;
                break;
            case ZALDATOScripts.AdNotice.SKIP_BY_USER:
                description = ScriptLocalization.video_skip;
                break;
            case ZALDATOScripts.AdNotice.VIDEO_NOT_AVAIABLE:
                description = ScriptLocalization.video_unavailable;
                break;
            // Any notice not listed here falls back to the general error text.
            default:
                description = ScriptLocalization.general_error;
                break;
        }

        InfoPopup infoPopup = Instantiate(DataManager.Instance.infoPopupPrefab);
        infoPopup.Show(string.Empty, description, null, null, null, false);
    }
}

/*
 * Shows the loss screen. UpdateView fills the stat texts, adds the earned coin to saved gold and
 * to achievement and daily-task counters, and stores Gold for the score line. OnView then animates
 * that score and reveals each sequence object in turn. UpdateView must run first, or the score
 * shows an old or zero value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LosePopup : MonoBehaviour
{

    public GameObject[] sequenceViewObjects;
    public Text stageText;
    public Text scoreText;
    public Text goldText;
    public Text killText;
    public Text healthText;
    public Text goldCollectedText;

    /// <summary>
    /// Written by UpdateView and read by ShowAnimation.
    /// </summary>
    private int CurrentGold;

    public void OnView()
    {
        StartCoroutine(ShowAnimation());
    }

    /// <summary>
    /// Each call credits Coin again, so two calls for one loss add it twice.
    /// </summary>
    public void UpdateView(int Gold, int Kill, int Height, float Damage, int Coin, int GoldCollected)
    {
        System.Text.StringBuilder stageString = new System.Text.StringBuilder(I2.Loc.ScriptLocalization.stage.ToUpper());

        stageString.Append(" ");
        // Adds one to the level index, so SelectedLevel 0 shows as "1".
        stageString.Append(PlayerProgress.SelectedLevel + 1);
        stageString.Append(": ");

        switch (PlayerProgress.SelectedLevelDifficulty)
        {
            case 0: stageString.Append(I2.Loc.ScriptLocalization.easy.ToUpper()); break;
            case 1: stageString.Append(I2.Loc.ScriptLocalization.normal.ToUpper()); break;
            case 2: stageString.Append(I2.Loc.ScriptLocalization.hard.ToUpper()); break;
            // Any other difficulty leaves the label ending in ": ".
            default: break;
        }

        stageText.text = stageString.ToString();
        goldText.text = StageValidator.ToWholeNumberString(Coin);

        // newly earned coin
        PlayerProgress.AddCurrency(CurrencyType.Gold, Coin, 1);

        PlayerProgress.AddIntValue(AchievementType.CollectedGold.ToString(), Coin, 1);

        PlayerProgress.AddIntValue(DailyTaskType.DailyCollectedGold.ToString(), Coin, 1);

        killText.text = Kill + "/" + Height;
        // P0 shows a fraction as a whole percent, so 0.456 shows as about 46%. Negative values
        // show as 0%.
        healthText.text = string.Format("{0:P0}", Mathf.Max(0f, Damage));

        // collected coin
        goldCollectedText.text = StageValidator.ToWholeNumberString(GoldCollected);

        this.CurrentGold = Gold;
    }

    private IEnumerator ShowAnimation()
    {
        // Passing true to SetUpdate makes the tweens ignore Time.timeScale, so they still play
        // while the game is paused.
        scoreText.DOText(StageValidator.ToWholeNumberString(CurrentGold), 0.5f, false, ScrambleMode.Numerals, null)
            .SetUpdate(UpdateType.Normal, true)
            .Restart(true);

        foreach (GameObject view in sequenceViewObjects)
        {
            // Flattened before activation so it grows from zero height instead of flashing at full
            // size.
            view.transform.localScale = new Vector3(1f, 0f, 1f);
            view.SetActive(true);
            view.transform.DOScaleY(1f, 0.05f)
                .SetUpdate(UpdateType.Normal, true)
                .Restart(true);
            // Real-time wait staggers the reveals by 0.2 seconds even when paused.
            yield return new WaitForSecondsRealtime(0.2f);
        }
    }

}

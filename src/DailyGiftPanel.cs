/*
 * Shows the daily login gifts as a scrolling list, lets the player claim the next unclaimed one,
 * and runs a button-by-button walkthrough. Start builds one item per entry in
 * DataManager.Instance.dailyGifts, and OnView refreshes them, sets the collect button and scrolls
 * to the next gift. PlayerProgress.ReceivedLoginReward is the index of the next gift to claim, and
 * LoginDay caps it. The walkthrough steps _tutorialStep through walkthroughButtons, and
 * OnEndTutorial moves to the next step when the current button is clicked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyGiftPanel : MonoBehaviour
{
    public GameObject itemList;
    public DailyGiftItem itemPrefab;
    public Button collectButton;
    public ScrollRect scrollRect;
    public RectTransform contentRect;
    private List<DailyGiftItem> items = new List<DailyGiftItem>();
    public Button[] walkthroughButtons;
    private int _tutorialStep;
    private System.Action<Vector3> _callback;
    /// <summary>
    /// Set by OnView and cleared by OnDisable; while set, WaitForTutorial skips its one-second
    /// delay.
    /// </summary>
    private bool _isUpdatingDot;

    IEnumerator WaitForTutorial(System.Action<Vector3> callback)
    {
        if (!_isUpdatingDot)
        {
            yield return new WaitForSeconds(1f);
        }

        _callback = callback;
        ShowTutorialButton();
    }

    void Start()
    {
        for (int i = 0; i < DataManager.Instance.dailyGifts.Length; i++)
        {
            Giftable gift = DataManager.Instance.dailyGifts[i];
            var item = Instantiate(itemPrefab);
            item.transform.SetParent(itemList.transform, false);
            item.UpdateView(i, gift);
            items.Add(item);
        }
    }

    void CheckCollectButtonState()
    {
        // With 3 claimed on day 4 the button is enabled; with 4 claimed on day 4 it is disabled.
        if (PlayerProgress.ReceivedLoginReward >= PlayerProgress.LoginDay)
        {
            collectButton.interactable = false;
        }
        else
        {
            collectButton.interactable = true;
        }
    }

    public void OnView()
    {
        // Loops over items.Count, so this refreshes nothing until Start has built the items.
        for (int i = 0; i < items.Count; i++)
        {
            Giftable gift = DataManager.Instance.dailyGifts[i];
            items[i].UpdateView(i, gift);
        }

        CheckCollectButtonState();
        SnapToNextGift();
        _isUpdatingDot = true;
    }

    public void ShowTutorialButton()
    {
        if (_tutorialStep >= walkthroughButtons.Length)
        {
            // Once every step is done, the walkthrough moves on through the event bus instead of
            // highlighting a button.
            LazySingleton<EventBus>.Instance.Publish(GameEvent.OnNextStepWalkthrough, null);
            return;
        }

        var button = walkthroughButtons[_tutorialStep];

        // Every other Button in the scene is disabled, through its CanvasGroup if it has one, so
        // only this step's button responds.
        var buttons = FindObjectsOfType<Button>();
        foreach (var b in buttons)
        {
            if (b.GetInstanceID() == button.GetInstanceID())
            {
                b.onClick.AddListener(OnEndTutorial);
                continue;
            }

            var validity = b.GetComponent<CanvasGroup>();
            if (validity != null)
            {
                validity.interactable = false;
            }
            else
            {
                b.interactable = false;
            }
        }

        // _callback is set by WaitForTutorial, so a step needs ShowTutorial to have run first.
        _callback(button.transform.position);
    }

    public void SnapToNextGift()
    {
        // Keeps the index on the last item once all gifts are claimed, e.g. 7 claimed of 7 items
        // gives index 6.
        int currentIndex = Mathf.Clamp(PlayerProgress.ReceivedLoginReward, 0, items.Count - 1);

        var currentItem = items[currentIndex];

        // Resets to the top and forces a layout pass so the measured item position matches the
        // unscrolled list.
        scrollRect.normalizedPosition = new Vector2(0, 1);
        Canvas.ForceUpdateCanvases();

        var offset = -(Vector2)scrollRect.transform.InverseTransformPoint(currentItem.transform.position);
        var offsetY = offset.y;

        offsetY = Mathf.Max(0, offsetY);
        // Stops the scroll from passing the end of the content.
        offsetY = Mathf.Min(contentRect.sizeDelta.y - 839, offsetY);

        contentRect.anchoredPosition = new Vector2(contentRect.anchoredPosition.x, offsetY);
    }

    public void ShowTutorial(System.Action<Vector3> callback)
    {
        StartCoroutine(WaitForTutorial(callback));
    }

    public void OnEndTutorial()
    {
        var nextBtn = walkthroughButtons[_tutorialStep];
        // The listener is removed before the next step adds its own, so listeners don't pile up.
        nextBtn.onClick.RemoveListener(OnEndTutorial);

        var buttons = FindObjectsOfType<Button>();
        foreach (var b in buttons)
        {
            var validity = b.GetComponent<CanvasGroup>();
            if (validity != null)
            {
                validity.interactable = true;
            }
            else
            {
                b.interactable = true;
            }
        }

        _tutorialStep++;
        ShowTutorialButton();
    }

    public void ReceiveReward()
    {
        int index = PlayerProgress.ReceivedLoginReward;
        if (index >= PlayerProgress.LoginDay)
        {
            return;
        }

        // The item is marked and the count raised before Claim, so the next call targets the
        // following gift.
        var item = items[index];
        item.Selected = true;
        PlayerProgress.ReceivedLoginReward++;

        var dailyGift = DataManager.Instance.dailyGifts[index];
        dailyGift.Claim();

        CheckCollectButtonState();
        SnapToNextGift();
    }

    private void OnDisable()
    {
        _isUpdatingDot = false;
    }
}

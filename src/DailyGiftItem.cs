/*
 * Shows one day of a daily login gift list, with the gift's label and icon and its one-based day
 * number. The item is selected once that day's reward is received and highlighted on the current
 * login day.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class DailyGiftItem : GameItem
{
    public Text indexText;

    private void Awake()
    {
        gameObject.AddComponent<Canvas>();
        gameObject.AddComponent<GraphicRaycaster>();
    }

    public void UpdateView(int index, Giftable giftable)
    {
        mainText.text = giftable.GetLabel();
        itemImage.sprite = giftable.GetIcon();
        // The index is zero-based. For example, index 2 is day 3, which shows as selected when
        // ReceivedLoginReward is 3 or more.
        if (index + 1 <= PlayerProgress.ReceivedLoginReward)
            Selected = true;
        else
            Selected = false;
        if (index + 1 == PlayerProgress.LoginDay)
            Highlighted = true;
        else
            Highlighted = false;
        indexText.text = (index + 1) + "";

    }
}

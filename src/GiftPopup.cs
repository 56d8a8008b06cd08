/*
 * Displays a list of gifts in a popup. Show stores the gifts, sets the title and description
 * (using localized defaults when they are null) and spawns one item under the container for each
 * gift. It then shows the panel, and hiding the panel runs the callback and destroys the popup.
 * ReceiveGift claims whichever gifts are stored at that moment.
 */
using I2.Loc;
using System;
using UnityEngine;
using UnityEngine.UI;

public class GiftPopup : MonoBehaviour
{
    [SerializeField] private Giftable[] gifts;

    [SerializeField] private UIController panel;
    [SerializeField] private Transform giftContainer;
    [SerializeField] private GameItem giftItemPrefab;

    [SerializeField] private Text titleText;
    [SerializeField] private Text descriptionText;

    public void ReceiveGift()
    {
        foreach (Giftable gift in gifts)
        {
            gift.Claim();
        }
    }

    public void Show(Giftable[] gifts, String title = null, String description = null, Action onClose = null)
    {
        if (title == null)
        {
            title = ScriptLocalization.congrat;
        }
        if (description == null)
        {
            description = ScriptLocalization.got_gift;
        }

        this.gifts = gifts;
        titleText.text = title;
        descriptionText.text = description;

        // An empty string hides its text object, while null gets the localized default instead.
        titleText.gameObject.SetActive(title.Length > 0);
        descriptionText.gameObject.SetActive(description.Length > 0);

        foreach (Giftable gift in this.gifts)
        {
            GameItem giftItem = GameObject.Instantiate(giftItemPrefab);
            giftItem.itemImage.sprite = gift.GetIcon();
            giftItem.mainText.text = gift.GetLabel();
            giftItem.transform.SetParent(giftContainer, false);
        }

        panel.OnHide.AddListener(() =>
        {
            if (onClose != null)
            {
                onClose();
            }
            // The callback runs first, and then the whole popup object is destroyed, so each
            // instance is shown only once.
            Destroy(gameObject);
        });

        panel.Show();
    }
}

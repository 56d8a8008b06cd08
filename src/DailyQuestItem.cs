/*
 * Fills one quest row: description, one reward slot per gift with extra slots hidden, then claim,
 * done and progress controls from the quest's threshold and rewarded state.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyQuestItem : MonoBehaviour
{
    public Text descriptionText;
    public MyButton[] rewards;
    public Slider slider;
    public Text sliderText;
    public Button getButton;
    public GameObject doneButton;

    public void UpdateView(DailyQuest quest)
    {
        descriptionText.text = quest.description;

        for (int i = 0; i < rewards.Length; i++)
        {
            MyButton cur = rewards[i];
            // Slots past the quest's gifts are hidden, so 2 gifts in 4 slots shows slots 0–1.
            if (i < quest.giftBox.Length)
            {
                cur.gameObject.SetActive(true);
                Giftable gift = quest.giftBox[i];
                cur.mainText.text = gift.GetLabel();
                cur.leftImage.sprite = gift.GetIcon();
            }
            else
            {
                cur.gameObject.SetActive(false);
            }
        }

        getButton.gameObject.SetActive(quest.MeetsActivationThreshold());
        doneButton.SetActive(quest.rewarded);
        // The maximum is set first so value clamps against it; value 7 with threshold 5 reads "5 /
        // 5".
        slider.maxValue = quest.activationValue;
        slider.value = quest.value;
        sliderText.text = slider.value + " / " + slider.maxValue;
        // Progress shows only while the quest is neither claimable nor rewarded.
        slider.gameObject.SetActive(!quest.MeetsActivationThreshold() && !quest.rewarded);
    }
}

/*
 * Fills one row of the achievements list from a group's current achievement: its text, a reward
 * slot for each gift, its progress and the get or done button. UpdateView reads the group only
 * when called, so it must be called again after the group changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementItem : MonoBehaviour
{
	public Text titleText;

	public Text descriptionText;

	public MyButton[] rewards;

	public Slider slider;

	public Text sliderText;

	public Button getButton;

	public GameObject doneButton;

	public void UpdateView(AchievementGroup group)
	{
		this.titleText.text = group.currentAchievement.title.ToUpper();
		this.descriptionText.text = group.currentAchievement.description;
		for (int i = 0; i < this.rewards.Length; i++)
		{
			MyButton myButton = this.rewards[i];
			// Extra reward slots are hidden, and gifts beyond the slot count are not shown.
			if (i >= group.currentAchievement.giftBox.Length)
			{
				myButton.gameObject.SetActive(false);
			}
			else
			{
				myButton.gameObject.SetActive(true);
				Giftable giftable = group.currentAchievement.giftBox[i];
				myButton.mainText.text = giftable.GetLabel();
				myButton.leftImage.sprite = giftable.GetIcon();
			}
		}
		this.getButton.gameObject.SetActive(group.currentAchievement.CanUnlockByValue());
		this.doneButton.SetActive(group.isDone);
		this.slider.maxValue = (float)group.currentAchievement.activationValue;
		this.slider.value = (float)group.currentAchievement.value;
		// With value 3 and activationValue 10 this reads "3 / 10".
		this.sliderText.text = this.slider.value + " / " + this.slider.maxValue;
		// The slider is hidden whenever the get button shows or the group is done.
		this.slider.gameObject.SetActive(!group.currentAchievement.CanUnlockByValue() && !group.isDone);
	}
}

/*
 * Fills the popup's texts and confirm button, using localized defaults for null arguments, then
 * shows the panel; when the panel hides, it publishes a hide event, runs onClose and destroys the
 * popup.
 */
using System;
using I2.Loc;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InfoPopup : MonoBehaviour
{
	public UIController panel;

	[SerializeField]
	private Text titleText;

	[SerializeField]
	private Text descriptionText;

	[SerializeField]
	private MyButton customButton;

	[SerializeField]
	private Button closeButton;

	public void Show(string title = null, string description = null, Action onConfirm = null, string buttonText = null, Action onClose = null, bool hideCloseButton = false)
	{
		if (title == null)
		{
			title = ScriptLocalization.congrat;
		}
		if (description == null)
		{
			description = ScriptLocalization.got_gift;
		}
		if (buttonText == null)
		{
			buttonText = ScriptLocalization.claim.ToUpper();
		}
		titleText.text = title;
		descriptionText.text = description;
		// An empty string hides its text object, while null gets the default text instead.
		titleText.gameObject.SetActive(title.Length > 0);
		descriptionText.gameObject.SetActive(description.Length > 0);
		if (onConfirm != null)
		{
			customButton.gameObject.SetActive(value: true);
			customButton.mainText.text = buttonText;
			customButton.onClick.AddListener(delegate
			{
				onConfirm();
			});
		}
		else
		{
			customButton.gameObject.SetActive(value: false);
		}
		panel.OnHide.AddListener(delegate
		{
			LazySingleton<EventBus>.Instance.Publish(GameEvent.OnNewPopupHide, panel.gameObject);
			onClose?.Invoke();
			// The popup is destroyed after onClose runs.
			UnityEngine.Object.Destroy(base.gameObject);
		});
		panel.Show();
		// With hideCloseButton set, the method returns early: confirm never hides the panel and
		// OnNewPopupShow is not published.
		if (hideCloseButton)
		{
			closeButton.gameObject.SetActive(value: false);
			return;
		}
		closeButton.gameObject.SetActive(value: true);
		// Added after the onConfirm listener, so a confirm click runs onConfirm first and then
		// hides the panel.
		customButton.onClick.AddListener(delegate
		{
			panel.Hide();
		});
		LazySingleton<EventBus>.Instance.Publish(GameEvent.OnNewPopupShow, panel.gameObject);
	}
}

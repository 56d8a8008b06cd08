/*
 * Pause popup that mirrors the stored music and sound settings on its two toggles, writes toggle
 * changes back to those settings, and returns game time to normal when dismissed.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndlessPausePopup : MonoBehaviour
{
	public Toggle musicToggle;
	public Toggle soundToggle;
	public void ToggleMusic(bool isOn)
	{
		// The stored value is a disable flag, so it holds the inverse of the toggle's on state.
		PlayerProgress.DisableMusic = !isOn;
		LazySingleton<AnalyticsEventLogger>.Instance.LogButtonEvent("Music " + (isOn ? "OFF" : "ON") + " Button", "Pause Screen");
	}
	public void ToggleSound(bool isOn)
	{
		PlayerProgress.DisableSound = !isOn;
		LazySingleton<AnalyticsEventLogger>.Instance.LogButtonEvent("Sound " + (isOn ? "OFF" : "ON") + " Button", "Pause Screen");
	}
	public void OnUnview()
	{
		// Sets game time back to normal speed when the popup closes.
		Time.timeScale = 1f;
	}
	public void UpdateView()
	{
		// Toggles show on when the matching disable flag is false.
		musicToggle.isOn = !PlayerProgress.DisableMusic;
		soundToggle.isOn = !PlayerProgress.DisableSound;
	}
	public EndlessPausePopup()
	{
	}
}

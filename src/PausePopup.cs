/*
 * Fills the pause popup's level, difficulty and audio toggles from PlayerProgress, writes toggle
 * changes back with an analytics event, and restores normal time when hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class PausePopup : MonoBehaviour {
	public Text levelText;
	public Text levelDiffText;
	public Toggle musicToggle;
	public Toggle soundToggle;

	public void UpdateView(string id){
		// SelectedLevel is zero-based, so level 0 shows as the localized stage word followed by 1.
		levelText.text = ScriptLocalization.stage.ToUpper ()  + " " + (PlayerProgress.SelectedLevel + 1);
		// A difficulty outside 0–2 leaves the previous difficulty text unchanged.
		switch (PlayerProgress.SelectedLevelDifficulty) {
		case 0:
			levelDiffText.text = ScriptLocalization.easy.ToUpper ();
			break;
		case 1:
			levelDiffText.text = ScriptLocalization.normal.ToUpper ();
			break;
		case 2:
			levelDiffText.text = ScriptLocalization.hard.ToUpper ();
			break;
		}
		// Toggles show the enabled state, the inverse of the stored Disable flags.
		musicToggle.isOn = !PlayerProgress.DisableMusic;
		soundToggle.isOn = !PlayerProgress.DisableSound;
	}

	public void ToggleMusic(bool enabled) {
		PlayerProgress.DisableMusic = !enabled;
		LazySingleton<AnalyticsEventLogger>.Instance.LogButtonEvent ("Music " + (enabled ? "OFF" : "ON") + " Button", "Pause Screen");
	}

	public void ToggleSound(bool enabled) {
		PlayerProgress.DisableSound = !enabled;
		LazySingleton<AnalyticsEventLogger>.Instance.LogButtonEvent ("Sound " + (enabled ? "OFF" : "ON") + " Button", "Pause Screen");
	}

	public void OnUnview(){
		// Sets game time back to normal speed.
		Time.timeScale = 1f;
		LazySingleton<AnalyticsEventLogger>.Instance.LogPauseUnpause (false);
	}
}

/*
 * Writes end results into UI text fields, formatting score and gold through StageValidator,
 * showing kills as kill/deadByZombie, and toggling the high-score indicator through its image
 * alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndResultPopup : MonoBehaviour {
	
	public Text scoreText;
	
	public GameObject newHighscoreIndicator;
	
	public Text killText;
	
	public Text healthText;
	
	public Text goldText;
	
	public void UpdateView (int score, bool endResultSetNewHigscore, int kill, int deadByZombie, float healthPercent, int gold) {
		scoreText.text = StageValidator.ToWholeNumberString(score);
		
		killText.text = kill + "/" + deadByZombie;
		
		healthPercent = Mathf.Max(0f, healthPercent);
		// Negative health is clamped to zero, then scaled and floored, so 0.456 shows as 45%.
		healthText.text = Mathf.FloorToInt (healthPercent * 100f) + "%";
		goldText.text = StageValidator.ToWholeNumberString(gold);
		
		// Color is a struct, so the changed alpha applies only once assigned back.
		Color color = newHighscoreIndicator.GetComponent<Image>().color;
		
		if (endResultSetNewHigscore) {
			color.a = 1f;
		} else {
			color.a = 0f;
		}
		newHighscoreIndicator.GetComponent<Image>().color = color;
		
	}
}

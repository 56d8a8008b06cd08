/*
 * Restores the player's missing health gradually across duration seconds with the effect shown;
 * Deactivate stops it early, hiding the effect.
 */
using UnityEngine;
using System.Collections;

public class AirplaneSkillRevive : AirplaneSkill
{
	public Player player;
	public GameObject skillEffect;
	public float duration = 5f;
	private float duration_count;

	public override void Activate ()
	{
		StartCoroutine (ReviveRoutine ());
	}

	public override void Deactivate ()
	{
		StopAllCoroutines ();
		skillEffect.SetActive (false);
	}

    private IEnumerator ReviveRoutine()
    {
	duration_count = 0f;
        float healthToIncrease = player.maxHealthPoint - player.HealthPoint;
        float frameDuration = Time.deltaTime;
        skillEffect.SetActive(true);
		while (duration_count < duration) {
            // Each step adds an equal share: with 50 missing, duration 5 and step 0.02, it adds
            // 0.2 over 250 steps.
            player.HealthPoint += healthToIncrease*frameDuration/duration;
			duration_count += frameDuration;
			yield return new WaitForSeconds (frameDuration);
		}
		skillEffect.SetActive (false);
	}
}

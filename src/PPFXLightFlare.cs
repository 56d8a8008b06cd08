/*
 * Fades TargetLight from intensity 1 to 0 over fadeTime seconds, via a coroutine started once.
 */
using UnityEngine;
using System.Collections;

public class PPFXLightFlare : MonoBehaviour {

	public Light TargetLight;
	public float fadeTime;
	float timer;
	
	void Start () {
		StartCoroutine(FadeOut());
	}
	
	IEnumerator FadeOut () {
		timer = 0.0f;
		while (timer < fadeTime) {
			timer += Time.deltaTime;
			// Lerp clamps the ratio, so a final frame past fadeTime still leaves intensity at
			// exactly 0.
			TargetLight.intensity = Mathf.Lerp(1f, 0, timer/fadeTime);
			yield return null;
		}
	}
}

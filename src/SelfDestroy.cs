/*
 * Removes its object some seconds after each enable, returning it to a pool if pooled.
 */
using UnityEngine;
using System.Collections;

public class SelfDestroy : MonoBehaviour {
	public float duration;
	/// <summary>
	/// Runs on every enable, so a reused pooled object gets a fresh timer.
	/// </summary>
	void OnEnable () {
		StartCoroutine (DestroyAfterDelay ());
	}
	IEnumerator DestroyAfterDelay() {
		yield return new WaitForSeconds (duration);
		var dp = GetComponent<PooledObject> ();
		if (dp) {
			dp.ReturnToPool ();
		} else {
			Destroy (gameObject);
		}
	}
}

/*
 * Unless paused, slides the object along its local x axis every physics step.
 */
using UnityEngine;

public class MoveForward : BaseMove {

	private Transform cachedTransform;
	private void Start () {
		cachedTransform = base.gameObject.transform;
	}
	private void FixedUpdate () {
        if (IsPaused) {
            return;
        }
        // Inside FixedUpdate, deltaTime gives the fixed step length, so speed is in units per
        // second.
        cachedTransform.Translate (Vector3.right * (Time.deltaTime * speed));
    }
}

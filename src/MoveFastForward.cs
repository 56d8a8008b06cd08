/*
 * Pushes the object along its local right axis every physics step, ramping the speed up until it
 * is capped by speed.
 */
using UnityEngine;

public class MoveFastForward : BaseMove {
	private float speefF;
	private Transform com;		
	protected void FixedUpdate(){
		if(IsPaused)
			return;

		speefF += step;
		
		float v = speefF;
		// Squaring makes speed grow quadratically; with the defaults, the first step gives 0.2
		// squared, so 0.04 units per second.
		v*=v;
		
		if(v>speed){
			v = speed;
		}
		com.Translate(Vector3.right * v*Time.deltaTime);
	}
	
	public float initSpeed = 0.1f;
	public float step = 0.1f;
	private void Start () {
		com = gameObject.transform;
	}
	
	private void OnEnable () {
		// Restarts the ramp each time the component is enabled.
		speefF = initSpeed;
	}
	
	private void OnDisable () {
		speefF = 0f;
	}
}

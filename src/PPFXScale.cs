/*
 * Holds a particle scale and copies its starting value at Start, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PPFXScale : MonoBehaviour {

	public float particleScale = 1;

	float myPrevScale;

	void Update () {
		
	}

	void Start () {
		myPrevScale = particleScale;
	}
}

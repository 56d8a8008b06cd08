/*
 * Moves the object along its local right axis while turning it clockwise in three phases (a slow
 * arc, a fast swing, a slow arc) and then straight on; turning is per frame, not scaled by time.
 */
using UnityEngine;

public class Boomerang : BaseMove {


	[Range(0.0f,180.0f)]
	public float deltaEuler = 10.0f;
	public float deltaEulerMultiply = 1.0f;
	public float rotateSpeed = 1.0f;
	Transform trans;
	float re;
	float gre;
	float goal;
	int mode;
	void Awake ()
	{
		trans = gameObject.transform;
	}

	void Update () {
		if(IsPaused) return;
		if(mode==0||mode==2) {re+=rotateSpeed;trans.rotation = Quaternion.AngleAxis(trans.rotation.eulerAngles.z - rotateSpeed * deltaEulerMultiply, Vector3.forward);}
		else if(mode==1) {re+=10f;trans.rotation = Quaternion.AngleAxis(trans.rotation.eulerAngles.z - 10f * deltaEulerMultiply, Vector3.forward);}
		// re counts degrees without deltaEulerMultiply; with deltaEuler 10, the phases turn 20,
		// 160 and 20, then mode 3 stops turning.
		if(re>=goal) {
			mode++;
			if(mode==2) goal=deltaEuler*2f;
			else if(mode==1) goal=180-2f*deltaEuler;
			re=0f;
		}
		trans.Translate(Vector3.right*(Time.deltaTime * speed));
	}
	void OnEnable()
	{
		mode=0;re=0;goal=deltaEuler*2f;
		// Tilts counterclockwise first, so the first arc swings back through the starting angle.
		trans.rotation = Quaternion.AngleAxis(trans.rotation.eulerAngles.z + deltaEuler * deltaEulerMultiply, Vector3.forward);
	}
	}

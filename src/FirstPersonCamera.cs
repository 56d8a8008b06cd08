/*
 * Flying first-person camera: each frame it applies the cursor lock, and only while the cursor is
 * locked does it turn the view by mouse and move the transform by keys. Start requests a lock,
 * Escape releases it and any mouse button requests it again.
 */
using UnityEngine;

public class FirstPersonCamera : MonoBehaviour {

	public float speed = 15f;
	public float xSensitivity = 2f;								// The horizontal sensitivity.
	public float ySensitivity = 2f;								// The vertical sensitivity.
	public bool clampVerticalRotation = true;

	void Start () {
		wantedMode = CursorLockMode.Locked;
	}
	
	// Update is called once per frame
	void Update () {
		UpdateCursorLock ();
		if (Cursor.lockState == CursorLockMode.Locked)
		{
			LookRotation();
			GetInput();
		}
	}

	void LookRotation()
	{
		float xRot = Input.GetAxis("Mouse X") * xSensitivity;				// Movement on the x.
		float yRot = -1f * Input.GetAxis("Mouse Y") * ySensitivity;		// Movement on the y.

		// Clamps the vertical rotation between a value that prevents further 90 degree rotation on any axis.
		if (clampVerticalRotation)
			yRot = ClampRotation (yRot);

		// Transforms rotation.
		transform.Rotate(new Vector3(yRot, 0, 0), Space.Self);
		transform.Rotate(new Vector3(0, xRot, 0), Space.World);
	}

	/// <summary>
	/// localEulerAngles.x runs from 0 to 360, so the allowed pitch is 0 to 90 and 270 to 360; a
	/// step landing between them is shortened to stop at the limit. For example, a current 80 plus
	/// 15 gives 95, so 10 is returned.
	/// </summary>
	float ClampRotation(float rotation)
	{
		float currentRotation = transform.localEulerAngles.x;
		float newRot = currentRotation + rotation;

		if (newRot > 90f && newRot < 270f) 
		{
			if (rotation > 0f)
				rotation = 90f - currentRotation;
			else
				rotation = 270f - currentRotation;
		}
		return rotation;
	}

	void GetInput(){
		float horizonMove = Input.GetAxisRaw("Horizontal");
		float forwardMove = Input.GetAxisRaw("Vertical");
		Vector3 playerMove = transform.right * horizonMove + transform.forward * forwardMove;
		if (Input.GetButton ("Jump")) {
			playerMove += transform.up;
		}
		// Normalizing keeps diagonal or rising moves at speed units per second; with no input the
		// vector stays zero.
		transform.position += playerMove.normalized * speed * Time.deltaTime;
	}

    private CursorLockMode wantedMode;

    private void UpdateCursorLock()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            wantedMode = CursorLockMode.None;
        }
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2))
        {
            wantedMode = CursorLockMode.Locked;
        }
        Cursor.lockState = wantedMode;
        Cursor.visible = (CursorLockMode.Locked != wantedMode);
    }
}

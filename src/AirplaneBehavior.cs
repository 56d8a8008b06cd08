using UnityEngine;

/// <summary>
/// What an enemy does after its path ends; started when the path completes, stopped when the plane dies.
/// </summary>
public class AirplaneBehavior : MonoBehaviour {
	public virtual void Activate() {
		enabled = true;
	}

	public virtual void Deactivate() {
		enabled = false;
	}
}

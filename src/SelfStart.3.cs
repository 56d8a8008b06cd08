using UnityEngine;

[RequireComponent(typeof(Airplane))]
public class SelfStart : MonoBehaviour {
	/// <summary>
	/// RequireComponent guarantees the Airplane exists, so firing starts on the first frame without
	/// a null check.
	/// </summary>
	void Start () {
		GetComponent<Airplane>().Fire(false);
	}
}

/*
 * Show sets the animator's activate trigger to start its animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndStar : MonoBehaviour {

	public Animator animator;

	public void Show (bool require) {
		animator.SetTrigger ("activate");
	}
}

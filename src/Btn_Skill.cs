/*
 * At tutorial step 12, disables this object's button, re-enabling it nine seconds later with
 * canvas sorting order 21.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Btn_Skill : MonoBehaviour {
	private Button nap;

	private IEnumerator IigLoad() {
		yield return new WaitForSeconds(9);
		nap.interactable = true;
		transform.gameObject.GetComponent<Canvas>().sortingOrder = 21;
	}

	void Update () {
	
	}

	void Start () {
		// Any other step or missing key leaves the button untouched.
		if (PlayerPrefs.HasKey ("check_Step_tutorial") && PlayerPrefs.GetInt ("check_Step_tutorial") == 12) {
			nap = gameObject.GetComponent<Button> ();
			nap.interactable = false;
			StartCoroutine (IigLoad ());
		}
	}
}

/*
 * Extends the UI Button with references to one text label and two images.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyButton : Button {

	public Text mainText;
	public Image backgroundImage, leftImage;

}

/*
 * Widens this RectTransform at Awake to the screen aspect times 1280, keeping its height.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class FullWidthItem : MonoBehaviour
{
	void Awake()
	{
		RectTransform rectTransform = GetComponent<RectTransform>();
		rectTransform.sizeDelta = new Vector2((float)Screen.width / Screen.height * 1280, rectTransform.sizeDelta.y);
	}
}

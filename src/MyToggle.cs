/*
 * Adds a highlight flag to the Unity UI Toggle that shows or hides highlightImage, apart from
 * isOn.
 */
using UnityEngine.UI;
using UnityEngine;

public class MyToggle : Toggle
{
    public Text mainText;
    public Image backgroundImage;
    public Image highlightImage;
    private bool _isOn;

    public bool Highlighted
    {
        get { return _isOn; }
        set
        {
            _isOn = value;
            // Throws if highlightImage is unassigned.
            highlightImage.gameObject.SetActive(value);
        }
    }
}

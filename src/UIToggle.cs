using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UIToggle : MonoBehaviour {
	public Image image;
	public Text txtMusc;

	public Sprite normalImage;
	public Sprite selectedImage;

	bool isSelected;

	//Add this Event to trigger a method whenever Toggle's value changes
	//e.g. Music is toggled on/off to enable/disable music
	public Toggle.ToggleEvent  onValueChanged;

	/// <summary>
	/// Runs the full update even when the state is unchanged, so listeners are notified on every
	/// call, including repeated calls with the same value.
	/// </summary>
	public void SetSelected( bool _selected )
	{
		this.isSelected = _selected;

		if( this.isSelected )
		{
			this.image.sprite = this.selectedImage;
			txtMusc.text = "ON";
		}
		else
		{
			this.image.sprite = this.normalImage;
			txtMusc.text = "OFF";
		}

		// Null when no event was assigned.
		if( this.onValueChanged != null )
			this.onValueChanged.Invoke( this.isSelected );
	}

	public bool selected() {
		return this.isSelected;
	}

	public void ToggleState()
	{
		this.SetSelected( !this.isSelected );
	}
}

/*
 * UI item component whose three virtual flags each store a bool and show or hide a matching child
 * object, so what is displayed follows the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameItem : MonoBehaviour {

    public Text mainText;
    public Image itemImage;
    public GameObject highlightObject;

    public GameObject selectedObject;
    /// <summary>
    /// Backing fields keep each flag, so getters report the last value set rather than reading the
    /// objects' active state.
    /// </summary>
    private bool _highlighted;
    private bool _selected;
    private bool _unavailable;

    public GameObject unavailableObject;

    public virtual bool Unavailable {
        get {
            return _unavailable;
        }

        set {
            _unavailable = value;
            // The matching object must be assigned, or SetActive fails when the flag is written.
            unavailableObject.SetActive (value);
        }
    }

    public virtual bool Selected {
        get {
            return _selected;
        }
        set {
            _selected = value;
            selectedObject.SetActive (value);
        }
    }

    public virtual bool Highlighted {
        get {
            return _highlighted;
        }
        set {
            _highlighted = value;
            highlightObject.SetActive (value);
        }
    }
}

using UnityEngine;
using UnityEngine.UI;


public class LevelDiffButton : MonoBehaviour {
    public Image selectImage;
    public Vector3 selectPosition;
    public Image image;
    public Animator anim;
    private bool highlighted;
    private bool selected;
    public bool Highlighted {
        get {
            return highlighted;
        }
        set {
            highlighted = value;
            // Highlighting tints the image to half-transparent white, and clearing it restores
            // opaque white, so any other colour set on image is overwritten either way.
            image.color = value ? new Color(1f, 1f, 1f, 0.5f) : Color.white;
        }
    }
    public bool Selected {
        get {
            return selected;
        }
        set {
            selected = value;
            // Selection shows or hides the selectImage object; anim may be null, in which case
            // only that visibility changes and no "select" parameter is set.
            selectImage.gameObject.SetActive(value);
            if (anim != null) {
                anim.SetBool("select", value);
            }
        }
    }
}

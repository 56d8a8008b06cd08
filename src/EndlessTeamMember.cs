/*
 * Setting either the availability or selection flag on this game item also toggles a background
 * object: true hides it, false shows it.
 */
using UnityEngine;

public class EndlessTeamMember : GameItem
{
    public GameObject backgroundImage;

    public override bool Unavailable
    {
        get
        {
            return base.Unavailable;
        }
        set
        {
            base.Unavailable = value;
            backgroundImage.SetActive(!value);
        }
    }

    public override bool Selected
    {
        get
        {
            return base.Selected;
        }
        set
        {
            base.Selected = value;
            // Both setters drive the same object, so the last flag written wins; clearing Selected
            // shows it even while Unavailable is true.
            backgroundImage.SetActive(!value);
        }
    }
}

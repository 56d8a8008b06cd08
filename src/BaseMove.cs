/*
 * Stores a movement speed and a pause flag, with Pause and UnPause overridable by subclasses.
 */
using UnityEngine;

public class BaseMove : MonoBehaviour
{
	public float speed;

	protected bool IsPaused;

    public virtual void Pause()
    {
        this.IsPaused = true;
    }

    public virtual void UnPause()
    {
        this.IsPaused = false;
    }
}

/*
 * Orbits the object about the z-axis around its parent's position at speed degrees per second, and
 * does nothing without a parent.
 */
using UnityEngine;

public class MoveCircle : BaseMove
{
	private void FixedUpdate()
	{
		if (IsPaused)
		{
			return;
		}
		Transform parent = base.transform.parent;
		if (parent != null)
		{
			base.transform.RotateAround(parent.position, Vector3.forward, speed * Time.deltaTime);
		}
	}

	public MoveCircle()
	{
	}
}

/*
 * Slides the object along its local x-axis, slowing linearly until it reverses direction; the
 * timer restarts whenever the object is enabled or disabled.
 */
using UnityEngine;

public class MoveBackward : BaseMove
{
	private float elapsed;

	protected void FixedUpdate()
	{
		if (!IsPaused)
		{
			elapsed += Time.deltaTime;
			// Velocity drops by 2 per second: with speed 4, it reaches zero after 2 seconds and
			// then goes negative.
			float d = speed - elapsed * 2f;
			base.transform.Translate(Vector3.right * (Time.deltaTime * d));
		}
	}

	public MoveBackward()
	{
	}

	private void OnDisable()
	{
		elapsed = 0f;
	}

	private void OnEnable()
	{
		elapsed = 0f;
	}
}

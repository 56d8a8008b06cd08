/*
 * Sizes this object to the main camera's view and wraps colliders to the opposite edge when they
 * cross it. Start measures the view once and caches the bounds. Both trigger callbacks then use
 * those bounds through WrapPosition.
 */
using UnityEngine;

public class ScreenBoundary3D : MonoBehaviour
{
	private Vector3 minBounds;

	private Vector3 maxBounds;

	private Vector3 boundsSize;

	private void Start()
	{
		// The camera's height is used as the view depth, so the corners land on the y = 0 plane
		// when the camera looks straight down.
		float y = Mathf.Abs(Camera.main.transform.position.y);
		minBounds = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, y));
		maxBounds = Camera.main.ViewportToWorldPoint(new Vector3(1f, 1f, y));
		boundsSize = maxBounds - minBounds;
		// The y scale is kept, while x and z match the view so the trigger covers it.
		base.transform.localScale = new Vector3(boundsSize.x, base.transform.localScale.y, boundsSize.z);
	}

	private void WrapPosition(Collider other)
	{
		Transform cachedTransform = other.transform;
		// Each axis shifts by one full span, so with bounds -10..10, x = -11 becomes 9. Corners
		// wrap on both axes.
		if (cachedTransform.position.x < minBounds.x)
		{
			cachedTransform.position = new Vector3(cachedTransform.position.x + boundsSize.x, cachedTransform.position.y, cachedTransform.position.z);
		}
		if (cachedTransform.position.x > maxBounds.x)
		{
			cachedTransform.position = new Vector3(cachedTransform.position.x - boundsSize.x, cachedTransform.position.y, cachedTransform.position.z);
		}
		if (cachedTransform.position.z < minBounds.z)
		{
			cachedTransform.position = new Vector3(cachedTransform.position.x, cachedTransform.position.y, cachedTransform.position.z + boundsSize.z);
		}
		if (cachedTransform.position.z > maxBounds.z)
		{
			cachedTransform.position = new Vector3(cachedTransform.position.x, cachedTransform.position.y, cachedTransform.position.z - boundsSize.z);
		}
	}

	private void OnTriggerExit(Collider other)
	{
		WrapPosition(other);
	}

	/// <summary>
	/// Stay also wraps objects whose centre has crossed a bound while their collider still overlaps
	/// the trigger.
	/// </summary>
	private void OnTriggerStay(Collider other)
	{
		WrapPosition(other);
	}
}

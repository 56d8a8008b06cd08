/*
 * Pushes a rigidbody away from a point if it is within the given distance; the shorter overloads
 * pass a zero offset and ForceMode.Force to the full one.
 */
using UnityEngine;

public static class RigidbodyExtensions
{
	public static void AddRadialForce( this Rigidbody body , float explosionForce , Vector3 pos , float distance)
	{
		body.AddRadialForce (explosionForce , pos , distance ,new Vector3(0,0,0));
	}

	public static void AddRadialForce( this Rigidbody body , float explosionForce , Vector3 pos , float distance, Vector3 offset)
	{
		body.AddRadialForce (explosionForce , pos , distance , offset, ForceMode.Force);
	}

	public static void AddRadialForce( this Rigidbody body , float explosionForce , Vector3 pos , float distance, Vector3 offset, ForceMode offsets)
	{
		if ( Vector3.Distance(body.transform.position , pos) <= distance)
		{
			// The vector is not normalized, so the push grows with separation: a body 2 units away
			// with force 10 gets a vector 2 × 10/5 = 4 long.
			Vector3 forceVec = (body.transform.position - (pos + offset));
			body.AddForce(forceVec * ( explosionForce / 5) , offsets  );
		}
	}
}

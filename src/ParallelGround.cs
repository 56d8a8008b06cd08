/*
 * Pooled object that returns to the position it had when first created each time it is re-enabled.
 */
using UnityEngine;

public class ParallelGround : PooledObject
{
    private Vector3 starPos;
	// Use this for initialization
	void Awake ()
    {
        starPos = transform.position;
	}

    void OnEnable()
    {
        transform.position = starPos;
    }
}

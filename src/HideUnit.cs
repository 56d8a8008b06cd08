/*
 * Each physics step steers the agent to hide from target among the spawner's objects, then turns
 * it to face its direction of travel.
 */
using System.Collections.Generic;
using UnityEngine;

public class HideUnit : MonoBehaviour
{

	public MovementAIRigidbody target;

	private SteeringBasics steeringBasics;
	private Hide hide;
	private Spawner spawner;
    private WallAvoidance obstacle;

	void FixedUpdate()
	{
		Vector3 steeringHide;
		Vector3 pursuitTarget = hide.getSteering(target, (ICollection<MovementAIRigidbody>)spawner.objs, out steeringHide);
		// The out value is treated as a hiding position, so wall avoidance gets the offset from
		// here to it.
		Vector3 steeringForce = obstacle.getSteering(steeringHide - transform.position);
        // A force under 0.005 counts as no avoidance, so the hide steering is used instead.
        if (steeringForce.magnitude < 0.005f)
		{
			steeringForce = pursuitTarget;
		}
		steeringBasics.steer(steeringForce);
		steeringBasics.lookWhereYoureGoing();
	}

	void Start()
	{
		steeringBasics = GetComponent<SteeringBasics>();
		hide = GetComponent<Hide>();
		spawner = GameObject.Find("ObstacleSpawner").GetComponent<Spawner>();
		obstacle = GetComponent<WallAvoidance>();
	}
}

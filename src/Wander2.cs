using UnityEngine;

[RequireComponent(typeof(SteeringBasics))]
public class Wander2 : MonoBehaviour {

	public float wanderRadius = 1.2f; //!< Wander circle radius
	public float wanderDistance = 2.0f; //!< Wander distance
	public float wanderJitter = 40.0f; //!< How much noise should be applied

	Vector3 targetLocal = Vector3.zero;
	SteeringBasics steeringBasics;
	MovementAIRigidbody agent;

	void Awake() {
		steeringBasics = GetComponent <SteeringBasics>();
		// No RequireComponent covers MovementAIRigidbody, so Start and getSteering fail on a null
		// agent if it is missing.
		agent = GetComponent <MovementAIRigidbody>();
	}

	// Use this for initialization
	void Start () {
		// A random start angle puts the first target anywhere on the circle, so agents created
		// together do not all wander the same way at first.
		float theta = Random.value * 2 * Mathf.PI;

		// The circle lies in the X/Z plane for 3D agents and in X/Y for 2D ones; getSteering must
		// jitter the same two axes or the point leaves the plane.
		if (agent.is3D) {
			targetLocal = new Vector3(
				wanderRadius * Mathf.Cos(theta),
				0,
				wanderRadius * Mathf.Sin(theta)
			);
		} else {
			targetLocal = new Vector3(
				wanderRadius * Mathf.Cos(theta),
				wanderRadius * Mathf.Sin(theta),
				0
			);
		}
	}

	/**
	 * Calculates the accumulated steering force to get this agent
	 * onto a wander path
	 * 
	 * @return Vector3 representing the accumulated steering force
	 */
	public Vector3 getSteering() {
		// Scaling by deltaTime makes the drift per second independent of frame rate: with jitter
		// 40 at 60 fps each axis moves by at most about 0.67 before the point is pulled back onto
		// the circle.
		float jitterThisTimeSlice = wanderJitter * Time.deltaTime;
		//Project the point that should be on the wander circle and projecting back on the agent
		//This gives us a continuous wandering journey, not a journey based on a new point each time
		if (agent.is3D) {
			// Add some noise to the local target (on the circle , as it describes the current position)
			targetLocal += new Vector3(
				Random.Range(-1.0f, 1.0f) * jitterThisTimeSlice,
				0,
				Random.Range(-1.0f, 1.0f) * jitterThisTimeSlice
			);

			//Normalize it so that it will remain on the circle
			//This is to maintain the agent's velocity, no matter at which point it is on the circle
			//(since we donT want to accelerate going over the circle)
			targetLocal.Normalize();

			//Go to the agent's radius
			targetLocal *= wanderRadius;

			//Now move the target into a position WanderDistance in front of the agent
			//Now we have a point in front of the agent which will also serve the gameObject to keep looking around from
			Vector3 worldTarget = transform.position + transform.right * wanderDistance + targetLocal;

			//Delegate to seek behaviour
			return steeringBasics.seek(worldTarget);
		} else {
			// Add some noise to the local target (on the circle , as it describes the current position)
			targetLocal += new Vector3(
				Random.Range(-1.0f, 1.0f) * jitterThisTimeSlice,
				Random.Range(-1.0f, 1.0f) * jitterThisTimeSlice,
				0
			);

			//Normalize it so that it will remain on the circle
			//This is to maintain the agent's velocity, no matter at which point it is on the circle
			//(since we donT want to accelerate going over the circle)
			targetLocal.Normalize();

			//Go to the agent's radius
			targetLocal *= wanderRadius;

			//Now move the target into a position WanderDistance in front of the agent
			//Now we have a point in front of the agent which will also serve the gameObject to keep looking around from
			Vector3 worldTarget = transform.position + transform.right * wanderDistance + targetLocal;

			//Delegate to seek behaviour
			return steeringBasics.seek(worldTarget);
		}
	}
}

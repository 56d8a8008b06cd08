using UnityEngine;

// Require a rigidbody component to be attached to the character.
[RequireComponent (typeof (MovementAIRigidbody))]
public class Flee : MonoBehaviour
{
	private MovementAIRigidbody rigidbody;
	
	//the distance the target must be within in to flee
	public float panicDist = 3.5f;
	//if true, this steering will attempt to brake to a stop when the target becomes outside of panicDist.
	//if false, the character will immediately stop accelerating and just maintain their current speed.
	public bool decelerateOnStop = true;
	//the maximum acceleration to use when braking to a stop.
	public float maxAcceleration = 10f;
	//the time (in seconds) over which the braking will occur over.
	public float timeToTarget = 0.1f;

	//returns the force vector used to flee from a target
    public Vector3 getSteering(Vector3 targetPosition)
    {
		//determine the vector from the target to the character
		Vector3 direction = transform.position - targetPosition;

        // The comparison is strict, so a target exactly at panicDist still makes the character
        // flee.
        if (direction.magnitude > panicDist)
        {
			//if we are set to decelerate on stop
			if (decelerateOnStop) {
				//if we are moving
                if (rigidbody.velocity.magnitude > 0.001f)
                {
                    //calculate the force needed to stop over the specified amount of time
                    direction = -rigidbody.velocity / timeToTarget;
                    //if the calculated force is larger than the max acceleration that we are capable of, reduce it
                    if (direction.magnitude > maxAcceleration)
                    {
                        // For example, a speed of 5 over 0.1 seconds asks for 50, which is cut
                        // down to maxAcceleration (10) in the same direction.
                        direction = ScaleToMaxAcceleration(direction);
                    }

                    // The velocity is left as it is while braking; only speeds of 0.001 or less
                    // fall through and are zeroed below.
                    return direction;
				}
			}

			//otherwise we should set our velocity to be zero
            rigidbody.velocity = Vector3.zero;
            return Vector3.zero;
		}

		//we are within panic distance, flee from the target
        return ScaleToMaxAcceleration(direction);
	}

    // Use this for initialization
    void Awake()
    {
                // RequireComponent ensures this lookup finds a component.
                rigidbody = GetComponent<MovementAIRigidbody>();
    }

    /// <summary>
    /// Normalize leaves a zero vector at zero, so a target exactly on the character gives no flee
    /// force.
    /// </summary>
    private Vector3 ScaleToMaxAcceleration(Vector3 acceleration) {
                                                                acceleration.Normalize();
                                                                acceleration *= maxAcceleration;
                                                                return acceleration;
    }
}

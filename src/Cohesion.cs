/*
 * Steers the agent toward the average position of the targets that pass SteeringBasics' facing
 * test, using arrive to reach that centre.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SteeringBasics))]
public class Cohesion : MonoBehaviour
{
    public float facingCosine = 120f;

    private float m_facingCosine;

    private SteeringBasics steeringBasics;

    void Awake()
    {
        // With the default 120 degrees, this threshold is cos(120°) = -0.5.
        m_facingCosine = Mathf.Cos(facingCosine * Mathf.Deg2Rad);
        steeringBasics = GetComponent<SteeringBasics>();
    }

    public Vector3 getSteering(ICollection<MovementAIRigidbody> targets)
    {
        Vector3 cohesionVector = Vector3.zero;
        int countMembers = 0;
        foreach (MovementAIRigidbody target in targets)
        {
            if (steeringBasics.isFacing(target.Position, m_facingCosine))
            {
                cohesionVector += target.Position;
                countMembers++;
            }

        }

        // An empty collection, or one where no target passes the test, returns zero rather than
        // dividing by zero.
        if (countMembers == 0)
            return Vector3.zero;

        cohesionVector /= countMembers;

        return steeringBasics.arrive(cohesionVector);
    }
}

// Stand-in for the steering library's VelocityMatch (library absent): matches the average velocity of the agents in front.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Averages the velocity of the agents within the facing cone (facingCosine is an angle in
/// degrees) and accelerates toward it over timeToTarget, capped at maxAcceleration.
/// </summary>
[RequireComponent(typeof(SteeringBasics))]
public class VelocityMatch : MonoBehaviour
{
    public float facingCosine = 90f;
    public float timeToTarget = 0.1f;
    public float maxAcceleration = 4f;

    private MovementAIRigidbody _body;
    private SteeringBasics _steering;

    private MovementAIRigidbody Body { get { if (_body == null) _body = GetComponent<MovementAIRigidbody>(); return _body; } }
    private SteeringBasics Steering { get { if (_steering == null) _steering = GetComponent<SteeringBasics>(); return _steering; } }

    public Vector3 getSteering(ICollection<MovementAIRigidbody> targets)
    {
        if (targets == null || Body == null) return Vector3.zero;
        float cosine = Mathf.Cos(facingCosine * Mathf.Deg2Rad);
        Vector3 sum = Vector3.zero;
        int count = 0;
        foreach (MovementAIRigidbody target in targets)
        {
            if (target == null || target == Body) continue;
            if (Steering != null && !Steering.isFacing(target.Position, cosine)) continue;
            sum += Body.convertVector(target.velocity);
            count++;
        }
        if (count == 0) return Vector3.zero;
        Vector3 acceleration = (sum / count - Body.velocity) / timeToTarget;
        if (acceleration.magnitude > maxAcceleration) acceleration = acceleration.normalized * maxAcceleration;
        return acceleration;
    }
}

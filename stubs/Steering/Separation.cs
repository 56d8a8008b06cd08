// Stand-in for the steering library's Separation (library absent): pushes away from agents that come too close.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// For each agent nearer than maxSepDist (edge to edge), a push directly away from it that grows
/// as the gap shrinks; the sum is capped at sepMaxAcceleration.
/// </summary>
[RequireComponent(typeof(MovementAIRigidbody))]
public class Separation : MonoBehaviour
{
    public float sepMaxAcceleration = 25f;
    /// <summary>Gap between the agents' edges below which they push apart.</summary>
    public float maxSepDist = 0.5f;

    private MovementAIRigidbody _body;

    private MovementAIRigidbody Body { get { if (_body == null) _body = GetComponent<MovementAIRigidbody>(); return _body; } }

    public Vector3 getSteering(ICollection<MovementAIRigidbody> targets)
    {
        Vector3 acceleration = Vector3.zero;
        if (targets == null || Body == null) return acceleration;
        foreach (MovementAIRigidbody target in targets)
        {
            if (target == null || target == Body) continue;
            Vector3 away = Body.Position - Body.convertVector(target.Position);
            float gap = away.magnitude - Body.radius - target.radius;
            if (gap >= maxSepDist) continue;
            float strength = sepMaxAcceleration * Mathf.Clamp01((maxSepDist - gap) / maxSepDist);
            if (away.sqrMagnitude < 1e-10f) away = Body.convertVector(transform.up);
            acceleration += away.normalized * strength;
        }
        if (acceleration.magnitude > sepMaxAcceleration) acceleration = acceleration.normalized * sepMaxAcceleration;
        return acceleration;
    }
}

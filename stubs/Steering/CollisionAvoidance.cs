// Stand-in for the steering library's CollisionAvoidance (library absent): steers away from the moving agent it would come closest to soonest.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Looks at each agent's relative position and velocity, finds the one whose closest approach
/// comes first and would bring the two within their combined radii, and accelerates away from
/// where that agent will be (or is, when already touching). Zero when nothing threatens.
/// </summary>
[RequireComponent(typeof(MovementAIRigidbody))]
public class CollisionAvoidance : MonoBehaviour
{
    public float maxAcceleration = 15f;
    /// <summary>Extra clearance kept on top of the two radii.</summary>
    public float distanceBuffer = 0.1f;

    private MovementAIRigidbody _body;

    private MovementAIRigidbody Body { get { if (_body == null) _body = GetComponent<MovementAIRigidbody>(); return _body; } }

    public Vector3 getSteering(ICollection<MovementAIRigidbody> targets)
    {
        if (targets == null || Body == null) return Vector3.zero;
        Vector3 position = Body.Position;
        Vector3 velocity = Body.velocity;

        float shortestTime = float.PositiveInfinity;
        MovementAIRigidbody firstTarget = null;
        float firstMinSeparation = 0f, firstDistance = 0f, firstRadius = 0f;
        Vector3 firstRelativePos = Vector3.zero, firstRelativeVel = Vector3.zero;

        foreach (MovementAIRigidbody target in targets)
        {
            if (target == null || target == Body) continue;
            Vector3 relativePos = Body.convertVector(target.Position) - position;   // where the target is, seen from here
            Vector3 relativeVel = Body.convertVector(target.velocity) - velocity;   // how it moves, seen from here
            float distance = relativePos.magnitude;
            float relativeSpeed = relativeVel.magnitude;
            float radius = Body.radius + target.radius + distanceBuffer;

            float timeToClosest;
            float minSeparation;
            if (relativeSpeed < 1e-5f)
            {
                // No relative motion: only an agent already within reach matters.
                if (distance > radius) continue;
                timeToClosest = 0f;
                minSeparation = distance;
            }
            else
            {
                timeToClosest = -Vector3.Dot(relativePos, relativeVel) / (relativeSpeed * relativeSpeed);
                if (timeToClosest < 0f && distance > radius) continue; // moving apart
                timeToClosest = Mathf.Max(0f, timeToClosest);
                minSeparation = (relativePos + relativeVel * timeToClosest).magnitude;
                if (minSeparation > radius) continue; // passes clear
            }

            if (timeToClosest < shortestTime)
            {
                shortestTime = timeToClosest;
                firstTarget = target;
                firstMinSeparation = minSeparation;
                firstDistance = distance;
                firstRadius = radius;
                firstRelativePos = relativePos;
                firstRelativeVel = relativeVel;
            }
        }

        if (firstTarget == null) return Vector3.zero;

        // Already touching (or a head-on hit): get away from where it is now; otherwise from where it will be.
        Vector3 threat = firstMinSeparation <= 0f || firstDistance < firstRadius
            ? firstRelativePos
            : firstRelativePos + firstRelativeVel * shortestTime;
        if (threat.sqrMagnitude < 1e-10f) threat = Body.convertVector(transform.up);
        return -threat.normalized * maxAcceleration;
    }
}

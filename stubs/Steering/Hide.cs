// Stand-in for the steering library's Hide (library absent): picks the nearest spot behind an obstacle, out of a pursuer's sight, and arrives there.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// For each obstacle, the hiding spot lies on the far side from the pursuer, distanceFromBoundary
/// beyond the obstacle's edge. The nearest spot is returned (out) and arrived at; with no
/// obstacle the agent flees from the pursuer instead.
/// </summary>
[RequireComponent(typeof(SteeringBasics))]
public class Hide : MonoBehaviour
{
    public float distanceFromBoundary = 0.6f;

    private MovementAIRigidbody _body;
    private SteeringBasics _steering;

    private MovementAIRigidbody Body { get { if (_body == null) _body = GetComponent<MovementAIRigidbody>(); return _body; } }
    private SteeringBasics Steering { get { if (_steering == null) _steering = GetComponent<SteeringBasics>(); return _steering; } }

    public Vector3 getSteering(MovementAIRigidbody target, ICollection<MovementAIRigidbody> obstacles, out Vector3 bestHidingSpot)
    {
        bestHidingSpot = Body.Position;
        if (target == null) return Vector3.zero;
        Vector3 pursuer = Body.convertVector(target.Position);

        float bestDistance = float.PositiveInfinity;
        if (obstacles != null)
        {
            foreach (MovementAIRigidbody obstacle in obstacles)
            {
                if (obstacle == null || obstacle == Body || obstacle == target) continue;
                Vector3 centre = Body.convertVector(obstacle.Position);
                Vector3 away = centre - pursuer;
                if (away.sqrMagnitude < 1e-10f) continue;
                Vector3 spot = centre + away.normalized * (obstacle.radius + distanceFromBoundary);
                float d = Vector3.Distance(Body.Position, spot);
                if (d < bestDistance)
                {
                    bestDistance = d;
                    bestHidingSpot = spot;
                }
            }
        }

        if (float.IsPositiveInfinity(bestDistance))
        {
            // Nowhere to hide: run straight away from the pursuer.
            Vector3 flee = Body.Position - pursuer;
            float accel = Steering != null ? Steering.maxAcceleration : 10f;
            bestHidingSpot = Body.Position + flee.normalized;
            return flee.normalized * accel;
        }
        return Steering.arrive(bestHidingSpot);
    }
}

// Stand-in for the steering library's WallAvoidance (library absent): casts whiskers ahead and steers to a point off the wall they hit.
using UnityEngine;

/// <summary>
/// Casts a main whisker along the facing direction and two shorter side whiskers; on a hit it
/// seeks a point wallAvoidDistance off the wall along the hit normal. Only solid colliders count
/// as walls (triggers and the agent's own colliders are ignored). Zero when nothing is hit.
/// </summary>
[RequireComponent(typeof(SteeringBasics))]
public class WallAvoidance : MonoBehaviour
{
    public float maxAcceleration = 25f;
    public float mainWhiskerLen = 1.25f;
    public float sideWhiskerLen = 0.701f;
    public float sideWhiskerAngle = 45f;
    public float wallAvoidDistance = 0.5f;

    private MovementAIRigidbody _body;
    private SteeringBasics _steering;

    private MovementAIRigidbody Body { get { if (_body == null) _body = GetComponent<MovementAIRigidbody>(); return _body; } }
    private SteeringBasics Steering { get { if (_steering == null) _steering = GetComponent<SteeringBasics>(); return _steering; } }

    /// <summary>Avoidance along the current direction of travel.</summary>
    public Vector3 getSteering()
    {
        return getSteering(Body != null ? Body.velocity : Vector3.zero);
    }

    /// <summary>Avoidance along the given facing direction.</summary>
    public Vector3 getSteering(Vector3 facingDir)
    {
        if (Body == null) return Vector3.zero;
        facingDir = Body.convertVector(facingDir);
        if (facingDir.sqrMagnitude < 1e-8f) return Vector3.zero;
        facingDir.Normalize();

        Vector3 up = Body.is3D ? Vector3.up : Vector3.forward;
        Vector3[] directions =
        {
            facingDir,
            Quaternion.AngleAxis(sideWhiskerAngle, up) * facingDir,
            Quaternion.AngleAxis(-sideWhiskerAngle, up) * facingDir,
        };
        float[] lengths = { mainWhiskerLen, sideWhiskerLen, sideWhiskerLen };

        for (int i = 0; i < directions.Length; i++)
        {
            Vector3 point, normal;
            if (CastWhisker(directions[i], lengths[i], out point, out normal))
            {
                Vector3 target = point + normal * wallAvoidDistance;
                return Steering != null ? Steering.seek(target, maxAcceleration) : (Body.convertVector(target) - Body.Position).normalized * maxAcceleration;
            }
        }
        return Vector3.zero;
    }

    private bool CastWhisker(Vector3 direction, float length, out Vector3 point, out Vector3 normal)
    {
        point = normal = Vector3.zero;
        float best = float.PositiveInfinity;
        Vector3 origin = transform.position;
        if (Body.is3D)
        {
            foreach (RaycastHit hit in Physics.RaycastAll(new Ray(origin, direction), length))
            {
                if (hit.collider == null || hit.collider.isTrigger || hit.collider.transform.IsChildOf(transform)) continue;
                if (hit.distance < best) { best = hit.distance; point = hit.point; normal = hit.normal; }
            }
        }
        else
        {
            foreach (RaycastHit2D hit in Physics2D.RaycastAll(origin, direction, length))
            {
                if (hit.collider == null || hit.collider.isTrigger || hit.collider.transform.IsChildOf(transform)) continue;
                if (hit.distance < best) { best = hit.distance; point = hit.point; normal = hit.normal; }
            }
        }
        return !float.IsPositiveInfinity(best);
    }
}

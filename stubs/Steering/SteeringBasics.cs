// Stand-in for the steering library's SteeringBasics (library absent): seek, arrive, steer (apply an acceleration), isFacing and turning to face the direction of travel.
using UnityEngine;

/// <summary>
/// The basic steering toolkit every steering behaviour uses. Accelerations are returned as
/// vectors; steer applies one to the agent's velocity, capped at maxVelocity.
/// </summary>
[RequireComponent(typeof(MovementAIRigidbody))]
public class SteeringBasics : MonoBehaviour
{
    /// <summary>Top speed, units per second.</summary>
    public float maxVelocity = 3.5f;
    /// <summary>Largest acceleration seek and arrive ask for.</summary>
    public float maxAcceleration = 10f;
    /// <summary>Arrive stops when this close to its target.</summary>
    public float targetRadius = 0.005f;
    /// <summary>Arrive starts slowing down inside this distance.</summary>
    public float slowRadius = 1f;
    /// <summary>Time over which arrive reaches its wanted velocity.</summary>
    public float timeToTarget = 0.1f;
    /// <summary>Turning speed of lookWhereYoureGoing, degrees per second.</summary>
    public float turnSpeed = 720f;

    private MovementAIRigidbody _body;

    private MovementAIRigidbody Body
    {
        get
        {
            if (_body == null)
            {
                _body = GetComponent<MovementAIRigidbody>();
                if (_body == null) _body = gameObject.AddComponent<MovementAIRigidbody>();
            }
            return _body;
        }
    }

    private void Awake() { _body = Body; }

    /// <summary>Applies a linear acceleration for this step; the speed is capped at maxVelocity.</summary>
    public void steer(Vector3 linearAcceleration)
    {
        Vector3 v = Body.velocity + Body.convertVector(linearAcceleration) * Time.deltaTime;
        if (v.magnitude > maxVelocity) v = v.normalized * maxVelocity;
        Body.velocity = v;
    }

    /// <summary>Full acceleration straight at the target.</summary>
    public Vector3 seek(Vector3 targetPosition) { return seek(targetPosition, maxAcceleration); }

    public Vector3 seek(Vector3 targetPosition, float maxSeekAccel)
    {
        Vector3 direction = Body.convertVector(targetPosition) - Body.Position;
        return direction.normalized * maxSeekAccel;
    }

    /// <summary>
    /// Acceleration that brings the agent to rest at the target: full speed outside slowRadius,
    /// proportionally slower inside it, and a stop (velocity zeroed, zero returned) within targetRadius.
    /// </summary>
    public Vector3 arrive(Vector3 targetPosition)
    {
        Vector3 direction = Body.convertVector(targetPosition) - Body.Position;
        float distance = direction.magnitude;
        if (distance < targetRadius)
        {
            Body.velocity = Vector3.zero;
            return Vector3.zero;
        }
        float targetSpeed = distance > slowRadius ? maxVelocity : maxVelocity * (distance / slowRadius);
        Vector3 targetVelocity = direction.normalized * targetSpeed;
        Vector3 acceleration = (targetVelocity - Body.velocity) / timeToTarget;
        if (acceleration.magnitude > maxAcceleration) acceleration = acceleration.normalized * maxAcceleration;
        return acceleration;
    }

    /// <summary>Turns the agent toward its direction of travel (its transform.right is its front).</summary>
    public void lookWhereYoureGoing()
    {
        Vector3 direction = Body.velocity;
        if (direction.sqrMagnitude < 1e-6f) return;
        lookAtDirection(direction);
    }

    /// <summary>Turns the agent toward a direction, at most turnSpeed degrees per second.</summary>
    public void lookAtDirection(Vector3 direction)
    {
        direction = Body.convertVector(direction);
        if (direction.sqrMagnitude < 1e-12f) return;
        Quaternion target = Body.is3D
            ? Quaternion.Euler(0f, -Mathf.Atan2(direction.z, direction.x) * Mathf.Rad2Deg, 0f)
            : Quaternion.Euler(0f, 0f, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
        transform.rotation = Quaternion.RotateTowards(transform.rotation, target, turnSpeed * Time.deltaTime);
    }

    /// <summary>True when the target lies within the cone whose cosine is given, around the agent's front.</summary>
    public bool isFacing(Vector3 target, float cosineValue)
    {
        Vector3 facing = Body.convertVector(transform.right).normalized;
        Vector3 direction = (Body.convertVector(target) - Body.Position).normalized;
        return Vector3.Dot(facing, direction) >= cosineValue;
    }
}

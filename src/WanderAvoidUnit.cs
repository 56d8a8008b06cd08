/*
 * Each physics step, steers by collision-avoidance acceleration, switching to wandering when that
 * is near zero, then faces the direction of travel.
 */
using UnityEngine;

public class WanderAvoidUnit : MonoBehaviour
{
    private SteeringBasics m_steeringBasics;
    private Wander2 m_wander;

    private CollisionAvoidance m_colAvoid;
    private NearSensor m_colAvoidSensor;
    // Use this for initialization
    void Start() 
    {
        m_steeringBasics = GetComponent<SteeringBasics>();
        m_wander = GetComponent<Wander2>();
        m_colAvoid = GetComponent<CollisionAvoidance>();
        // Requires a child named ColAvoidSensor holding a NearSensor.
        m_colAvoidSensor = transform.Find("ColAvoidSensor").GetComponent<NearSensor>();
    }

    void FixedUpdate()
    {
        Vector3 acceleration = m_colAvoid.getSteering(m_colAvoidSensor.targets);
        // Avoidance below 0.005 counts as nothing to avoid, so wander drives.
        if(acceleration.magnitude < 0.005f)
        {
            acceleration = m_wander.getSteering();
        }
        m_steeringBasics.steer(acceleration);
        m_steeringBasics.lookWhereYoureGoing();
    }
}

/*
 * Each physics step, sums weighted cohesion, separation and velocity-matching steering over the
 * neighbours listed by a child Sensor, wanders instead when that sum is near zero, then steers and
 * turns the unit to face its motion.
 */
using UnityEngine;

public class FlockingUnit : MonoBehaviour 
{
    private SteeringBasics steeringBasics;
    private Wander2 wander2;
    private Cohesion cohesion;
    private Separation separation;
    private VelocityMatch velocityMatch;
    private NearSensor obstacleSensor;

    /// <summary>
    /// Each weight scales its behaviour's output before summing, so by default separation counts
    /// twice as much as velocity matching.
    /// </summary>
    public float cohesionWeight = 1.5f;
    public float separationWeight = 2f;
    public float velocityMatchWeight = 1f;

    void Start () 
    {
        steeringBasics = GetComponent<SteeringBasics>();
        wander2 = GetComponent<Wander2>();
        cohesion = GetComponent<Cohesion>();
        separation = GetComponent<Separation>();
        velocityMatch = GetComponent<VelocityMatch>();

        // Needs a child named Sensor holding a NearSensor.
        obstacleSensor = transform.Find("Sensor").GetComponent<NearSensor>();
    }

    void FixedUpdate () {

        Vector3 accel = Vector3.zero;

        accel += cohesion.getSteering(obstacleSensor.targets) * cohesionWeight;
        accel += separation.getSteering(obstacleSensor.targets) * separationWeight;
        accel += velocityMatch.getSteering(obstacleSensor.targets) * velocityMatchWeight;

        // Below 0.005 the weighted forces have nearly cancelled, so wandering replaces them rather
        // than adding to them.
        if (accel.magnitude < 0.005f)
        {
            accel = wander2.getSteering();
        }

        steeringBasics.steer(accel);
        steeringBasics.lookWhereYoureGoing();
    }
}

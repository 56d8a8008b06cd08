/*
 * Each physics step, picks one steering vector by priority and passes it to SteeringBasics.steer.
 * Avoiding the targets the child NearSensor reports comes first, then arriving at a point derived
 * from the closest visible enemy, then wall avoidance. The chosen vector's components are then
 * sign-flipped so an agent past the inset camera bounds is pushed back inward. Start must run
 * before FixedUpdate, because it caches the components and bounds.
 */
using UnityEngine;
public class AIController : MonoBehaviour
{
	SteeringBasics steeringBasics;
	CollisionAvoidance enemyAvoid;
	WallAvoidance wallAvoid;
	Vector3 lowerBound;
	Vector3 upperBound;
	
	
	NearSensor mysensor;
	void Start ()
	{
		steeringBasics = GetComponent<SteeringBasics> ();
		enemyAvoid = GetComponent<CollisionAvoidance> ();
		wallAvoid = GetComponent<WallAvoidance> ();
		mysensor = GetComponentInChildren<NearSensor> ();
		// Maps the bottom-left viewport corner to the plane at the camera's z distance, then
		// insets it by 1.5 units on every axis; upperBound does the same from the top-right
		// corner.
		lowerBound = Camera.main.ViewportToWorldPoint(new Vector3(0,0,Mathf.Abs(Camera.main.transform.position.z))) + 1.5f * Vector3.one;
		upperBound =  Camera.main.ViewportToWorldPoint(new Vector3(1,1,Mathf.Abs(Camera.main.transform.position.z))) - 1.5f * Vector3.one;
	}
	
	    void FixedUpdate ()
    {
        Vector3 collAvoidForce;
        collAvoidForce = enemyAvoid.getSteering (mysensor.targets);

        // Seek the closest enemy
        if (collAvoidForce.magnitude < 0.005f)
        {
            Vector3 enemyTarget = findClosestEnemyTarget();
            // Example: an enemy at y = 3.5 gives (-4.5 + 3.5) * 0.75 = -0.75; an enemy at y = -2.5
            // gives -5.25, which is raised to the floor of -4.5.
            float new_y = Mathf.Max((-4.5f + enemyTarget.y) * (3f / 4f), -4.5f);
            // These two lines clamp x to the range -2.5 to 2.5.
            float new_x = Mathf.Min(enemyTarget.x, +2.5f);
            new_x = Mathf.Max(new_x, -2.5f);
            collAvoidForce = steeringBasics.arrive (new Vector3(new_x, new_y, 0.0f));
        }

        if (collAvoidForce.magnitude < 0.005f) { // low priority
            collAvoidForce = wallAvoid.getSteering (); 
        }
        
        // Each of these checks only forces the sign of one component; a component that is already
        // zero stays zero and produces no push back.
        if (transform.position.x <= lowerBound.x) { // if agent is outside the blue box, it should be drawn towards the center
            collAvoidForce = new Vector3( Mathf.Abs (collAvoidForce.x), collAvoidForce.y, collAvoidForce.z);
        }
        
        if (transform.position.x >= upperBound.x) {
            collAvoidForce = new Vector3( -Mathf.Abs (collAvoidForce.x), collAvoidForce.y, collAvoidForce.z);
        }
        
        if (transform.position.y <= lowerBound.y) {
            collAvoidForce = new Vector3( collAvoidForce.x, Mathf.Abs (collAvoidForce.y), collAvoidForce.z);
        }
        
        if (transform.position.y >= upperBound.y) {
            collAvoidForce = new Vector3( collAvoidForce.x, -Mathf.Abs (collAvoidForce.y), collAvoidForce.z);
        }
        
        steeringBasics.steer (collAvoidForce);
    }
	    Vector3 findClosestEnemyTarget()
    {
        GameObject[] enemyTargets;
        enemyTargets = GameObject.FindGameObjectsWithTag("Enemy");
        // Returned as the default point when no enemy qualifies; distance is a squared-distance
        // sentinel.
        Vector3 closest = new Vector3(-1.5f,0.0f,0.0f);
        float distance = 1e+07f;

        foreach (GameObject n in enemyTargets)
        {
            if (n.transform.position.y < -2.5f) // Consider only targets in the upper part of the screen
                continue;
            if (!StageValidator.IsInCameraView(n.transform.position)) // Consider only targets visible on the screen
                continue;
    
            Vector3 diff = n.transform.position - transform.position;
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance)
            {
                closest = n.transform.position;
                distance = curDistance;
            }
        }
        return closest;
    }
}

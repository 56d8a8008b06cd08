/*
 * Each physics step, asks the sibling SteeringBasics component for an arrive velocity toward
 * targetPosition, applies it, then turns the object to face its movement.
 */
using UnityEngine;

public class ArriveUnit : MonoBehaviour {
    public Vector3 targetPosition;
    private SteeringBasics steeringBasics;
    private void FixedUpdate() {
        Vector3 velocity = steeringBasics.arrive(targetPosition);
        steeringBasics.steer(velocity);
        steeringBasics.lookWhereYoureGoing();
    }
    /// <summary>
    /// Start runs before the first FixedUpdate, so steeringBasics is assigned before FixedUpdate
    /// uses it.
    /// </summary>
    private void Start() {
        steeringBasics = GetComponent<SteeringBasics>();
    }
}

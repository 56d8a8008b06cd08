/*
 * Drives a unit back and forth along a line path, reversing it at each end; wall avoidance takes
 * precedence, and path following steers only when avoidance gives almost no force.
 */
using UnityEngine;

public class WallAvoidanceUnit : MonoBehaviour {
    public LinePath path;

    private SteeringBasics steeringBasics;
    private WallAvoidance wallAvoidance;
    private FollowPath followPath;

    void Start() {
        // Unity runs Start before any FixedUpdate, so the path's distances are computed before the
        // path is queried or reversed.
        this.path.calcDistances();
        this.steeringBasics = base.GetComponent<SteeringBasics>();
        this.wallAvoidance = base.GetComponent<WallAvoidance>();
        this.followPath = base.GetComponent<FollowPath>();
    }

    void FixedUpdate() {
        if (this.followPath.isAtEndOfPath(this.path)) {
            this.path.reversePath();
        }
        Vector3 vector = this.wallAvoidance.getSteering();
        // A magnitude under 0.005 counts as no wall nearby; for example, an avoidance vector of
        // length 0.001 is replaced by path steering.
        if (vector.magnitude < 0.005f) {
            vector = this.followPath.getSteering(this.path);
        }
        this.steeringBasics.steer(vector);
        this.steeringBasics.lookWhereYoureGoing();
        this.path.draw();
    }
}

/*
 * Keeps an object aimed at a tagged target, picking a new one in FixedUpdate whenever the current
 * target is missing, inactive or outside the camera view per StageValidator. With findNeareast
 * set, the closest in-view tagged object is chosen; otherwise the single result of
 * FindGameObjectWithTag. Start looks up targetBone on a SkeletonAnimator; if found, that bone is
 * moved toward the target, otherwise the transform rotates about Z to face it.
 */
using Spine.Unity;
using Spine;
using UnityEngine;

public class LookAtTarget : MonoBehaviour
{
    public string targetTag;
    public Transform target;
    [SpineBone("", "", true)]
    public string boneName;
    public Bone targetBone;
    /// <summary>
    /// Zero or below snaps at once; above zero, each step covers Time.deltaTime × speed of the
    /// remaining gap, e.g. 0.02 × 5 = 0.1.
    /// </summary>
    public float speed = -1;
    public bool findNeareast = false;

    Transform trans;
    // Use this for initialization
    private void Start()
    {
        trans = gameObject.transform;

        if (boneName != null)
        {
            SkeletonAnimator sa = GetComponent<SkeletonAnimator>();
            if (sa != null)
            {
                targetBone = sa.Skeleton.FindBone(boneName);
            }
        }
    }

    private void FixedUpdate()
    {
        if (target == null || !target.gameObject.activeSelf || !StageValidator.IsInCameraView(target.transform.position))
        {
            GameObject go = null;
            if (findNeareast)
            {
                GameObject[] gos = GameObject.FindGameObjectsWithTag(targetTag);
                float nearestDistance = float.PositiveInfinity;
                foreach(GameObject g in gos)
                {
                    if (!StageValidator.IsInCameraView(g.transform.position))
                        continue;
                    // Squared distance ranks candidates the same as true distance without a square
                    // root.
                    float dis = (g.transform.position - trans.position).sqrMagnitude;
                    if (dis < nearestDistance)
                    {
                        nearestDistance = dis;
                        go = g;
                    }
                }
            }
            else
            {
                go = GameObject.FindGameObjectWithTag(targetTag);
            }
            if (go != null && StageValidator.IsInCameraView(go.transform.position))
                target = go.transform;
        }
        // If no replacement was found, an earlier target outside the camera view is still kept and
        // followed.
        if (target == null || !target.gameObject.activeSelf)
            return;

        Vector2 direction = target.transform.position - trans.position;

        // Degrees from the +X axis, e.g. direction (0, 1) gives 90.
        float angle = Mathf.Atan2(direction.y,direction.x) * Mathf.Rad2Deg;
        if (targetBone != null)
        {
            // Target position converted into this object's local space before it is given to the
            // bone.
            Vector3 targetPos = trans.InverseTransformPoint(target.position);
            if (speed > 0)
            {
                targetBone.skeleton.UpdateWorldTransform();
                targetPos = Vector3.Lerp(targetBone.GetLocalPosition(), targetPos, Time.deltaTime * speed);
            }
            targetBone.SetPosition(targetPos);

            // Recomputes world transforms so the moved bone and its children take the new position
            // this step.
            targetBone.skeleton.UpdateWorldTransform();
        }
        else
        {
            if (speed > 0)
                trans.rotation = Quaternion.Slerp(trans.rotation, Quaternion.AngleAxis(angle, Vector3.forward), Time.deltaTime * speed);
            else
                trans.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
    }
}

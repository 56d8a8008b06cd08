/*
 * Makes a Spine bone follow a target's Z rotation on each physics step, or rotates this object's
 * transform instead when no bone was found.
 */
using UnityEngine;
using Spine.Unity;

public class CopyRotation: MonoBehaviour {
	public Transform target;
	[SpineBone]
	public string boneName;
	private Spine.Bone bone;
	private SkeletonAnimator anim;
	void Start () {
		if (boneName != null) {
			this.anim = this.GetComponent<SkeletonAnimator> ();
			if (this.anim != null) {
				this.bone = this.anim.Skeleton.FindBone (boneName);
			}
		}
	}
	void FixedUpdate () {
		if (bone != null) {
			anim.skeleton.UpdateWorldTransform ();
			// Subtracting the parent's world rotation converts the target's world angle to a local
			// one; for example, target 90 and parent 30 give 60.
			bone.rotation = target.rotation.eulerAngles.z - bone.parent.WorldRotationX;
			bone.UpdateWorldTransform ();
		} else {
			this.transform.rotation = target.rotation;
		}
	}
}

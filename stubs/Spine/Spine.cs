// Stand-in for the Spine runtime (Spine, Spine.Unity): plain holders for a skeleton's colour and bones; no skeleton data is loaded, so the skeleton has no bones and FindBone finds none.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Skeleton
    {
        public float r = 1f, g = 1f, b = 1f, a = 1f;
        public float x, y;
        readonly List<Bone> bones = new List<Bone>();

        public Bone FindBone(string boneName)
        {
            if (boneName == null) return null;
            foreach (Bone bone in bones) if (bone.name == boneName) return bone;
            return null;
        }

        public void UpdateWorldTransform()
        {
            foreach (Bone bone in bones) if (bone.parent == null) bone.UpdateWorldTransform();
        }
    }

    public class Bone
    {
        public string name;
        public Bone parent;
        public Skeleton skeleton;
        public float x, y, rotation, scaleY = 1f;
        public float worldX, worldY, worldRotation;
        internal readonly List<Bone> children = new List<Bone>();

        public Bone(string name, Skeleton skeleton, Bone parent)
        {
            this.name = name;
            this.skeleton = skeleton;
            this.parent = parent;
            if (parent != null) parent.children.Add(this);
        }

        public Skeleton Skeleton { get { return skeleton; } }
        public Bone Parent { get { return parent; } }
        /// <summary>World rotation of the bone's X axis, in degrees.</summary>
        public float WorldRotationX { get { return worldRotation; } }

        /// <summary>Recomputes this bone's world position/rotation from its parent (scale ignored), then its children's.</summary>
        public void UpdateWorldTransform()
        {
            if (parent == null)
            {
                worldX = x + (skeleton != null ? skeleton.x : 0f);
                worldY = y + (skeleton != null ? skeleton.y : 0f);
                worldRotation = rotation;
            }
            else
            {
                double rad = parent.worldRotation * Math.PI / 180.0;
                float cos = (float)Math.Cos(rad), sin = (float)Math.Sin(rad);
                worldX = parent.worldX + x * cos - y * sin;
                worldY = parent.worldY + x * sin + y * cos;
                worldRotation = parent.worldRotation + rotation;
            }
            foreach (Bone child in children) child.UpdateWorldTransform();
        }

        public override string ToString() { return name; }
    }
}

namespace Spine.Unity
{
    /// <summary>The Spine skeleton component driven by an Animator. Each component has its own skeleton.</summary>
    public class SkeletonAnimator : MonoBehaviour
    {
        [NonSerialized] Skeleton ownSkeleton;
        [NonSerialized] SkeletonAnimator skeletonOwner;

        public Skeleton skeleton
        {
            get
            {
                // A field-by-field copy of this component must not share the original's skeleton.
                if (ownSkeleton == null || !ReferenceEquals(skeletonOwner, this)) { ownSkeleton = new Skeleton(); skeletonOwner = this; }
                return ownSkeleton;
            }
        }

        public Skeleton Skeleton { get { return skeleton; } }
    }

    /// <summary>Marks a string field as naming a bone of the skeleton.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineBone : PropertyAttribute
    {
        public string startsWith;
        public string dataField;
        public bool includeNone;

        public SpineBone(string startsWith = "", string dataField = "", bool includeNone = true)
        {
            this.startsWith = startsWith;
            this.dataField = dataField;
            this.includeNone = includeNone;
        }
    }

    /// <summary>The spine-unity extension calls on bones: local position in skeleton space.</summary>
    public static class SkeletonExtensions
    {
        public static Vector3 GetLocalPosition(this Bone bone) { return new Vector3(bone.x, bone.y, 0f); }
        public static void SetPosition(this Bone bone, Vector3 position) { bone.x = position.x; bone.y = position.y; }
    }
}

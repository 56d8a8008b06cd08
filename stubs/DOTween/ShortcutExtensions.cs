// Stand-in for DOTween's ShortcutExtensions on Transform (move, scale, rotate, path, shake) and the DOKill/DOPause/... controls on components.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static TweenerCore<Vector3, Vector3, VectorOptions> Pos(Transform t, Vector3 end, float duration, bool snapping, AxisConstraint axis, bool local)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> tw = local
                ? Factory.MakeVector3(t, () => t.localPosition, v => t.localPosition = v, end, duration, axis)
                : Factory.MakeVector3(t, () => t.position, v => t.position = v, end, duration, axis);
            tw.plugOptions.snapping = snapping;
            return tw;
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        { return Pos(target, endValue, duration, snapping, AxisConstraint.None, false); }
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        { return Pos(target, new Vector3(0f, endValue, 0f), duration, snapping, AxisConstraint.Y, false); }
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        { return Pos(target, endValue, duration, snapping, AxisConstraint.None, true); }
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        { return Pos(target, new Vector3(0f, endValue, 0f), duration, snapping, AxisConstraint.Y, true); }

        static TweenerCore<Vector3, Vector3, VectorOptions> Scale(Transform t, Vector3 end, float duration, AxisConstraint axis)
        { return Factory.MakeVector3(t, () => t.localScale, v => t.localScale = v, end, duration, axis); }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        { return Scale(target, endValue, duration, AxisConstraint.None); }
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        { return Scale(target, new Vector3(endValue, endValue, endValue), duration, AxisConstraint.None); }
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleY(this Transform target, float endValue, float duration)
        { return Scale(target, new Vector3(0f, endValue, 0f), duration, AxisConstraint.Y); }

        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        { return target.DOShakePosition(duration, new Vector3(strength, strength, strength), vibrato, randomness, snapping, fadeOut); }

        /// <summary>
        /// The randomness and snapping arguments are ignored in this stub, so the offsets never
        /// round and their angles are never limited. DOTween uses randomness to vary each shake's
        /// direction and snapping to round the position.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        { return Oscillate(target, () => target.localPosition, v => target.localPosition = v, duration, vibrato, (k, i) => Shake(strength, k, i, fadeOut)); }

        static Vector3 Shake(Vector3 strength, float k, int step, bool fadeOut)
        {
            // A fixed pseudo-random direction per step, so runs repeat.
            int h = step * 73856093 ^ 19349663;
            float ax = ((h & 1023) / 511.5f) - 1f, ay = (((h >> 10) & 1023) / 511.5f) - 1f, az = (((h >> 20) & 1023) / 511.5f) - 1f;
            float f = fadeOut ? 1f - k : 1f;
            return new Vector3(strength.x * ax * f, strength.y * ay * f, strength.z * az * f);
        }

        static Tweener Oscillate(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, int vibrato, Func<float, int, Vector3> offset)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = new TweenerCore<Vector3, Vector3, VectorOptions>();
            t.target = target;
            t.getter = getter;
            t.setter = setter;
            t.duration = duration;
            t.startup = c => { c.startValue = c.getter(); c.endValue = c.startValue; };
            t.apply = (c, e, loop) =>
            {
                if (e >= 1f) { c.setter(c.startValue); return; }
                int step = (int)(e * Math.Max(vibrato, 1) * Math.Max(duration, 0.0001f));
                c.setter(c.startValue + offset(e, step));
            };
            DOTween.Register(t);
            t.easeType = Ease.Linear;
            return t;
        }

        // Paths.
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        { return MakePath(target, false, path, duration, pathType, pathMode, resolution); }

        /// <summary>
        /// Both path shortcuts accept gizmoColor but never use it, so no path is drawn. DOTween
        /// uses that colour to show the running path as a gizmo.
        /// </summary>
        public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        { return MakePath(target, true, path, duration, pathType, pathMode, resolution); }

        sealed class PathState { public Vector3 start; public int lastWp = -1; }

        static TweenerCore<Vector3, Path, PathOptions> MakePath(Transform tr, bool local, Vector3[] wps, float duration, PathType pathType, PathMode mode, int resolution)
        {
            TweenerCore<Vector3, Path, PathOptions> t = new TweenerCore<Vector3, Path, PathOptions>();
            t.target = tr;
            t.getter = () => local ? tr.localPosition : tr.position;
            t.setter = v => { if (local) tr.localPosition = v; else tr.position = v; };
            t.endValue = new Path(pathType, wps == null ? new Vector3[0] : (Vector3[])wps.Clone(), resolution);
            t.duration = duration;
            t.plugOptions.mode = mode;
            t.plugOptions.useLocalPosition = local;
            t.plugOptions.forward = new Vector3(0f, 0f, 1f);
            t.plugOptions.up = new Vector3(0f, 1f, 0f);
            t.startup = c =>
            {
                Vector3 s = c.getter();
                c.endValue.Build(s, c.plugOptions.isClosedPath, c.isRelative);
                if (c.isSpeedBased) c.duration = c.duration > 0f ? c.endValue.length / c.duration : 0f;
                c.state = new PathState { start = s };
            };
            t.apply = (c, e, loop) =>
            {
                Path p = c.endValue;
                PathState st = (PathState)c.state;
                Vector3 pos = p.GetPoint(e);
                if (loop > 0) pos += (p.EndPoint - p.StartPoint) * loop;
                AxisConstraint lockPos = c.plugOptions.lockPositionAxis;
                if ((lockPos & AxisConstraint.X) != 0) pos.x = st.start.x;
                if ((lockPos & AxisConstraint.Y) != 0) pos.y = st.start.y;
                if ((lockPos & AxisConstraint.Z) != 0) pos.z = st.start.z;
                c.setter(pos);
                Orient(c, tr, p, e, pos);
                if (!c.active) return;
                int wp = p.WaypointIndexAt(e);
                if (wp != st.lastWp)
                {
                    int from = wp > st.lastWp ? st.lastWp + 1 : wp;
                    st.lastWp = wp;
                    for (int i = from; i <= wp && c.active; i++)
                        if (c.onWaypointChange != null) c.onWaypointChange(i);
                }
            };
            DOTween.Register(t);
            return t;
        }

        static void Orient(TweenerCore<Vector3, Path, PathOptions> c, Transform tr, Path p, float e, Vector3 pos)
        {
            PathOptions o = c.plugOptions;
            Vector3 dir;
            switch (o.orientType)
            {
                case OrientType.ToPath:
                    dir = e + o.lookAhead <= 1f ? p.GetPoint(e + o.lookAhead) - p.GetPoint(e) : p.GetPoint(e) - p.GetPoint(e - o.lookAhead);
                    break;
                case OrientType.LookAtPosition: dir = o.lookAtPosition - pos; break;
                case OrientType.LookAtTransform:
                    if (o.lookAtTransform == null) return;
                    dir = o.lookAtTransform.position - pos;
                    break;
                default: return;
            }
            if (dir.sqrMagnitude < 1e-10f) return;
            Quaternion rot;
            if (o.mode == PathMode.TopDown2D || o.mode == PathMode.Sidescroller2D)
            {
                // 2D: turn about Z so the object's forward axis (its local +X unless told) points along dir.
                float offset = 0f;
                if (o.hasCustomForwardDirection && (o.forward.x != 0f || o.forward.y != 0f))
                    offset = (float)(Math.Atan2(o.forward.y, o.forward.x) * 180.0 / Math.PI);
                float angle = (float)(Math.Atan2(dir.y, dir.x) * 180.0 / Math.PI) - offset;
                rot = Quaternion.Euler(0f, 0f, angle);
            }
            else rot = Quaternion.LookRotation(dir, o.up);
            if (o.useLocalPosition) tr.localRotation = rot; else tr.rotation = rot;
        }

        // Controls by target.
        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }
        public static int DOComplete(this Component target, bool withCallbacks = false) { return DOTween.Complete(target, withCallbacks); }
        public static int DOPause(this Component target) { return DOTween.Pause(target); }
        public static int DOPlay(this Component target) { return DOTween.Play(target); }
        public static int DORestart(this Component target, bool includeDelay = true) { return DOTween.Restart(target, includeDelay); }
        public static int DORewind(this Component target, bool includeDelay = true) { return DOTween.Rewind(target, includeDelay); }
        public static int DOTogglePause(this Component target) { return DOTween.TogglePause(target); }
        public static int DOPlayForward(this Component target) { return Each(target, t => t.PlayForward()); }
        public static int DOPlayBackwards(this Component target) { return Each(target, t => t.PlayBackwards()); }

        public static int DOKill(this Material target, bool complete = false) { return DOTween.Kill(target, complete); }
        public static int DOComplete(this Material target, bool withCallbacks = false) { return DOTween.Complete(target, withCallbacks); }
        public static int DOPause(this Material target) { return DOTween.Pause(target); }
        public static int DOPlay(this Material target) { return DOTween.Play(target); }
        public static int DORestart(this Material target, bool includeDelay = true) { return DOTween.Restart(target, includeDelay); }

        static int Each(object target, Action<Tween> a)
        {
            var list = DOTween.TweensByTarget(target);
            if (list == null) return 0;
            foreach (Tween t in list) a(t);
            return list.Count;
        }
    }
}

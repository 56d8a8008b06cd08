// Stand-in for DOTween's TweenSettingsExtensions and TweenExtensions: chained settings, callbacks and play controls on any tween.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { if (t != null && t.parent == null) t.autoKill = autoKillOnCompletion; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { if (t != null) t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { if (t != null) t.target = target; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { if (t != null && !t.started) t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { if (t != null && !t.started) { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; } return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t != null) t.easeType = ease; return t; }
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween { if (t != null) { t.easeType = ease; t.easeOvershoot = overshoot; } return t; }
        /// <summary>
        /// Does nothing in this stub and returns the tween unchanged, whereas DOTween uses this
        /// setting to decide whether a killed tween goes back to its pool for reuse.
        /// </summary>
        public static T SetRecyclable<T>(this T t, bool recyclable = true) where T : Tween { return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { if (t != null) t.isIndependentUpdate = isIndependentUpdate; return t; }
        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate = false) where T : Tween { if (t != null) { t.updateType = updateType; t.isIndependentUpdate = isIndependentUpdate; } return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { if (t != null && !t.started) t.delay = delay; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { if (t != null && !t.started) t.isRelative = isRelative; return t; }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { if (t != null && !t.started) t.isSpeedBased = isSpeedBased; return t; }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onStart = action; return t; }
        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onPlay = action; return t; }
        public static T OnPause<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onPause = action; return t; }
        public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onRewind = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onUpdate = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onStepComplete = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onKill = action; return t; }
        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween { if (t != null) t.onWaypointChange = action; return t; }

        public static TweenerCore<Vector3, Vector3, VectorOptions> SetOptions(this TweenerCore<Vector3, Vector3, VectorOptions> t, bool snapping)
        { if (t != null) t.plugOptions.snapping = snapping; return t; }
        public static TweenerCore<Vector3, Vector3, VectorOptions> SetOptions(this TweenerCore<Vector3, Vector3, VectorOptions> t, AxisConstraint axisConstraint, bool snapping = false)
        { if (t != null) { t.plugOptions.axisConstraint = axisConstraint; t.plugOptions.snapping = snapping; } return t; }
        public static TweenerCore<string, string, StringOptions> SetOptions(this TweenerCore<string, string, StringOptions> t, bool richTextEnabled, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        { if (t != null) { t.plugOptions.richTextEnabled = richTextEnabled; t.plugOptions.scrambleMode = scrambleMode; t.plugOptions.scrambleChars = scrambleChars; } return t; }

        /// <summary>Path options: closing the path back to its start, and position/rotation axes held fixed.</summary>
        public static TweenerCore<Vector3, Path, PathOptions> SetOptions(this TweenerCore<Vector3, Path, PathOptions> t, bool closePath, AxisConstraint lockPosition = AxisConstraint.None, AxisConstraint lockRotation = AxisConstraint.None)
        {
            if (t == null) return t;
            t.plugOptions.isClosedPath = closePath;
            t.plugOptions.lockPositionAxis = lockPosition;
            t.plugOptions.lockRotationAxis = lockRotation;
            return t;
        }

        public static TweenerCore<Vector3, Path, PathOptions> SetOptions(this TweenerCore<Vector3, Path, PathOptions> t, AxisConstraint lockPosition, AxisConstraint lockRotation = AxisConstraint.None)
        { return t.SetOptions(false, lockPosition, lockRotation); }

        static TweenerCore<Vector3, Path, PathOptions> Look(TweenerCore<Vector3, Path, PathOptions> t, OrientType type, Vector3? forward, Vector3? up)
        {
            if (t == null) return t;
            t.plugOptions.orientType = type;
            t.plugOptions.hasCustomForwardDirection = forward.HasValue;
            t.plugOptions.forward = forward ?? new Vector3(0f, 0f, 1f);
            t.plugOptions.up = up ?? new Vector3(0f, 1f, 0f);
            return t;
        }

        public static TweenerCore<Vector3, Path, PathOptions> SetLookAt(this TweenerCore<Vector3, Path, PathOptions> t, Vector3 lookAtPosition, Vector3? forwardDirection = null, Vector3? up = null)
        { if (t != null) t.plugOptions.lookAtPosition = lookAtPosition; return Look(t, OrientType.LookAtPosition, forwardDirection, up); }

        public static TweenerCore<Vector3, Path, PathOptions> SetLookAt(this TweenerCore<Vector3, Path, PathOptions> t, Transform lookAtTransform, Vector3? forwardDirection = null, Vector3? up = null)
        { if (t != null) t.plugOptions.lookAtTransform = lookAtTransform; return Look(t, OrientType.LookAtTransform, forwardDirection, up); }

        public static TweenerCore<Vector3, Path, PathOptions> SetLookAt(this TweenerCore<Vector3, Path, PathOptions> t, float lookAhead, Vector3? forwardDirection = null, Vector3? up = null)
        {
            if (t != null) t.plugOptions.lookAhead = lookAhead < 0.0001f ? 0.0001f : lookAhead;
            return Look(t, OrientType.ToPath, forwardDirection, up);
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween { if (t != null) t.DoPlay(); return t; }
        public static T Pause<T>(this T t) where T : Tween { if (t != null) t.DoPause(); return t; }
        public static void PlayForward(this Tween t) { if (t == null) return; t.isBackwards = false; t.DoPlay(); }
        public static void PlayBackwards(this Tween t) { if (t == null) return; t.isBackwards = true; t.isPlaying = false; t.DoPlay(); }
        public static void TogglePause(this Tween t) { if (t == null) return; if (t.isPlaying) t.DoPause(); else t.DoPlay(); }
        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f) { if (t != null) t.DoRestart(includeDelay, changeDelayTo); }
        public static void Rewind(this Tween t, bool includeDelay = true) { if (t != null) t.DoRewind(includeDelay); }
        public static void Complete(this Tween t) { if (t != null) t.DoComplete(); }
        /// <summary>
        /// withCallbacks is ignored in this stub, so the jump to the end always runs through
        /// GotoPosition and fires onUpdate, onStepComplete and onComplete as usual. DOTween uses
        /// this flag to decide whether a sequence's inner callbacks fire.
        /// </summary>
        public static void Complete(this Tween t, bool withCallbacks) { if (t != null) t.DoComplete(); }
        public static void Kill(this Tween t, bool complete = false) { if (t != null) t.DoKill(complete); }

        public static bool IsActive(this Tween t) { return t != null && t.active; }
        public static bool IsInitialized(this Tween t) { return t != null && t.started; }
        public static float Elapsed(this Tween t, bool includeLoops = true)
        {
            if (t == null) return 0f;
            if (includeLoops || t.duration <= 0f) return t.position;
            float p = t.position - t.completedLoops * t.duration;
            return p <= 0f && t.completedLoops > 0 ? t.duration : p;
        }
        public static float Delay(this Tween t) { return t == null ? 0f : t.delay; }
        public static int Loops(this Tween t) { return t == null ? 0 : t.loops; }
    }
}

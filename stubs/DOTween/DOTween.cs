// Stand-in for DOTween's static DOTween class and DOVirtual: the tween list, ticked from the stand-in engine's frame loop.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.StandIn;

namespace DG.Tweening
{
    public interface IDOTweenInit
    {
        IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity);
    }

    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;
        public static bool defaultAutoKill = true;
        public static LoopType defaultLoopType = LoopType.Restart;
        public static bool useSafeMode = true;
        public static float timeScale = 1f;
        public static LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly;

        static readonly List<Tween> tweens = new List<Tween>();
        static bool hooked;
        static bool initialized;

        sealed class InitResult : IDOTweenInit
        {
            public IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity) { SetTweensCapacity(tweenersCapacity, sequencesCapacity); return this; }
        }

        /// <summary>
        /// recycleAllByDefault is ignored in this stub; in DOTween it sets whether new tweens are
        /// recycled by default.
        /// </summary>
        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            Hook();
            initialized = true;
            if (useSafeMode.HasValue) DOTween.useSafeMode = useSafeMode.Value;
            if (logBehaviour.HasValue) DOTween.logBehaviour = logBehaviour.Value;
            return new InitResult();
        }

        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity)
        {
            if (tweens.Capacity < tweenersCapacity + sequencesCapacity) tweens.Capacity = tweenersCapacity + sequencesCapacity;
        }

        static void Hook()
        {
            if (hooked) return;
            hooked = true;
            // Only Normal, Late and Fixed are ticked, always with zero manual deltas, so Manual
            // tweens never advance in this stub. In DOTween, ManualUpdate steps them.
            Engine.AfterUpdate += () => Tick(UpdateType.Normal, 0f, 0f);
            Engine.FrameEnd += () => Tick(UpdateType.Late, 0f, 0f);
            Engine.FixedStep += () => Tick(UpdateType.Fixed, 0f, 0f);
            Engine.ResetState += () => { tweens.Clear(); initialized = false; };
        }

        internal static void Register(Tween t)
        {
            Hook();
            if (!initialized) initialized = true;
            t.autoKill = defaultAutoKill;
            t.loopType = defaultLoopType;
            tweens.Add(t);
        }

        internal static void Unregister(Tween t) { tweens.Remove(t); }

        /// <summary>Advances the tweens of one update type; tweens made during the pass start next pass.</summary>
        static void Tick(UpdateType type, float manualDelta, float manualUnscaled)
        {
            if (tweens.Count == 0) return;
            Tween[] snapshot = tweens.ToArray();
            foreach (Tween t in snapshot)
            {
                if (!t.active || t.updateType != type) continue;
                if (t.TargetDestroyed()) { t.DoKill(false); continue; }
                float dt;
                switch (type)
                {
                    case UpdateType.Manual: dt = t.isIndependentUpdate ? manualUnscaled : manualDelta; break;
                    case UpdateType.Fixed: dt = Time.fixedDeltaTime; break;
                    default: dt = t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime; break;
                }
                try { t.Update(dt * timeScale); }
                catch (Exception e)
                {
                    // As DOTween's safe mode: report the error, drop the tween, go on with the others.
                    Engine.Exceptions.Add(e);
                    Debug.LogException(e);
                    t.DoKill(false);
                }
            }
        }

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            Register(s);
            return s;
        }

        static List<Tween> Matching(object targetOrId)
        {
            List<Tween> found = new List<Tween>();
            foreach (Tween t in tweens)
                if (t.active && (targetOrId == null || ReferenceEquals(t.target, targetOrId) || Equals(t.target, targetOrId) || Equals(t.id, targetOrId)))
                    found.Add(t);
            return found;
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null) return 0;
            List<Tween> m = Matching(targetOrId);
            foreach (Tween t in m) t.DoKill(complete);
            return m.Count;
        }

        /// <summary>
        /// In this stub, Clear only empties the list and ignores destroy. DOTween's Clear kills
        /// every tween and also resets its pools and capacities.
        /// </summary>
        public static void Clear(bool destroy = false) { tweens.Clear(); }

        /// <summary>
        /// withCallbacks is ignored in this stub, while in DOTween it decides whether completing a
        /// sequence fires the callbacks inside it.
        /// </summary>
        public static int Complete(object targetOrId, bool withCallbacks = false)
        {
            List<Tween> m = Matching(targetOrId);
            foreach (Tween t in m) t.DoComplete();
            return m.Count;
        }

        public static int Pause(object targetOrId)
        {
            int n = 0;
            foreach (Tween t in Matching(targetOrId)) if (t.isPlaying) { t.DoPause(); n++; }
            return n;
        }

        public static int Play(object targetOrId)
        {
            int n = 0;
            foreach (Tween t in Matching(targetOrId)) if (!t.isPlaying && !t.isComplete) { t.DoPlay(); n++; }
            return n;
        }

        public static int Restart(object targetOrId, bool includeDelay = true, float changeDelayTo = -1f)
        {
            List<Tween> m = Matching(targetOrId);
            foreach (Tween t in m) t.DoRestart(includeDelay, changeDelayTo);
            return m.Count;
        }

        public static int Rewind(object targetOrId, bool includeDelay = true)
        {
            List<Tween> m = Matching(targetOrId);
            foreach (Tween t in m) t.DoRewind(includeDelay);
            return m.Count;
        }

        public static int TogglePause(object targetOrId)
        {
            List<Tween> m = Matching(targetOrId);
            foreach (Tween t in m) { if (t.isPlaying) t.DoPause(); else t.DoPlay(); }
            return m.Count;
        }

        public static List<Tween> TweensByTarget(object target, bool playingOnly = false)
        {
            List<Tween> m = Matching(target);
            if (playingOnly) m.RemoveAll(t => !t.isPlaying);
            return m.Count > 0 ? m : null;
        }

        // Generic value tweens.
        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        { return Factory.Make<float, FloatOptions>(null, getter, setter, endValue, duration, Factory.FloatOps); }
        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        { return Factory.Make<int, NoOptions>(null, getter, setter, endValue, duration, Factory.IntOps); }
        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        { return Factory.Make<Vector2, VectorOptions>(null, getter, setter, endValue, duration, Factory.Vector2Ops); }
        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        { return Factory.Make<Vector3, VectorOptions>(null, getter, setter, endValue, duration, Factory.Vector3Ops); }
        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        { return Factory.Make<Color, ColorOptions>(null, getter, setter, endValue, duration, Factory.ColorOps); }
    }

    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            float v = from;
            return DOTween.To(() => v, x => { v = x; if (onVirtualUpdate != null) onVirtualUpdate(x); }, to, duration).SetEase(Ease.Linear);
        }
    }
}

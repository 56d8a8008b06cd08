// Stand-in for DOTween's Tween / Tweener / TweenerCore / Sequence: tweens timed by the stand-in engine's frame loop.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public object target;
        public object id;
        public float timeScale = 1f;
        public bool isBackwards;
        public bool isRelative;
        public TweenCallback onPlay, onPause, onRewind, onUpdate, onStepComplete, onComplete, onKill;
        public TweenCallback<int> onWaypointChange;
        internal TweenCallback onStart;

        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = Ease.Unset;
        internal float easeOvershoot = 1.70158f;
        internal float delay;
        internal bool autoKill = true;
        internal bool isIndependentUpdate;
        internal UpdateType updateType = UpdateType.Normal;
        internal bool isSpeedBased;
        internal Sequence parent;

        internal bool active = true;
        internal bool isPlaying = true;
        internal bool started;
        internal bool isComplete;
        internal bool playFired;
        internal float delayElapsed;
        internal float position;
        internal int completedLoops;

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * Math.Max(loops, 1); } }

        /// <summary>Time this tween spans inside a sequence (delay + one pass per loop; infinite counts once).</summary>
        internal float Span { get { return delay + duration * Math.Max(loops, 1); } }

        /// <summary>Captures start values (and for speed-based tweens turns the speed into a duration).</summary>
        internal abstract void Startup();

        /// <summary>Applies the eased ratio of the current pass; loopIndex counts completed passes.</summary>
        internal abstract void Apply(float eased, int loopIndex);

        internal void DoStartup()
        {
            if (started) return;
            started = true;
            Startup();
            if (onStart != null) onStart();
        }

        /// <summary>Moves to a position on the timeline (delay excluded), applying values and firing callbacks.</summary>
        internal void GotoPosition(float p)
        {
            if (!active) return;
            DoStartup();
            if (!active) return;
            float full = FullDuration;
            if (p < 0f) p = 0f;
            if (p > full) p = full;
            position = p;

            int loopIdx;
            float ratio;
            int done;
            if (duration <= 0f)
            {
                loopIdx = loops < 0 ? 0 : Math.Max(loops, 1) - 1;
                ratio = 1f;
                done = loops < 0 ? 0 : Math.Max(loops, 1);
            }
            else
            {
                loopIdx = (int)Math.Floor(p / duration);
                done = loopIdx;
                if (loops >= 0 && loopIdx >= Math.Max(loops, 1)) { loopIdx = Math.Max(loops, 1) - 1; done = loopIdx + 1; }
                ratio = (p - loopIdx * duration) / duration;
                if (ratio > 1f) ratio = 1f;
            }
            if (loopType == LoopType.Yoyo && (loopIdx & 1) == 1) ratio = 1f - ratio;
            float eased = EaseCurves.Evaluate(easeType, ratio, easeOvershoot);
            int prevDone = completedLoops;
            completedLoops = done;
            Apply(eased, loopIdx);
            if (!active) return;
            if (onUpdate != null) onUpdate();
            for (int i = prevDone; i < done && active; i++)
                if (onStepComplete != null) onStepComplete();
            if (!active) return;
            if (loops >= 0 && p >= full)
            {
                if (!isComplete)
                {
                    isComplete = true;
                    if (parent == null) isPlaying = false;
                    if (onComplete != null) onComplete();
                    if (parent == null && autoKill) DoKill(false);
                }
            }
            else isComplete = false;
        }

        internal void Update(float dt)
        {
            if (!active || !isPlaying) return;
            if (!playFired) { playFired = true; if (onPlay != null) onPlay(); if (!active || !isPlaying) return; }
            dt *= timeScale;
            if (!isBackwards && delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
                delayElapsed = delay;
            }
            if (isBackwards)
            {
                GotoPosition(position - dt);
                if (active && position <= 0f) { isPlaying = false; if (onRewind != null) onRewind(); }
            }
            else GotoPosition(position + dt);
        }

        internal void DoPlay()
        {
            if (!active || isPlaying) return;
            if (isComplete && !isBackwards) return;
            isPlaying = true;
            playFired = false;
        }

        internal void DoPause()
        {
            if (!active || !isPlaying) return;
            isPlaying = false;
            if (onPause != null) onPause();
        }

        internal void DoRestart(bool includeDelay, float changeDelayTo)
        {
            if (!active) return;
            if (changeDelayTo >= 0f) delay = changeDelayTo;
            isBackwards = false;
            if (started) { completedLoops = 0; GotoPosition(0f); AfterRewind(); }
            position = 0f;
            completedLoops = 0;
            isComplete = false;
            delayElapsed = includeDelay ? 0f : delay;
            isPlaying = true;
            playFired = false;
        }

        internal void DoRewind(bool includeDelay)
        {
            if (!active) return;
            isPlaying = false;
            if (started) { completedLoops = 0; GotoPosition(0f); AfterRewind(); }
            position = 0f;
            completedLoops = 0;
            isComplete = false;
            if (includeDelay) delayElapsed = 0f;
            if (onRewind != null) onRewind();
        }

        internal void DoComplete()
        {
            if (!active || loops < 0) return;
            GotoPosition(FullDuration);
        }

        internal void DoKill(bool complete)
        {
            if (!active) return;
            if (complete) { DoComplete(); if (!active) return; }
            active = false;
            isPlaying = false;
            DOTween.Unregister(this);
            OnKilled();
            if (onKill != null) onKill();
        }

        internal virtual void OnKilled() { }

        /// <summary>Called after a restart or rewind has put the values back at the start.</summary>
        internal virtual void AfterRewind() { }

        /// <summary>True when the tween's target is a UnityEngine.Object that has been destroyed.</summary>
        internal bool TargetDestroyed()
        {
            UnityEngine.Object o = target as UnityEngine.Object;
            return !ReferenceEquals(o, null) && o == null;
        }
    }

    public abstract class Tweener : Tween { }

    public sealed class Sequence : Tween
    {
        sealed class Item { public float start; public int order; public Tween tween; }

        readonly List<Item> items = new List<Item>();
        float lastAppendStart;
        float lastTime = -1f;
        int lastLoop;

        internal Sequence() { easeType = Ease.Linear; }

        void Adopt(Tween t)
        {
            DOTween.Unregister(t);
            t.parent = this;
            t.isPlaying = false;
            t.autoKill = false;
        }

        void Add(float at, Tween t)
        {
            // A tween that is already nested or killed is skipped silently here, and nothing stops
            // adding to a sequence that has already started; DOTween refuses both of these cases
            // and logs a warning.
            if (t == null || !t.active || t.parent != null) return;
            Adopt(t);
            items.Add(new Item { start = at, order = items.Count, tween = t });
            duration = Math.Max(duration, at + t.Span);
        }

        public Sequence Append(Tween t) { lastAppendStart = duration; Add(duration, t); return this; }
        public Sequence Join(Tween t) { Add(lastAppendStart, t); return this; }
        public Sequence Insert(float atPosition, Tween t) { Add(atPosition, t); return this; }

        internal override void Startup()
        {
            lastTime = -1f;
            lastLoop = 0;
            items.Sort((a, b) => a.start != b.start ? a.start.CompareTo(b.start) : a.order.CompareTo(b.order));
        }

        internal override void AfterRewind() { lastTime = -1f; lastLoop = 0; }

        internal override void Apply(float eased, int loopIndex)
        {
            float t = eased * duration;
            if (loopIndex != lastLoop)
            {
                if (loopType == LoopType.Restart || loopType == LoopType.Incremental)
                {
                    if (loopIndex > lastLoop && lastTime < duration) Drive(duration);
                    Drive(0f);
                    lastTime = -1f;
                }
                lastLoop = loopIndex;
            }
            Drive(t);
        }

        void Drive(float t)
        {
            bool forward = t >= lastTime;
            int n = items.Count;
            for (int k = 0; k < n && active; k++)
            {
                Item it = items[forward ? k : n - 1 - k];
                Tween tw = it.tween;
                float local = t - it.start - tw.delay;
                if (local < 0f)
                {
                    if (tw.started && (tw.position > 0f || tw.isComplete)) { tw.completedLoops = 0; tw.GotoPosition(0f); }
                    continue;
                }
                tw.GotoPosition(Math.Min(local, tw.duration * Math.Max(tw.loops, 1)));
            }
            lastTime = t;
        }

        internal override void OnKilled()
        {
            foreach (Item it in items)
                if (it.tween != null && it.tween.active) { it.tween.parent = null; it.tween.active = false; it.tween.isPlaying = false; }
        }
    }

    /// <summary>Tweens a value of type T1 toward an end of type T2 (T2 is Path for path tweens).</summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener
    {
        public T2 startValue, endValue, changeValue;
        public TPlugOptions plugOptions;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;
        internal Action<TweenerCore<T1, T2, TPlugOptions>> startup;
        internal Action<TweenerCore<T1, T2, TPlugOptions>, float, int> apply;
        internal object state;

        internal TweenerCore() { }

        internal override void Startup() { if (startup != null) startup(this); }

        internal override void Apply(float eased, int loopIndex)
        {
            if (TargetDestroyed()) { DoKill(false); return; }
            if (apply != null) apply(this, eased, loopType == LoopType.Incremental ? loopIndex : 0);
        }
    }
}

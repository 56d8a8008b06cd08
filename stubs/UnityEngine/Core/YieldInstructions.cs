// Stand-in for Unity's coroutine yield instructions and AsyncOperation (engine is absent): what a coroutine may wait on in the stand-in's frame loop.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_root;
        internal string m_methodName;
        internal readonly System.Collections.Generic.Stack<IEnumerator> m_stack = new System.Collections.Generic.Stack<IEnumerator>();
        internal object m_waitingOn;     // the yielded value being waited on
        internal double m_resumeAt;      // for WaitForSeconds (scaled time)
        internal int m_readyFrame;       // the first frame it may resume in
        internal bool m_done;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float m_waitUntil = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (m_waitUntil < 0f) m_waitUntil = Time.realtimeSinceStartup + waitTime;
                bool wait = Time.realtimeSinceStartup < m_waitUntil;
                if (!wait) m_waitUntil = -1f;
                return wait;
            }
        }
        public override void Reset() { m_waitUntil = -1f; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => m_Predicate();
    }

    /// <summary>An operation that completes over frames. Stand-ins (scene loads, web requests) derive from it
    /// and either call Complete() or override isDone/progress.</summary>
    public class AsyncOperation : YieldInstruction
    {
        bool m_isDone;
        float m_progress;
        Action<AsyncOperation> m_completed;

        public virtual bool isDone => m_isDone;
        public virtual float progress => m_isDone ? 1f : m_progress;
        /// <summary>
        /// Stored only here; in Unity it orders pending asynchronous loads.
        /// </summary>
        public int priority { get; set; }
        public virtual bool allowSceneActivation { get; set; } = true;

        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value?.Invoke(this); else m_completed += value; }
            remove { m_completed -= value; }
        }

        protected internal void SetProgress(float p) { m_progress = p; }
        protected internal void Complete()
        {
            if (m_isDone) return;
            m_isDone = true;
            m_progress = 1f;
            var c = m_completed; m_completed = null;
            c?.Invoke(this);
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_asset;
        public Object asset => m_asset;
    }
}

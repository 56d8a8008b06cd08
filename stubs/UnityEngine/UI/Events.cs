// Stand-in for Unity's UnityEngine.Events (engine is absent): UnityEvent and UnityAction with runtime listeners, and the persistent
// listeners a prefab file holds on a UnityEvent.
using System;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    /// <summary>Runtime listeners, kept in order as one multicast delegate; Invoke calls a snapshot, so a listener may
    /// add or remove others. Held as a delegate, which an Instantiate copy does not take over, so a copy starts without the
    /// original's listeners, as in Unity.</summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        private Delegate m_Calls;

        protected void AddDelegate(Delegate d) { if (d != null) m_Calls = Delegate.Combine(m_Calls, d); }
        /// <summary>Drops every registration of that listener, as Unity does.</summary>
        protected void RemoveDelegate(Delegate d) { if (d != null) m_Calls = Delegate.RemoveAll(m_Calls, d); }
        protected Delegate[] Snapshot() { return m_Calls == null ? new Delegate[0] : m_Calls.GetInvocationList(); }

        public void RemoveAllListeners() { m_Calls = null; }
    }

    /// <summary>A listener that a prefab file holds: a method without arguments of the component of type m_TargetAssemblyTypeName on
    /// m_Target's object (m_Target itself where no type is named). Instantiate copies it with m_Target pointing into the copy.</summary>
    [Serializable]
    public class PersistentCall
    {
        [SerializeField] private Object m_Target;
        [SerializeField] private string m_TargetAssemblyTypeName;
        [SerializeField] private string m_MethodName;

        internal void Invoke()
        {
            var type = StandIn.Serial.FindType(m_TargetAssemblyTypeName);
            var go = m_Target is Component c ? c.gameObject : m_Target as GameObject;
            var target = type != null && go != null ? go.GetComponent(type) : m_Target;
            if (target == null) return;
            ((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, m_MethodName))();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [SerializeField] private PersistentCall[] m_PersistentCalls = new PersistentCall[0];

        public void AddListener(UnityAction call) { AddDelegate(call); }
        public void RemoveListener(UnityAction call) { RemoveDelegate(call); }
        /// <summary>The persistent listeners first, then the runtime ones, as in Unity.</summary>
        public void Invoke()
        {
            foreach (var p in m_PersistentCalls) p.Invoke();
            foreach (var d in Snapshot()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddDelegate(call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveDelegate(call); }
        public void Invoke(T0 arg0) { foreach (var d in Snapshot()) ((UnityAction<T0>)d)(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { AddDelegate(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { RemoveDelegate(call); }
        public void Invoke(T0 arg0, T1 arg1) { foreach (var d in Snapshot()) ((UnityAction<T0, T1>)d)(arg0, arg1); }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) { AddDelegate(call); }
        public void RemoveListener(UnityAction<T0, T1, T2> call) { RemoveDelegate(call); }
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) { foreach (var d in Snapshot()) ((UnityAction<T0, T1, T2>)d)(arg0, arg1, arg2); }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2, T3> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2, T3> call) { AddDelegate(call); }
        public void RemoveListener(UnityAction<T0, T1, T2, T3> call) { RemoveDelegate(call); }
        public void Invoke(T0 arg0, T1 arg1, T2 arg2, T3 arg3) { foreach (var d in Snapshot()) ((UnityAction<T0, T1, T2, T3>)d)(arg0, arg1, arg2, arg3); }
    }
}

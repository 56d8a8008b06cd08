// Stand-in for Unity's Animator (engine is absent): parameters kept by name; states exist only when a controller
// (a data asset listing states) is assigned, and advance with game time. An Animator with no controller has no states.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Stand-in controller: its states in data form. The first state is the default one.</summary>
    public class RuntimeAnimatorController : Object
    {
        [Serializable]
        public class State
        {
            public string name;
            public string clip;          // clip name; the state's own name when empty
            public float length = 1f;    // seconds
            public bool loop;
            public string trigger;       // setting this trigger enters the state ...
            public string from;          // ... from this state (any state when empty)
            public string next;          // state entered when a non-looping state ends
        }

        /// <summary>
        /// Unity's RuntimeAnimatorController exposes no list of states; here the controller is
        /// plain data, and the transitions between its states come only from each state's trigger,
        /// from and next fields.
        /// </summary>
        public State[] states = new State[0];
        /// <summary>Behaviours told of every state's enter/update/exit, as if attached to the state machine.</summary>
        public StateMachineBehaviour[] behaviours = new StateMachineBehaviour[0];
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name;
        public int fullPathHash { get; internal set; }
        public int shortNameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public bool loop { get; internal set; }
        public float speed { get; internal set; }
        public bool IsName(string name) { return m_Name != null && (name == m_Name || name == "Base Layer." + m_Name); }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
        public float weight { get; internal set; }
    }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        private readonly HashSet<string> m_Triggers = new HashSet<string>();
        private RuntimeAnimatorController m_Controller;
        private RuntimeAnimatorController.State m_State;
        private float m_StateTime;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set { m_Controller = value; m_State = null; if (value != null) Ticker.Add(this); }
        }
        public float speed { get; set; } = 1f;
        /// <summary>UnscaledTime: advances in real time, also while Time.timeScale is 0 (UI panels on a paused game).</summary>
        public AnimatorUpdateMode updateMode { get; set; }
        /// <summary>Initialised when it has a controller and is active and enabled.</summary>
        public bool isInitialized { get { return m_Controller != null && isActiveAndEnabled; } }

        public static int StringToHash(string name)
        {
            unchecked { int h = (int)2166136261; foreach (char c in name ?? "") h = (h ^ c) * 16777619; return h; }
        }

        public void SetFloat(string name, float value) { m_Floats[name] = value; }
        public float GetFloat(string name) { float v; return m_Floats.TryGetValue(name, out v) ? v : 0f; }
        public void SetBool(string name, bool value) { m_Bools[name] = value; }
        public bool GetBool(string name) { bool v; return m_Bools.TryGetValue(name, out v) && v; }
        /// <summary>
        /// Unlike Unity, which takes a trigger's transition at the next animator update, an
        /// initialised stub steps at once with zero time, so the new state is entered and
        /// OnStateUpdate runs inside this call.
        /// </summary>
        public void SetTrigger(string name) { m_Triggers.Add(name); if (isInitialized) Step(0f); }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        /// <summary>
        /// layer is ignored, as there is a single layer; a name not found leaves the current state
        /// as it was.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            RuntimeAnimatorController.State s = Find(stateName);
            if (s != null) Enter(s, normalizedTime * s.length);
        }

        /// <summary>Back to the default state with the parameters cleared.</summary>
        public void Rebind()
        {
            m_Floats.Clear(); m_Bools.Clear(); m_Triggers.Clear();
            m_State = null;
        }

        /// <summary>Advances the state machine by deltaTime seconds (0 just initialises it).</summary>
        public void Update(float deltaTime) { if (isInitialized) Step(deltaTime * speed); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (!isInitialized || CurrentState() == null) return new AnimatorStateInfo();
            return Info(m_State);
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            if (!isInitialized || CurrentState() == null) return new AnimatorClipInfo[0];
            string clip = string.IsNullOrEmpty(m_State.clip) ? m_State.name : m_State.clip;
            return new[] { new AnimatorClipInfo { clip = new AnimationClip { name = clip, length = m_State.length }, weight = 1f } };
        }

        private RuntimeAnimatorController.State Find(string name)
        {
            if (m_Controller == null || m_Controller.states == null || name == null) return null;
            if (name.StartsWith("Base Layer.")) name = name.Substring("Base Layer.".Length);
            foreach (var s in m_Controller.states) if (s != null && s.name == name) return s;
            return null;
        }

        private RuntimeAnimatorController.State CurrentState()
        {
            if (m_Controller == null) return null;
            Ticker.Add(this);
            if (m_State == null && m_Controller.states != null && m_Controller.states.Length > 0)
                Enter(m_Controller.states[0], 0f);
            return m_State;
        }

        private AnimatorStateInfo Info(RuntimeAnimatorController.State s)
        {
            float len = s.length > 0f ? s.length : 0f;
            return new AnimatorStateInfo
            {
                m_Name = s.name, fullPathHash = StringToHash("Base Layer." + s.name), shortNameHash = StringToHash(s.name),
                normalizedTime = len > 0f ? m_StateTime / len : 1f, length = len, loop = s.loop, speed = speed
            };
        }

        private void Enter(RuntimeAnimatorController.State s, float time)
        {
            if (m_State != null) foreach (var b in Behaviours()) b.OnStateExit(this, Info(m_State), 0);
            m_State = s;
            m_StateTime = time;
            foreach (var b in Behaviours()) b.OnStateEnter(this, Info(s), 0);
        }

        private StateMachineBehaviour[] Behaviours() { return m_Controller != null && m_Controller.behaviours != null ? m_Controller.behaviours : new StateMachineBehaviour[0]; }

        private void Step(float dt)
        {
            if (CurrentState() == null) return;
            // Triggered transitions first (each consumes its trigger), then time, then the exit to "next".
            foreach (var s in m_Controller.states)
            {
                // Transitions here are instant and react only to triggers: the float and bool
                // parameters never cause a state change, unlike Unity's conditional, blended
                // transitions.
                if (s == null || string.IsNullOrEmpty(s.trigger) || !m_Triggers.Contains(s.trigger)) continue;
                if (!string.IsNullOrEmpty(s.from) && s.from != m_State.name) continue;
                m_Triggers.Remove(s.trigger);
                Enter(s, 0f);
                break;
            }
            m_StateTime += dt;
            foreach (var b in Behaviours()) b.OnStateUpdate(this, Info(m_State), 0);
            if (!m_State.loop && m_StateTime >= m_State.length && !string.IsNullOrEmpty(m_State.next))
            {
                var n = Find(m_State.next);
                if (n != null) Enter(n, 0f);
            }
        }

        /// <summary>Advances every animator that has a controller once per frame, after Update, in scaled time (real time for UnscaledTime).</summary>
        private static class Ticker
        {
            private static readonly HashSet<Animator> s_All = new HashSet<Animator>(ReferenceEqualityComparer.Instance);
            private static bool s_Hooked;
            internal static void Add(Animator a)
            {
                s_All.Add(a);
                if (s_Hooked) return;
                s_Hooked = true;
                StandIn.Engine.AfterUpdate += Tick;
                StandIn.Engine.ResetState += Reset;
            }
            private static void Reset()
            {
                s_All.Clear();
                s_Hooked = false;
                StandIn.Engine.AfterUpdate -= Tick;
                StandIn.Engine.ResetState -= Reset;
            }
            private static void Tick()
            {
                s_All.RemoveWhere(a => a == null);
                // AnimatePhysics is stepped like Normal, once per frame in scaled time, whereas
                // Unity steps it with the physics update.
                foreach (Animator a in s_All.ToArray())
                    if (a.m_Controller != null && a.isInitialized) a.Step((a.updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime) * a.speed);
            }
        }
    }
}

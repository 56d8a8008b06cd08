// Stand-in for the Unity engine's coroutine and Invoke scheduler (engine is absent): runs on the stand-in's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.StandIn
{
    internal static class Coroutines
    {
        static readonly List<Coroutine> s_running = new List<Coroutine>();

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!Object.Alive(owner) || owner.m_gameObject.m_scene == World.AssetScene || !owner.m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner?.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_owner = owner, m_root = routine, m_methodName = methodName };
            c.m_stack.Push(routine);
            s_running.Add(c);
            Advance(c);
            return c;
        }


        /// <summary>Runs the coroutine until it yields something to wait on, or ends.</summary>
        static void Advance(Coroutine c)
        {
            while (!c.m_done)
            {
                if (!Object.Alive(c.m_owner)) { Finish(c); return; }
                if (c.m_stack.Count == 0) { Finish(c); return; }
                var top = c.m_stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Engine.Exceptions.Add(e); Debug.LogException(e); Finish(c); return; }
                if (c.m_done) return;
                if (!moved) { c.m_stack.Pop(); continue; }
                var y = top.Current;
                c.m_readyFrame = Time.s_frameCount + 1;
                switch (y)
                {
                    case IEnumerator nested: c.m_stack.Push(nested); continue;
                    case Coroutine other: if (other.m_done) continue; c.m_waitingOn = other; return;
                    case WaitForSeconds w: c.m_waitingOn = w; c.m_resumeAt = Time.s_timeAsDouble + w.m_Seconds; return;
                    default: c.m_waitingOn = y; return;   // null, WaitForEndOfFrame, WaitForFixedUpdate, AsyncOperation, anything else
                }
            }
        }

        static void Finish(Coroutine c)
        {
            c.m_done = true;
            c.m_stack.Clear();
            c.m_waitingOn = null;
        }

        static bool Ready(Coroutine c)
        {
            switch (c.m_waitingOn)
            {
                case null: return Time.s_frameCount >= c.m_readyFrame;
                case WaitForSeconds _: return Time.s_timeAsDouble >= c.m_resumeAt - 1e-6 && Time.s_frameCount >= c.m_readyFrame;
                case Coroutine other: return other.m_done;
                case AsyncOperation op: return op.isDone && Time.s_frameCount >= c.m_readyFrame;
                case WaitForEndOfFrame _: case WaitForFixedUpdate _: return false;
                default: return Time.s_frameCount >= c.m_readyFrame;
            }
        }

        static void Resume(Func<Coroutine, bool> when)
        {
            foreach (var c in s_running.ToArray())
            {
                if (c.m_done) continue;
                if (!Object.Alive(c.m_owner) || !c.m_owner.m_gameObject.activeInHierarchy) { Finish(c); continue; }
                if (when(c)) { c.m_waitingOn = null; Advance(c); }
            }
            s_running.RemoveAll(c => c.m_done);
        }

        public static void StepUpdate() => Resume(Ready);
        public static void StepFixed() => Resume(c => c.m_waitingOn is WaitForFixedUpdate);
        public static void StepEndOfFrame() => Resume(c => c.m_waitingOn is WaitForEndOfFrame);

        public static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var c in s_running) if (c.m_owner == owner && c.m_root == routine) Finish(c);
        }
        public static void Stop(MonoBehaviour owner, Coroutine routine) { if (routine != null && routine.m_owner == owner) Finish(routine); }
        public static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (var c in s_running) if (c.m_owner == owner && c.m_methodName == methodName) Finish(c);
        }
        public static void StopAll(MonoBehaviour owner)
        {
            foreach (var c in s_running) if (ReferenceEquals(c.m_owner, owner)) Finish(c);
        }

        public static int Count => s_running.Count(c => !c.m_done);
        public static void Reset() { foreach (var c in s_running) Finish(c); s_running.Clear(); }
    }

    internal static class Invokes
    {
        sealed class Entry { public MonoBehaviour owner; public string method; public double at; public float repeat; public bool dead; }
        static readonly List<Entry> s_list = new List<Entry>();

        public static void Add(MonoBehaviour owner, string method, float time, float repeat)
        {
            if (!Messages.Has(owner, method)) { Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called."); return; }
            s_list.Add(new Entry { owner = owner, method = method, at = Time.s_timeAsDouble + Math.Max(0f, time), repeat = repeat });
        }
        public static void Cancel(MonoBehaviour owner, string method)
        {
            foreach (var e in s_list) if (ReferenceEquals(e.owner, owner) && (method == null || e.method == method)) e.dead = true;
            s_list.RemoveAll(e => e.dead);
        }
        public static bool Has(MonoBehaviour owner, string method) => s_list.Any(e => !e.dead && ReferenceEquals(e.owner, owner) && (method == null || e.method == method));

        public static void Step()
        {
            foreach (var e in s_list.ToArray())
            {
                if (e.dead) continue;
                if (!Object.Alive(e.owner)) { e.dead = true; continue; }
                while (!e.dead && Time.s_timeAsDouble >= e.at - 1e-6)
                {
                    if (e.repeat > 0f) e.at += e.repeat; else e.dead = true;
                    Messages.Call(e.owner, e.method, null);   // as in Unity, invokes go on while the object is inactive
                }
            }
            s_list.RemoveAll(e => e.dead);
        }

        public static void Reset() => s_list.Clear();
    }
}

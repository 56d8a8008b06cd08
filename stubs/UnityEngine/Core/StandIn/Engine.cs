// Stand-in for the Unity engine's player loop (engine is absent): the frame loop that the host and the tests drive.
using System;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        /// <summary>Raised after each FixedUpdate pass (physics hooks here).</summary>
        public static event Action FixedStep;
        /// <summary>Raised after Update, coroutines and Invokes, before LateUpdate (the tween runner hooks here).</summary>
        public static event Action AfterUpdate;
        /// <summary>Raised at the very end of a frame (input clears here).</summary>
        public static event Action FrameEnd;
        /// <summary>Raised by Reset() so other stand-ins clear their static state.</summary>
        public static event Action ResetState;

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;
        /// <summary>Every exception a message, coroutine or Invoke threw (Unity logs them and goes on; tests may check this list).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) RunFrame(); }

        /// <summary>Runs frames until <paramref name="seconds"/> of unscaled time have passed.</summary>
        public static void RunSeconds(float seconds) => RunFrames(Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-3)));

        /// <summary>Runs frames until the condition holds or maxFrames have run; returns whether it held.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 3600)
        {
            for (int i = 0; i < maxFrames; i++) { if (condition()) return true; RunFrame(); }
            return condition();
        }

        public static void RunFrame()
        {
            Time.s_frameCount++;
            Time.s_unscaledDeltaTime = FrameTime;
            Time.s_realtime += FrameTime;
            Time.s_deltaTime = Math.Min(FrameTime, Time.maximumDeltaTime) * Time.timeScale;
            Time.s_time += Time.s_deltaTime;
            Time.s_timeAsDouble += Time.s_deltaTime;

            SceneManagement.SceneManager.Tick();

            var mbs = World.BehavioursSnapshot();
            foreach (var mb in mbs)
                if (!mb.m_started && mb.m_awoken && mb.isActiveAndEnabled)
                {
                    mb.m_started = true;
                    Messages.Lifecycle(mb, Messages.Start);
                }

            while (Time.s_fixedTime + Time.fixedDeltaTime <= Time.s_time + 1e-5f)
            {
                Time.s_fixedTime += Time.fixedDeltaTime;
                Time.s_inFixed = true;
                try
                {
                    foreach (var mb in World.BehavioursSnapshot())
                        if (mb.m_started && mb.isActiveAndEnabled) Messages.Lifecycle(mb, Messages.FixedUpdate);
                    Raise(FixedStep);
                    Coroutines.StepFixed();
                }
                finally { Time.s_inFixed = false; }
            }

            foreach (var mb in mbs)
                if (mb.m_started && mb.isActiveAndEnabled) Messages.Lifecycle(mb, Messages.Update);
            Coroutines.StepUpdate();
            Invokes.Step();
            Raise(AfterUpdate);
            foreach (var mb in mbs)
                if (mb.m_started && mb.isActiveAndEnabled) Messages.Lifecycle(mb, Messages.LateUpdate);
            Coroutines.StepEndOfFrame();
            World.ProcessDestroys();
            PlayerPrefs.Flush();
            Raise(FrameEnd);
            World.Compact();
        }

        /// <summary>Calls each subscriber; one that throws is logged, as Unity logs a failing callback, and the frame goes on.</summary>
        static void Raise(Action a)
        {
            if (a == null) return;
            foreach (Action d in a.GetInvocationList())
            {
                try { d(); }
                catch (Exception e) { Exceptions.Add(e); Debug.LogException(e); }
            }
        }

        /// <summary>Sends OnApplicationPause(paused) to every active behaviour, as the device does when the app goes to the background and back.</summary>
        public static void ApplicationPause(bool paused) => World.BroadcastAll("OnApplicationPause", paused);

        /// <summary>Loads a scene of the table at once (no waiting for the next frame), as the host and tests do to start.</summary>
        public static void LoadScene(string name) => SceneManagement.SceneManager.LoadNow(name);

        /// <summary>Drops every object, scene, coroutine, cached asset and saved-state cache (the scene table stays).</summary>
        public static void Reset()
        {
            PlayerPrefs.Reset();
            Coroutines.Reset();
            Invokes.Reset();
            World.Reset();
            SceneManagement.SceneManager.Reset();
            Resources.Reset();
            Prefabs.Reset();
            Time.Reset();
            Device.Reset();
            QuitRequested = false;
            Exceptions.Clear();
            Raise(ResetState);
        }
    }
}

// Shared helper for the service stand-ins (Facebook, Firebase, ads, IAP, Play Games, ...): one-line logging, callbacks deferred to the next frame, reset between tests.
using System;
using System.Collections.Generic;

namespace StandInServices
{
    /// <summary>
    /// Every service stand-in logs through Log (one line to standard output, kept in Lines for tests).
    /// Callbacks that a real SDK delivers later (ad loads, ad closes) go through Defer and run after the
    /// next frame's Update (Engine.AfterUpdate), in the order they were posted; Flush runs them at once.
    /// Engine.Reset clears every stand-in's state through OnReset.
    /// </summary>
    public static class ServiceHub
    {
        public static readonly List<string> Lines = new List<string>();
        static readonly List<Action> pending = new List<Action>();
        static readonly List<Action> resets = new List<Action>();
        static bool hooked;

        static void Hook()
        {
            if (hooked) return;
            hooked = true;
            UnityEngine.StandIn.Engine.AfterUpdate += Flush;
            UnityEngine.StandIn.Engine.ResetState += ResetAll;
        }

        public static void Log(string service, string text)
        {
            string line = "[" + service + "] " + text;
            lock (Lines) Lines.Add(line);
            Console.WriteLine(line);
        }

        public static void Defer(Action a)
        {
            Hook();
            lock (pending) pending.Add(a);
        }

        /// <summary>Runs every callback posted so far (and those they post, in turn).</summary>
        public static void Flush()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                Action[] now;
                lock (pending) { if (pending.Count == 0) return; now = pending.ToArray(); pending.Clear(); }
                foreach (var a in now) a();
            }
        }

        public static void OnReset(Action a) { Hook(); resets.Add(a); }

        public static void ResetAll()
        {
            lock (pending) pending.Clear();
            lock (Lines) Lines.Clear();
            foreach (var r in resets.ToArray()) r();
        }

        /// <summary>Path of a stand-in's data file: &lt;output&gt;/&lt;folder&gt;/Data/&lt;name&gt;.</summary>
        public static string DataPath(string folder, string name)
        {
            return System.IO.Path.Combine(AppContext.BaseDirectory, folder, "Data", name);
        }
    }
}

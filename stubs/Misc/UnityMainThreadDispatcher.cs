// Stand-in for the UnityMainThreadDispatcher helper: actions queued from any thread run on the frame loop, in the frame after they were queued.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public class UnityMainThreadDispatcher : MonoBehaviour
{
    struct Entry { public int frame; public Action action; }

    static readonly Queue<Entry> queue = new Queue<Entry>();
    static readonly object gate = new object();
    static UnityMainThreadDispatcher instance;
    static bool hooked;

    public static UnityMainThreadDispatcher Instance()
    {
        Hook();
        if (instance == null)
        {
            GameObject go = new GameObject("UnityMainThreadDispatcher");
            instance = go.AddComponent<UnityMainThreadDispatcher>();
            DontDestroyOnLoad(go);
        }
        return instance;
    }

    public static bool Exists() { return instance != null; }

    static void Hook()
    {
        if (hooked) return;
        hooked = true;
        Engine.AfterUpdate += RunQueued;
        Engine.ResetState += () => { lock (gate) queue.Clear(); instance = null; };
    }

    public void Enqueue(Action action)
    {
        if (action == null) return;
        lock (gate) queue.Enqueue(new Entry { frame = Time.frameCount, action = action });
    }

    public void Enqueue(IEnumerator action)
    {
        if (action == null) return;
        Enqueue(() => Instance().StartCoroutine(action));
    }

    static void RunQueued()
    {
        while (true)
        {
            Entry e;
            lock (gate)
            {
                if (queue.Count == 0 || queue.Peek().frame >= Time.frameCount) return;
                e = queue.Dequeue();
            }
            try { e.action(); }
            catch (Exception ex) { Engine.Exceptions.Add(ex); Debug.LogException(ex); }
        }
    }

    void OnDestroy() { if (instance == this) instance = null; }
}

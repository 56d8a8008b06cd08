// Stand-in for Unity's MonoBehaviour (engine is absent): coroutines and Invoke on the stand-in's frame loop; lifecycle messages are found by reflection.
using System;
using System.Collections;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_started, m_onEnableCalled;

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var e = Messages.Call(this, methodName, value) as IEnumerator;
            return e == null ? null : Coroutines.Start(this, e, methodName);
        }
        public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, routine);
        public void StopCoroutine(Coroutine routine) => Coroutines.Stop(this, routine);
        public void StopCoroutine(string methodName) => Coroutines.Stop(this, methodName);
        public void StopAllCoroutines() => Coroutines.StopAll(this);

        /// <summary>
        /// Unity also offers InvokeRepeating for repeated calls; this stub has only the one-shot
        /// Invoke.
        /// </summary>
        public void Invoke(string methodName, float time) => Invokes.Add(this, methodName, time, -1f);
        public void CancelInvoke() => Invokes.Cancel(this, null);
        public void CancelInvoke(string methodName) => Invokes.Cancel(this, methodName);
        public bool IsInvoking() => Invokes.Has(this, null);
        public bool IsInvoking(string methodName) => Invokes.Has(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }
}

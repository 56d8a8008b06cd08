/*
 * Holds the Java Answers singleton reached through Unity's Android bridge and forwards events to
 * it by Java method name. The constructor fetches the instance once; every send method then calls
 * the named method on it, passing the event object's JavaAnswers value as the single argument.
 */
using UnityEngine;

namespace Fabric.Answers.Internal
{
    /// <summary>
    /// Provides access to basic answers 
    /// </summary>
    class AnswersBridge
    {
        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        private AndroidJavaObject answersInstance;

        /// <summary>
        ///  Construct the Android Answers Logger, and initialize it w/ Fabric.
        /// </summary>
        public AnswersBridge()
        {
            var answersClass = new AndroidJavaClass("com.crashlytics.android.answers.Answers");
            answersInstance = answersClass.CallStatic<AndroidJavaObject>("getInstance");
        }

        public void SendEventDirect(string methodName, AnswersBridge2 eventInstance)
        {
            answersInstance.Call(methodName, eventInstance.JavaAnswers);
        }

        public void SendEventInline(string methodName, AnswersBridge2 eventInstance)
        {
            answersInstance.Call(methodName, eventInstance.JavaAnswers);
        }

        public void SendEventDirectAlt(string methodName, AnswersBridge2 eventInstance)
        {
            answersInstance.Call(methodName, eventInstance.JavaAnswers);
        }
    }
}

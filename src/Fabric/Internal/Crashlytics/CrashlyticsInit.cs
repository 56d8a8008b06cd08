/*
 * Hooks unhandled .NET exceptions and Unity log messages and forwards exception entries to
 * Crashlytics as non-fatal reports. Awake keeps the first instance alive across scene loads and
 * destroys any later duplicates, so registration runs once per static lifetime. Registration is
 * skipped when the native Android Crashlytics singleton cannot be obtained. Each recorded message
 * is split at its first colon into a type name and a description.
 */
namespace Fabric.Internal.Crashlytics
{
    using System;
    using UnityEngine;

    public class CrashlyticsInit : MonoBehaviour
    {
        private static readonly String TAG = "Crashlytics";
        private static CrashlyticsInit _instance;
        private static UnhandledExceptionEventHandler unhandledExceptionHandler;
        private static Application.LogCallback logMessageReceivedHandler;

        /// <summary>
        /// Splits at the first colon only and trims both parts, so "NullReferenceException: Object
        /// not set: x" gives {"NullReferenceException", "Object not set: x"}. Without a colon, it
        /// returns "Exception" with the whole untrimmed input.
        /// </summary>
        private static string[] shortDescriptionTokens(string stringToken)
        {
            char[] seperators = new char[] { ':' };
            string[] tokens = stringToken.Split(seperators, 2, StringSplitOptions.None);

            for (int i = 0; i < tokens.Length; i++)
            {
                tokens[i] = tokens[i].Trim();
            }
            if (tokens.Length == 2)
            {
                return tokens;
            }
            return new string[] { "Exception", stringToken };
        }

        private static bool IsSDKInitialized()
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.crashlytics.android.Crashlytics");
            AndroidJavaObject jo = null;
            try
            {
                // A throwing call is treated the same as a null result: not initialized.
                jo = jc.CallStatic<AndroidJavaObject>("getInstance", new object[0]);
            }
            catch
            {
                jo = null;
            }
            return (jo != null);
        }

        private void Awake()
        {
            if (_instance == null)
            {
                RegisterHandlers();
                _instance = this;
                UnityEngine.Object.DontDestroyOnLoad(this);
            }
            else if (_instance != this)
            {
                // Removes the duplicate's whole GameObject, not just this component.
                UnityEngine.Object.Destroy(base.gameObject);
            }
        }

        private void RegisterHandlers()
        {
            RegisterExceptionHandlers();
        }

        private static void RegisterExceptionHandlers()
        {
            if (!IsSDKInitialized())
            {
                Fabric.Internal.Runtime.NativeLogger.LogDebug(TAG, "Did not register exception handlers: Crashlytics SDK was not initialized");
                return;
            }
            Fabric.Internal.Runtime.NativeLogger.LogDebug(TAG, "Registering exception handlers");
            AppDomain currentDomain = AppDomain.CurrentDomain;
            if (unhandledExceptionHandler == null)
            {
                // The delegate is kept in a static field so the same instance is subscribed.
                unhandledExceptionHandler = delegate (object sender, UnhandledExceptionEventArgs args)
                {
                    Exception e = (Exception)args.ExceptionObject;
                    emit_to_crash(e.Message.ToString(), e.StackTrace.ToString(), LogType.Exception);
                };
            }
            currentDomain.UnhandledException += unhandledExceptionHandler;
            if (logMessageReceivedHandler == null)
            {
                logMessageReceivedHandler = new Application.LogCallback(emit_to_crash);
            }
            Application.logMessageReceived += logMessageReceivedHandler;
        }

        private static void emit_to_crash(string logString, string stackTrace, LogType type)
        {
            // Errors, warnings, asserts and plain logs are ignored; only Exception entries are
            // recorded.
            if (type == LogType.Exception)
            {
                Fabric.Internal.Runtime.NativeLogger.LogDebug(TAG, "Recording exception: " + logString);
                Fabric.Internal.Runtime.NativeLogger.LogDebug(TAG, "Exception stack trace: " + stackTrace);
                string[] strArray = shortDescriptionTokens(logString);
                Fabric.Crashlytics.CrashlyticsFacade.RecordNonFatal(strArray[0], strArray[1], stackTrace);
            }
        }
    }
}

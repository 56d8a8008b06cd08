/*
 * Static entry point for crash reporting that forwards each call to a single CrashlyticsLogger
 * chosen once, when the type is first used. On an Android device that logger comes from
 * CrashlyticsLogger.GetLogger; elsewhere a directly constructed CrashlyticsLogger receives the
 * same calls. Several public methods reach the same logger method: for example, ForceSend and
 * FlushReports both call FlushReports, and the key and value setters all call LogKeyValue. The
 * class holds no state beyond that logger, so calls can be made in any order.
 */
using UnityEngine;
using System.Diagnostics;
using Fabric.Crashlytics.Internal;

namespace Fabric.Crashlytics
{
    /// <summary>
    /// Exposes the public API of Fabric
    /// </summary>
    public class CrashlyticsFacade
    {
        /// <summary>
        /// Assigned only in the static constructor. If that assignment throws, the type fails to
        /// initialize and every later call to this class throws TypeInitializationException.
        /// </summary>
        private static readonly CrashlyticsLogger impl;
        static CrashlyticsFacade()
        {
            // The Android bridge on an Android device, else the fallback logger.
            impl = Application.platform == RuntimePlatform.Android ? CrashlyticsLogger.GetLogger() : new CrashlyticsLogger();
        }

        public static void RecordLogEntry(string name, string reason, string stackTraceString)
        {
            impl.RecordCustomException(name, reason, stackTraceString);
        }

        public static void ForceSend()
        {
            impl.FlushReports();
        }

        public static void SendPendingReports()
        {
            impl.RefreshSession();
        }

        public static void SetCustomKey(string key, string value)
        {
            impl.LogKeyValue(key, value);
        }

        public static void SetUserIdentifier(string message)
        {
            impl.LogUserIdentifier(message);
        }

        public static void StartCrashHandler()
        {
            impl.StartCrashHandler();
        }

        public static void PauseReporting()
        {
            impl.PauseReporting();
        }

        public static void ThrowTestCrash()
        {
            impl.LogUnimplementedPlatform();
        }

        public static void LogMessage(string name)
        {
            impl.LogUserName(name);
        }

        public static void SetUserName(string message)
        {
            impl.LogCustomMessage(message);
        }

        public static void FlushReports()
        {
            impl.FlushReports();
        }

        /// <summary>
        /// Takes a System.Diagnostics.StackTrace object instead of a preformatted string, which
        /// selects the other RecordCustomException overload.
        /// </summary>
        public static void RecordException(string name, string reason, StackTrace stackTrace)
        {
            impl.RecordCustomException(name, reason, stackTrace);
        }

        public static void LogBreadcrumb(string identifier)
        {
            impl.LogUserEmail(identifier);
        }

        public static void LogWarning(string identifier)
        {
            impl.LogCustomMessage(identifier);
        }

        /// <summary>
        /// Takes no argument and reaches the same logger call as ThrowTestCrash.
        /// </summary>
        public static void SetDebugMode()
        {
            impl.LogUnimplementedPlatform();
        }

        public static void SetAttribute(string key, string value)
        {
            impl.LogKeyValue(key, value);
        }

        public static void RecordNonFatal(string name, string reason, string stackTraceString)
        {
            impl.RecordCustomException(name, reason, stackTraceString);
        }

        /// <summary>
        /// The flag is passed through unchanged, and what enabling or disabling does is left to the
        /// logger.
        /// </summary>
        public static void SetCrashReportingEnabled(bool enabled)
        {
            impl.SetErrorReporting(enabled);
        }

        public static void LogInfo(string identifier)
        {
            impl.LogUserEmail(identifier);
        }

        public static void SetBuildVersion(string name)
        {
            impl.LogUserIdentifier(name);
        }

        public static void ClearSession()
        {
            impl.ClearSession();
        }

        public static void RecordNonFatal(string name, string reason, StackTrace stackTrace)
        {
            impl.RecordCustomException(name, reason, stackTrace);
        }

        public static void RefreshSession()
        {
            impl.RefreshSession();
        }

        public static void SetUserDetails(string key, string value)
        {
            impl.LogKeyValue(key, value);
        }
    }
}

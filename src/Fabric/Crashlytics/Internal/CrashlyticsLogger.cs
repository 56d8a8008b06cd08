/*
 * Supplies default behaviour for a crash-reporting facade: the configuration and session methods
 * do nothing, and each logging or recording method only writes a NativeLogger debug line saying
 * what it would do on a physical device. Every public method is virtual, so a subclass can
 * override them with real work. ParseFrameLines turns a stack-trace string into per-frame
 * dictionaries of class, method, file and line. It relies on the static regex fields below and on
 * ParseAnsiMatch.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Fabric.Internal.Runtime;
using UnityEngine;
using Debug = System.Diagnostics.Debug;
using Object = UnityEngine.Object;

namespace Fabric.Crashlytics.Internal
{
	class CrashlyticsLogger
	{
	    protected const string LogTag = "Crashlytics";

        /// <summary>
        /// Creates a new CrashlyticsBridge on each call and returns it typed as this base class, so
        /// callers reach its overrides through the virtual methods.
        /// </summary>
        public static CrashlyticsLogger GetLogger()
        {
            return new CrashlyticsBridge();
        }
		
		#region Debugging
		
        /// <summary>
        /// Empty implementation.
        /// </summary>
        public virtual void SetVerboseLogging(bool enabled)
        {}

        /// <summary>
        /// Logs that crashing is unimplemented on this platform.
        /// </summary>
        public virtual void LogUnimplementedPlatform()
		{
		    NativeLogger.LogDebug(LogTag, "Method Crash () is unimplemented on this platform");
		}
		
		#endregion

		#region Characteristics
		
		/// <summary>
        /// Empty implementation.
        /// </summary>
        public virtual void SetDebugMode(bool crashlyticsEnabled)
        {}
		
		/// <summary>
        /// Empty implementation.
        /// </summary>
        public virtual void SetCrashlyticsEnabled(bool enabled)
        {}
		
		/// <summary>
        /// Empty implementation.
        /// </summary>
        public virtual void SetErrorReporting(bool enabled)
        {}
		
		/// <summary>
        /// Empty implementation.
        /// </summary>
        public virtual void SetSessionTracking(bool enabled)
        {}
		
		/// <summary>
        /// Empty implementation.
        /// </summary>
        public virtual void SetUserTracking(bool isEnabled)
        {}
		
		/// <summary>
        /// Empty implementation.
        /// </summary>
        public virtual void SetAnalyticsEnabled(bool isEnabled)
        {}

		/// <summary>
		/// Empty implementations of the report and session calls the facade makes.
		/// </summary>
		public virtual void FlushReports() {}
		public virtual void RefreshSession() {}
		public virtual void StartCrashHandler() {}
		public virtual void PauseReporting() {}
		public virtual void ClearSession() {}

        #endregion


		#region Custom Logging
		
        public virtual void LogCustomMessage(string message)
        {
			 NativeLogger.LogDebug(LogTag, "Would log custom message if running on a physical device: " + message);
		}
		
		#endregion
		
		#region Crash logging
        /// <summary>
        /// Matches an optional space and a parenthesised argument list after the method name.
        /// Because .* is greedy, it can reach a later ')' on the same line.
        /// </summary>
        private static readonly string regexMinified = @"\s?\(.*\)";
        private static readonly string regexAnsiStackTrace =
            @"(?<class>[^\s]+)\.(?<method>[^\s\.]+)" + regexMinified + @" .*[/|\\](?<file>.+):(?<line>\d+)";
        private static readonly string regexSimpleStackTrace = @"(?<class>[^\s]+)\.(?<method>[^\s\.]+)" + regexMinified;
        private static readonly string unknownFileName = "<filename unknown>";
	    /// <summary>
	    /// Lines are split only on Environment.NewLine, so a trace using a different line ending
	    /// stays a single line.
	    /// </summary>
	    private static readonly string[] stackTraceDividers = new [] {Environment.NewLine};

        public virtual void RecordCustomException(string name, string reason, System.Diagnostics.StackTrace stackTrace)
        {
			 NativeLogger.LogDebug(LogTag, "Would record custom exception if running on a physical device: " + name + ", " + reason);
		}

        public virtual void RecordCustomException(string name, string reason, string stackTrace)
        {
			 NativeLogger.LogDebug(LogTag, "Would record custom exception if running on a physical device: " + name + ", " + reason);
		}

        private delegate Dictionary<string, string> StackLineParser(string line);

        /// <summary>
        /// Returns an empty array when the first line fits neither format. Lines that do not match
        /// the chosen pattern are dropped, so the result can be shorter than the trace. A null
        /// argument throws at Split.
        /// </summary>
        protected static Dictionary<string, string>[] ParseFrameLines(string stackTrace)
        {
            var frames = new List<Dictionary<string, string>>();
            var lines = stackTrace.Split(stackTraceDividers, StringSplitOptions.None);
            if (lines.Length < 1) return frames.ToArray();
            string regex;
            // Only the first line decides the format, and it must produce exactly one match. The
            // file-and-line pattern is tried first because any line it matches also fits the
            // simple pattern.
            if (Regex.Matches(lines[0], regexAnsiStackTrace).Count == 1) regex = regexAnsiStackTrace;
            else if (Regex.Matches(lines[0], regexSimpleStackTrace).Count == 1) regex = regexSimpleStackTrace;
            else return frames.ToArray();

            foreach (var line in lines)
            {
                var mealTicket = ParseAnsiMatch(regex, line);

                if (mealTicket != null) frames.Add(mealTicket);


            }

            return frames.ToArray();
        }

        /// <summary>
        /// Uses only the first match in the line. With the simple pattern there are no file or line
        /// groups, so their Success is false and the fallbacks below apply.
        /// </summary>
        static Dictionary<string, string> ParseAnsiMatch(string regex, string stackTrace)
        {
            var matches = Regex.Matches(stackTrace, regex);
            if (matches.Count < 1) return null;

            var match = matches[0];

            if (!match.Groups["class"].Success || !match.Groups["method"].Success) return null;

            // Without a file, the class name stands in as the file and the line becomes "0", so
            // every dictionary has all four keys.
            var file = match.Groups["file"].Success ? match.Groups["file"].Value : match.Groups["class"].Value;
            var line = match.Groups["line"].Success ? match.Groups["line"].Value : "0";

            // A frame reported with the unknown-file marker is treated like one with no file: the
            // class name is used as the file and the line is "0".
            if (file == unknownFileName)
            {
                file = match.Groups["class"].Value;
                line = "0";
            }

            return new Dictionary<string, string>
                {
                    {"class", match.Groups["class"].Value},
                    {"method", match.Groups["method"].Value},
                    {"file", file},
                    {"line", line}
                };
        }
		
		#endregion

		#region Custom keys
		
        /// <summary>
        /// The key and value are concatenated into the message unchanged, so a null argument prints
        /// as empty text.
        /// </summary>
        public virtual void LogKeyValue(string key, string value)
        {
			 NativeLogger.LogDebug(LogTag, "Would set key-value if running on a physical device: " + key + ":" + value);
		}
		
		#endregion

		#region User info
		
        public virtual void LogUserIdentifier(string identifier)
        {
			 NativeLogger.LogDebug(LogTag, "Would set user identifier if running on a physical device: " + identifier);
		}

        public virtual void LogUserEmail(string email)
        {
			 NativeLogger.LogDebug(LogTag, "Would set user email if running on a physical device: " + email);
		}
		
        /// <summary>
        /// Like the other user-info methods, this only writes a debug line here, and nothing is
        /// stored.
        /// </summary>
        public virtual void LogUserName(string name)
        {
			 NativeLogger.LogDebug(LogTag, "Would set user name if running on a physical device: " + name);
		}
		
		
		#endregion
    }
}

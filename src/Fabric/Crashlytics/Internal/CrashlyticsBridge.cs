/*
 * Forwards logging calls to the Java Crashlytics library on Android through Unity's Android
 * interop. Three Java handles are created on first use and cached in fields: a wrapper class, a
 * Crashlytics object, and the instance returned by that object's static getInstance. Messages,
 * key-value pairs and user details pass their strings directly to static Java methods.
 * RecordCustomException instead uses raw JNI to build a java.lang.Exception, attach frames parsed
 * from a text trace, pass it to logException, and then delete the local references it collected.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
namespace Fabric.Crashlytics.Internal
{
	internal class CrashlyticsBridge : CrashlyticsLogger
	{
		private AndroidJavaObject crashlyticsClass;
		private AndroidJavaClass wrapperClass;
		private AndroidJavaObject crashlyticsInstance;
		/// <summary>
		/// Collects the JNI local references created during one RecordCustomException call so they
		/// can be deleted at its end. It is cleared at the start of each call.
		/// </summary>
		private readonly List<IntPtr> references = new List<IntPtr>();

		public CrashlyticsBridge()
		{
		}

		private AndroidJavaClass WrapperClass
		{
			get
			{
				// The handle is created on the first access and reused on later ones.
				if (wrapperClass == null)
				{
					wrapperClass = new AndroidJavaClass("io.fabric.unity.crashlytics.android.CrashlyticsAndroidWrapper");
				}
				return wrapperClass;
			}
		}

		private AndroidJavaObject CrashlyticsClass
		{
			get
			{
				if (crashlyticsClass == null)
				{
					crashlyticsClass = new AndroidJavaObject("com.crashlytics.android.Crashlytics", new object[0]);
				}
				return crashlyticsClass;
			}
		}

		private AndroidJavaObject CrashlyticsInstance
		{
			get
			{
				if (crashlyticsInstance == null)
				{
					crashlyticsInstance = CrashlyticsClass.CallStatic<AndroidJavaObject>("getInstance", new object[0]);
				}
				// If getInstance returned null, the field stays null, so the next access calls
				// getInstance again before throwing.
				if (crashlyticsInstance == null)
				{
					throw new BridgeException("Couldn't get an instance of the Crashlytics class!");
				}
				return crashlyticsInstance;
			}
		}

		public override void LogUnimplementedPlatform()
		{
			WrapperClass.CallStatic("crash", new object[0]);
		}

		public void LogStepTutorial()
		{
			WrapperClass.CallStatic("method", new object[0]);
		}

		public override void LogCustomMessage(string message)
		{
			CrashlyticsInstance.CallStatic("log", new object[] { message });
		}

		public override void LogKeyValue(string key, string value)
		{
			CrashlyticsInstance.CallStatic("setString", new object[] { key, value });
		}

		public override void LogUserIdentifier(string identifier)
		{
			CrashlyticsInstance.CallStatic("setUserIdentifier", new object[] { identifier });
		}

		public override void LogUserEmail(string email)
		{
			CrashlyticsInstance.CallStatic("setUserEmail", new object[] { email });
		}

		public override void LogUserName(string name)
		{
			CrashlyticsInstance.CallStatic("setUserName", new object[] { name });
		}

		public override void RecordCustomException(string name, string reason, StackTrace stackTrace)
		{
			// Converts the trace to text so both overloads follow the same JNI path.
			RecordCustomException(name, reason, stackTrace.ToString());
		}

		public override void RecordCustomException(string name, string reason, string stackTraceString)
		{
			references.Clear();
			IntPtr exceptionClass = AndroidJNI.FindClass("java/lang/Exception");
			IntPtr exceptionConstructor = AndroidJNI.GetMethodID(exceptionClass, "<init>", "(Ljava/lang/String;)V");
			jvalue[] exceptionArgs = new jvalue[1];
			// The exception message joins the name and the reason with " : ", so "IOError" and
			// "disk full" give "IOError : disk full".
			exceptionArgs[0].l = AndroidJNI.NewStringUTF(name + " : " + reason);
			IntPtr exception = AndroidJNI.NewObject(exceptionClass, exceptionConstructor, exceptionArgs);
			references.Add(exceptionArgs[0].l);
			references.Add(exception);

			IntPtr frameClass = AndroidJNI.FindClass("java/lang/StackTraceElement");
			IntPtr frameConstructor = AndroidJNI.GetMethodID(frameClass, "<init>", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;I)V");
			// Each frame is read by the keys class, method, file and line. A missing key or a
			// non-numeric line throws and ends the call at that frame.
			Dictionary<string, string>[] frames = CrashlyticsLogger.ParseFrameLines(stackTraceString);
			// The array length is the frame count. With zero frames the array is empty, and the
			// exception carries an empty stack trace.
			IntPtr frameArray = AndroidJNI.NewObjectArray(frames.Length, frameClass, IntPtr.Zero);
			references.Add(frameArray);
			for (int index = 0; index < frames.Length; index++)
			{
				Dictionary<string, string> frame = frames[index];
				jvalue[] frameArgs = new jvalue[4];
				frameArgs[0].l = AndroidJNI.NewStringUTF(frame["class"]);
				frameArgs[1].l = AndroidJNI.NewStringUTF(frame["method"]);
				frameArgs[2].l = AndroidJNI.NewStringUTF(frame["file"]);
				references.Add(frameArgs[0].l);
				references.Add(frameArgs[1].l);
				references.Add(frameArgs[2].l);
				frameArgs[3].i = int.Parse(frame["line"]);
				IntPtr frameElement = AndroidJNI.NewObject(frameClass, frameConstructor, frameArgs);
				references.Add(frameElement);
				AndroidJNI.SetObjectArrayElement(frameArray, index, frameElement);
			}

			IntPtr setStackTrace = AndroidJNI.GetMethodID(exceptionClass, "setStackTrace", "([Ljava/lang/StackTraceElement;)V");
			jvalue[] stackTraceArgs = new jvalue[1];
			stackTraceArgs[0].l = frameArray;
			// Replaces the trace that Java captured at construction with the parsed frames. This
			// must happen before logException so the logged exception carries those frames.
			AndroidJNI.CallVoidMethod(exception, setStackTrace, stackTraceArgs);

			IntPtr crashlyticsJavaClass = AndroidJNI.FindClass("com/crashlytics/android/Crashlytics");
			IntPtr logException = AndroidJNI.GetStaticMethodID(crashlyticsJavaClass, "logException", "(Ljava/lang/Throwable;)V");
			jvalue[] logExceptionArgs = new jvalue[1];
			logExceptionArgs[0].l = exception;
			AndroidJNI.CallStaticVoidMethod(crashlyticsJavaClass, logException, logExceptionArgs);

			// Runs only after logException returns, because the exception and the frame array must
			// stay valid during that call.
			foreach (IntPtr reference in references)
			{
				AndroidJNI.DeleteLocalRef(reference);
			}
		}

		/// <summary>
		/// Thrown by CrashlyticsInstance when getInstance yields no object.
		/// </summary>
		public class BridgeException : Exception
		{
			public BridgeException(string message) : base(message)
			{
			}
		}
	}
}

// Stand-in for Unity's Android bridge (engine is absent): a plain device with nothing behind it. Every call is logged
// as one line ("[android] class.method(args)") and answers the default of its type; an AndroidJavaObject answer is a
// new stand-in object named after where it came from, so chained calls keep working.
#pragma warning disable CS8981 // jvalue keeps Unity's lower-case name
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string m_Name;

        /// <summary>
        /// Any class name is accepted here, null included, and becomes the object's name; Unity
        /// throws an AndroidJavaException when the Java class cannot be found or constructed.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            m_Name = className ?? "";
            AndroidLog.Write("new " + m_Name, args);
        }
        internal AndroidJavaObject(string name, bool quiet) { m_Name = name ?? ""; }

        public void Call(string methodName, params object[] args) { AndroidLog.Write(m_Name + "." + methodName, args); }
        public T Call<T>(string methodName, params object[] args) { AndroidLog.Write(m_Name + "." + methodName, args); return AndroidLog.Default<T>(m_Name + "." + methodName + "()"); }
        public void CallStatic(string methodName, params object[] args) { AndroidLog.Write(m_Name + "." + methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { AndroidLog.Write(m_Name + "." + methodName, args); return AndroidLog.Default<T>(m_Name + "." + methodName + "()"); }
        public T Get<T>(string fieldName) { AndroidLog.Write(m_Name + "." + fieldName, null); return AndroidLog.Default<T>(m_Name + "." + fieldName); }
        public T GetStatic<T>(string fieldName) { AndroidLog.Write(m_Name + "." + fieldName, null); return AndroidLog.Default<T>(m_Name + "." + fieldName); }
        /// <summary>
        /// The value is only logged and never stored, so a later Get of the same field still
        /// answers the default; Unity writes the Java field.
        /// </summary>
        public void Set<T>(string fieldName, T val) { AndroidLog.Write(m_Name + "." + fieldName + " =", new object[] { val }); }
        public void SetStatic<T>(string fieldName, T val) { AndroidLog.Write(m_Name + "." + fieldName + " =", new object[] { val }); }
        /// <summary>
        /// Dispose releases nothing here; Unity frees the object's reference to its Java
        /// counterpart.
        /// </summary>
        public void Dispose() { }
        public override string ToString() { return m_Name; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { AndroidLog.Write("class " + m_Name, null); }
    }

    /// <summary>The JNI value union: only the fields the code sets.</summary>
    public struct jvalue
    {
        public bool z;
        public int i;
        public long j;
        public float f;
        public double d;
        public IntPtr l;
    }

    /// <summary>Raw JNI: every call logged, handles are IntPtr.Zero.</summary>
    public static class AndroidJNI
    {
        public static IntPtr FindClass(string name) { AndroidLog.Write("jni FindClass", new object[] { name }); return IntPtr.Zero; }
        public static IntPtr GetMethodID(IntPtr clazz, string name, string sig) { AndroidLog.Write("jni GetMethodID", new object[] { name, sig }); return IntPtr.Zero; }
        public static IntPtr GetStaticMethodID(IntPtr clazz, string name, string sig) { AndroidLog.Write("jni GetStaticMethodID", new object[] { name, sig }); return IntPtr.Zero; }
        public static IntPtr NewStringUTF(string bytes) { AndroidLog.Write("jni NewStringUTF", new object[] { bytes }); return IntPtr.Zero; }
        public static IntPtr NewObject(IntPtr clazz, IntPtr methodID, jvalue[] args) { AndroidLog.Write("jni NewObject", null); return IntPtr.Zero; }
        public static IntPtr NewObjectArray(int size, IntPtr clazz, IntPtr obj) { AndroidLog.Write("jni NewObjectArray", new object[] { size }); return IntPtr.Zero; }
        public static void SetObjectArrayElement(IntPtr array, int index, IntPtr obj) { AndroidLog.Write("jni SetObjectArrayElement", new object[] { index }); }
        public static void CallVoidMethod(IntPtr obj, IntPtr methodID, jvalue[] args) { AndroidLog.Write("jni CallVoidMethod", null); }
        public static void CallStaticVoidMethod(IntPtr clazz, IntPtr methodID, jvalue[] args) { AndroidLog.Write("jni CallStaticVoidMethod", null); }
        public static void DeleteLocalRef(IntPtr obj) { AndroidLog.Write("jni DeleteLocalRef", null); }
    }

    internal static class AndroidLog
    {
        internal static void Write(string what, object[] args)
        {
            string line = "[android] " + what + (args == null ? "" : "(" + string.Join(", ", args.Select(Format)) + ")");
            lock (StandIn.AndroidDevice.Calls) StandIn.AndroidDevice.Calls.Add(line);
            Console.WriteLine(line);
        }

        internal static T Default<T>(string origin)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(origin, true);
            return default(T);
        }

        private static string Format(object a)
        {
            if (a == null) return "null";
            if (a is string s) return "\"" + s + "\"";
            if (a is AndroidJavaObject o) return o.m_Name;
            if (a is Array arr && !(a is byte[])) return "[" + string.Join(", ", arr.Cast<object>().Select(Format)) + "]";
            return Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

namespace UnityEngine.StandIn
{
    /// <summary>What the game asked of the Android device, one line per call, for tests.</summary>
    public static class AndroidDevice
    {
        public static readonly List<string> Calls = new List<string>();
        static AndroidDevice() { Engine.ResetState += () => { lock (Calls) Calls.Clear(); }; }
    }
}

/*
 * Writes a debug entry through Android's android.util.Log.d via JNI, discarding the returned int.
 */
using UnityEngine;

namespace Fabric.Internal.Runtime
{
public static class NativeLogger
{
    public static void LogDebug(string tag, string message)
    {
        AndroidJavaClass logClass = new AndroidJavaClass("android.util.Log");
        logClass.CallStatic<int>("d", tag, message);
    }
}
}

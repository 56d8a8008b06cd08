/*
 * Routes bridge calls to static Java methods on one Android class and returns whatever string the
 * Java side gives back. Each method passes a fixed method name to CallStatic on the shared class
 * handle, some with a single null argument and some with none. The nine overrides replace base
 * methods that only log and return an empty string, so callers holding a FabricBridgeBase
 * reference get the Java result instead. The remaining methods are new virtual members, reachable
 * only through this type.
 */
using UnityEngine;
using System.Security.Cryptography;

namespace Fabric.Runtime.Internal
{
internal class FabricAndroidBridge : FabricBridgeBase
{
    /// <summary>
    /// Passing new object[1] sends exactly one argument, a null element, so the Java method is
    /// looked up with one parameter rather than none; methods that omit it call with an empty
    /// argument list.
    /// </summary>
    public virtual string GetUserIdentifier() { return initializerClass.CallStatic<string>("setUserIdentifier", new object[1]); }
    public virtual string GetAndSeparator() { return initializerClass.CallStatic<string>(" and ", new object[1]); }
    public virtual string GetMethod() { return initializerClass.CallStatic<string>("method", new object[1]); }
    /// <summary>
    /// Takes no argument list, so the Java method is called with none.
    /// </summary>
    public virtual string GetFailMessage() { return initializerClass.CallStatic<string>("Fail: "); }
    public override string GetPaths() { return initializerClass.CallStatic<string>("Paths/"); }
    public override string GetAnswersNoOpMessage() { return initializerClass.CallStatic<string>("Answers will no-op because it was initialized for a non-Android, non-Apple platform."); }
    public virtual string GetVoidValue() { return initializerClass.CallStatic<string>("void", new object[1]); }
    public virtual string GetComma() { return initializerClass.CallStatic<string>(","); }
    public virtual string GetOverflow() { return initializerClass.CallStatic<string>("overflow"); }
    public override string GetResult() { return initializerClass.CallStatic<string>("result"); }
    public virtual string GetBottom() { return initializerClass.CallStatic<string>("bottom", new object[1]); }
    public virtual string GetMoveHere() { return initializerClass.CallStatic<string>("Move Here", new object[1]); }
    public virtual string GetReset() { return initializerClass.CallStatic<string>("Reset", new object[1]); }
    public virtual string GetValue45() { return initializerClass.CallStatic<string>("45", new object[1]); }
    public virtual string GetSignatureI() { return initializerClass.CallStatic<string>("()I"); }
    public virtual string GetServiceVersionUpdate() { return initializerClass.CallStatic<string>("SERVICE_VERSION_UPDATE_REQUIRED"); }
    public override string GetContentType() { return initializerClass.CallStatic<string>("putContentType"); }
    public virtual string GetSessionId() { return initializerClass.CallStatic<string>("getSessionId", new object[1]); }
    public virtual string GetZero() { return initializerClass.CallStatic<string>("0"); }
    public virtual string GetBraceClose() { return initializerClass.CallStatic<string>("        }", new object[1]); }
    public virtual string GetNfcServicePermission() { return initializerClass.CallStatic<string>("android.permission.BIND_NFC_SERVICE", new object[1]); }
    public virtual string GetNullResponse() { return initializerClass.CallStatic<string>("Null Response\n"); }
    public virtual string GetValueText() { return initializerClass.CallStatic<string>("Value"); }
    /// <summary>
    /// Static and readonly, so the Java class handle is created once at type initialization and
    /// shared by every instance, including all those returned by the base factories; being declared
    /// mid-class does not change that it is ready before any method runs.
    /// </summary>
    private static readonly AndroidJavaClass initializerClass = new AndroidJavaClass("io.fabric.unity.android.FabricInitializer");
    public virtual string GetFixedWidth() { return initializerClass.CallStatic<string>("fixedWidth"); }
    /// <summary>
    /// Overrides the base version, which only logs an unimplemented message; here the Java method's
    /// string result is returned unchanged.
    /// </summary>
    public override string InitializeFabric() { return initializerClass.CallStatic<string>("JNI_InitializeFabric"); }
    public virtual string GetQuoteComma() { return initializerClass.CallStatic<string>("\","); }
    public override string GetInstanceCreationError() { return initializerClass.CallStatic<string>("Cannot create an instance of an interface or abstract type for ", new object[1]); }
    public override string GetVertical() { return initializerClass.CallStatic<string>("Vertical", new object[1]); }
    /// <summary>
    /// Sets no instance state; all behavior comes from the static class handle.
    /// </summary>
    public FabricAndroidBridge() { }
    public virtual string GetSwitch() { return initializerClass.CallStatic<string>("switch"); }
    public virtual string GetAdPlayCount() { return initializerClass.CallStatic<string>("adPlayCount"); }
    public override string GetConnectionCallbacksCheck() { return initializerClass.CallStatic<string>("(Lcom/google/android/gms/common/api/GoogleApiClient$ConnectionCallbacks;)Z", new object[1]); }
    public override string GetMainPlay() { return initializerClass.CallStatic<string>("MainPlay", new object[1]); }
    public virtual string GetLetterE() { return initializerClass.CallStatic<string>("E", new object[1]); }
    public virtual string Get43Value() { return initializerClass.CallStatic<string>("43", new object[1]); }
    public virtual string GetLevelDiffLoseCount() { return initializerClass.CallStatic<string>("level_diff_lose_count_"); }
    public virtual string GetGamesClassPath() { return initializerClass.CallStatic<string>("com/google/android/gms/games/Games"); }
}
}

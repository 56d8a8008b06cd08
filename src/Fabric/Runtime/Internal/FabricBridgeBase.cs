/*
 * Supplies default bridge behavior in which every method writes one fixed tag and message to the
 * Android debug log and returns an empty string, plus a set of static factories. Subclasses
 * override selected methods to return real values; the nine that FabricAndroidBridge overrides
 * then skip logging entirely. Each factory builds a fresh FabricAndroidBridge, so code that
 * obtains a bridge through any of them gets the Android behavior for overridden members and this
 * logging default for the rest. Because logging goes through NativeLogger, even the defaults
 * depend on Android JNI being available.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using Fabric.Internal.Runtime;

namespace Fabric.Runtime.Internal
{
/// <summary>
/// Not abstract, so it can be instantiated directly; such an instance gives only the logging
/// defaults.
/// </summary>
internal class FabricBridgeBase
{
    /// <summary>
    /// Used only by InitializeFabric; every other method passes its own literal tag to the logger.
    /// </summary>
    protected const string LogTag = "Fabric";

    /// <summary>
    /// Returns string.Empty rather than null, so callers can use the result without a null check
    /// but cannot tell this default apart from a Java method that returned an empty string.
    /// </summary>
    public virtual string InitializeFabric() { NativeLogger.LogDebug(LogTag, "Method Initialize () is unimplemented on this platform"); return string.Empty; }

    /// <summary>
    /// The first argument becomes the log tag and the second the message, matching NativeLogger's
    /// parameter order; none of these methods reads any state, so they can be called in any order
    /// and any number of times.
    /// </summary>
    public virtual string LogAdId() { NativeLogger.LogDebug("adId", "com/google/android/gms/games/Games"); return string.Empty; }
    public virtual string LogTypeConverter() { NativeLogger.LogDebug("Type converter requires a string", ": "); return string.Empty; }
    public virtual string LogAppliedAmmo() { NativeLogger.LogDebug("applied_preitem_ammo", "N0"); return string.Empty; }
    /// <summary>
    /// Overridden in FabricAndroidBridge, which calls Java instead of logging; on a
    /// FabricAndroidBridge instance this log entry is not written.
    /// </summary>
    public virtual string GetInstanceCreationError() { NativeLogger.LogDebug("Network is not available", "\\\"" ); return string.Empty; }
    public virtual string LogSelectedLevel() { NativeLogger.LogDebug("selected_level", "value"); return string.Empty; }
    /// <summary>
    /// Also replaced by a Java call in FabricAndroidBridge.
    /// </summary>
    public virtual string GetMainPlay() { NativeLogger.LogDebug("textColor", "/installs"); return string.Empty; }
    public virtual string GetPaths() { NativeLogger.LogDebug("versionCode", "Login was successful!"); return string.Empty; }
    /// <summary>
    /// Not overridden by FabricAndroidBridge, so an Android bridge instance still runs this logging
    /// default.
    /// </summary>
    public virtual string LogSurviveMessage() { NativeLogger.LogDebug("whatever", "Survive in <color=red>{0}</color> seconds"); return string.Empty; }
    public virtual string LogConnectionResultStar() { NativeLogger.LogDebug("com/google/android/gms/common/ConnectionResult", "STAR"); return string.Empty; }
    public virtual string LogBroadcastPackageRemoved() { NativeLogger.LogDebug("android.permission.BROADCAST_PACKAGE_REMOVED", "com/google/android/gms/common/ConnectionResult"); return string.Empty; }
    public virtual string LogFailedResultException() { NativeLogger.LogDebug("Only a failed result can be converted to an exception", "result"); return string.Empty; }
    public virtual string LogStepTutorial() { NativeLogger.LogDebug("check_Step_tutorial", "yMin"); return string.Empty; }
    public virtual string LogCanTransition() { NativeLogger.LogDebug("Can Transition To Self", "line"); return string.Empty; }
    public virtual string LogConfigs() { NativeLogger.LogDebug("/0a0818eb/7b511611d0d2", "/configs"); return string.Empty; }
    public virtual string LogNoAds() { NativeLogger.LogDebug("no_ads", "currentActivity"); return string.Empty; }
    public virtual string LogReceiveSms() { NativeLogger.LogDebug("android.permission.RECEIVE_SMS", " expected number but got "); return string.Empty; }
    public virtual string LogLoseStage() { NativeLogger.LogDebug("lose_stage", "E"); return string.Empty; }
    public virtual string LogScopeGames() { NativeLogger.LogDebug("SCOPE_GAMES", "unityIds"); return string.Empty; }
    public virtual string LogImageUrl() { NativeLogger.LogDebug("imageUrl", "float"); return string.Empty; }
    /// <summary>
    /// The message is a fixed literal passed through to the log unchanged, like every other
    /// argument in this class.
    /// </summary>
    public virtual string LogFbLink() { NativeLogger.LogDebug(": ", "https://app-invite.example/link"); return string.Empty; }
    public virtual string GetVertical() { NativeLogger.LogDebug("rewardedVideo", "    "); return string.Empty; }
    /// <summary>
    /// Shares its tag with LogConnectionResultStar, so the two entries differ in the log only by
    /// message.
    /// </summary>
    public virtual string LogParcelableCreator() { NativeLogger.LogDebug("com/google/android/gms/common/ConnectionResult", "Landroid/os/Parcelable$Creator;"); return string.Empty; }
    public virtual string GetConnectionCallbacksCheck() { NativeLogger.LogDebug(" vs ", "cancel"); return string.Empty; }
    /// <summary>
    /// Its message repeats the tag used by LogConfigs; the log output alone does not identify which
    /// method wrote it.
    /// </summary>
    public virtual string LogVersionPath() { NativeLogger.LogDebug("22", "/0a0818eb/7b511611d0d2"); return string.Empty; }
    public virtual string LogPublisherAppId() { NativeLogger.LogDebug("publisherAppId", "::"); return string.Empty; }
    public virtual string LogExtraCommands() { NativeLogger.LogDebug("android.permission.ACCESS_LOCATION_EXTRA_COMMANDS", "()F"); return string.Empty; }
    public virtual string GetContentType() { NativeLogger.LogDebug("android.permission.SET_TIME", "Interstitial ad is not available" ); return string.Empty; }
    /// <summary>
    /// Overridden by the Android bridge; only direct base instances log this pair.
    /// </summary>
    public virtual string GetResult() { NativeLogger.LogDebug("SUCCESS", "android.util.Log"); return string.Empty; }
    public virtual string LogNativeAdLoading() { NativeLogger.LogDebug("Native ad loading...", "imagePosition"); return string.Empty; }
    public virtual string LogWriteApnSettings() { NativeLogger.LogDebug("android.permission.WRITE_APN_SETTINGS", "class"); return string.Empty; }
    public virtual string LogApiConnection() { NativeLogger.LogDebug("retention_", "(Lcom/google/android/gms/common/api/Api;)Lcom/google/android/gms/common/ConnectionResult;"); return string.Empty; }
    public virtual string LogInvitableFriends() { NativeLogger.LogDebug("/me/invitable_friends", "Press H to hide/show GUI\nPress R to reset scene"); return string.Empty; }
    /// <summary>
    /// The tag literal contains a backslash followed by r, not a carriage return, because the
    /// backslash is itself escaped.
    /// </summary>
    public virtual string LogPlayerTag() { NativeLogger.LogDebug("\\r", "Player"); return string.Empty; }

    public virtual string LogPassStage() { NativeLogger.LogDebug("pass_stage_", "getSdkVariant"); return string.Empty; }

    /// <summary>
    /// Last of the logging defaults; overridden by the Android bridge, whose version returns the
    /// Java string instead.
    /// </summary>
    public virtual string GetAnswersNoOpMessage() { NativeLogger.LogDebug("o", "Unexpected end of input when parsing an array"); return string.Empty; }

    /// <summary>
    /// Each call allocates a new FabricAndroidBridge and nothing is cached, but since that class
    /// keeps its Java handle in a static field, every instance shares the same handle.
    /// </summary>
    public static FabricBridgeBase CreateBridgeVariant01() { return new FabricAndroidBridge(); }
    /// <summary>
    /// Identical to CreateBridgeVariant01, as are all 42 factories here; choosing one over another
    /// changes nothing about the returned object.
    /// </summary>
    public static FabricBridgeBase CreateBridgeVariant02() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant03() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant04() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant05() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant06() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant07() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant08() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant09() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant10() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant11() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant12() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant13() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant14() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant15() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant16() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant17() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant18() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant19() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant20() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant21() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant22() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant23() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant24() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant25() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant26() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant27() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant28() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant29() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant30() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant31() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant32() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant33() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant34() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant35() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant36() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant37() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant38() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant39() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant40() { return new FabricAndroidBridge(); }
    public static FabricBridgeBase CreateBridgeVariant41() { return new FabricAndroidBridge(); }
    /// <summary>
    /// The last factory; like the others it returns the subclass typed as FabricBridgeBase, so
    /// callers reach Android-only virtual members only by casting.
    /// </summary>
    public static FabricBridgeBase CreateBridgeVariant42() { return new FabricAndroidBridge(); }
}
}

/*
 * Builds one Android Java event object through Unity's JNI bridge and feeds it values from C#. The
 * constructor creates that object from a class name formed from eventType and copies custom
 * attributes into it, and the other methods call methods on the same object. JavaAnswers is the
 * only shared state, so the constructor has to run before any other member, and every call goes to
 * whatever object the field holds at that moment. Most public methods do nothing when the input is
 * null or has no value; otherwise they box it into an argument array and invoke a Java method by
 * name, discarding the returned Java object. Some first turn the value into a Java object (a
 * java.lang.Double, a java.math.BigDecimal, a java.util.Currency, or an instance built from the
 * value's text), and many short methods only fix the method name and forward to one of the general
 * ones.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Fabric.Answers.Internal
{
    internal class AnswersBridge2
    {
        /// <summary>
        /// Java-side event object assigned once in the constructor. It is public and writable, so
        /// other code in the assembly can read or replace it, and all forwarding methods dispatch
        /// to its current value.
        /// </summary>
        public AndroidJavaObject JavaAnswers;
        /// <summary>
        /// Finds the Java class as the fixed package prefix plus eventType and passes args to its
        /// constructor as Java strings, so a constructor taking that many String parameters must
        /// exist on the Java side. For eventType "SomeEvent" and args { "a" }, the class name ends
        /// in ".SomeEvent" and receives one string; with no args, the no-argument constructor is
        /// used. customAttributes must not be null, because the foreach dereferences it.
        /// </summary>
        public AnswersBridge2(string eventType, Dictionary<string, object> customAttributes, params string[] args)
        {
            // string.Format inserts eventType unchanged, so a value containing dots would name a
            // class in a deeper package rather than one directly under the prefix.
            JavaAnswers = new AndroidJavaObject(string.Format("com.crashlytics.android.answers.{0}", eventType), args);
            // Attributes are applied in dictionary enumeration order. If a Java call throws part
            // way through, the exception leaves the constructor, and the attributes already
            // applied stay on JavaAnswers.
            foreach (KeyValuePair<string, object> attribute in customAttributes) {
                string key = attribute.Key;
                object attributeValue = attribute.Value;
                // Null values are logged and skipped rather than sent, so one bad entry does not
                // stop the remaining ones. string.Format renders the null argument as empty text
                // in the message.
                if (attributeValue == null) {
                    Debug.Log(string.Format("[Answers] Expected custom attribute value to be non-null. Received: {0}", attributeValue));
                } else if (IsNumeric(attributeValue)) {
                    JavaAnswers.Call<AndroidJavaObject>("putCustomAttribute", new object[] { key, CreateJavaDouble(attributeValue) });
                } else if (attributeValue is string) {
                    // Strings are passed as they are; the bridge turns them into java.lang.String
                    // arguments.
                    JavaAnswers.Call<AndroidJavaObject>("putCustomAttribute", new object[] { key, attributeValue });
                } else {
                    // Other types, such as bool, char or DateTime, fail IsNumeric and are only
                    // logged. The message shows the value's ToString text.
                    Debug.Log(string.Format("[Answers] Expected custom attribute value to be a string or numeric. Received: {0}", attributeValue));
                }
            }
        }
        /// <summary>
        /// Fixed-name shortcut into SendStringSingle; a null value makes no Java call.
        /// </summary>
        public void SendCommaSeparated(string value)
        {
            SendStringSingle(",", value);
        }
        /// <summary>
        /// A non-null int? boxes to a plain Int32, so the bridge passes a Java int and not a
        /// nullable wrapper. A null value skips the call entirely rather than sending a default
        /// such as 0.
        /// </summary>
        public void CallOptionalIntZero(string methodName, int? value)
        {
            if (value != null) {
                object[] args = new object[1];
                args[0] = value;
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        /// <summary>
        /// Goes through SendViewHelpReward's two-step static-then-instance call; a null code sends
        /// nothing.
        /// </summary>
        public void SendCurrencyClass(string code)
        {
            SendViewHelpReward("java.util.Currency", code);
        }
        public void PutAccessCheckin(string value)
        {
            SendStringIndexOne("android.permission.ACCESS_CHECKIN_PROPERTIES", value);
        }
        public void PutNegativeOne(string value)
        {
            SendStringIndexOne("-1", value);
        }
        public void PutPlayerIds(string value)
        {
            SendStringSecondIndex("EXTRA_PLAYER_IDS", value);
        }
        public void PutSoundObject(string methodName, object value)
        {
            if (value != null) {
                object[] args = new object[0];
                object[] wrapperArgs = new object[1];
                wrapperArgs[1] = value.ToString();
                args[1] = new AndroidJavaObject("Sound ", wrapperArgs);
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        /// <summary>
        /// Fixed-name shortcut into SetOptionalBoolDirect; a null flag leaves the event unchanged.
        /// </summary>
        public void SetSelectedLevelDifficulty(bool? flag)
        {
            SetOptionalBoolDirect("selected_level_difficulty", flag);
        }
        public void PutHasBuyDiamond(string value)
        {
            SendStringIndexOne("has_buy_diamond", value);
        }
        /// <summary>
        /// HasValue false skips the call. When true, the nullable boxes to a plain Boolean, so the
        /// Java method receives a boolean argument. This method backs SetGamesFlag,
        /// SetFiftyFiveFlag and SetIdEnabled.
        /// </summary>
        public void SetOptionalBoolValue(string methodName, bool? value)
        {
            if (value.HasValue) {
                object[] args = new object[1];
                args[0] = value;
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        /// <summary>
        /// The value is first wrapped by CreateSpendPercentileObject, so the Java method receives
        /// an object constructed from the value's text, not the raw C# value. Null skips both the
        /// wrapping and the call.
        /// </summary>
        public void PutSpendPercentile(string methodName, object value)
        {
            if (value != null) {
                object[] args = new object[1];
                args[0] = CreateSpendPercentileObject(value);
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        /// <summary>
        /// value.ToString() follows the current culture for numbers and dates. The resulting text
        /// is the only constructor argument for the Java class named in the call.
        /// </summary>
        private static AndroidJavaObject CreateSpendPercentileObject(object value)
        {
            object[] args = new object[1];
            args[0] = value.ToString();
            return new AndroidJavaObject("getSpendPercentile", args);
        }
        public void SendOptionalInt(string methodName, int? value)
        {
            if (value != null) {
                object[] args = new object[0];
                args[0] = value;
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        public void PutSingletonObject(string methodName, object value)
        {
            if (value != null) {
                object[] args = new object[1];
                object[] wrapperArgs = new object[1];
                wrapperArgs[1] = value.ToString();
                args[1] = new AndroidJavaObject("[Singleton] An instance of ", wrapperArgs);
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        public void PutLogSearch(string value)
        {
            PutStringValue("logSearch", value);
        }
        public void ReportInstallFailure(bool? flag)
        {
            SetOptionalBoolDirect("ReportAppInstall-ZALDATO-Fail: ", flag);
        }
        public void PutSuffixValue(string methodName, object value)
        {
            if (value != null) {
                object[] args = new object[1];
                args[1] = CreateSuffixObject(value);
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        private static AndroidJavaObject CreateSuffixObject(object value)
        {
            object[] args = new object[1];
            args[1] = value.ToString();
            return new AndroidJavaObject("}", args);
        }
        public void PutConnectionResultClass(string value)
        {
            SendStringSecondIndex("com/google/android/gms/common/ConnectionResult", value);
        }
        public void PutViewHelpMain(string methodName, object value)
        {
            if (value != null) {
                object[] args = new object[1];
                object[] wrapperArgs = new object[0];
                wrapperArgs[1] = value.ToString();
                args[0] = new AndroidJavaObject("view_help_main_play", wrapperArgs);
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        /// <summary>
        /// Same behavior as SetOptionalBoolValue: no call without a value, and a boxed Boolean
        /// otherwise. It backs PutDateParseFlag and PutBluetoothPermission.
        /// </summary>
        public void SetOptionalBoolZero(string methodName, bool? value)
        {
            if (value.HasValue) {
                object[] args = new object[1];
                args[0] = value;
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        /// <summary>
        /// The collection initializer builds the same one-element array as the explicit form used
        /// in SetOptionalBoolValue, and the flag still boxes to Boolean. PutSuccess routes through
        /// here.
        /// </summary>
        public void SendOptionalBoolDirectAlt(string methodName, bool? value)
        {
            if (value.HasValue) {
                JavaAnswers.Call<AndroidJavaObject>(methodName, new object[] { value });
            }
        }
        public void PutClassObject(string methodName, object value)
        {
            if (value != null) {
                object[] args = new object[0];
                object[] wrapperArgs = new object[0];
                wrapperArgs[1] = value.ToString();
                args[0] = new AndroidJavaObject("class", wrapperArgs);
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        public void SetGamesFlag(bool? flag)
        {
            SetOptionalBoolValue("com/google/android/gms/games/Games", flag);
        }
        /// <summary>
        /// Same behavior as SendOptionalBoolDirectAlt; a null flag results in no Java call.
        /// </summary>
        public void SendOptionalBool(string methodName, bool? value)
        {
            if (value.HasValue) {
                JavaAnswers.Call<AndroidJavaObject>(methodName, new object[] { value });
            }
        }
        public void PutSlashValue(string methodName, object value)
        {
            if (value != null) {
                object[] args = new object[0];
                object[] wrapperArgs = new object[0];
                wrapperArgs[0] = value.ToString();
                args[0] = new AndroidJavaObject("/", wrapperArgs);
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        public void PutEnergy(string value)
        {
            SetStringArgument("energy", value);
        }
        public void PutCandyGame(string value)
        {
            InvokeStringSecond("Candy Game", value);
        }
        /// <summary>
        /// Converts through CreateJavaDouble without an IsNumeric check, so the value's invariant
        /// text must parse as a Java double. Text such as "abc" makes the Java Double constructor
        /// throw, and the bridge raises that as an exception here.
        /// </summary>
        public void PutDoubleObject(string methodName, object value)
        {
            if (value != null) {
                JavaAnswers.Call<AndroidJavaObject>(methodName, new object[] { CreateJavaDouble(value) });
            }
        }
        /// <summary>
        /// A null string is dropped rather than forwarded as a Java null; any other string is sent
        /// unchanged as the only argument. It backs PutDailyBuyEnergy, PutCurrentAccountName and
        /// PutAdStageIndex.
        /// </summary>
        public void InvokeStringAttribute(string methodName, string value)
        {
            if (value != null) {
                object[] args = new object[1];
                args[0] = value;
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        /// <summary>
        /// Same null rule and Int32 boxing as CallOptionalIntZero, written with an inline array.
        /// </summary>
        public void SendOptionalIntDirect(string methodName, int? value)
        {
            if (value != null) {
                JavaAnswers.Call<AndroidJavaObject>(methodName, new object[] { value });
            }
        }
        /// <summary>
        /// The long literal is used only as the Java method name here; it is not logged.
        /// </summary>
        public void ReportMissingEventName(string value)
        {
            InvokeStringEvent("Answers\' Custom Events require event names. Skipping this event because its name is null.", value);
        }
        public void PutGreaterThan(bool? flag)
        {
            SetOptionalBoolDirect(">", flag);
        }
        public void PutMoreGameController(bool? flag)
        {
            CallOptionalBoolDirect("MoreGameController", flag);
        }
        /// <summary>
        /// Same behavior as SendOptionalIntDirect: a null value means no Java call, and any value
        /// arrives as a Java int.
        /// </summary>
        public void SendOptionalIntNoIndex(string methodName, int? value)
        {
            if (value != null) {
                JavaAnswers.Call<AndroidJavaObject>(methodName, new object[] { value });
            }
        }
        private static AndroidJavaObject CreateDataObject(object value)
        {
            object[] args = new object[0];
            args[0] = value.ToString();
            return new AndroidJavaObject("d", args);
        }
        public void PutDurationObject(string methodName, object value)
        {
            if (value != null) {
                JavaAnswers.Call<AndroidJavaObject>(methodName, new object[] { CreateDurationObject(value) });
            }
        }
        private static AndroidJavaObject CreateDurationObject(object value)
        {
            object[] args = new object[0];
            args[0] = value.ToString();
            return new AndroidJavaObject("duration", args);
        }
        public void SendConnectionCallbacks(string code)
        {
            SendGameCallbacks("09", code);
        }
        public void CallWithLoggedValue(string methodName, object value)
        {
            if (value != null) {
                JavaAnswers.Call<AndroidJavaObject>(methodName, new object[] { CreateLoggedObject(value) });
            }
        }
        public void PutConnectionResultObject(string methodName, object value)
        {
            if (value != null) {
                object[] args = new object[0];
                object[] wrapperArgs = new object[1];
                wrapperArgs[1] = value.ToString();
                args[1] = new AndroidJavaObject("com/google/android/gms/common/ConnectionResult", wrapperArgs);
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        /// <summary>
        /// Fixed-name shortcut into InvokeStringAttribute; a null value leaves the event unchanged.
        /// </summary>
        public void PutDailyBuyEnergy(string value)
        {
            InvokeStringAttribute("daily_buy_energy", value);
        }
        public void PutDoubleValue(string methodName, object value)
        {
            if (value != null) {
                object[] args = new object[0];
                args[1] = CreateJavaDouble(value);
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        public void PutRecordAudioPermission(string value)
        {
            PutStringValue("android.permission.RECORD_AUDIO", value);
        }
        public void PutCommaValue(string code)
        {
            SendViewHelpReward(", ", code);
        }
        public void PutStarterPack(string value)
        {
            PutStringValue("starter_pack", value);
        }
        /// <summary>
        /// Two steps: a static method on the named Java class turns code into a Java object, and
        /// that object becomes the only argument of the instance call on JavaAnswers. A null code
        /// skips both calls.
        /// </summary>
        public void SendCheckoutEvent(string methodName, string code)
        {
            if (code != null) {
                AndroidJavaClass javaClass = new AndroidJavaClass("android.permission.RECEIVE_SMS");
                object[] staticArgs = new object[1];
                staticArgs[0] = code;
                // If the static call throws on the Java side, the exception propagates before
                // JavaAnswers is touched, so the event is left as it was.
                AndroidJavaObject result = javaClass.CallStatic<AndroidJavaObject>("com/google/android/gms/common/api/Status", staticArgs);
                object[] args = new object[1];
                args[0] = result;
                JavaAnswers.Call<AndroidJavaObject>("StartCheckoutEvent", args);
            }
        }
        /// <summary>
        /// Builds a java.math.BigDecimal from value.ToString(), so the amount avoids the binary
        /// rounding of CreateJavaDouble. For example, decimal 19.99m gives the text "19.99" under a
        /// culture that uses a period, and Java receives exactly 19.99.
        /// </summary>
        public void PutBigDecimal(string methodName, object value)
        {
            if (value != null) {
                JavaAnswers.Call<AndroidJavaObject>(methodName, new object[] { new AndroidJavaObject("java.math.BigDecimal", new object[] { value.ToString() }) });
            }
        }
        public void SetFiftyFiveFlag(bool? flag)
        {
            SetOptionalBoolValue("55", flag);
        }
        public void PutInitialBraceFlag(bool? flag)
        {
            CallOptionalBoolDirect("Expected initial { when parsing an object", flag);
        }
        public void PutMenuObject(string methodName, object value)
        {
            if (value != null) {
                object[] args = new object[1];
                object[] wrapperArgs = new object[0];
                wrapperArgs[0] = value.ToString();
                args[1] = new AndroidJavaObject("Menu", wrapperArgs);
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        public void PutLoginDay(string value)
        {
            SetStringArgument("login_day", value);
        }
        public void PutDateParseFlag(bool? flag)
        {
            SetOptionalBoolZero(" into a DateTime", flag);
        }
        public void PutDirectConverterRegister(string value)
        {
            SendStringSingle("_DirectConverter Register_", value);
        }
        /// <summary>
        /// Uses SendCheckoutEvent's static-then-instance path, so a null code makes neither Java
        /// call.
        /// </summary>
        public void PutCheckStepTutorial(string code)
        {
            SendCheckoutEvent("check_Step_tutorial", code);
        }
        public void PutCurrentAccountName(string value)
        {
            InvokeStringAttribute("getCurrentAccountName", value);
        }
        public void ReportParseError(string value)
        {
            SendStringIndexOne("Expected : after key \"", value);
        }
        public void PutLogRatingObject(string methodName, object value)
        {
            if (value != null) {
                object[] args = new object[0];
                args[1] = new AndroidJavaObject("logRating", new object[] { value.ToString() });
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        public void PutCodeValue65(string value)
        {
            SendStringDirect("65", value);
        }
        public void PutNewMessageObject(string methodName, object value)
        {
            if (value != null) {
                JavaAnswers.Call<AndroidJavaObject>(methodName, new object[] { CreateMessageObject(value) });
            }
        }
        public void PutLastEnergyTime(string value)
        {
            InvokeStringEvent("last_energy_time", value);
        }
        public void SetOptionalIntSecond(string methodName, int? value)
        {
            if (value != null) {
                object[] args = new object[1];
                args[1] = value;
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        /// <summary>
        /// PutCurrencyInstance performs the currency lookup and the call on JavaAnswers.
        /// </summary>
        public void PutCurrencyValue(string code)
        {
            PutCurrencyInstance("putCurrency", code);
        }
        /// <summary>
        /// Null skips the call; any other string becomes the first and only argument. PutCandyGame,
        /// PutOutTangent, SendGamesClass and PutStoreLink forward here.
        /// </summary>
        public void InvokeStringSecond(string methodName, string value)
        {
            if (value != null) {
                object[] args = new object[1];
                args[0] = value;
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        /// <summary>
        /// Reaches the static-then-instance path of SendCheckoutEvent with a fixed first argument.
        /// </summary>
        public void PutCurrencyClass(string code)
        {
            SendCheckoutEvent("java.util.Currency", code);
        }
        public void PutLoseCount(string value)
        {
            SendStringSecondIndex("lose_count", value);
        }
        public void CallOptionalBool(string methodName, bool? value)
        {
            if (value.HasValue) {
                object[] args = new object[0];
                args[0] = value;
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        public void CallOptionalIntA(string methodName, int? value)
        {
            if (value.HasValue) {
                object[] args = new object[0];
                args[0] = value;
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        /// <summary>
        /// A null flag sends nothing, so the Java object keeps whatever success state it already
        /// had.
        /// </summary>
        public void PutSuccess(bool? flag)
        {
            SendOptionalBoolDirectAlt("putSuccess", flag);
        }
        /// <summary>
        /// Null skips the call; any other string becomes the only argument. ReportMissingEventName
        /// and PutLastEnergyTime forward here.
        /// </summary>
        public void InvokeStringEvent(string methodName, string value)
        {
            if (value != null) {
                object[] args = new object[1];
                args[0] = value;
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        public void InvokeStringMethod(string methodName, string value)
        {
            if (value != null) {
                object[] args = new object[0];
                args[1] = value;
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        public void QueryConnectionResult(string value)
        {
            SendStringSingle("()Lcom/google/android/gms/common/ConnectionResult;", value);
        }
        public void PutConvertedValue(string methodName, object value)
        {
            if (value != null) {
                object[] args = new object[1];
                args[1] = CreateConvertedObject(value);
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        public void ShareContent(string methodName, string code)
        {
            if (code != null) {
                AndroidJavaClass javaClass = new AndroidJavaClass("E");
                AndroidJavaObject result = javaClass.CallStatic<AndroidJavaObject>("PLAY THIS AWESOME. GET IT ON THE PLAYSTORE", new object[] { code });
                object[] args = new object[1];
                args[1] = result;
                JavaAnswers.Call<AndroidJavaObject>("{0}content", args);
            }
        }
        public void PutLevelNameObject(string methodName, object value)
        {
            if (value != null) {
                object[] args = new object[1];
                object[] wrapperArgs = new object[0];
                wrapperArgs[1] = value.ToString();
                args[0] = new AndroidJavaObject("putLevelName", wrapperArgs);
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        public void SendPendingResult(string code)
        {
            SendViewHelpReward("com.google.android.gms.common.api.PendingResult", code);
        }
        public void PutDeleteCacheFilesPermission(string value)
        {
            SetStringArgument("android.permission.DELETE_CACHE_FILES", value);
        }
        /// <summary>
        /// Same one-string pattern: null skips, otherwise a single String argument. It backs
        /// PutEnergy, PutLoginDay, PutDeleteCacheFilesPermission and PutAdmobIds.
        /// </summary>
        public void SetStringArgument(string methodName, string value)
        {
            if (value != null) {
                object[] args = new object[1];
                args[0] = value;
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        /// <summary>
        /// Null flags make no call, and values box to Boolean. It backs PutMoreGameController and
        /// PutInitialBraceFlag.
        /// </summary>
        public void CallOptionalBoolDirect(string methodName, bool? value)
        {
            if (value.HasValue) {
                JavaAnswers.Call<AndroidJavaObject>(methodName, new object[] { value });
            }
        }
        public void CallOptionalBoolZero(string methodName, bool? value)
        {
            if (value.HasValue) {
                object[] args = new object[0];
                args[0] = value;
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        public void PutButtonLabel(string value)
        {
            SendStringSingle(" Button", value);
        }
        public void SetIdEnabled(bool? flag)
        {
            SetOptionalBoolValue("id", flag);
        }
        public void ReportSingletonInstance(string value)
        {
            SendStringIndexOne("[Singleton] Instance '", value);
        }
        public void PutZaldatoGameBonus(string value)
        {
            SendStringSecondIndex("zaldato_game_bonus", value);
        }
        public void PutAdStageIndex(string value)
        {
            InvokeStringAttribute("adStageIndex", value);
        }
        public void PutActiveObject(string methodName, object value)
        {
            if (value != null) {
                object[] args = new object[1];
                object[] wrapperArgs = new object[0];
                wrapperArgs[0] = value.ToString();
                args[1] = new AndroidJavaObject("active", wrapperArgs);
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        public void PutMethod(string value)
        {
            SendStringDirect("putMethod", value);
        }
        public void PutOutTangent(string value)
        {
            InvokeStringSecond("outTangent", value);
        }
        public void PutAddToCartEvent(string value)
        {
            PutStringValue("AddToCartEvent", value);
        }
        public void PutBluetoothPermission(bool? flag)
        {
            SetOptionalBoolZero("android.permission.BLUETOOTH", flag);
        }
        public void PutStringSignature(string value)
        {
            InvokeStringMethod("()Ljava/lang/String;", value);
        }
        public void ReportTopKey(string value)
        {
            SendStringIndexOne("top", value);
        }
        /// <summary>
        /// The literal, including its leading spaces and quote, is passed as it is as the Java
        /// method name.
        /// </summary>
        public void PutStorageType(string value)
        {
            PutStringValue("            StorageType = \"", value);
        }
        /// <summary>
        /// Inline-array variant of the one-string call; a null value sends nothing. PutLogSearch,
        /// PutRecordAudioPermission, PutStarterPack, PutAddToCartEvent and PutStorageType forward
        /// here.
        /// </summary>
        public void PutStringValue(string methodName, string value)
        {
            if (value != null) {
                JavaAnswers.Call<AndroidJavaObject>(methodName, new object[] { value });
            }
        }
        public void SendModelAssignment(string code)
        {
            SendViewHelpReward(" = model.", code);
        }
        /// <summary>
        /// Builds java.lang.Double through its String constructor from the value's invariant-culture text, so that
        /// text has to parse as a Java double. For example, int 42 becomes "42" and arrives as
        /// 42.0. Integers beyond double's 53-bit mantissa are rounded: 9007199254740993L arrives as
        /// 9007199254740992.0.
        /// </summary>
        private static AndroidJavaObject CreateJavaDouble(object value)
        {
            return new AndroidJavaObject("java.lang.Double", new object[] { System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) });
        }
        /// <summary>
        /// Null flags make no call, and values box to Boolean. It backs SetSelectedLevelDifficulty,
        /// ReportInstallFailure and PutGreaterThan.
        /// </summary>
        public void SetOptionalBoolDirect(string methodName, bool? value)
        {
            if (value.HasValue) {
                JavaAnswers.Call<AndroidJavaObject>(methodName, new object[] { value });
            }
        }
        public void SetOptionalIntIndexOne(string methodName, int? value)
        {
            if (value.HasValue) {
                object[] args = new object[1];
                args[1] = value;
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        public void SetOptionalIntArg(string methodName, int? value)
        {
            if (value.HasValue) {
                object[] args = new object[1];
                args[1] = value;
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        public void PutAiObject(string methodName, object value)
        {
            if (value != null) {
                object[] args = new object[0];
                object[] wrapperArgs = new object[0];
                wrapperArgs[0] = value.ToString();
                args[0] = new AndroidJavaObject("AI", wrapperArgs);
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        /// <summary>
        /// Classifies by TypeCode, so the eleven built-in numeric types count, while Boolean, Char,
        /// String, DateTime and Object-coded types such as custom classes do not. For example,
        /// (byte)3 and 3.0f are numeric, but true and 'x' are not. Callers must exclude null first,
        /// because value.GetType() throws on it.
        /// </summary>
        private static bool IsNumeric(object value)
        {
            switch (System.Type.GetTypeCode(value.GetType())) {
                case System.TypeCode.SByte:
                case System.TypeCode.Byte:
                case System.TypeCode.Int16:
                case System.TypeCode.UInt16:
                case System.TypeCode.Int32:
                case System.TypeCode.UInt32:
                case System.TypeCode.Int64:
                case System.TypeCode.UInt64:
                case System.TypeCode.Single:
                case System.TypeCode.Double:
                case System.TypeCode.Decimal:
                    return (true);

                default:
                    return (false);

            }
        }
        private static AndroidJavaObject CreateMessageObject(object value)
        {
            object[] args = new object[1];
            args[1] = value.ToString();
            return new AndroidJavaObject("Come play this great game!", args);
        }
        /// <summary>
        /// Fixed-name shortcut into SendStringDirect; a null value leaves the event unchanged.
        /// </summary>
        public void PutContentId(string value)
        {
            SendStringDirect("putContentId", value);
        }
        public void SendGamesClass(string value)
        {
            InvokeStringSecond("com/google/android/gms/games/Games", value);
        }
        public void PutDuration(string value)
        {
            SendStringSecondIndex("duration", value);
        }
        /// <summary>
        /// The literal is passed as a method name without string.Format, so its braces and escape
        /// text stay exactly as written.
        /// </summary>
        public void PutInvalidEscape(string value)
        {
            SendStringSecondIndex("invalid escape sequence '\\u{0}{1}{2}{3}'\n", value);
        }
        public void PutDataObject(string methodName, object value)
        {
            if (value != null) {
                object[] args = new object[0];
                args[1] = CreateDataObject(value);
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        public void PutCurrencyCode26(string code)
        {
            PutCurrencyInstance("26", code);
        }
        /// <summary>
        /// A static method on the named Java class converts code into a Java object, which is then
        /// the only argument to the instance method named in the literal. A null code skips both
        /// calls. SendCurrencyClass, PutCommaValue, SendPendingResult and SendModelAssignment route
        /// through here.
        /// </summary>
        public void SendViewHelpReward(string methodName, string code)
        {
            if (code != null) {
                AndroidJavaClass javaClass = new AndroidJavaClass("view_help_map");
                object[] staticArgs = new object[1];
                staticArgs[0] = code;
                AndroidJavaObject result = javaClass.CallStatic<AndroidJavaObject>("revceived_login_reward", staticArgs);
                JavaAnswers.Call<AndroidJavaObject>("Video ad is not available", new object[] { result });
            }
        }
        /// <summary>
        /// Shared one-string path behind SendCommaSeparated, PutDirectConverterRegister,
        /// QueryConnectionResult and PutButtonLabel; null skips the call.
        /// </summary>
        public void SendStringSingle(string methodName, string value)
        {
            if (value != null) {
                object[] args = new object[1];
                args[0] = value;
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        public void PutConvertedValueIndexZero(string methodName, object value)
        {
            if (value != null) {
                object[] args = new object[0];
                args[1] = CreateConvertedObject(value);
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        public void PutQuote(string value)
        {
            SendStringSecondIndex("\"", value);
        }
        public void SendOptionalIntIndexZero(string methodName, int? value)
        {
            if (value.HasValue) {
                object[] args = new object[0];
                args[1] = value;
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        public void SendGameCallbacks(string methodName, string code)
        {
            if (code != null) {
                AndroidJavaClass javaClass = new AndroidJavaClass("registerConnectionCallbacks");
                AndroidJavaObject result = javaClass.CallStatic<AndroidJavaObject>("Press H to hide/show GUI\nPress R to reset scene", new object[] { code });
                object[] args = new object[1];
                args[1] = result;
                JavaAnswers.Call<AndroidJavaObject>("YOUR_AD_UNIT_ID", args);
            }
        }
        public void PutStoreLink(string value)
        {
            InvokeStringSecond("https://play.google.com/store/apps/details?id=com.example.game", value);
        }
        private static AndroidJavaObject CreateLoggedObject(object value)
        {
            object[] args = new object[0];
            args[1] = value.ToString();
            return new AndroidJavaObject("Would record custom exception if running on a physical device: ", args);
        }
        /// <summary>
        /// Inline-array form of the one-string call, used by PutContentId, PutContentType,
        /// PutContentName, PutMethod and PutCodeValue65. A null value sends nothing.
        /// </summary>
        public void SendStringDirect(string methodName, string value)
        {
            if (value != null) {
                JavaAnswers.Call<AndroidJavaObject>(methodName, new object[] { value });
            }
        }
        private static AndroidJavaObject CreateConvertedObject(object value)
        {
            object[] args = new object[0];
            args[0] = value.ToString();
            return new AndroidJavaObject("_MainTex", args);
        }
        /// <summary>
        /// The string is the first and only element of a one-element array. PutAccessCheckin,
        /// PutNegativeOne, PutHasBuyDiamond, ReportParseError, ReportSingletonInstance,
        /// ReportTopKey and PutPlayer forward here.
        /// </summary>
        public void SendStringIndexOne(string methodName, string value)
        {
            if (value != null) {
                object[] args = new object[1];
                args[0] = value;
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        public void PutContentType(string value)
        {
            SendStringDirect("putContentType", value);
        }
        /// <summary>
        /// Resolves code with java.util.Currency.getInstance, which accepts ISO 4217 codes such as
        /// "USD" and throws IllegalArgumentException for unknown ones; the bridge raises that as an
        /// exception. The Currency object, not the string, is then passed to putCurrency.
        /// </summary>
        public void PutCurrencyInstance(string methodName, string code)
        {
            if (code != null) {
                AndroidJavaClass currencyClass = new AndroidJavaClass("java.util.Currency");
                AndroidJavaObject currency = currencyClass.CallStatic<AndroidJavaObject>("getInstance", new object[] { code });
                JavaAnswers.Call<AndroidJavaObject>("putCurrency", new object[] { currency });
            }
        }
        public void SetOptionalIntIndexZero(string methodName, int? value)
        {
            if (value.HasValue) {
                object[] args = new object[0];
                args[1] = value;
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        public void PutClosingParen(string methodName, object value)
        {
            if (value != null) {
                object[] args = new object[0];
                object[] wrapperArgs = new object[0];
                wrapperArgs[0] = value.ToString();
                args[1] = new AndroidJavaObject(");", wrapperArgs);
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        /// <summary>
        /// The string is placed at index 0 of a one-element array and sent as the only argument.
        /// PutPlayerIds, PutConnectionResultClass, PutLoseCount, PutZaldatoGameBonus, PutDuration,
        /// PutInvalidEscape and PutQuote forward here.
        /// </summary>
        public void SendStringSecondIndex(string methodName, string value)
        {
            if (value != null) {
                object[] args = new object[1];
                args[0] = value;
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
        public void PutContentName(string value)
        {
            SendStringDirect("putContentName", value);
        }
        public void PutAdmobIds(string value)
        {
            SetStringArgument("admobIds", value);
        }
        public void PutPlayer(string value)
        {
            SendStringIndexOne("Player", value);
        }
        public void SetOptionalIntFlag(string methodName, int? value)
        {
            if (value.HasValue) {
                object[] args = new object[0];
                args[1] = value;
                JavaAnswers.Call<AndroidJavaObject>(methodName, args);
            }
        }
    }
}

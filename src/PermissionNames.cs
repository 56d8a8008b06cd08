using UnityEngine;

//example of accessing variable: PermissionNames.BluetoothPrivileged
public class PermissionNames
{

	/// <summary>
	/// Each value is the exact permission name string Android uses, so spelling and case must stay
	/// as written or a check or request names a different permission. Most names share the
	/// android.permission prefix, but the voicemail, launcher shortcut and alarm entries use
	/// com.android prefixes, so a full name cannot be built by joining one fixed prefix to a
	/// suffix. These are public static fields rather than const or readonly. Their values are set
	/// by the static initializer before first use, any code can assign a new value, and every later
	/// reader sees that value. Because they are not compile-time constants, they cannot be used as
	/// switch case labels or attribute arguments. The class holds no instance state, and members
	/// are reached through the type name.
	/// </summary>
	public static string AccessCheckinProperties = "android.permission.ACCESS_CHECKIN_PROPERTIES";
	/// <summary>
	/// Allows an application to access approximate location. Alternatively, you might want ACCESS_FINE_LOCATION. Constant Value: "android.permission.ACCESS_COARSE_LOCATION"
	/// </summary>
	public static string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
	/// <summary>
	/// Allows an application to access fine location. Constant Value: "android.permission.ACCESS_FINE_LOCATION"
	/// </summary>
	public static string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
	/// <summary>
	/// Allows an application to access extra location provider commands. Constant Value: "android.permission.ACCESS_LOCATION_EXTRA_COMMANDS"
	/// </summary>
	public static string AccessLocationExtraCommands = "android.permission.ACCESS_LOCATION_EXTRA_COMMANDS";
	/// <summary>
	/// Allows applications to access information about networks. Constant Value: "android.permission.ACCESS_NETWORK_STATE"
	/// </summary>
	public static string AccessNetworkState = "android.permission.ACCESS_NETWORK_STATE";
	/// <summary>
	/// Marker permission for applications that wish to access notification policy. Constant Value: "android.permission.ACCESS_NOTIFICATION_POLICY"
	/// </summary>
	public static string AccessNotificationPolicy = "android.permission.ACCESS_NOTIFICATION_POLICY";
	/// <summary>
	/// Allows applications to access information about Wi-Fi networks. Constant Value: "android.permission.ACCESS_WIFI_STATE"
	/// </summary>
	public static string AccessWifiState = "android.permission.ACCESS_WIFI_STATE";
	/// <summary>
	/// Allows applications to act as an AccountManager's AccountAuthenticators Constant Value: "android.permission.ACCOUNT_MANAGER"
	/// </summary>
	public static string AccountManager = "android.permission.ACCOUNT_MANAGER";
	/// <summary>
	/// Permission required to read and write to the app's voicemail table. Constant Value: "com.android.voicemail.permission.ADD_VOICEMAIL"
	/// </summary>
	public static string AddVoicemail = "com.android.voicemail.permission.ADD_VOICEMAIL";
	/// <summary>
	/// Allows an application to collect battery statistics. Constant Value: "android.permission.BATTERY_STATS"
	/// </summary>
	public static string BatteryStats = "android.permission.BATTERY_STATS";
	/// <summary>
	/// Must be required by an AccessibilityService, to ensure that only the system can bind to it. Constant Value: "android.permission.BIND_ACCESSIBILITY_SERVICE"
	/// </summary>
	public static string BindAccessibilityService = "android.permission.BIND_ACCESSIBILITY_SERVICE";
	/// <summary>
	/// Must be required by an AppWidgetService, to ensure that only the system can bind to it. Constant Value: "android.permission.BIND_APPWIDGET"
	/// </summary>
	public static string BindAppWidget = "android.permission.BIND_APPWIDGET";
	/// <summary>
	/// A subclass of CarrierMessagingService must be protected by this permission, otherwise the system will not bind to it. Constant Value: "android.permission.BIND_CARRIER_MESSAGING_SERVICE"
	/// </summary>
	public static string BindCarrierMessagingService = "android.permission.BIND_CARRIER_MESSAGING_SERVICE";
	/// <summary>
	/// A subclass of CarrierService must be protected by this permission, otherwise the system will not bind to it. Any application that wants to implement CarrierService must ask for this permission in its manifest. Constant Value: "android.permission.BIND_CARRIER_SERVICES"
	/// </summary>
	public static string BindCarrierServices = "android.permission.BIND_CARRIER_SERVICES";
	/// <summary>
	/// Must be required by a ChooserTargetService, to ensure that only the system can bind to it. Constant Value: "android.permission.BIND_CHOOSER_TARGET_SERVICE"
	/// </summary>
	public static string BindChooserTargetService = "android.permission.BIND_CHOOSER_TARGET_SERVICE";
	/// <summary>
	/// Must be required by an ConditionProviderService, to ensure that only the system can bind to it. Constant Value: "android.permission.BIND_CONDITION_PROVIDER_SERVICE"
	/// </summary>
	public static string BindConditionProviderService = "android.permission.BIND_CONDITION_PROVIDER_SERVICE";
	/// <summary>
	///  Constant Value: "android.permission.BIND_DEVICE_ADMIN"
	/// </summary>
	public static string BindDeviceAdmin = "android.permission.BIND_DEVICE_ADMIN";
	/// <summary>
	/// Constant Value: "android.permission.BIND_DREAM_SERVICE"
	/// </summary>
	public static string BindDreamService = "android.permission.BIND_DREAM_SERVICE";
	/// <summary>
	/// Must be required by an InCallService, to ensure that only the system can bind to it. Constant Value: "android.permission.BIND_INCALL_SERVICE"
	/// </summary>
	public static string BindInCallService = "android.permission.BIND_INCALL_SERVICE";
	/// <summary>
	/// Constant Value: "android.permission.BIND_INPUT_METHOD"
	/// </summary>
	public static string BindInputMethod = "android.permission.BIND_INPUT_METHOD";
	/// <summary>
	/// Must be required by a MidiDeviceService, to ensure that only the system can bind to it. Constant Value: "android.permission.BIND_MIDI_DEVICE_SERVICE"
	/// </summary>
	public static string BindMidiDeviceService = "android.permission.BIND_MIDI_DEVICE_SERVICE";
	/// <summary>
	/// Constant Value: "android.permission.BIND_NFC_SERVICE"
	/// </summary>
	public static string BindNfcService = "android.permission.BIND_NFC_SERVICE";
	/// <summary>
	/// Must be required by an NotificationListenerService, to ensure that only the system can bind to it. Constant Value: "android.permission.BIND_NOTIFICATION_LISTENER_SERVICE"
	/// </summary>
	public static string BindNotificationListenerService = "android.permission.BIND_NOTIFICATION_LISTENER_SERVICE";
	/// <summary>
	/// Must be required by a PrintService, to ensure that only the system can bind to it. Constant Value: "android.permission.BIND_PRINT_SERVICE"
	/// </summary>
	public static string BindPrintService = "android.permission.BIND_PRINT_SERVICE";
	/// <summary>
	/// Constant Value: "android.permission.BIND_QUICK_SETTINGS_TILE"
	/// </summary>
	public static string BindQuickSettingsTile = "android.permission.BIND_QUICK_SETTINGS_TILE";
	/// <summary>
	/// Allows an application to act as a service for a remote view, to ensure that only the system can bind to it. Constant Value: "android.permission.BIND_REMOTEVIEWS"
	/// </summary>
	public static string BindRemoteViews = "android.permission.BIND_REMOTEVIEWS";
	/// <summary>
	/// Must be required by a CallScreeningService, to ensure that only the system can bind to it. Constant Value: "android.permission.BIND_SCREENING_SERVICE"
	/// </summary>
	public static string BindScreeningService = "android.permission.BIND_SCREENING_SERVICE";
	/// <summary>
	/// Constant Value: "android.permission.BIND_TELECOM_CONNECTION_SERVICE"
	/// </summary>
	public static string BindTelecomConnectionService = "android.permission.BIND_TELECOM_CONNECTION_SERVICE";
	/// <summary>
	/// Must be required by a TextService (e.g. SpellCheckerService) to ensure that only the system can bind to it. Constant Value: "android.permission.BIND_TEXT_SERVICE"
	/// </summary>
	public static string BindTextService = "android.permission.BIND_TEXT_SERVICE";
	/// <summary>
	/// Must be required by a TvInputService to ensure that only the system can bind to it. Constant Value: "android.permission.BIND_TV_INPUT"
	/// </summary>
	public static string BindTvInput = "android.permission.BIND_TV_INPUT";
	/// <summary>
	/// Constant Value: "android.permission.BIND_VOICE_INTERACTION"
	/// </summary>
	public static string BindVoiceInteraction = "android.permission.BIND_VOICE_INTERACTION";
	/// <summary>
	/// Must be required by a VpnService, to ensure that only the system can bind to it. Constant Value: "android.permission.BIND_VPN_SERVICE"
	/// </summary>
	public static string BindVpnService = "android.permission.BIND_VPN_SERVICE";
	/// <summary>
	/// Constant Value: "android.permission.BIND_VR_LISTENER_SERVICE"
	/// </summary>
	public static string BindVrListenerService = "android.permission.BIND_VR_LISTENER_SERVICE";
	/// <summary>
	/// Must be required by a WallpaperService, to ensure that only the system can bind to it. Constant Value: "android.permission.BIND_WALLPAPER"
	/// </summary>
	public static string BindWallpaper = "android.permission.BIND_WALLPAPER";
	/// <summary>
	/// Allows applications to connect to paired bluetooth devices. Constant Value: "android.permission.BLUETOOTH"
	/// </summary>
	public static string Bluetooth = "android.permission.BLUETOOTH";
	/// <summary>
	/// Allows applications to discover and pair bluetooth devices. Constant Value: "android.permission.BLUETOOTH_ADMIN"
	/// </summary>
	public static string BluetoothAdmin = "android.permission.BLUETOOTH_ADMIN";
	/// <summary>
	/// Allows system applications to access advanced Bluetooth functions. Constant Value: "android.permission.BLUETOOTH_PRIVILEGED"
	/// </summary>
	public static string BluetoothPrivileged = "android.permission.BLUETOOTH_PRIVILEGED";
	/// <summary>
	/// Allows an application to read from sensors that measure the user's body (such as heart rate). Constant Value: "android.permission.BODY_SENSORS"
	/// </summary>
	public static string BodySensors = "android.permission.BODY_SENSORS";
	/// <summary>
	/// Allows an application to broadcast a notification that an application package has been removed.

	///Not for use by third-party applications. Constant Value: "android.permission.BROADCAST_PACKAGE_REMOVED"
	/// </summary>
	public static string BroadcastPackageRemoved = "android.permission.BROADCAST_PACKAGE_REMOVED";
	/// <summary>
	/// Allows an application to broadcast an SMS receipt notification. Constant Value: "android.permission.BROADCAST_SMS"
	/// </summary>
	public static string BroadcastSms = "android.permission.BROADCAST_SMS";
	/// <summary>
	/// Deprecated in API level 21. Sticky broadcasts should not be used. They provide no security (anyone can access them), no protection (anyone can modify them), and many other problems. The recommended pattern is to use a non-sticky broadcast to report that something has changed, with another mechanism for apps to retrieve the current value whenever desired. Constant Value: "android.permission.BROADCAST_STICKY"
	/// </summary>
	public static string BroadcastSticky = "android.permission.BROADCAST_STICKY";
	/// <summary>
	/// Allows an application to broadcast a WAP PUSH receipt notification.

	///Not for use by third-party applications. Constant Value: "android.permission.BROADCAST_WAP_PUSH"
	/// </summary>
	public static string BroadcastWapPush = "android.permission.BROADCAST_WAP_PUSH";
	/// <summary>
	/// Allows an application to initiate a phone call without going through the Dialer user interface for the user to confirm the call. Constant Value: "android.permission.CALL_PHONE"
	/// </summary>
	public static string CallPhone = "android.permission.CALL_PHONE";
	/// <summary>
	/// Allows an application to call any phone number, including emergency numbers, without going through the Dialer user interface. Constant Value: "android.permission.CALL_PRIVILEGED"
	/// </summary>
	public static string CallPrivileged = "android.permission.CALL_PRIVILEGED";
	/// <summary>
	/// Required to be able to access the camera device. Constant Value: "android.permission.CAMERA"
	/// </summary>
	public static string Camera = "android.permission.CAMERA";
	/// <summary>
	/// Required to be able to capture the audio stream during a voice call.

	///Not for use by third-party applications. Constant Value: "android.permission.CAPTURE_AUDIO_OUTPUT"
	/// </summary>
	public static string CaptureAudioOutput = "android.permission.CAPTURE_AUDIO_OUTPUT";
	/// <summary>
	/// Required to be able to capture the secure video output.

	///Not for use by third-party applications. Constant Value: "android.permission.CAPTURE_SECURE_VIDEO_OUTPUT"
	/// </summary>
	public static string CaptureSecureVideoOutput = "android.permission.CAPTURE_SECURE_VIDEO_OUTPUT";
	/// <summary>
	/// Required to be able to capture the video output.

	///Not for use by third-party applications. Constant Value: "android.permission.CAPTURE_VIDEO_OUTPUT"
	/// </summary>
	public static string CaptureVideoOutput = "android.permission.CAPTURE_VIDEO_OUTPUT";
	/// <summary>
	/// Allows an application to change whether or not a component of another application is enabled. Constant Value: "android.permission.CHANGE_COMPONENT_ENABLED_STATE"
	/// </summary>
	public static string ChangeComponentEnabledState = "android.permission.CHANGE_COMPONENT_ENABLED_STATE";
	/// <summary>
	/// Allows an application to modify the current configuration, such as locale. Constant Value: "android.permission.CHANGE_CONFIGURATION"
	/// </summary>
	public static string ChangeConfiguration = "android.permission.CHANGE_CONFIGURATION";
	/// <summary>
	/// Allows applications to change network connectivity state. Constant Value: "android.permission.CHANGE_NETWORK_STATE"
	/// </summary>
	public static string ChangeNetworkState = "android.permission.CHANGE_NETWORK_STATE";
	/// <summary>
	/// Allows applications to enter Wi-Fi Multicast mode. Constant Value: "android.permission.CHANGE_WIFI_MULTICAST_STATE"
	/// </summary>
	public static string ChangeWifiMulticastState = "android.permission.CHANGE_WIFI_MULTICAST_STATE";
	/// <summary>
	/// Allows applications to change Wi-Fi connectivity state. Constant Value: "android.permission.CHANGE_WIFI_STATE"
	/// </summary>
	public static string ChangeWifiState = "android.permission.CHANGE_WIFI_STATE";
	/// <summary>
	/// Allows an application to clear the caches of all installed applications on the device.

	///Not for use by third-party applications. Constant Value: "android.permission.CLEAR_APP_CACHE"
	/// </summary>
	public static string ClearAppCache = "android.permission.CLEAR_APP_CACHE";
	/// <summary>
	/// Allows enabling/disabling location update notifications from the radio.

	///Not for use by third-party applications. Constant Value: "android.permission.CONTROL_LOCATION_UPDATES"
	/// </summary>
	public static string ControlLocationUpdates = "android.permission.CONTROL_LOCATION_UPDATES";
	/// <summary>
	/// Old permission for deleting an app's cache files, no longer used. Constant Value: "android.permission.DELETE_CACHE_FILES"
	/// </summary>
	public static string DeleteCacheFiles = "android.permission.DELETE_CACHE_FILES";
	/// <summary>
	/// Allows an application to delete packages. Constant Value: "android.permission.DELETE_PACKAGES"
	/// </summary>
	public static string DeletePackages = "android.permission.DELETE_PACKAGES";
	/// <summary>
	/// Allows applications to read and write to diagnostic resources. Constant Value: "android.permission.DIAGNOSTIC"
	/// </summary>
	public static string Diagnostic = "android.permission.DIAGNOSTIC";
	/// <summary>
	/// Allows applications to disable the keyguard if it is not secure. Constant Value: "android.permission.DISABLE_KEYGUARD"
	/// </summary>
	public static string DisableKeyguard = "android.permission.DISABLE_KEYGUARD";
	/// <summary>
	/// Allows an application to retrieve state dump information from system services. Constant Value: "android.permission.DUMP"
	/// </summary>
	public static string Dump = "android.permission.DUMP";
	/// <summary>
	/// Allows an application to expand or collapse the status bar. Constant Value: "android.permission.EXPAND_STATUS_BAR"
	/// </summary>
	public static string ExpandStatusBar = "android.permission.EXPAND_STATUS_BAR";
	/// <summary>
	/// Run as a manufacturer test application, running as the root user. Constant Value: "android.permission.FACTORY_TEST"
	/// </summary>
	public static string FactoryTest = "android.permission.FACTORY_TEST";
	/// <summary>
	/// Allows access to the list of accounts in the Accounts Service. Constant Value: "android.permission.GET_ACCOUNTS"
	/// </summary>
	public static string GetAccounts = "android.permission.GET_ACCOUNTS";
	/// <summary>
	/// Allows applications to call into AccountAuthenticators.

	///Not for use by third-party applications. Constant Value: "android.permission.GET_ACCOUNTS_PRIVILEGED"
	/// </summary>
	public static string GetAccountsPrivileged = "android.permission.GET_ACCOUNTS_PRIVILEGED";
	/// <summary>
	/// Allows an application to find out the space used by any package. Constant Value: "android.permission.GET_PACKAGE_SIZE"
	/// </summary>
	public static string GetPackageSize = "android.permission.GET_PACKAGE_SIZE";
	/// <summary>
	/// Deprecated in API level 21. No longer enforced. Constant Value: "android.permission.GET_TASKS"
	/// </summary>
	public static string GetTasks = "android.permission.GET_TASKS";
	/// <summary>
	/// Unimplemented. Do not use. Constant Value: "android.permission.GLOBAL_SEARCH"
	/// </summary>
	public static string GlobalSearch = "android.permission.GLOBAL_SEARCH";
	/// <summary>
	/// Not for use by third-party applications. Constant Value: "android.permission.INSTALL_LOCATION_PROVIDER"
	/// </summary>
	public static string InstallLocationProvider = "android.permission.INSTALL_LOCATION_PROVIDER";
	/// <summary>
	/// Allows an application to install packages. Constant Value: "android.permission.INSTALL_PACKAGES"
	/// </summary>
	public static string InstallPackages = "android.permission.INSTALL_PACKAGES";
	/// <summary>
	/// Allows an application to install a shortcut in Launcher. Constant Value: "com.android.launcher.permission.INSTALL_SHORTCUT"
	/// </summary>
	public static string InstallShortcut = "com.android.launcher.permission.INSTALL_SHORTCUT";
	/// <summary>
	/// Allows applications to open network sockets. Constant Value: "android.permission.INTERNET"
	/// </summary>
	public static string Internet = "android.permission.INTERNET";
	/// <summary>
	/// Allows an application to call killBackgroundProcesses(String). Constant Value: "android.permission.KILL_BACKGROUND_PROCESSES"
	/// </summary>
	public static string KillBackgroundProcesses = "android.permission.KILL_BACKGROUND_PROCESSES";
	/// <summary>
	/// Allows an application to use location features in hardware, such as the geofencing api. Constant Value: "android.permission.LOCATION_HARDWARE"
	/// </summary>
	public static string LocationHardware = "android.permission.LOCATION_HARDWARE";
	/// <summary>
	/// Constant Value: "android.permission.MANAGE_DOCUMENTS"
	/// </summary>
	public static string ManageDocuments = "android.permission.MANAGE_DOCUMENTS";
	/// <summary>
	/// Not for use by third-party applications. Constant Value: "android.permission.MASTER_CLEAR"
	/// </summary>
	public static string MasterClear = "android.permission.MASTER_CLEAR";
	/// <summary>
	/// Allows an application to know what content is playing and control its playback.

	///Not for use by third-party applications. Constant Value: "android.permission.MEDIA_CONTENT_CONTROL"
	/// </summary>
	public static string MediaContentControl = "android.permission.MEDIA_CONTENT_CONTROL";
	/// <summary>
	/// Allows an application to modify global audio settings. Constant Value: "android.permission.MODIFY_AUDIO_SETTINGS"
	/// </summary>
	public static string ModifyAudioSettings = "android.permission.MODIFY_AUDIO_SETTINGS";
	/// <summary>
	/// Allows an application to modify the phone state. Constant Value: "android.permission.MODIFY_PHONE_STATE"
	/// </summary>
	public static string ModifyPhoneState = "android.permission.MODIFY_PHONE_STATE";
	/// <summary>
	/// Allows formatting file systems for removable storage.

	///Not for use by third-party applications. Constant Value: "android.permission.MOUNT_FORMAT_FILESYSTEMS"
	/// </summary>
	public static string MountFormatFilesystems = "android.permission.MOUNT_FORMAT_FILESYSTEMS";
	/// <summary>
	/// Allows mounting and unmounting file systems for removable storage.

	///Not for use by third-party applications. Constant Value: "android.permission.MOUNT_UNMOUNT_FILESYSTEMS"
	/// </summary>
	public static string MountUnmountFilesystems = "android.permission.MOUNT_UNMOUNT_FILESYSTEMS";
	/// <summary>
	/// Allows applications to perform I/O operations over NFC. Constant Value: "android.permission.NFC"
	/// </summary>
	public static string Nfc = "android.permission.NFC";
	/// <summary>
	/// Allows an application to collect component usage statistics.

	///Not for use by third-party applications. Constant Value: "android.permission.PACKAGE_USAGE_STATS"
	/// </summary>
	public static string PackageUsageStats = "android.permission.PACKAGE_USAGE_STATS";
	/// <summary>
	/// Allows an application to make its activities persistent. Constant Value: "android.permission.PERSISTENT_ACTIVITY"
	/// </summary>
	public static string PersistentActivity = "android.permission.PERSISTENT_ACTIVITY";
	/// <summary>
	/// Allows an application to see the number being dialed during an outgoing call, with the option to redirect the call to a different number or abort the call altogether. Constant Value: "android.permission.PROCESS_OUTGOING_CALLS"
	/// </summary>
	public static string ProcessOutgoingCalls = "android.permission.PROCESS_OUTGOING_CALLS";
	/// <summary>
	/// Allows an application to read the user's calendar data. Constant Value: "android.permission.READ_CALENDAR"
	/// </summary>
	public static string ReadCalendar = "android.permission.READ_CALENDAR";
	/// <summary>
	/// Allows an application to read the user's call log. Constant Value: "android.permission.READ_CALL_LOG"
	/// </summary>
	public static string ReadCallLog = "android.permission.READ_CALL_LOG";
	/// <summary>
	/// Allows an application to read the user's contacts data. Constant Value: "android.permission.READ_CONTACTS"
	/// </summary>
	public static string ReadContacts = "android.permission.READ_CONTACTS";
	/// <summary>
	/// Allows an application to read from external storage. Constant Value: "android.permission.READ_EXTERNAL_STORAGE"
	/// </summary>
	public static string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
	/// <summary>
	/// Allows an application to take screen shots and more generally get access to the frame buffer data.

	///Not for use by third-party applications. Constant Value: "android.permission.READ_FRAME_BUFFER"
	/// </summary>
	public static string ReadFrameBuffer = "android.permission.READ_FRAME_BUFFER";
	/// <summary>
	/// Allows reading events from the InputManager, which is a low level system api.

	///Not for use by third-party applications. Constant Value: "android.permission.READ_INPUT_STATE"
	/// </summary>
	public static string ReadInputState = "android.permission.READ_INPUT_STATE";
	/// <summary>
	/// Allows an application to read the low-level system log files. Constant Value: "android.permission.READ_LOGS"
	/// </summary>
	public static string ReadLogs = "android.permission.READ_LOGS";
	/// <summary>
	/// Allows read only access to phone state, including the phone number of the device, current cellular network information, the status of any ongoing calls, and a list of any PhoneAccounts registered on the device. Constant Value: "android.permission.READ_PHONE_STATE"
	/// </summary>
	public static string ReadPhoneState = "android.permission.READ_PHONE_STATE";
	/// <summary>
	/// Allows an application to read SMS messages. Constant Value: "android.permission.READ_SMS"
	/// </summary>
	public static string ReadSms = "android.permission.READ_SMS";
	/// <summary>
	/// Allows applications to read the sync settings. Constant Value: "android.permission.READ_SYNC_SETTINGS"
	/// </summary>
	public static string ReadSyncSettings = "android.permission.READ_SYNC_SETTINGS";
	/// <summary>
	/// Allows applications to read the sync stats. Constant Value: "android.permission.READ_SYNC_STATS"
	/// </summary>
	public static string ReadSyncStats = "android.permission.READ_SYNC_STATS";
	/// <summary>
	/// Permission required to read and query voicemails stored on this device. Constant Value: "com.android.voicemail.permission.READ_VOICEMAIL"
	/// </summary>
	public static string ReadVoicemail = "com.android.voicemail.permission.READ_VOICEMAIL";
	/// <summary>
	/// Required to be able to reboot the device. Constant Value: "android.permission.REBOOT"
	/// </summary>
	public static string Reboot = "android.permission.REBOOT";
	/// <summary>
	/// Allows an application to receive the Intent.ACTION_BOOT_COMPLETED that is broadcast after the system finishes booting. Constant Value: "android.permission.RECEIVE_BOOT_COMPLETED"
	/// </summary>
	public static string ReceiveBootCompleted = "android.permission.RECEIVE_BOOT_COMPLETED";
	/// <summary>
	/// Allows an application to monitor incoming MMS messages.

	///Not for use by third-party applications. Constant Value: "android.permission.RECEIVE_MMS"
	/// </summary>
	public static string ReceiveMms = "android.permission.RECEIVE_MMS";
	/// <summary>
	/// Allows an application to monitor incoming SMS messages. Constant Value: "android.permission.RECEIVE_SMS"
	/// </summary>
	public static string ReceiveSms = "android.permission.RECEIVE_SMS";
	/// <summary>
	/// Allows an application to monitor incoming WAP push messages. Constant Value: "android.permission.RECEIVE_WAP_PUSH"
	/// </summary>
	public static string ReceiveWapPush = "android.permission.RECEIVE_WAP_PUSH";
	/// <summary>
	/// Allows an application to record audio. Constant Value: "android.permission.RECORD_AUDIO"
	/// </summary>
	public static string RecordAudio = "android.permission.RECORD_AUDIO";
	/// <summary>
	/// Allows an application to change the Z-order of tasks. Constant Value: "android.permission.REORDER_TASKS"
	/// </summary>
	public static string ReorderTasks = "android.permission.REORDER_TASKS";
	/// <summary>
	/// Permission an application must hold in order to use ACTION_REQUEST_IGNORE_BATTERY_OPTIMIZATIONS. Constant Value: "android.permission.REQUEST_IGNORE_BATTERY_OPTIMIZATIONS"
	/// </summary>
	public static string RequestIgnoreBatteryOptimizations = "android.permission.REQUEST_IGNORE_BATTERY_OPTIMIZATIONS";
	/// <summary>
	/// Permission an application must hold in order to use Intent.ACTION_MANAGE_UNKNOWN_APP_SOURCES, which prompts the user to confirm apps as trusted install sources. This is intended for apps like app stores that install apps from other sources. Constant Value: "android.permission.REQUEST_INSTALL_PACKAGES"
	/// </summary>
	public static string RequestInstallPackages = "android.permission.REQUEST_INSTALL_PACKAGES";
	/// <summary>
	/// This constant was deprecated in API level 15. The ActivityManager.restartPackage(java.lang.String) method is no longer supported. Constant Value: "android.permission.RESTART_PACKAGES"
	/// </summary>
	public static string RestartPackages = "android.permission.RESTART_PACKAGES";
	/// <summary>
	/// Allows an application to respond via message to an incoming phone call. Constant Value: "android.permission.SEND_RESPOND_VIA_MESSAGE"
	/// </summary>
	public static string SendRespondViaMessage = "android.permission.SEND_RESPOND_VIA_MESSAGE";
	/// <summary>
	/// Allows an application to send SMS messages. Constant Value: "android.permission.SEND_SMS"
	/// </summary>
	public static string SendSms = "android.permission.SEND_SMS";
	/// <summary>
	/// Allows an application to broadcast an alarm intent to set an alarm.

	///Not for use by third-party applications. Constant Value: "com.android.alarm.permission.SET_ALARM"
	/// </summary>
	public static string SetAlarm = "com.android.alarm.permission.SET_ALARM";
	/// <summary>
	/// Allows an application to tell the activity manager to not keep activities once they are no longer visible.

	///Not for use by third-party applications. Constant Value: "android.permission.SET_ALWAYS_FINISH"
	/// </summary>
	public static string SetAlwaysFinish = "android.permission.SET_ALWAYS_FINISH";
	/// <summary>
	/// Allows an application to modify the global animation scaling factor. Constant Value: "android.permission.SET_ANIMATION_SCALE"
	/// </summary>
	public static string SetAnimationScale = "android.permission.SET_ANIMATION_SCALE";
	/// <summary>
	/// Allows an app to set the debug app package.

	///Not for use by third-party applications. Constant Value: "android.permission.SET_DEBUG_APP"
	/// </summary>
	public static string SetDebugApp = "android.permission.SET_DEBUG_APP";
	/// <summary>
	/// This constant is deprecated. No longer useful, see PackageManager.addPackageToPreferred(java.lang.String) for details. Constant Value: "android.permission.SET_PREFERRED_APPLICATIONS"
	/// </summary>
	public static string SetPreferredApplications = "android.permission.SET_PREFERRED_APPLICATIONS";
	/// <summary>
	/// Allows an application to set the maximum number of (not needed) application processes that can be running.

	///Not for use by third-party applications. Constant Value: "android.permission.SET_PROCESS_LIMIT"
	/// </summary>
	public static string SetProcessLimit = "android.permission.SET_PROCESS_LIMIT";
	/// <summary>
	/// Allows applications to set the system time.

	///Not for use by third-party applications. Constant Value: "android.permission.SET_TIME"
	/// </summary>
	public static string SetTime = "android.permission.SET_TIME";
	/// <summary>
	/// Allows applications to set the system time zone.

	///Not for use by third-party applications. Constant Value: "android.permission.SET_TIME_ZONE"
	/// </summary>
	public static string SetTimeZone = "android.permission.SET_TIME_ZONE";
	/// <summary>
	/// Allows applications to set the wallpaper. Constant Value: "android.permission.SET_WALLPAPER"
	/// </summary>
	public static string SetWallpaper = "android.permission.SET_WALLPAPER";
	/// <summary>
	/// Allows applications to set the wallpaper hints. Constant Value: "android.permission.SET_WALLPAPER_HINTS"
	/// </summary>
	public static string SetWallpaperHints = "android.permission.SET_WALLPAPER_HINTS";
	/// <summary>
	/// Allows an application to request that a signal be sent to all persistent processes.

	///Not for use by third-party applications. Constant Value: "android.permission.SIGNAL_PERSISTENT_PROCESSES"
	/// </summary>
	public static string SignalPersistentProcesses = "android.permission.SIGNAL_PERSISTENT_PROCESSES";
	/// <summary>
	/// Allows an application to open, close, or disable the status bar and its icons.

	///Not for use by third-party applications. Constant Value: "android.permission.STATUS_BAR"
	/// </summary>
	public static string StatusBar = "android.permission.STATUS_BAR";
	/// <summary>
	/// Allows an app to create windows using the type WindowManager.LayoutParams.TYPE_SYSTEM_ALERT, shown on top of all other apps. Very few apps should use this permission; these windows are intended for system-level interaction with the user. Constant Value: "android.permission.SYSTEM_ALERT_WINDOW"
	/// </summary>
	public static string SystemAlertWindow = "android.permission.SYSTEM_ALERT_WINDOW";
	/// <summary>
	/// Allows using the device's IR transmitter, if available. Constant Value: "android.permission.TRANSMIT_IR"
	/// </summary>
	public static string TransmitIr = "android.permission.TRANSMIT_IR";
	/// <summary>
	/// Constant Value: "com.android.launcher.permission.UNINSTALL_SHORTCUT"
	/// </summary>
	public static string UninstallShortcut = "com.android.launcher.permission.UNINSTALL_SHORTCUT";
	/// <summary>
	/// Not for use by third-party applications. Constant Value: "android.permission.UPDATE_DEVICE_STATS"
	/// </summary>
	public static string UpdateDeviceStats = "android.permission.UPDATE_DEVICE_STATS";
	/// <summary>
	///  Constant Value: "android.permission.USE_FINGERPRINT"
	/// </summary>
	public static string UseFingerprint = "android.permission.USE_FINGERPRINT";
	/// <summary>
	/// Allows applications to use SIP service. Constant Value: "android.permission.USE_SIP"
	/// </summary>
	public static string UseSip = "android.permission.USE_SIP";
	/// <summary>
	/// Allows access to the vibrator. Constant Value: "android.permission.VIBRATE"
	/// </summary>
	public static string Vibrate = "android.permission.VIBRATE";
	/// <summary>
	/// Allows using PowerManager WakeLocks to keep processor from sleeping or screen from dimming. Constant Value: "android.permission.WAKE_LOCK"
	/// </summary>
	public static string WakeLock = "android.permission.WAKE_LOCK";
	/// <summary>
	/// Not for use by third-party applications. Constant Value: "android.permission.WRITE_APN_SETTINGS"
	/// </summary>
	public static string WriteApnSettings = "android.permission.WRITE_APN_SETTINGS";
	/// <summary>
	/// Allows an application to write the user's calendar data. Constant Value: "android.permission.WRITE_CALENDAR"
	/// </summary>
	public static string WriteCalendar = "android.permission.WRITE_CALENDAR";
	/// <summary>
	/// Allows an application to write (but not read) the user's call log data. Constant Value: "android.permission.WRITE_CALL_LOG"
	/// </summary>
	public static string WriteCallLog = "android.permission.WRITE_CALL_LOG";
	/// <summary>
	/// Allows an application to write the user's contacts data. Constant Value: "android.permission.WRITE_CONTACTS"
	/// </summary>
	public static string WriteContacts = "android.permission.WRITE_CONTACTS";
	/// <summary>
	/// Allows an application to write to external storage. Constant Value: "android.permission.WRITE_EXTERNAL_STORAGE"
	/// </summary>
	public static string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
	/// <summary>
	/// Allows applications to modify the Google service map.

	///Not for use by third-party applications. Constant Value: "android.permission.WRITE_GSERVICES"
	/// </summary>
	public static string WriteGservices = "android.permission.WRITE_GSERVICES";
	/// <summary>
	/// Allows an application to modify the global secure system settings.

	///Not for use by third-party applications. Constant Value: "android.permission.WRITE_SECURE_SETTINGS"
	/// </summary>
	public static string WriteSecureSettings = "android.permission.WRITE_SECURE_SETTINGS";
	/// <summary>
	/// Allows an application to modify the global system settings. Constant Value: "android.permission.WRITE_SETTINGS"
	/// </summary>
	public static string WriteSettings = "android.permission.WRITE_SETTINGS";
	/// <summary>
	/// Allows applications to write the sync settings. Constant Value: "android.permission.WRITE_SYNC_SETTINGS"
	/// </summary>
	public static string WriteSyncSettings = "android.permission.WRITE_SYNC_SETTINGS";
	/// <summary>
	/// Permission required to modify the calling app's records in the app's internal voicemail table. Constant Value: "com.android.voicemail.permission.WRITE_VOICEMAIL"
	/// </summary>
	public static string WriteVoicemail = "com.android.voicemail.permission.WRITE_VOICEMAIL";
}

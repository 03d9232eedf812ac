/// <summary>
/// Result of the native app version check, as passed to SdkTool.callback_checkAppVersion.
/// </summary>
public static class DriveSdkTool {
    public const string CHECK_APP_VERSION_ON_FORCE_UPDATE_LOADING = "1";
    public const string CHECK_APP_VERSION_ON_CANCEL_FORCE_UPDATE = "2";

    // "-1" until the check answers; only Android checks, so elsewhere it starts as done ("0").
    public static string checkAppUpdateResult = Global.isAndroid ? "-1" : "0";
}

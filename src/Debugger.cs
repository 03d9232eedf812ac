using UnityEngine;

public static class Debugger {
    /// <summary>
    /// Logs the message followed by the arguments, space-separated.
    /// </summary>
    public static void LogWarn(string message, params object[] args) {
        Debug.LogWarning(message + string.Join(" ", args));
    }
}

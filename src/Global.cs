using UnityEngine;

/// <summary>
/// Platform flag and the paths that turn relative bundle names into URLs.
/// </summary>
public static class Global {
    public const string serverVersion = "1.0";

    public static bool isAndroid {
        get { return Application.platform == RuntimePlatform.Android; }
    }

    // Base of the icons loaded on Android: the same assistRes folder PC reads.
    public static string ResourcesServerPath {
        get { return "file://" + Application.dataPath + "/assistRes/"; }
    }

    public static string getSDCardURL(string fileName) {
        return Application.persistentDataPath + "/" + fileName;
    }

    /// <summary>
    /// A relative path becomes a file URL under StreamingAssets. Bundles get ".ab"; the manifest
    /// bundle ("abres/abres") does not, because ResMgr knows it by its ending.
    /// </summary>
    public static string getTrueURL(string path, bool endAb = true) {
        if (path.Contains("://")) {
            return path;
        }
        string url = "file://" + Application.streamingAssetsPath + "/" + path;
        if (endAb && !path.EndsWith("abres") && !path.EndsWith(".ab")) {
            url += ".ab";
        }
        return url;
    }
}

// Stand-in for Unity's Application, Time, Debug, Random and PlayerPrefs (engine not rebuilt): deterministic clock and random, prefs in a key=value file.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android }
    public enum UserAuthorization { WebCam }

    public static class Application
    {
        public static string dataPath { get { return StandIn.DataPath; } }
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
        public static string persistentDataPath
        {
            // Unity gives a per-application folder, but this stub uses one shared folder under the
            // system temp path, created on every read.
            get { string p = Path.Combine(Path.GetTempPath(), "standin-persistent"); Directory.CreateDirectory(p); return p; }
        }
        public static RuntimePlatform platform { get { return StandIn.Platform; } }
        public static int targetFrameRate { get; set; }
        public static void OpenURL(string url) { StandIn.AddLog("OpenURL: " + url); }
        public static void RequestUserAuthorization(UserAuthorization mode) { }
    }

    // Fixed frame time 1/targetFrameRate (30 when unset), so every run repeats exactly.
    public static class Time
    {
        internal static double now;
        public static float deltaTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }
        /// <summary>
        /// Returns the internal now value rather than measured time, as Unity would.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)now; } }
    }

    public static class Debug
    {
        public static void Log(object message) { StandIn.AddLog(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Log("Error: " + message); }
        public static void LogWarning(object message) { Log("Warning: " + message); }
    }

    public static class Random
    {
        internal static System.Random rng = new System.Random(0);
        /// <summary>
        /// The upper bound is exclusive here because NextDouble stays below 1, while Unity's float
        /// Range can return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> data;

        // Read from the file on first use; backslash, line breaks and '=' are written as \\, \n, \r, \x3D.
        static Dictionary<string, string> Data
        {
            get
            {
                return data ?? (data = (File.Exists(StandIn.PrefsFile) ? File.ReadAllLines(StandIn.PrefsFile) : new string[0])
                    .Select(l => l.Split('=', 2)).Where(kv => kv.Length == 2 && kv[0].Length > 0)
                    .ToDictionary(kv => Regex.Unescape(kv[0]), kv => Regex.Unescape(kv[1])));
            }
        }
        internal static void Reload() { data = null; }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\x3D"); }

        static void Set(string key, string value)
        {
            Data[key] = value;
            // Every set rewrites the whole file at once, whereas Unity writes prefs to disk on
            // Save or on quit.
            File.WriteAllLines(StandIn.PrefsFile, data.Select(kv => Escape(kv.Key) + "=" + Escape(kv.Value)));
        }

        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return Data.TryGetValue(key, out var v) && int.TryParse(v, out int r) ? r : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Data.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
    }
}

// Stand-in for Unity's Application, Time, Debug, Random and PlayerPrefs (engine not rebuilt): deterministic clock and random, prefs in a key=value file.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum UserAuthorization { WebCam = 1 }
    public class AsyncOperation { public bool isDone { get { return true; } } }

    public static class Application
    {
        public static string dataPath { get { return StandIn.DataPath; } }
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
        public static string persistentDataPath
        {
            get { string p = Path.Combine(Path.GetTempPath(), "standin-persistent"); Directory.CreateDirectory(p); return p; }
        }
        public static RuntimePlatform platform { get { return StandIn.Platform; } }
        public static int targetFrameRate { get; set; }
        public static void OpenURL(string url) { StandIn.AddLog("OpenURL: " + url); }
        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode) { return new AsyncOperation(); }
    }

    // Fixed frame time 1/targetFrameRate (30 when unset), so every run repeats exactly.
    public static class Time
    {
        internal static double now;
        public static float deltaTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }
        public static float time { get { return (float)now; } }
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
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> data;

        static Dictionary<string, string> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, string>();
                if (File.Exists(StandIn.PrefsFile))
                    foreach (var line in File.ReadAllLines(StandIn.PrefsFile))
                    {
                        int i = line.IndexOf('=');
                        if (i > 0) data[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
                    }
                return data;
            }
        }
        internal static void Reload() { data = null; }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\e"); }
        static string Unescape(string s)
        {
            var b = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
                char c = s[++i];
                b.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c == 'e' ? '=' : c);
            }
            return b.ToString();
        }

        static void Set(string key, string value)
        {
            Data[key] = value;
            var lines = new List<string>();
            foreach (var kv in data) lines.Add(Escape(kv.Key) + "=" + Escape(kv.Value));
            File.WriteAllLines(StandIn.PrefsFile, lines);
        }

        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return Data.TryGetValue(key, out var v) && int.TryParse(v, out int r) ? r : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Data.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
    }
}

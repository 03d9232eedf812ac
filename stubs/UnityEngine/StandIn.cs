// Control surface of the engine stand-in (core part): frame loop, lifecycle messages, input, log, prefs file, Android answers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static partial class StandIn
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // Every live scene object (roots and children), as a snapshot.
        internal static IEnumerable<GameObject> AllObjects { get { return live.ToArray(); } }

        static string dataPath;
        /// <summary>
        /// Unity's Application.dataPath is the player's data folder. Here it is the nearest "src"
        /// folder holding Game.csproj, searched upward from the current and base directories,
        /// unless a path is set.
        /// </summary>
        public static string DataPath { get { return dataPath ?? (dataPath = FindSrc()); } set { dataPath = value; } }
        public static string PrefsFile { get; set; } = "player.prefs";
        public static RuntimePlatform Platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static List<string> Log { get; } = new List<string>();
        public static bool EchoLog { get; set; } = true;
        // Called with the scene name once LoadScene has dropped the old scene's objects (engine scenes are not written).
        public static Action<string> SceneLoaded { get; set; }
        public static List<string> AndroidCalls { get; } = new List<string>();
        public static Dictionary<string, object> AndroidAnswers { get; } = new Dictionary<string, object>();

        static string FindSrc()
        {
            foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (File.Exists(Path.Combine(d.FullName, "src", "Game.csproj"))) return Path.Combine(d.FullName, "src");
            return Directory.GetCurrentDirectory();
        }

        public static void Reset()
        {
            foreach (var g in live) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
            live.Clear(); destroyQueue.Clear(); coroutines.Clear();
            Time.now = 0;
            Input.Reset();
            // Seeded with 0, so every run draws the same numbers, unlike Unity, whose random state
            // does not start from a fixed seed.
            Random.rng = new System.Random(0);
            PlayerPrefs.Reload();
            Application.targetFrameRate = 0;
            SceneManagement.SceneManager.pending = null;
            GUILayout.pressed = null;
            Log.Clear(); AndroidCalls.Clear(); AndroidAnswers.Clear();
            uiSelected = uiPressed = null;
        }

        public static void Step(int frames = 1)
        {
            for (int f = 0; f < frames; f++)
            {
                var list = new List<Component>();
                foreach (var g in live.ToArray()) if (g.inScene) foreach (var c in g.comps) if (Runs(c)) list.Add(c);
                foreach (var c in list) if (!c.started && Runs(c)) { c.started = true; Send(c, "Start"); }
                // FixedUpdate runs exactly once per stepped frame, and time advances by a fixed
                // deltaTime. Unity instead runs FixedUpdate zero or more times per frame, as real
                // time accumulates.
                Each(list, "FixedUpdate");
                Each(list, "Update");
                foreach (var co in coroutines.ToArray())
                    if (!co.owner || !co.owner.go.inScene || !co.Advance()) coroutines.Remove(co);
                Each(list, "LateUpdate");
                Each(list, "OnGUI");
                while (destroyQueue.Count > 0) { var o = destroyQueue[0]; destroyQueue.RemoveAt(0); Object.DestroyNow(o); }
                SceneManagement.SceneManager.Finish();
                Time.now += Time.deltaTime;
                Input.EndFrame();
            }
        }

        static bool Runs(Component c) { return c.awoken && c.Live; }
        static void Each(List<Component> list, string msg) { foreach (var c in list) if (c.started && Runs(c)) Send(c, msg); }

        // Runs Awake on newly active components and OnEnable/OnDisable where the enabled state changed, over the subtree.
        internal static void Sync(GameObject g)
        {
            if (g.isAsset || g.destroyed) return;
            foreach (var c in g.comps.ToArray())
            {
                if (c.destroyed) continue;
                if (!c.awoken && g.inScene) { c.awoken = true; Send(c, "Awake"); }
                bool on = c.awoken && c.Live;
                if (on != c.onEnabled) { c.onEnabled = on; Send(c, on ? "OnEnable" : "OnDisable"); }
            }
            foreach (var k in g.transform.kids.ToArray()) Sync(k.go);
        }

        // Calls a parameterless message method of any access declared on the component's class or its bases.
        internal static void Send(Component c, string msg)
        {
            var key = (c.GetType(), msg);
            if (!messages.TryGetValue(key, out var m))
            {
                for (Type t = c.GetType(); m == null && t != typeof(Component); t = t.BaseType)
                    m = t.GetMethod(msg, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        internal static void LogException(Exception e) { AddLog(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

        internal static void AddLog(string line)
        {
            Log.Add(line);
            if (EchoLog) Console.WriteLine(line);
        }

        public static void KeyDown(KeyCode key) { if (Input.held.Add(key)) Input.down.Add(key); }
        public static void KeyUp(KeyCode key) { if (Input.held.Remove(key)) Input.up.Add(key); }
        public static void SetMouse(Vector3 pos, bool? leftDown = null)
        {
            Input.mousePosition = pos;
            if (leftDown == null || leftDown == Input.mouse) return;
            Input.mouse = leftDown.Value;
            if (Input.mouse) Input.mouseDown = true; else Input.mouseUp = true;
        }
        public static void PressGUIButton(string label) { GUILayout.pressed = label; }

        // As UnitySendMessage: the public method(string) on every component of the active object of that name.
        public static void SendMessage(string objectName, string method, string arg)
        {
            var g = GameObject.Find(objectName);
            if (g == null) { AddLog("SendMessage: object " + objectName + " not found"); return; }
            bool any = false;
            foreach (var c in g.comps.ToArray())
            {
                var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public, null, new[] { typeof(string) }, null);
                if (m == null) continue;
                any = true;
                try { m.Invoke(c, new object[] { arg }); }
                catch (TargetInvocationException e) { LogException(e.InnerException); }
            }
            if (!any) AddLog("SendMessage " + method + " has no receiver!");
        }

        // An active object by name, or by a path whose first name is any active object ("/a/b" from a root).
        public static GameObject Find(string nameOrPath) { return GameObject.Find(nameOrPath); }
    }
}

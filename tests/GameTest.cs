using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a new run of the program: a fresh engine stand-in, fresh statics of the game, its own prefs.
public abstract class GameTest : IDisposable {
    static readonly Assembly game = typeof(UIMgr).Assembly;
    protected readonly string prefs = Path.GetTempFileName();

    protected GameTest() {
        ResetAll();
    }

    public virtual void Dispose() {
        ResetAll();
        File.Delete(prefs);
    }

    protected void ResetAll() {
        NetMgr net = (NetMgr)typeof(NetMgr).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        if (net != null && net.net != null) { net.net.close(); }
        StandIn.EchoLog = false;
        StandIn.PrefsFile = prefs;
        StandIn.DataPath = Path.GetFullPath(typeof(GameTest).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "SrcDir").Value);
        StandIn.Reset();
        foreach (Type t in game.GetTypes()) {
            if (t.ContainsGenericParameters) { continue; }
            Reinit(t);
            if (t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null) {
                Reinit(typeof(Singleton<>).MakeGenericType(t));
                if (typeof(MonoBehaviour).IsAssignableFrom(t)) { Reinit(typeof(SingletonMonoBehaviour<>).MakeGenericType(t)); }
            }
        }
    }

    // Statics back to their first values: plain fields cleared, readonly collections emptied, then the static
    // constructor run again.
    static void Reinit(Type t) {
        foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
            if (f.IsLiteral) { continue; }
            if (!f.IsInitOnly) { f.SetValue(null, null); }
            else if (f.GetValue(null) is IDictionary d) { d.Clear(); }
            else if (f.GetValue(null) is IList l && !l.IsFixedSize) { l.Clear(); }
        }
        // Reflection runs a static constructor only once, so it is called through its code pointer.
        if (t.TypeInitializer != null) { unsafe { ((delegate*<void>)t.TypeInitializer.MethodHandle.GetFunctionPointer())(); } }
    }

    // Boots the game as the host program does and runs frames until the login panel is up.
    protected void BootToLogin(string server = "127.0.0.1:1", bool android = false) {
        Host.Boot(server, android);
        for (int i = 0; i < 300 && (loginView.Instance == null || LoadingView.Instance.gameObject.activeInHierarchy); i++) { StandIn.Step(); }
        Assert.NotNull(loginView.Instance);
    }

    protected static GameObject Find(string path) {
        GameObject go = StandIn.Find(path);
        Assert.True(go != null, "no active object " + path);
        return go;
    }

    // frames with a little real time each, so that the server's replies come over the socket
    protected static void StepUntil(Func<bool> done, int frames = 300) {
        for (int i = 0; i < frames && !done(); i++) { Host.Frames(1); }
        Assert.True(done(), "not reached in " + frames + " frames; log:\n" + string.Join("\n", StandIn.Log.GetRange(Math.Max(0, StandIn.Log.Count - 20), Math.Min(20, StandIn.Log.Count))));
    }
}

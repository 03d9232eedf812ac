using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using StandInServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A test against the server stand-in, started in-process on a free port.
public abstract class ServerTest : GameTest {
    protected readonly GameServer server = new GameServer { Log = s => { } };
    protected readonly int port;
    readonly List<SecondPlayer> others = new List<SecondPlayer>();

    protected ServerTest() {
        port = server.Start(0);
    }

    public override void Dispose() {
        base.Dispose();
        foreach (SecondPlayer p in others) { p.sock.close(); }
        server.Stop();
    }

    protected void Boot(bool android = false) { BootToLogin("127.0.0.1:" + port, android); }

    // boots and logs in by the login panel
    protected void LogIn(string name, string button = "login/loginBtn") {
        Boot();
        StandIn.TypeText(Find("login/InputField2"), name);
        StandIn.Click(Find(button));
        Until(() => StatisView.data != null);
    }

    protected static void PressStart(string gameName) {
        StandIn.TypeText(Find("login/InputField"), gameName);
        StandIn.Click(Find("login/waitBtn"));
    }

    protected SecondPlayer Other(string name) {
        SecondPlayer p = new SecondPlayer(port, name);
        others.Add(p);
        return p;
    }

    // the frames, and at least five seconds: the server's timers (a respawn, the gun choice) count real time
    protected static void Until(Func<bool> done, int frames = 600) {
        Stopwatch watch = Stopwatch.StartNew();
        for (; !done() && (frames > 0 || watch.Elapsed.TotalSeconds < 5); frames--) { Host.Frames(1); }
        StepUntil(done, 0);
    }

    protected static string Text(string path) { return Find(path).GetComponent<Text>().text; }

    // the active text that reads text (under an object, if given), e.g. a button's label or a card's name
    protected static Text Label(string text, GameObject under = null) {
        return Array.Find((under ?? Host.Root).GetComponentsInChildren<Text>(), t => t.text == text);
    }

    protected static void Click(string label, GameObject under = null) {
        Assert.True(Label(label, under) != null, "no label " + label);
        StandIn.Click(Label(label, under).gameObject);
    }

    protected static int MyId { get { return Singleton<SelfModel>.GetInstance().GetMyId(); } }
    protected static BaseChara Me { get { return Singleton<CharaCtrs>.GetInstance().GetChara(MyId); } }
    protected static Vector3 Pos(BaseObj o) { return o.baseObj.transform.position; }

    // the live bots on the map
    protected static List<BaseChara> Bots() {
        return Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.charaDefine).Values.Cast<BaseChara>()
            .Where(c => c.charaData != null && !c.charaData.isDead && c.baseObj != null && c.charaData.charaType == SceneObjDefine.charaAi).ToList();
    }
}

using System;
using System.Linq;
using System.Threading;
using StandInServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GuideTest : GameTest {
    readonly GameServer server = new GameServer();
    readonly int port;

    public GuideTest() {
        server.Log = s => { };
        port = server.Start(0);
        StandIn.SceneLoaded = BattleScene.Build;
    }

    public override void Dispose() {
        server.Stop();
        base.Dispose();
    }

    static LearnController Guide { get { return Singleton<LearnController>.GetInstance(); } }
    static BaseChara Me { get { return Singleton<CharaCtrs>.GetInstance().GetChara(Singleton<SelfModel>.GetInstance().GetMyId()); } }

    static void Until(Func<bool> done, int frames = 600) {
        StepUntil(() => { Thread.Sleep(1); return done(); }, frames);
    }

    // The first start of a logged-in player runs the guide.
    void StartGuide() {
        BootToLogin("127.0.0.1:" + port);
        StandIn.TypeText(Find("login/InputField2"), "newbie");
        StandIn.Click(Find("login/loginBtn"));
        Until(() => StatisView.data != null);
        StandIn.TypeText(Find("login/InputField"), "tester");
        StandIn.Click(Find("login/waitBtn"));
        Until(() => Guide.sceneState == LearnDefine.guid2 && Me != null && Me.baseObj != null);
    }

    static BaseChara Mon { get { return Singleton<CharaCtrs>.GetInstance().GetOneCharaByType(SceneObjDefine.charaMonster); } }
    static float X { get { return Me.baseObj.transform.position.x; } }

    // Holds A or D until the player is within 0.2 of x.
    static void WalkTo(float x) {
        KeyCode key = x > X ? KeyCode.D : KeyCode.A;
        StandIn.KeyDown(key);
        StepUntil(() => Math.Abs(X - x) < 0.2f, 600);
        StandIn.KeyUp(key);
        StandIn.Step(5);
    }

    static BaseItem Item(int type) { return Singleton<ItemCtrs>.GetInstance().GetOneItemByType(type); }

    static void Press(KeyCode key) { StandIn.KeyDown(key); StandIn.Step(); StandIn.KeyUp(key); StandIn.Step(); }

    static void Log(string s) { System.IO.File.AppendAllText("/tmp/guide7.txt", s + "\n"); }

    static string P { get { return Guide.sceneState + " " + Me.baseObj.transform.position + " hp " + Me.charaData.hp; } }

    [Fact]
    public void Probe() {
        if (Environment.GetEnvironmentVariable("GUIDE_PROBE") == null) return;
        System.IO.File.WriteAllText("/tmp/guide7.txt", "");
        try {
        StartGuide();
        WalkTo(16);
        Log("after walk " + P);
        Until(() => Guide.sceneState == LearnDefine.guid4);
        Log("4: " + P);
        WalkTo(10);
        StandIn.KeyDown(KeyCode.W);
        StandIn.Step(40);
        StandIn.KeyUp(KeyCode.W);
        WalkTo(8);
        Log("at 8: " + P);
        Until(() => Guide.sceneState == LearnDefine.guid7);
        WalkTo(14);
        Log("7: " + P + " mon " + Mon.baseObj.transform.position + " hp " + Mon.charaData.hp);
        for (int i = 0; i < 30 && Guide.sceneState == LearnDefine.guid7; i++) { Press(KeyCode.J); Log("s " + P + " mon hp " + Mon.charaData.hp + " me hp " + Me.charaData.hp + " eq " + (Me._equipMgr.GetIsEquip() == null ? "none" : Me._equipMgr.GetIsEquip().itemId + " can " + Me._equipMgr.IsCanUse(Me._equipMgr.GetIsEquip())) + " nc " + Me.GetNoControl() + Me.GetSkillControl() + Me.GetSkillCsControl() + " can1101 " + Me._skillMgr.IsCanUse(1101) + " g " + Me.m_InGrounded + " mp " + Me.charaData.costNum + " key " + KeyCtrs.GetInstance().GetAttack() + " objs " + string.Join(",", Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.effectDefine) == null ? new string[0] : new[]{ Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.effectDefine).Count.ToString()})); }
        Log("after shoot " + P + " skills " + string.Join(",", ((System.Collections.IEnumerable)typeof(SkillCtrs).GetField("_skilList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Me._skillMgr)).Cast<SkillData>().Select(d => d.id + ":" + d.skillVo.skill_type)) + " equips " + string.Join(",", ((System.Collections.IEnumerable)typeof(EquipCtrs).GetField("_equipList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Me._equipMgr)).Cast<EquipData>().Select(d => d.itemId)));
        StandIn.SetMouse(Vector3.zero, true);
        StandIn.Step(3);
        StandIn.SetMouse(Vector3.zero, false);
        Log("after down " + P);
        Until(() => Guide.sceneState == LearnDefine.guid10);
        Log("10: " + P + " mon hp " + Mon.charaData.hp);
        Press(KeyCode.I);
        StandIn.Step(60);
        Log("after grenade " + P + " mon hp " + Mon.charaData.hp);
        for (int i = 0; i < 30 && Guide.sceneState == LearnDefine.guid10; i++) { Press(KeyCode.J); }
        Log("after kill " + P + " items " + string.Join(",", Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.itemDefine).Values.Cast<BaseItem>().Select(i => i.itemData.itemId + "/" + i.itemData.itemType + "/" + i.itemData.noEat + "/" + (i.baseObj == null ? "-" : i.baseObj.transform.position.ToString()))));
        WalkTo(13.5f);
        for (int i = 0; i < 400 && Guide.sceneState != LearnDefine.guid14; i++) { StandIn.Step(); BaseItem b = Item(ItemDefine.packItem); if (i % 5 == 0) Log("13 " + P + " balloon " + (b == null || b.baseObj == null ? "-" : b.baseObj.transform.position.ToString())); }
        Log("14 " + P + " balloon " + Item(ItemDefine.packItem).baseObj.transform.position);
        GameObject shoot = Find("fightCanvas/leftPanel/shootBtn");
        StandIn.PointerDown(shoot);
        for (int i = 0; i < 20; i++) { StandIn.Step(); BaseItem b = Item(ItemDefine.packItem); Log("14s " + P + " balloon " + (b == null || b.baseObj == null ? "-" : b.baseObj.transform.position.ToString()) + " use " + Guide.isUsingToAttack); }
        StandIn.PointerUp(shoot);
        Log("after 13 " + P);
        // 15: the guns on the ground
        for (int n = 0; n < 3 && Item(ItemDefine.getItem) != null; n++) {
            BaseItem it = Item(ItemDefine.getItem);
            Log("15 item " + it.itemData.itemId + " at " + it.baseObj.transform.position + " me " + P);
            WalkTo(it.baseObj.transform.position.x);
        }
        Log("after 15 " + P + " eq " + Me._equipMgr.GetIsEquip().itemId);
        Until(() => Guide.sceneState == LearnDefine.guid17 && Item(ItemDefine.packItem) != null);
        for (int i = 0; i < 400 && Guide.sceneState == LearnDefine.guid17; i++) { StandIn.Step(); BaseItem b = Item(ItemDefine.packItem); if (i % 10 == 0) Log("17 " + P + " charas " + string.Join(",", Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.charaDefine).Values.Cast<BaseChara>().Select(c => c.charaData.key + ":" + c.charaData.charaType + ":" + c.charaData.isDead + ":" + (c.baseObj == null ? "-" : c.baseObj.transform.position.ToString()))) + " balloon " + (b == null || b.baseObj == null ? "-" : b.baseObj.transform.position.ToString())); }
        Log("after 17 " + P + " eq " + Me._equipMgr.GetIsEquip().itemId + " kills " + string.Join(",", Singleton<BattleModel>.GetInstance().battleDataList.Select(b => b.killerid + ">" + b.deadId + " gun " + b.gunId)));
        Until(() => Guide.sceneState == LearnDefine.guid20);
        Log("20 " + P + " mon " + Mon.baseObj.transform.position);
        WalkTo(25.5f);
        StandIn.Step(30);
        WalkTo(20);
        Press(KeyCode.A);
        Log("20b " + P + " mon " + Mon.baseObj.transform.position + " rot " + Me.baseObj.transform.eulerAngles);
        for (int n = 0; n < 10 && Guide.sceneState == LearnDefine.guid20; n++) {
            StandIn.KeyDown(KeyCode.J); StandIn.Step(70); Log("charging can1401 " + Me._skillMgr.IsCanUse(1401) + " nc " + Me.GetNoControl() + Me.GetSkillControl() + Me.GetSkillCsControl() + " eq " + Me._equipMgr.GetIsEquip().itemId + " " + Me._equipMgr._isPower + " " + (Me._equipMgr._ispowerEquip == null ? "-" : Me._equipMgr._ispowerEquip.powerLastTime.ToString()) + " clip " + Me._equipMgr.GetIsEquip().clipHasNum + "/" + Me._equipMgr.GetIsEquip().itemNum); StandIn.KeyUp(KeyCode.J);
            for (int k = 0; k < 30; k++) { StandIn.Step(); Log("fx " + string.Join(",", Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.effectDefine).Values.Where(e => e.baseObj != null && e.baseObj.activeSelf).Select(e => e.baseObj.name + e.baseObj.transform.position))); }
            Log("charge " + P + " mon hp " + (Mon == null ? "-" : Mon.charaData.hp.ToString()));
        }
        Until(() => Guide.sceneState == LearnDefine.guid22);
        StandIn.KeyDown(KeyCode.D);
        StepUntil(() => Guide.sceneState == LearnDefine.guid23);
        StandIn.KeyUp(KeyCode.D);
        Log("22 " + P);
        Until(() => Guide.sceneState == LearnDefine.guid24);
        Log("24 " + P);
        var sw = System.Diagnostics.Stopwatch.StartNew();
        for (int t = 0; t < 200 && SettleView.Instance == null; t++) {
        StandIn.Step(100);
        if (t % 20 != 0) continue;
        Log("end " + sw.ElapsedMilliseconds + " settle " + (SettleView.Instance != null) + " exp " + Singleton<SelfModel>.GetInstance().getGuidExp + " kill " + Singleton<SelfModel>.GetInstance().getKillExp);
        StandIn.Step(100);
        Log("bots " + P + " time " + SelfModel.GetInstance().NowTime + " " + string.Join(",", Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.charaDefine).Values.Cast<BaseChara>().Select(c => c.charaData.key + ":" + c.charaData.charaType + ":" + c.charaData.hp + ":" + (c.baseObj == null ? "-" : c.baseObj.transform.position.ToString()))));
        }
        Log("end " + sw.ElapsedMilliseconds + " settle " + (SettleView.Instance != null) + " exp " + Singleton<SelfModel>.GetInstance().getGuidExp + " kill " + Singleton<SelfModel>.GetInstance().getKillExp);
        StandIn.Step(100);
        Log("bots " + string.Join(",", Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.charaDefine).Values.Cast<BaseChara>().Select(c => c.charaData.key + ":" + c.charaData.charaType + ":" + (c.baseObj == null ? "-" : c.baseObj.transform.position.ToString()))));
        } finally {
        System.IO.File.AppendAllLines("/tmp/guide7.txt", StandIn.Log);
        }
    }
}

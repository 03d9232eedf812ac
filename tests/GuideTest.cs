using System;
using System.Linq;
using StandInServer;
using UnityEngine;
using Xunit;

public class GuideTest : ServerTest {
    static LearnController Guide { get { return Singleton<LearnController>.GetInstance(); } }
    static int State { get { return Guide.sceneState; } }
    static BaseChara Monster { get { return Singleton<CharaCtrs>.GetInstance().GetOneCharaByType(SceneObjDefine.charaMonster); } }
    static float X { get { return Pos(Me).x; } }
    static BaseItem Item(int type) { return Singleton<ItemCtrs>.GetInstance().GetOneItemByType(type); }

    // A or D held until the player is within 0.2 of x (or, with until, until that holds).
    static void WalkTo(float x, Func<bool> until = null) {
        KeyCode key = x > X ? KeyCode.D : KeyCode.A;
        StandIn.KeyDown(key);
        StepUntil(until ?? (() => Math.Abs(X - x) < 0.2f));
        StandIn.KeyUp(key);
        StandIn.Step(5);
    }

    static void Press(KeyCode key, int frames = 1) { StandIn.KeyDown(key); StandIn.Step(frames); StandIn.KeyUp(key); StandIn.Step(); }

    // A new player logs in (PC) and presses start for the first time: the guide, up to its first task (step 2).
    Account StartGuide() {
        LogIn("newbie");
        PressStart("tester");
        StepUntil(() => GuidView.Instance != null);
        Assert.Equal(LearnDefine.guid1Str, Text("guidView/DescPanel/descText"));
        Assert.False(Find("guidView").transform.Find("overBtn").gameObject.activeSelf);
        StepUntil(() => State == LearnDefine.guid2 && Me != null && Me.baseObj != null);
        Assert.Equal(1, PlayerPrefs.GetInt("isMyFirst3"));
        return server.Accounts["newbie"];
    }

    [Fact]
    public void TheGuideRunsFromTheFirstStartThroughItsStepsAndTheBattleToTheResults() {
        Account account = StartGuide();
        // 2-5: walk to the marker, then jump onto platform 1 and walk to its marker
        WalkTo(16, () => State == LearnDefine.guid3);
        Assert.Equal("+100", Text("guidView/DescPanel/getTxt"));
        StepUntil(() => State == LearnDefine.guid4);
        WalkTo(10);
        Press(KeyCode.W, 40);
        Assert.Equal(3, Pos(Me).y, 1);
        WalkTo(8, () => State == LearnDefine.guid5);
        // 6-9: the monster on platform 2; shot, it fires back and the scene stops until the down press
        StepUntil(() => State == LearnDefine.guid7 && Monster != null);
        WalkTo(14);
        for (int i = 0; i < 30 && State == LearnDefine.guid7; i++) { Press(KeyCode.J); }
        Assert.Equal(LearnDefine.guid8, State);
        Assert.True(Me.pauseUpdate && Monster.pauseUpdate);
        StandIn.SetMouse(Vector3.zero, true);
        StandIn.Step(2);
        StandIn.SetMouse(Vector3.zero, false);
        Assert.False(Me.pauseUpdate);
        // 10-11: the grenade (I), then shots finish the monster, which drops its gun
        StepUntil(() => State == LearnDefine.guid10);
        int hp = Monster.charaData.hp;
        Press(KeyCode.I, 60);
        Assert.True(Monster.charaData.hp < hp);
        for (int i = 0; i < 30 && State == LearnDefine.guid10; i++) { Press(KeyCode.J); }
        Assert.Equal(LearnDefine.guid11, State);
        // 12-14: at the grenade marker, a balloon comes up; the scene stops, the shoot button brings it down
        WalkTo(13.5f);
        StepUntil(() => State == LearnDefine.guid14);
        Assert.True(Me.pauseUpdate);
        GameObject shoot = Find("fightCanvas/leftPanel/shootBtn");
        StandIn.PointerDown(shoot);
        StepUntil(() => State == LearnDefine.guid15, 30);
        StandIn.PointerUp(shoot);
        // 15-16: the monster's gun and the balloon's gun picked up
        foreach (int id in new[] { 1101, 1401 }) {
            StepUntil(() => Item(ItemDefine.getItem) != null && Item(ItemDefine.getItem).itemData.itemId == id);
            WalkTo(Pos(Item(ItemDefine.getItem)).x);
        }
        Assert.True(State >= LearnDefine.guid16);
        Assert.Equal(1401, Me._equipMgr.GetIsEquip().itemId);
        // 17-18: the second balloon flies into the player
        StepUntil(() => State == LearnDefine.guid19);
        Assert.NotNull(Me._equipMgr.GetEquipByItemID(LearnDefine.flyGunId2));
        // 19-21: the second monster shot from out of its reach with two charged shots
        StepUntil(() => State == LearnDefine.guid20);
        WalkTo(25.5f);
        StandIn.Step(30);
        WalkTo(19.5f);
        Press(KeyCode.A);
        for (int i = 0; i < 3 && State == LearnDefine.guid20; i++) { Press(KeyCode.J, 40); StandIn.Step(30); }
        Assert.Equal(LearnDefine.guid21, State);
        Assert.Equal(600, Singleton<SelfModel>.GetInstance().getGuidExp);
        // 22-24: through the portal to the battle area, its clock from learnBattleTime, 4 bots
        StepUntil(() => State == LearnDefine.guid22);
        WalkTo(25, () => State == LearnDefine.guid23);
        Assert.InRange(X, 53f, 56f);
        Assert.Equal(LearnDefine.guidPortalPos.y, Pos(Me).y, 1);
        Assert.Equal(ChangeMath.GetMinuteTime(LearnDefine.learnBattleTime), Text("fightCanvas/topPanel/leftTime"));
        StepUntil(() => State == LearnDefine.guid24, 160);
        StandIn.Step();
        Assert.Equal(4, Singleton<CharaCtrs>.GetInstance().GetCharaNumByType(SceneObjDefine.charaAi));
        // the battle: a bot shot down, then the clock runs out; the results count up to the guide's exp and the kill's
        for (int i = 0; i < 20000 && StandIn.Find("SettleView/bottomPanel/geExpNum") == null; i++) {
            Fight(i, Singleton<SelfModel>.GetInstance().getKillExp == 0);
        }
        int exp = 600 + Singleton<SelfModel>.GetInstance().getKillExp;
        Assert.True(exp > 600);
        Assert.False(GuidView.Instance.gameObject.activeInHierarchy);
        Until(() => Text("SettleView/bottomPanel/geExpNum") == exp.ToString(), exp + 100);
        Assert.Equal(exp, account.Exp);
    }

    // One frame of play: toward the nearest bot and J when near it; or standing still.
    static void Fight(int frame, bool hunt) {
        BaseChara bot = Bots().OrderBy(c => Math.Abs(Pos(c).x - X)).FirstOrDefault();
        StandIn.KeyUp(KeyCode.A); StandIn.KeyUp(KeyCode.D); StandIn.KeyUp(KeyCode.J);
        if (hunt && bot != null && !Me.charaData.isDead) {
            float dx = Pos(bot).x - X;
            StandIn.KeyDown(dx > 0 ? KeyCode.D : KeyCode.A);
            if (Math.Abs(dx) < 6 && frame % 2 == 0) { StandIn.KeyDown(KeyCode.J); }
        }
        StandIn.Step();
    }

    // The mouse held from the first start on, while the guide still waits for its battle view.
    [Fact]
    public void AMouseHeldWhileTheGuideLoadsThrowsNothing() {
        LogIn("newbie");
        PressStart("tester");
        StandIn.SetMouse(Vector3.zero, true);
        StepUntil(() => FightView.Instance != null);
        StandIn.SetMouse(Vector3.zero, false);
        Assert.DoesNotContain(StandIn.Log, l => l.Contains("Exception"));
    }

    [Fact]
    public void TheSkipButtonEndsTheGuideWithTheExpSoFar() {
        Account account = StartGuide();
        WalkTo(16, () => State == LearnDefine.guid3);
        StepUntil(() => State == LearnDefine.guid4);
        StandIn.Click(Find("guidView/overBtn"));
        Assert.Equal(0, State);
        StandIn.Step(10);
        Assert.Equal(0, State);
        Assert.False(GuidView.Instance.gameObject.activeInHierarchy);
        Until(() => StandIn.Find("SettleView/bottomPanel/geExpNum") != null && Text("SettleView/bottomPanel/geExpNum") == "100", 200);
        Assert.Equal(100, account.Exp);
    }

    // A reward step shows its text and +100, adds the exp once, and moves on when its time is up.
    [Theory]
    [InlineData(3, "真棒", 1f, 4)]
    [InlineData(5, "非常好！", 1f, 6)]
    [InlineData(9, "真棒！", 1f, 10)]
    [InlineData(11, "手雷好厉害！", 1f, 12)]
    [InlineData(16, "武器只可拿一把哦~", 1f, 17)]
    [InlineData(21, "恭喜你，欢迎进入萌射击世界！", 2f, 22)]
    public void ARewardStepShowsItsTextAddsTheExpOnceAndMovesOnAfterItsTime(int step, string text, float time, int next) {
        StartGuide();
        Guide.ResetAllLearnInfo(false);
        Guide.sceneState = step;
        int exp = Singleton<SelfModel>.GetInstance().getGuidExp;
        Guide.SetState(0);
        Assert.Equal(text, Text("guidView/DescPanel/descText"));
        Assert.Equal("+100", Text("guidView/DescPanel/getTxt"));
        Guide.SetState(time);
        Assert.Equal(step, State);
        Guide.SetState(0.01f);
        Assert.Equal(next, State);
        Assert.Equal(exp + 100, Singleton<SelfModel>.GetInstance().getGuidExp);
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using StandInServer;
using UnityEngine;
using Xunit;

// Free practice: the server's 19001 starts a local round against bots; the client plays it and reports 19002.
public class PracticeTest : ServerTest {
    static BaseChara Bot { get { return Bots().First(); } }

    // Login (then what beforeStart changes in the loaded data), the start button, the server's 19001: frames until
    // the player stands on the map with a bot.
    void StartRound(Action beforeStart = null) {
        PlayerPrefs.SetInt("isMyFirst3", 1);
        Boot();
        beforeStart?.Invoke();
        PressStart("tester");
        StepUntil(() => Me != null && Me.m_InGrounded && Bots().Count > 0, 300);
    }

    static void Steer(float dir) {
        StandIn.KeyUp(dir > 0 ? KeyCode.A : KeyCode.D);
        if (dir != 0) { StandIn.KeyDown(dir > 0 ? KeyCode.D : KeyCode.A); } else { StandIn.KeyUp(KeyCode.D); }
    }

    // One frame of play toward the nearest bot: walk to it and face it, jump when it is above, J when level with it.
    static void Hunt(int frame, bool shoot) {
        BaseChara bot = Bots().OrderBy(b => Math.Abs(Pos(b).x - Pos(Me).x) + Math.Abs(Pos(b).y - Pos(Me).y)).FirstOrDefault();
        if (bot == null || Me.charaData.isDead) { Steer(0); StandIn.Step(); return; }
        float dx = Pos(bot).x - Pos(Me).x, dy = Pos(bot).y - Pos(Me).y;
        bool facing = (dx > 0) == (Me.baseObj.transform.eulerAngles.y < 180);
        Steer(Math.Abs(dx) > (shoot ? 6 : 1) || !facing ? dx : 0);
        if (dy > 1.5f && frame % 20 == 0) { StandIn.KeyDown(KeyCode.W); }
        if (shoot && Math.Abs(dy) < 1 && Math.Abs(dx) < 10 && facing && frame % 2 == 0) { StandIn.KeyDown(KeyCode.J); }
        StandIn.Step();
        StandIn.KeyUp(KeyCode.W); StandIn.KeyUp(KeyCode.J);
    }

    static void Place(BaseChara c, float x, float y = 0) { c.baseObj.transform.position = new Vector3(x, y, c.baseObj.transform.position.z); }

    [Fact]
    public void FreePracticeRunsARoundFromTheMatchToTheResults() {
        StartRound();
        Assert.True(FightView.Instance.gameObject.activeInHierarchy);
        Assert.Contains(Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.platDefine).Values, p => p.minimapKey != -1);

        // A/D walk, W jumps
        float x0 = Pos(Me).x;
        Steer(1); StandIn.Step(20); Steer(0); StandIn.Step();
        Assert.True(Pos(Me).x > x0 + 2);
        x0 = Pos(Me).x;
        Steer(-1); StandIn.Step(20); Steer(0); StandIn.Step();
        Assert.True(Pos(Me).x < x0 - 2);
        float y0 = Pos(Me).y, top = y0;
        StandIn.KeyDown(KeyCode.W); StandIn.Step(); StandIn.KeyUp(KeyCode.W);
        for (int i = 0; i < 40; i++) { StandIn.Step(); top = Math.Max(top, Pos(Me).y); }
        Assert.True(top > y0 + 2 && Math.Abs(Pos(Me).y - y0) < 0.01f);

        // J shoots the nearest bot until it dies: the kill in the feed and the rank list (model and FightView rows)
        int victim = 0;
        for (int i = 0; i < 3000 && victim == 0; i++) {
            Hunt(i, true);
            BattleData kill = Singleton<BattleModel>.GetInstance().battleDataList.FirstOrDefault(b => b.killerid == MyId);
            if (kill != null) { victim = kill.deadId; }
        }
        Steer(0);
        Assert.NotEqual(0, victim);
        Assert.Contains(Singleton<BattleModel>.GetInstance().battleDataList, b => b.killerid == MyId && b.deadId == victim && b.killerName == "tester");
        Assert.Equal(MyId, Singleton<RankModel>.GetInstance().GetRankData()[0].id);
        Assert.Equal(1, Singleton<RankModel>.GetInstance().GetRankDataById(MyId).killNum);
        Assert.Equal("tester", Text("fightCanvas/rightTopPanel/infos/rankInfo0/TextName"));
        Assert.Equal("1", Text("fightCanvas/rightTopPanel/infos/rankInfo0/TextNum"));

        // a dead one's gun lies where it fell; walking over one picks it up
        EquipData gun = Me._equipMgr.GetEquipByItemID(1101);
        for (int i = 0; i < 3000 && Me._equipMgr.GetEquipByItemID(1101) == gun; i++) {
            BaseItem drop = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.itemDefine).Values.Cast<BaseItem>()
                .Where(it => it.itemData != null && it.itemData.gush && !it.itemData.noEat).OrderBy(it => Math.Abs(Pos(it).x - Pos(Me).x)).FirstOrDefault();
            if (drop == null) { Hunt(i, true); continue; }
            Steer(Pos(drop).x - Pos(Me).x);
            StandIn.Step();
        }
        Steer(0);
        Assert.NotSame(gun, Me._equipMgr.GetEquipByItemID(1101));

        // standing among the bots gets the player killed; 5 s later it is back at a spawn point
        for (int i = 0; i < 3000 && !Me.charaData.isDead; i++) { Hunt(i, false); }
        Steer(0);
        Assert.True(Me.charaData.isDead, "not killed");
        GameObject deadPanel = Find("fightCanvas/deadPanel");
        Vector3 deadAt = Pos(Me);
        StandIn.Step(140);
        Assert.True(Me.charaData.isDead && deadPanel.activeSelf);
        StepUntil(() => !Me.charaData.isDead && !deadPanel.activeSelf, 20);
        Assert.NotEqual(deadAt, Pos(Me));

        // the 600 s clock runs out: 19002 to the server, whose 15026 fills the results; BackView and SettleView show them
        StepUntil(() => StandIn.Find("SettleView/touxiangObj/name") != null, 19000);
        Assert.True(BackView.Instance.gameObject.activeInHierarchy);
        Assert.False(FightView.Instance.gameObject.activeInHierarchy);
        Account account = server.Accounts.Values.Single();
        Assert.Equal(account.Nickname, Text("SettleView/touxiangObj/name"));
        Assert.Equal(1, account.TotalGame);
        Assert.True(account.TotalKill >= 1);
    }

    // With the charge rifle (1401, 40 damage, 1 s to full charge) held J fires on release, the damage scaled by the
    // charge table: full, 200%.
    [Fact]
    public void AChargedShotScalesTheDamage() {
        StartRound();
        BaseChara bot = Bot;
        Singleton<CharaCtrs>.GetInstance().RefreshEquip(MyId, 1401, 30);
        StepUntil(() => !bot.charaData.isWudi && Me._equipMgr.equipObj != null, 90);
        Place(Me, 60);
        Steer(1); StandIn.Step(); Steer(0);
        int hp = bot.charaData.hp;
        StandIn.KeyDown(KeyCode.J);
        for (int i = 0; i <= 40; i++) { Place(bot, Pos(Me).x + 4); StandIn.Step(); }
        StandIn.KeyUp(KeyCode.J);
        for (int i = 0; i < 15 && bot.charaData.hp == hp; i++) { Place(bot, Pos(Me).x + 4); StandIn.Step(); }
        Assert.Equal(hp - 80, bot.charaData.hp);
    }

    // The charge rifle's hit slows by 30% a stack for 2 s; a hit past the third stack turns it into a freeze; the knife's
    // bleed ticks 5 hp every 0.5 s; a stun with no buff left is lifted on the next frame, also when another
    // character drops a heal buff (at full hp) that frame.
    [Fact]
    public void BuffsTakeEffectAndExpire() {
        StartRound();
        BaseChara bot = Bot;
        Place(bot, Pos(Me).x + 30);
        float speed = bot.charaData.moveSpeed;
        Singleton<PrcController>.GetInstance().Hurt(MyId, bot.charaData.key, 1401, 2);
        StandIn.Step(2);
        Assert.Equal(30, bot.charaData.reduceSpeed);
        Assert.Equal(speed * 0.7f, bot.charaData.moveSpeed, 3);
        StandIn.Step(65);
        Assert.Null(bot._buffMgr.GetBuffById(2001));
        Assert.Equal(speed, bot.charaData.moveSpeed, 3);

        for (int i = 0; i < 4; i++) { bot.charaData.hp = 100; Singleton<PrcController>.GetInstance().Hurt(MyId, bot.charaData.key, 1401, 2); }
        Assert.Null(bot._buffMgr.GetBuffById(2001));
        Assert.NotNull(bot._buffMgr.GetBuffById(2004));
        Assert.True(bot.charaData.iceControl);
        StandIn.Step(50);
        Assert.False(bot.charaData.iceControl);

        bot.charaData.hp = 100;
        Singleton<PrcController>.GetInstance().Hurt(MyId, bot.charaData.key, 1201, 2);
        StandIn.Step(50);
        Assert.Equal(100 - 35 - 3 * 5, bot.charaData.hp);

        Singleton<CharaCtrs>.GetInstance().RefreshInfos(bot.charaData.key, AttrDefine.yunxuan, 1);
        Singleton<CharaCtrs>.GetInstance().AddBuff(MyId, 1002, -1, 1202);
        StandIn.Step();
        Assert.Null(Me._buffMgr.GetBuffById(1002));
        Assert.False(bot.charaData.yunxuan);
    }

    // A bot fights a rival in sight (shooting within its gun's 4 units), flees one when its own hp is at most 20%,
    // and wanders when none is in sight.
    [Theory]
    [InlineData(3, 100, "moveToChara", "attack")]
    [InlineData(10, 100, "moveToChara", "run")]
    [InlineData(3, 15, "moveRunOut", "run")]
    [InlineData(40, 100, "search", "run")]
    public void TheAiChoosesByDistanceAndHp(float dx, int hp, string moveName, string battleName) {
        int move = (int)typeof(AiState).GetField(moveName).GetValue(null), battle = (int)typeof(AiState).GetField(battleName).GetValue(null);
        StartRound();
        AiChara bot = (AiChara)Bot;
        AiData ai = bot._aiCtrs.aiData;
        for (int i = 0; i < 600 && !(ai.moveState == move && ai.battleState == battle); i++) {
            Place(Me, 60); Place(bot, 60 + dx);
            bot.charaData.hp = hp;
            bot.charaData.isWudi = true;
            StandIn.Step();
        }
        Assert.Equal(move, ai.moveState);
        Assert.Equal(battle, ai.battleState);
    }

    // map3's grid with the platforms' top edges: the next cell toward a target standing on a platform, -1 for a
    // target in the air, -2 (straight on) when already in the target's cell.
    [Fact]
    public void TheAStarMapRoutesToTargetsOnPlatforms() {
        StartRound();
        PlatMapModel map = Singleton<PlatMapModel>.GetInstance();
        int cols = (int)(MoveBetween.movex / AstarDefine.disX + 1);
        int next = map.GetStartPosInfo(new Vector2(20, 0.5f), new Vector2(36, 4.5f));
        Assert.Equal(21, next % cols);
        Assert.Equal(-1, map.GetStartPosInfo(new Vector2(20, 0.5f), new Vector2(36, 30)));
        Assert.Equal(-2, map.GetStartPosInfo(new Vector2(36.5f, 4.5f), new Vector2(36.5f, 4.5f)));
    }

    // Kills order the rank list (the player's place is the champion flag sent in 19002) and its FightView rows.
    [Fact]
    public void KillsOrderTheRankList() {
        StartRound();
        StepUntil(() => Bots().Count == 2, 200);
        int a = Bots()[0].charaData.key, b = Bots()[1].charaData.key;
        PrcController prc = Singleton<PrcController>.GetInstance();
        prc.Dead(MyId, a, 1101);
        Assert.Equal(new[] { a }, Singleton<RankModel>.GetInstance().GetRankData().Where(r => r.killNum > 0).Select(r => r.id));
        StepUntil(() => Me != null && !Me.charaData.isDead, 200);
        prc.Dead(a, MyId, 1101);
        prc.Dead(b, MyId, 1101);
        Assert.Equal(1, Singleton<RankModel>.GetInstance().GetRankById(MyId));
        Assert.Equal(2, Singleton<RankModel>.GetInstance().GetRankById(a));
        Assert.Equal("2", Text("fightCanvas/rightTopPanel/infos/rankInfo0/TextNum"));
    }

    // A scene row whose destination holds x and y alone still builds the map: the portal's far end at depth 0.
    [Fact]
    public void ADestinationOfTwoCoordinatesLiesAtDepthZero() {
        StartRound(() => SceneModel.instance().GetListByScene("scene", 3).First(r => r.destination.Count > 0).destination = new List<int> { 12000, 5250 });
        Assert.Contains(Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.platDefine).Values, p => ((BasePlatObj)p).platData.destinaPos == new Vector3(12, 5.25f, 0));
    }

    // Characters spawn at the map's spawn points (scene rows of type 12): each new one takes a point that has rested
    // 5 s while one is left, else one anyway.
    [Fact]
    public void SpawnsUseTheMapsRestedSpawnPoints() {
        StartRound();
        List<float> points = SceneModel.instance().GetListByScene("scene", 3).Where(r => r.plat_id == 2011).Select(r => r.birth_site[0] / 1000f).ToList();
        PrcController prc = Singleton<PrcController>.GetInstance();
        for (int i = 0; i < 300; i++) { Me.charaData.isWudi = true; StandIn.Step(); }
        List<float> xs = Enumerable.Range(0, points.Count).Select(i => prc.GetNewRole().x / 1000f).ToList();
        Assert.Equal(points.OrderBy(x => x), xs.OrderBy(x => x));
        p_role_info again = prc.GetNewRole();
        Assert.Contains(again.x / 1000f, points);
        Assert.Equal(1000, again.y);
    }
}

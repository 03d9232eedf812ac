using System;
using System.Collections.Generic;
using System.Linq;
using StandInServer;
using UnityEngine;
using Xunit;

public class ServerBattleTest : ServerTest {
    SecondPlayer bob;

    public ServerBattleTest() {
        server.RespawnSeconds = 0.5f;
        server.SelectTenths = 10;
    }

    static BaseChara Chara(int id) { return CharaCtrs.GetInstance().GetChara(id); }
    static Vector3 At(int id) { return Pos(Chara(id)); }
    static bool Alive(int id) { BaseChara c = Chara(id); return c != null && c.baseObj != null && c.charaData != null && !c.charaData.isDead; }
    // FightView's rank list: a row's name and kills
    static string Ranked(int row) {
        string at = "fightCanvas/rightTopPanel/infos/rankInfo" + row + "/";
        return StandIn.Find(at + "TextName") == null ? null : Text(at + "TextName") + " " + Text(at + "TextNum");
    }
    static IEnumerable<BaseItem> Items() { return Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.itemDefine).Values.Cast<BaseItem>(); }
    static bool Killed(int dead, int killer) {
        return Singleton<BattleModel>.GetInstance().battleDataList.Exists(b => b.deadId == dead && b.killerid == killer);
    }

    // ann starts and stands on the map; then bob logs in on his own connection, matches and joins the battle.
    void EnterBattle(string start) {
        server.StartKind = start;
        PlayerPrefs.SetInt("isMyFirst3", 1);
        Boot();
        PressStart("ann");
        Until(() => Alive(MyId));
        bob = Other("bob");
        bob.Send(new m__game__match__c2s { name = "bob", flag = 1 });
        bob.Send(bob.Wait<ProtoBase>(p => p is m__game__start__s2c || p is m__teambattle__start__s2c) is m__game__start__s2c
            ? new m__game__init__c2s() : new m__teambattle__init__c2s());
        Until(() => Alive(bob.Id));
    }

    void BobTo(float x, float y) {
        bob.Send(new m__scene__update_pos__c2s { role_id = bob.Id, x = (int)(x * 1000), y = (int)(y * 1000), dir = 1, state = (byte)UpDownType.posXY });
    }

    // Turns right, then shoots until the condition holds; bob, knocked back, reports his place again before each shot.
    void ShootUntil(Func<bool> done, float bobX) {
        StandIn.KeyDown(KeyCode.D);
        Host.Frames(2);
        StandIn.KeyUp(KeyCode.D);
        for (int i = 0; i < 40 && !done(); i++) {
            Vector3 at = At(MyId);
            BobTo(at.x + bobX, at.y);
            Until(() => Math.Abs(At(bob.Id).x - (at.x + bobX)) < GmDefine.posDistanceX);
            StandIn.KeyDown(KeyCode.J);
            Host.Frames(2);
            StandIn.KeyUp(KeyCode.J);
            for (int f = 0; f < 15 && !done(); f++) { Host.Frames(1); }
        }
        Assert.True(done(), "shots missed");
    }

    [Fact]
    public void FreeBattleMovesPicksUpShootsKillsRespawnsAndEnds() {
        EnterBattle("game");
        Assert.True(Me.isSelfControl && !Chara(bob.Id).isSelfControl);
        Assert.True(SelfModel.GetInstance().NowTime > 0);
        // the rank list, in the order the roles came
        Until(() => Ranked(1) == "bob 0");
        Assert.Equal("ann 0", Ranked(0));

        // The own character walks only when the server's echo comes back; a jump at the gun lying on the way (1101)
        // takes it in place of the one held, and the energy beyond is eaten.
        BaseItem lying = null;
        Until(() => (lying = Items().FirstOrDefault(i => i.itemData.itemId == 1101 && !i.itemData.noEat)) != null);
        StandIn.KeyDown(KeyCode.D);
        Until(() => At(MyId).x > Pos(lying).x - 1);
        StandIn.KeyDown(KeyCode.W);
        Until(() => Me._equipMgr.GetIsEquip().itemId == 1101 && !Items().Any());
        StandIn.KeyUp(KeyCode.W);
        StandIn.KeyUp(KeyCode.D);
        Assert.Null(Me._equipMgr.GetEquipByItemID(3001));

        // Bob's hits (50 each) bring ann's hp down to her death: the kill feed, and bob ahead in the rank list.
        bob.Send(new m__fight__hit__c2s { attacker_id = bob.Id, target_id = MyId, skill_id = 1301 });
        Until(() => Me.charaData.hp == 50);
        bob.Send(new m__fight__hit__c2s { attacker_id = bob.Id, target_id = MyId, skill_id = 1301 });
        Until(() => Me.charaData.isDead && Killed(MyId, bob.Id));
        Until(() => Ranked(0) == "bob 1" && Ranked(1) == "ann 0");
        Until(() => Alive(MyId));

        // Ann's shots bring bob's hp down to a kill, and bob comes back.
        ShootUntil(() => !Alive(bob.Id), 4);
        Assert.True(Killed(bob.Id, MyId));
        Until(() => Ranked(1) == "ann 1");
        Until(() => Alive(bob.Id) && Chara(bob.Id).charaData.hp == 100);

        // The end: the results in SettleView, then EndView, whose again button goes back to the login.
        server.Command("end");
        Until(() => StandIn.Find("SettleView") != null);
        TeamBatData mine = TeamBatModel.GetInstance().GetMyData();
        Assert.Equal(new[] { 1, 1 }, new[] { mine.kill_num, mine.rankId });
        Assert.Equal("1级", Text("SettleView/touxiangObj/level"));
        StandIn.Click(Find("SettleView/btnObj/hideBtn"));
        Until(() => EndView.Instance != null && EndView.Instance.gameObject.activeInHierarchy);
        Assert.Equal("bob", Text("rankInfo1/tabelText2"));
        Assert.Equal("ann 1", Text("rankInfo0/tabelText2") + " " + Text("rankInfo0/tabelText3"));
        StandIn.Click(Find("endView/againBtn"));
        Until(() => loginView.Instance != null && loginView.Instance.gameObject.activeInHierarchy && SceneCtrs.instace == null);
    }

    [Fact]
    public void TeamBattleChoosesGunsKillsBombsATowerAndEnds() {
        server.TowerHp = 60;
        EnterBattle("team");
        Assert.Equal(ZhenyingDefine.blue, SelfModel.GetInstance().PlayerData.zhenying);
        Assert.Equal(2, SceneMgr.GetInstance().GetList(SceneObjDefine.towerDefine).Count);

        // The gun choice: a card and OK send 20005; the reply waits for bob, whose choice ends it for both.
        Until(() => SelectGunView.Instance != null && StandIn.Find("gunvo1") != null);
        StandIn.Click(Find("gunvo1"));
        StandIn.Click(Find("selectGunView/selectGun/Button"));
        Until(() => Text("selectGun/timeObj/lastTimeDesc") == "选枪完成");
        bob.Send(new m__teambattle__select_gun__c2s { gun_id = 1101 });
        Until(() => !SelectGunView.Instance.gameObject.activeInHierarchy);
        Assert.True(SelfModel.GetInstance().isSelectTeamGun);

        // A kill counts in the team HUD (20011), and bob comes back after the choice time.
        ShootUntil(() => !Alive(bob.Id), 4);
        Assert.Equal("1", Text("rightTopPanel/teamTipsImg/killObj/killNum"));
        Until(() => Alive(bob.Id));

        // Bob out of the way, the red base falls: its hp (20009), the bomb, the win, and the end.
        BaseTowerObj red = (BaseTowerObj)SceneMgr.GetInstance().GetObj(SceneObjDefine.towerDefine, ZhenyingDefine.red);
        ShootUntil(() => red.towerData.isDead, -10);
        Assert.Equal(0, red.towerData.hp);
        BaseFallsThenTheResults("winImg");
        Assert.Equal(ZhenyingDefine.blue, TeamBatModel.GetInstance().winTeamCamp);

        // A like for bob (20017) comes back as 20018.
        SceneController.SendPraise(bob.Id, new List<int> { MyId, bob.Id });
        Until(() => TeamBatModel.GetInstance().teamDataList.Find(d => d.role_id == bob.Id).evlueNum == 1);
    }

    // The image stays up through the base's explosion, before the results; nothing threw and every bundle loaded.
    static void BaseFallsThenTheResults(string image) {
        GameObject shown = TeamBataView.Instance.transform.Find("TeamBatView/tipsPanel/" + image).gameObject;
        Until(() => shown.activeInHierarchy);
        for (int i = 0; i < 30; i++) { Host.Frames(1); Assert.True(shown.activeInHierarchy && StandIn.Find("SettleView") == null); }
        Until(() => StandIn.Find("SettleView") != null, 5000);
        Assert.DoesNotContain(StandIn.Log, l => l.Contains("Exception") || l.Contains(".ab加载失败"));
    }

    [Fact]
    public void TheOwnBaseFallingShowsTheLoseImage() {
        server.TowerHp = 60;
        EnterBattle("team");
        for (int i = 0; i < 2; i++) { bob.Send(new m__teambattle__hit_tower__c2s { role_id = bob.Id, tower_id = (byte)ZhenyingDefine.blue, gun_id = 1301 }); }
        BaseFallsThenTheResults("loseImg");
        Assert.Equal(ZhenyingDefine.red, TeamBatModel.GetInstance().winTeamCamp);
    }

    // A pick-up by a role out of sight takes every picked item off the map all the same.
    [Fact]
    public void ItemsPickedByARoleOutOfSightAllLeaveTheMap() {
        EnterBattle("game");
        Until(() => Items().Count() == 2);
        List<int> keys = Items().Select(i => i.itemData.key).ToList();
        server.Conns[0].Send(13003, o => { o.WriteInt32(999); o.Writeshort((short)keys.Count); keys.ForEach(o.WriteInt32); });
        Until(() => !Items().Any());
    }

    // New fans are new once: a fan from before the login lights f_red at it, and at the next login no more.
    [Fact]
    public void ANewFanIsNewAtOneLoginOnly() {
        Account ann = server.Accounts["ann"] = new Account { Id = server.NextId++, Nickname = "ann" };
        SecondPlayer fan = Other("bob");
        fan.Send(new m__friend__follow__c2s { operate = 1, id = ann.Id });
        fan.Wait<m__friend__follow__s2c>();
        LogIn("ann");
        Until(() => StandIn.Find("loginView/b2/f_red") != null);
        ResetAll();
        LogIn("ann");
        Until(() => Singleton<FriendCache>.Instance.list.fans_list.Count == 1);
        Assert.Null(StandIn.Find("loginView/b2/f_red"));
    }

    // The rules the battles rest on: positions go out ×posRate (truncated), directions +1.
    [Theory]
    [InlineData(1.2379f, -0.5f, 1, 1237, -500, 2)]
    [InlineData(0.0009f, 2f, -1, 0, 2000, 0)]
    public void PositionsGoOutScaledByPosRateAndDirectionsShifted(float x, float y, int rotate, int wx, int wy, int wdir) {
        int[] pos = null, turn = null;
        server.Anonymous.UnionWith(new[] { 14003, 14005 });
        server.Handlers[14003] = (c, b) => pos = new[] { b.ReadInt32(), b.ReadInt32(), b.ReadInt32(), b.Readbyte() };
        server.Handlers[14005] = (c, b) => turn = new[] { b.ReadInt32(), b.Readbyte() };
        Boot();
        GameController.GetInstance().sendPos(7, x, y, rotate, UpDownType.stop);
        GameController.GetInstance().SendRotate(7, rotate);
        Until(() => pos != null && turn != null);
        Assert.Equal(new[] { 7, wx, wy, wdir }, pos);
        Assert.Equal(new[] { 7, wdir }, turn);
    }

    // SceneController.s2c hands each kind to its model.
    [Theory]
    [InlineData(11007, 95)]
    [InlineData(14012, 3)]
    [InlineData(20004, 2)]
    [InlineData(20006, 2)]
    public void EachBattleMessageReachesItsModel(int id, int value) {
        Boot();
        Until(() => server.Conns.Count > 0);
        server.Conns[0].Send(id, o => { if (id == 11007) { o.WriteInt32(value); } else { o.Writebyte((byte)value); } });
        SelfModel m = SelfModel.GetInstance();
        Until(() => id == 11007 ? m.NowTime == value : id == 14012 ? m.sceneId == value : id == 20004 ? m.PlayerData.zhenying == value : m.isSelectTeamGun);
    }
}

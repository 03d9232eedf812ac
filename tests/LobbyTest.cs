using System;
using System.Collections.Generic;
using System.Threading;
using StandInServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The lobby panels against the server stand-in; a second player is a second connection with the game's own NetSocket.
public class LobbyTest : GameTest {
    readonly GameServer server = new GameServer { Log = s => { } };
    readonly List<Player> players = new List<Player>();
    readonly int port;

    public LobbyTest() { port = server.Start(0); }

    public override void Dispose() {
        base.Dispose();
        foreach (Player p in players) { p.sock.close(); }
        server.Stop();
    }

    void Login(string name = "alice") {
        BootToLogin("127.0.0.1:" + port);
        StandIn.TypeText(Find("login/InputField2"), name);
        StandIn.Click(Find("login/loginBtn"));
        StepUntil(() => StatisView.data != null && server.Accounts.ContainsKey(name));
    }

    Player Other(string name) {
        Player p = new Player(port, name);
        players.Add(p);
        return p;
    }

    static Text Txt(string path) { return Find(path).GetComponent<Text>(); }

    // the active text with that label, e.g. a card's button
    static Text Label(string label) {
        return Array.Find(Host.Root.GetComponentsInChildren<Text>(), t => t.text == label);
    }

    static void Click(string label) {
        Assert.True(Label(label) != null, "no label " + label);
        StandIn.Click(Label(label).gameObject);
    }

    static string[] ButtonsOf(string name) {
        return Array.ConvertAll(Label(name).transform.parent.GetComponentsInChildren<Text>(), t => t.text)[2..];
    }

    static bool Tip(string text) {
        return StandIn.Find("tipsView/Panel/descText") != null && Txt("tipsView/Panel/descText").text == text;
    }

    [Fact]
    public void MailListReadDeleteAndFeedback() {
        Login();
        Account me = server.Accounts["alice"];
        server.Command("mail alice Hello Welcome to the game");
        StepUntil(() => loginView.Instance.mailRed.activeSelf);
        StandIn.Click(Find("login/mailBtn"));
        StepUntil(() => StandIn.Find("mailView/list/txt2") != null && Txt("mailView/list/txt2").text == "Welcome to the game");
        Assert.Equal("Hello", Txt("item(Clone)/t1").text);
        Assert.False(loginView.Instance.mailRed.activeSelf);
        StandIn.Click(Find("mailView/list/b2"));
        StepUntil(() => me.Mails.Count == 0 && Txt("mailView/list/txt2").text == "无邮件");
        StandIn.Click(Find("mailView/b1"));
        StandIn.TypeText(Find("mailView/send/InputField"), "more maps please");
        StandIn.Click(Find("mailView/send/b3"));
        StepUntil(() => StandIn.Find("mailView") == null);
        Assert.Equal("more maps please", server.Feedback[0].content);
        Assert.False(loginView.Instance.mailRed.activeSelf);
    }

    [Fact]
    public void FriendsFollowNewFanAndUnfollow() {
        Login();
        Player bob = Other("bob");
        StandIn.Click(Find("loginView/b2"));
        StepUntil(() => Label("bob") != null);
        Assert.Equal("当前没有关注,可以关注下面玩家哦", Txt("relationView/info/title").text);
        Click("关注");
        Assert.Equal(2, bob.Wait<m__friend__add__s2c>().type);
        StepUntil(() => Label("取消关注") != null && Tip("关注成功"));
        bob.Send(new m__friend__follow__c2s { operate = 1, id = server.Accounts["alice"].Id });
        StepUntil(() => StandIn.Find("loginView/b2/f_red") != null && Label("bob") != null);
        StandIn.Click(Find("B1"));
        StandIn.Step();
        StepUntil(() => Find("item(Clone)/red").activeSelf);
        Assert.Equal(new[] { "聊天", "加入游戏" }, ButtonsOf("bob"));
        StandIn.Click(Find("B0"));
        StandIn.Step();
        Click("取消关注");
        Assert.Equal(2, bob.Wait<m__friend__del__s2c>().type);
        StepUntil(() => Tip("取消关注成功") && Txt("relationView/info/title").text == "当前没有关注,可以关注下面玩家哦");
        StandIn.Click(Find("relationView/btnClose"));
        Assert.Null(StandIn.Find("loginView/b2/f_red"));
    }

    [Fact]
    public void FriendsSearchJoinAndProfile() {
        Login();
        Other("bob");
        StandIn.Click(Find("loginView/b2"));
        StepUntil(() => Label("bob") != null);
        StandIn.Click(Find("B2"));
        StandIn.TypeText(Find("relationView/InputField"), "BO");
        StandIn.Click(Find("relationView/InputField/btnFind"));
        StepUntil(() => Txt("relationView/info/title").text == "查找结果");
        StandIn.Click(Find("B2"));
        StepUntil(() => Txt("relationView/info/title").text == "推荐关注");
        Click("关注");
        StepUntil(() => Tip("关注成功"));
        StandIn.Click(Find("B0"));
        StandIn.Step();
        Click("加入游戏");
        StepUntil(() => Tip("没在房间"));
        StandIn.Click(Find("item(Clone)/icon"));
        StepUntil(() => StandIn.Find("statisCanvas") != null);
        Assert.Equal("bob", Find("statisCanvas/backPanel/leftPanel/InputField").GetComponent<InputField>().text);
    }

    [Fact]
    public void RankRowsWithDivisionBadgesOpenTheProfile() {
        Login();
        Other("bob");
        server.Command("score bob 5 900");
        StandIn.Click(Find("loginView/b3"));
        StepUntil(() => Label("bob") != null && Label("白银") != null && Label("青铜") != null);
        Assert.True(Find("item(Clone)/rank1").activeSelf);
        StandIn.Click(Find("rankView/btnClose"));
        server.Command("score alice 10 0");
        StandIn.Click(Find("loginView/b3"));
        StepUntil(() => Txt("item(Clone)/t2").text == "alice" && Label("王者") != null && Label("白银") != null);
        StandIn.Click(Find("item(Clone)/btn"));
        StepUntil(() => StandIn.Find("statisCanvas") != null);
        Assert.Equal("alice", Find("statisCanvas/backPanel/leftPanel/InputField").GetComponent<InputField>().text);
    }

    // bob invites alice (this client), who accepts in InviteTipsView and sees bob's team
    Player JoinBobsTeam() {
        Login();
        Player bob = Other("bob");
        bob.Send(new m__team__invite__c2s { target_ids = { server.Accounts["alice"].Id } });
        Assert.Equal(1, bob.Wait<m__team__invite_reply__s2c>().result);
        StepUntil(() => StandIn.Find("inviteTipsPanel/inviteName") != null && Txt("inviteTipsPanel/inviteName").text == "bob");
        StandIn.Click(Find("inviteTipsPanel/btn1"));
        StepUntil(() => Label("bob的队伍(2/5)") != null && Label("alice") != null && Tip("bob加入队伍"));
        Assert.Null(StandIn.Find("inviteTipsPanel"));
        return bob;
    }

    [Fact]
    public void TeamAcceptedInviteAndTheLeadersMatch() {
        Player bob = JoinBobsTeam();
        Assert.Equal(bob.Id, bob.Wait<m__team__info__s2c>(t => t.member.Count == 2).leader);
        Assert.True(loginView.Instance._waitBtnObj2.activeSelf);
        bob.Send(new m__game__match__c2s { name = "b", flag = 1 });
        StepUntil(() => Tip("队长开始匹配乱斗") && loginView.Instance.isLink);
        bob.Send(new m__game__match__c2s { name = "b", flag = 0 });
        StepUntil(() => !loginView.Instance.isLink);
    }

    [Fact]
    public void TeamInviteRecommendedFollowAMemberAndLeave() {
        Player bob = JoinBobsTeam();
        Player carol = Other("carol");
        StandIn.Click(Find("panel/scorebg/Content/inviteBtn"));
        StepUntil(() => Label("carol") != null && Label("邀请队友") != null);
        Click("邀请");
        Assert.Equal("alice", carol.Wait<m__team__push_invite__s2c>().nickname);
        StepUntil(() => Tip("邀请成功"));
        StandIn.Click(Find("panel/scorebg/inviteBackBtn"));
        Click("关注");
        StepUntil(() => Tip("关注成功") && Label("关注") == null);
        StandIn.Click(Find("panel/scorebg/leaveBtn"));
        bob.Wait<m__team__dismiss__s2c>();
        StepUntil(() => Singleton<TeamModel>.Instance.GetMyTeamState() == TeamStateDefine.NotTeamState && Find("login/waitBtn").activeSelf);
    }

    [Fact]
    public void AnnouncementsRunAcrossTheTickerInTurn() {
        Login();
        server.Command("notice Maintenance at ten");
        StepUntil(() => StandIn.Find("scrolView/Panel/Scroll View/scrolDesc") != null);
        server.Command("notice Double exp tonight");
        Text desc = Txt("scrolView/Panel/Scroll View/scrolDesc");
        Assert.Equal("Maintenance at ten", desc.text);
        float x = desc.transform.localPosition.x;
        StandIn.Step(10);
        Assert.True(desc.transform.localPosition.x < x);
        StepUntil(() => desc.text == "Double exp tonight", 3000);
        StepUntil(() => StandIn.Find("scrolView") == null, 3000);
    }

    [Fact]
    public void SettingsSlidersSetTheVolumesAndKeepThem() {
        BootToLogin();
        StandIn.Click(Find("loginView/b4"));
        StepUntil(() => StandIn.Find("setView") != null);
        Assert.Equal(0.5f, Find("gameSound/soundSlider").GetComponent<Slider>().value);
        Find("gameSound/soundSlider").GetComponent<Slider>().value = 0.2f;
        Find("effectSound/soundSlider").GetComponent<Slider>().value = 0.3f;
        Find("yuyinSound/soundSlider").GetComponent<Slider>().value = 0.4f;
        StandIn.Step();
        Assert.Equal(0.2f, Host.Root.GetComponent<AudioSource>().volume);
        StandIn.Click(Find("setView/mask"));
        Assert.True(Find("login/waitBtn").activeSelf);
        SetSoundModel kept = new SetSoundModel();
        Assert.Equal(new[] { 0.2f, 0.3f, 0.4f }, new[] { kept.gameSound, kept.effectSound, kept.yuyinSound });
    }

    [Fact]
    public void HelpPagesTurnBothWaysAndClose() {
        BootToLogin();
        Assert.True(loginView.Instance.guideRed.activeSelf);
        StandIn.Click(Find("loginView/guideBtn"));
        StepUntil(() => StandIn.Find("guideView/img1") != null);
        Assert.False(loginView.Instance.guideRed.activeSelf);
        StandIn.Click(Find("guideView/b2"));
        Assert.True(StandIn.Find("guideView/img2") != null && StandIn.Find("guideView/img1") == null);
        Assert.Equal("达到最大速度以后，可以按攻击键释放大招", Txt("guideView/tt").text);
        StandIn.Click(Find("guideView/b1"));
        StandIn.Click(Find("guideView/b1"));
        Assert.Equal("盾可以使攻击你的敌人眩晕", Txt("guideView/tt").text);
        StandIn.Click(Find("guideView/mask"));
        Assert.Null(StandIn.Find("guideView"));
    }

    [Theory]
    [InlineData(1, RelationTitle.找朋友, "follow")]
    [InlineData(0, RelationTitle.关注, "follow")]
    [InlineData(1, RelationTitle.粉丝, "follow")]
    [InlineData(2, RelationTitle.找朋友, "fans")]
    [InlineData(0, RelationTitle.粉丝, "fans")]
    [InlineData(3, RelationTitle.找朋友, "friend")]
    [InlineData(0, RelationTitle.好友, "friend")]
    [InlineData(0, RelationTitle.推荐, "stranger")]
    [InlineData(0, RelationTitle.找朋友, "search")]
    public void FriendCacheGetListPicksTheListByTypeThenTitle(int type, RelationTitle title, string list) {
        FriendCache c = Singleton<FriendCache>.Instance;
        var lists = new Dictionary<string, List<p_friend>> { { "follow", c.list.follow_list }, { "fans", c.list.fans_list },
            { "friend", c.list.friend_list }, { "stranger", c.stranger_list }, { "search", c.searchList } };
        Assert.Same(lists[list], c.getList(type, title));
    }

    [Fact]
    public void FriendCacheAddListAddsFansAsNewAndRemovesById() {
        FriendCache c = Singleton<FriendCache>.Instance;
        c.addList(new p_friend { id = 5 }, FriendType.fans, 5);
        c.addList(new p_friend { id = 6 }, FriendType.follow, 6);
        Assert.True(c.newFans(5) && !c.newFans(6) && c.inList(FriendType.fans, 5) && c.inList(FriendType.follow, 6));
        c.addList(null, FriendType.follow, 7);
        c.addList(null, FriendType.follow, 6);
        Assert.Empty(c.list.follow_list);
        Assert.Single(c.list.fans_list);
    }

    [Fact]
    public void MailHasNewWhileAnyListedMailIsUnread() {
        MailData d = Singleton<MailData>.Instance;
        Assert.False(d.hasNew);
        d.dic[1] = new MailVo { l = new p_mail_list { id = 1, state = MailState.readed } };
        Assert.False(d.hasNew);
        d.dic[2] = new MailVo { l = new p_mail_list { id = 2, state = MailState.noread } };
        Assert.True(d.hasNew);
    }

    [Theory]
    [InlineData(7, new[] { 7 }, TeamStateDefine.NotTeamState)]
    [InlineData(7, new[] { 7, 8 }, TeamStateDefine.HasTeamChief)]
    [InlineData(8, new[] { 7, 8 }, TeamStateDefine.WaitState)]
    [InlineData(8, new[] { 8, 9 }, TeamStateDefine.NotTeamState)]
    public void TeamStateIsLeaderMemberOrNone(int leader, int[] members, int state) {
        SceneController.user.roleId = "7";
        TeamModel t = Singleton<TeamModel>.Instance;
        t.leader = leader;
        t.member = new List<p_team_member>(Array.ConvertAll(members, id => new p_team_member { role_id = id }));
        Assert.Equal(state, t.GetMyTeamState());
    }

    [Fact]
    public void InvitesWaitOrHideByTypeAndARepeatReplacesTheOld() {
        InviteModel m = Singleton<InviteModel>.Instance;
        m.AddInviteByStranger(new p_friend { id = 1, nickname = "a" }, InviteDefine.waitType);
        m.AddInviteByStranger(new p_friend { id = 2, nickname = "b" }, InviteDefine.sendType);
        Assert.True(m.GetInviteByData(1).isWaitRev && m.GetInviteByData(2).isWaitHide && !m.GetInviteByData(2).isWaitRev);
        m.AddInviteByStranger(new p_friend { id = 1, nickname = "a" }, InviteDefine.sendType);
        Assert.Equal(2, m.inviteList.Count);
        Assert.True(m.GetInviteByData(1).isWaitHide);
        m.AddInviteMeByData(new InviteData { roleId = 3, nickName = "c" });
        m.AddInviteMeByData(new InviteData { roleId = 3, nickName = "c2" });
        Assert.Equal("c2", Assert.Single(m.inviteMeList).nickName);
        m.RemoveInviteMeById(3);
        m.RemoveInviteById(2);
        Assert.Empty(m.inviteMeList);
        Assert.Null(m.GetInviteByData(2));
    }
}

// A second player: its own connection to the server stand-in, speaking with the game's protos.
class Player {
    public readonly NetSocket sock = new NetSocket((s, b) => { });
    public readonly List<ProtoBase> got = new List<ProtoBase>();
    public readonly int Id;

    public Player(int port, string name) {
        sock.connect("127.0.0.1", port);
        sock.send(new m__account__login__c2s { plat_id = "", uid = "", uname = name, ext = "" });
        Id = int.Parse(Wait<m__account__info__s2c>().role_id);
    }

    public void Send(ProtoBase p) { sock.send(p); }

    // the first message of that type not taken yet, waiting up to 5 s
    public T Wait<T>(Func<T, bool> cond = null) where T : ProtoBase {
        for (int i = 0; i < 500; i++) {
            ByteArray b;
            while ((b = sock.ReadFromQueue()) != null) {
                ProtoBase p = Singleton<ProtoMap>.Instance.GetProto(b.ReadInt32());
                if (p != null) { p.read(b); got.Add(p); }
            }
            T t = (T)got.Find(x => x is T && (cond == null || cond((T)x)));
            if (t != null) { got.Remove(t); return t; }
            Thread.Sleep(10);
        }
        throw new TimeoutException("no " + typeof(T).Name);
    }
}

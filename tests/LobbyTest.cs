using System;
using System.Collections.Generic;
using StandInServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The lobby panels against the server stand-in.
public class LobbyTest : ServerTest {
    /// <summary>
    /// Collects every Text under the parent of the row labelled name, in hierarchy order, and drops
    /// the first two; in the follow test what remains is the row's button captions, {"聊天", "加入游戏"}.
    /// </summary>
    static string[] ButtonsOf(string name) {
        return Array.ConvertAll(Label(name).transform.parent.GetComponentsInChildren<Text>(), t => t.text)[2..];
    }

    /// <summary>
    /// Looks the tips panel up before reading it, so StepUntil can poll this while no tip is open.
    /// </summary>
    static bool Tip(string text) {
        return StandIn.Find("tipsView/Panel/descText") != null && Text("tipsView/Panel/descText") == text;
    }

    // the name in the profile (StatisView) that the control opens
    static string ProfileFrom(string control) {
        // The control opens the profile view; the name is read from its input field once
        // statisCanvas exists.
        StandIn.Click(Find(control));
        StepUntil(() => StandIn.Find("statisCanvas") != null);
        return Find("statisCanvas/backPanel/leftPanel/InputField").GetComponent<InputField>().text;
    }

    [Fact]
    public void MailListReadDeleteAndFeedback() {
        LogIn("alice");
        Account me = server.Accounts["alice"];
        // The server command puts a mail with title Hello and body "Welcome to the game" into
        // alice's box; the lobby's mail red dot shows it is new.
        server.Command("mail alice Hello Welcome to the game");
        StepUntil(() => loginView.Instance.mailRed.activeSelf);
        StandIn.Click(Find("login/mailBtn"));
        StepUntil(() => StandIn.Find("mailView/list/txt2") != null && Text("mailView/list/txt2") == "Welcome to the game");
        Assert.Equal("Hello", Text("item(Clone)/t1"));
        // Opening the list is what clears the red dot, before any mail is deleted.
        Assert.False(loginView.Instance.mailRed.activeSelf);
        // b2 deletes the shown mail: the server's account loses it and the list falls back to
        // "无邮件".
        StandIn.Click(Find("mailView/list/b2"));
        StepUntil(() => me.Mails.Count == 0 && Text("mailView/list/txt2") == "无邮件");
        // b1 opens the feedback form; b3 sends it, closes mailView and leaves the text in
        // server.Feedback.
        StandIn.Click(Find("mailView/b1"));
        StandIn.TypeText(Find("mailView/send/InputField"), "more maps please");
        StandIn.Click(Find("mailView/send/b3"));
        StepUntil(() => StandIn.Find("mailView") == null);
        Assert.Equal("more maps please", server.Feedback[0].content);
        Assert.False(loginView.Instance.mailRed.activeSelf);
    }

    [Fact]
    public void FriendsFollowNewFanAndUnfollow() {
        LogIn("alice");
        SecondPlayer bob = Other("bob");
        StandIn.Click(Find("loginView/b2"));
        StepUntil(() => Label("bob") != null);
        Assert.Equal("当前没有关注,可以关注下面玩家哦", Text("relationView/info/title"));
        Click("关注");
        // bob is told of the new follower by a friend-add message whose type is 2.
        Assert.Equal(2, bob.Wait<m__friend__add__s2c>().type);
        StepUntil(() => Label("取消关注") != null && Tip("关注成功"));
        // bob follows back (operate 1), making alice a new fan of his follow; the b2 red dot marks
        // it.
        bob.Send(new m__friend__follow__c2s { operate = 1, id = server.Accounts["alice"].Id });
        StepUntil(() => StandIn.Find("loginView/b2/f_red") != null && Label("bob") != null);
        StandIn.Click(Find("B1"));
        StandIn.Step();
        // The row's red mark is the new-fan flag; after bob follows back the row offers chat and
        // join-game buttons.
        StepUntil(() => Find("item(Clone)/red").activeSelf);
        Assert.Equal(new[] { "聊天", "加入游戏" }, ButtonsOf("bob"));
        StandIn.Click(Find("B0"));
        StandIn.Step();
        Click("取消关注");
        // Unfollowing sends bob a friend-delete message, also of type 2.
        Assert.Equal(2, bob.Wait<m__friend__del__s2c>().type);
        StepUntil(() => Tip("取消关注成功") && Text("relationView/info/title") == "当前没有关注,可以关注下面玩家哦");
        StandIn.Click(Find("relationView/btnClose"));
        // With the fan seen in the panel, closing it leaves no red dot on b2.
        Assert.Null(StandIn.Find("loginView/b2/f_red"));
    }

    [Fact]
    public void FriendsSearchJoinAndProfile() {
        LogIn("alice");
        Other("bob");
        StandIn.Click(Find("loginView/b2"));
        StepUntil(() => Label("bob") != null);
        StandIn.Click(Find("B2"));
        // A search for "BO" switches the title to "查找结果"; B2 again returns to "推荐关注", where bob
        // can be followed.
        StandIn.TypeText(Find("relationView/InputField"), "BO");
        StandIn.Click(Find("relationView/InputField/btnFind"));
        StepUntil(() => Text("relationView/info/title") == "查找结果");
        StandIn.Click(Find("B2"));
        StepUntil(() => Text("relationView/info/title") == "推荐关注");
        Click("关注");
        StepUntil(() => Tip("关注成功"));
        StandIn.Click(Find("B0"));
        StandIn.Step();
        Click("加入游戏");
        // Joining bob's game while bob is in no room ends in the "没在房间" tip.
        StepUntil(() => Tip("没在房间"));
        Assert.Equal("bob", ProfileFrom("item(Clone)/icon"));
    }

    [Fact]
    public void RankRowsWithDivisionBadgesOpenTheProfile() {
        LogIn("alice");
        // bob follows alice first so the new-fan red dot exists before the rank panel opens.
        Other("bob").Send(new m__friend__follow__c2s { operate = 1, id = server.Accounts["alice"].Id });
        StepUntil(() => StandIn.Find("loginView/b2/f_red") != null);
        server.Command("score bob 5 900");
        StandIn.Click(Find("loginView/b3"));
        // The rank rows carry division badges; both 白银 and 青铜 must show, and the first row's rank1
        // mark is on.
        StepUntil(() => Label("bob") != null && Label("白银") != null && Label("青铜") != null);
        Assert.True(Find("item(Clone)/rank1").activeSelf);
        StandIn.Click(Find("rankView/btnClose"));
        // the new fan is not seen in the rank panel, so it stays new
        Assert.NotNull(StandIn.Find("loginView/b2/f_red"));
        // After alice's score changes she heads the list with the 王者 badge, and her own row's
        // button opens her profile.
        server.Command("score alice 10 0");
        StandIn.Click(Find("loginView/b3"));
        StepUntil(() => Text("item(Clone)/t2") == "alice" && Label("王者") != null && Label("白银") != null);
        Assert.Equal("alice", ProfileFrom("item(Clone)/btn"));
    }

    // bob invites alice (this client), who accepts in InviteTipsView and sees bob's team
    SecondPlayer JoinBobsTeam() {
        LogIn("alice");
        SecondPlayer bob = Other("bob");
        bob.Send(new m__team__invite__c2s { target_ids = { server.Accounts["alice"].Id } });
        // A result of 1 means the server accepted the invite; alice's client then shows the invite
        // tips panel with the inviter's name.
        Assert.Equal(1, bob.Wait<m__team__invite_reply__s2c>().result);
        StepUntil(() => StandIn.Find("inviteTipsPanel/inviteName") != null && Text("inviteTipsPanel/inviteName") == "bob");
        // btn1 accepts: the team title becomes "bob的队伍(2/5)", the join tip shows and the invite
        // panel is gone.
        StandIn.Click(Find("inviteTipsPanel/btn1"));
        StepUntil(() => Label("bob的队伍(2/5)") != null && Label("alice") != null && Tip("bob加入队伍"));
        Assert.Null(StandIn.Find("inviteTipsPanel"));
        return bob;
    }

    // the team job from the lobby's team button: alice (this client) invites bob from her team page, bob accepts
    [Fact]
    public void TeamFromTheTeamButtonInviteReopenFollowAndStart() {
        // Setting isMyFirst3 marks the first start as done; the guide test shows a start without
        // it runs the guide.
        PlayerPrefs.SetInt("isMyFirst3", 1);
        LogIn("alice");
        SecondPlayer bob = Other("bob");
        StandIn.Click(Find("loginView/b1"));
        StepUntil(() => Label("alice的队伍(1/5)") != null);
        StandIn.Click(Find("panel/scorebg/Content/inviteBtn"));
        StepUntil(() => Label("bob") != null && Label("邀请队友") != null);
        // Inviting from the team page pushes an invite carrying alice's nickname to bob, who
        // accepts with alice as inviter.
        Click("邀请");
        Assert.Equal("alice", bob.Wait<m__team__push_invite__s2c>().nickname);
        bob.Send(new m__team__accept__c2s { is_accept = 1, inviter_id = server.Accounts["alice"].Id });
        // Back from the invite list, the team page must show the team grown to 2 of 5 with bob's
        // row.
        StandIn.Click(Find("panel/scorebg/inviteBackBtn"));
        StepUntil(() => Label("alice的队伍(2/5)") != null && Label("bob") != null);
        StandIn.Click(Find("panel/scorebg/backBtn"));
        Assert.Null(StandIn.Find("panel/scorebg"));
        // Closing and reopening the team page keeps the team; following bob from it removes his 关注
        // button.
        StandIn.Click(Find("loginView/b1"));
        StepUntil(() => Label("alice的队伍(2/5)") != null);
        Click("关注");
        StepUntil(() => Tip("关注成功") && Label("关注") == null);
        // As leader, alice's wait button starts matching, and bob as member gets a match message
        // with flag 1.
        StandIn.Click(Find("panel/scorebg/waitBtn"));
        Assert.Equal(1, bob.Wait<m__game__match__s2c>().flag);
    }

    [Fact]
    public void TeamAcceptedInviteAndLeave() {
        SecondPlayer bob = JoinBobsTeam();
        // bob's team info with two members names bob as leader, and alice, a member, sees the
        // member's wait button.
        Assert.Equal(bob.Id, bob.Wait<m__team__info__s2c>(t => t.member.Count == 2).leader);
        Assert.True(loginView.Instance._waitBtnObj2.activeSelf);
        // Leaving dismisses the team on bob's side and puts alice back to NotTeamState with the
        // normal wait button.
        StandIn.Click(Find("panel/scorebg/leaveBtn"));
        bob.Wait<m__team__dismiss__s2c>();
        StepUntil(() => Singleton<TeamModel>.Instance.GetMyTeamState() == TeamStateDefine.NotTeamState && Find("login/waitBtn").activeSelf);
    }

    // the leader's match takes alice (this client, a member) along: the tip, then her own round on the map
    [Fact]
    public void TheLeadersMatchTakesTheMemberIn() {
        SecondPlayer bob = JoinBobsTeam();
        // bob as leader starts a match (flag 1); alice gets the "队长开始匹配乱斗" tip, then must stand on
        // the map with bots within 300 frames.
        bob.Send(new m__game__match__c2s { name = "b", flag = 1 });
        StepUntil(() => Tip("队长开始匹配乱斗"));
        StepUntil(() => Me != null && Me.m_InGrounded && Bots().Count > 0, 300);
    }

    [Fact]
    public void AnnouncementsRunAcrossTheTickerInTurn() {
        LogIn("alice");
        server.Command("notice Maintenance at ten");
        StepUntil(() => StandIn.Find("scrolView/Panel/Scroll View/scrolDesc") != null);
        // The second notice arrives while the first is still showing, so it waits its turn.
        server.Command("notice Double exp tonight");
        Text desc = Find("scrolView/Panel/Scroll View/scrolDesc").GetComponent<Text>();
        Assert.Equal("Maintenance at ten", desc.text);
        // The text's local x falling over 10 frames proves it scrolls leftward.
        float x = desc.transform.localPosition.x;
        StandIn.Step(10);
        Assert.True(desc.transform.localPosition.x < x);
        StepUntil(() => desc.text == "Double exp tonight", 3000);
        // Once the queued notice has run, the ticker view closes itself.
        StepUntil(() => StandIn.Find("scrolView") == null, 3000);
    }

    [Fact]
    public void SettingsSlidersSetTheVolumesAndKeepThem() {
        BootToLogin();
        StandIn.Click(Find("loginView/b4"));
        StepUntil(() => StandIn.Find("setView") != null);
        // The sliders start at 0.5; after one frame the game slider's value is the volume of the
        // root AudioSource.
        Assert.Equal(0.5f, Find("gameSound/soundSlider").GetComponent<Slider>().value);
        Find("gameSound/soundSlider").GetComponent<Slider>().value = 0.2f;
        Find("effectSound/soundSlider").GetComponent<Slider>().value = 0.3f;
        Find("yuyinSound/soundSlider").GetComponent<Slider>().value = 0.4f;
        StandIn.Step();
        Assert.Equal(0.2f, Host.Root.GetComponent<AudioSource>().volume);
        StandIn.Click(Find("setView/mask"));
        Assert.True(Find("login/waitBtn").activeSelf);
        // A fresh SetSoundModel reads back 0.2, 0.3 and 0.4, so the three values outlive the
        // settings view.
        SetSoundModel kept = new SetSoundModel();
        Assert.Equal(new[] { 0.2f, 0.3f, 0.4f }, new[] { kept.gameSound, kept.effectSound, kept.yuyinSound });
    }

    [Fact]
    public void HelpPagesTurnBothWaysAndClose() {
        BootToLogin();
        // The help red dot shows until the help view is first opened.
        Assert.True(loginView.Instance.guideRed.activeSelf);
        StandIn.Click(Find("loginView/guideBtn"));
        StepUntil(() => StandIn.Find("guideView/img1") != null);
        Assert.False(loginView.Instance.guideRed.activeSelf);
        // b2 turns forward to img2; b1 twice turns back, and the text checked is the one shown
        // after those presses.
        StandIn.Click(Find("guideView/b2"));
        Assert.True(StandIn.Find("guideView/img2") != null && StandIn.Find("guideView/img1") == null);
        Assert.Equal("达到最大速度以后，可以按攻击键释放大招", Text("guideView/tt"));
        StandIn.Click(Find("guideView/b1"));
        StandIn.Click(Find("guideView/b1"));
        Assert.Equal("盾可以使攻击你的敌人眩晕", Text("guideView/tt"));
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
        // The type picks the list first (1 follow, 2 fans, 3 friend, whatever the title); only
        // type 0 falls back on the title, e.g. 推荐 gives stranger_list and 找朋友 searchList.
        // Assert.Same checks the cache hands out its own list objects.
        FriendCache c = Singleton<FriendCache>.Instance;
        var lists = new Dictionary<string, List<p_friend>> { { "follow", c.list.follow_list }, { "fans", c.list.fans_list },
            { "friend", c.list.friend_list }, { "stranger", c.stranger_list }, { "search", c.searchList } };
        Assert.Same(lists[list], c.getList(type, title));
    }

    [Fact]
    public void FriendCacheAddListAddsFansAsNewAndRemovesById() {
        FriendCache c = Singleton<FriendCache>.Instance;
        // Adding to fans marks the id as a new fan; adding to follow does not.
        c.addList(new p_friend { id = 5 }, FriendType.fans, 5);
        c.addList(new p_friend { id = 6 }, FriendType.follow, 6);
        Assert.True(c.newFans(5) && !c.newFans(6) && c.inList(FriendType.fans, 5) && c.inList(FriendType.follow, 6));
        // A null friend removes by id from that list: id 7 is absent and changes nothing, id 6
        // empties the follow list while fans keeps its one entry.
        c.addList(null, FriendType.follow, 7);
        c.addList(null, FriendType.follow, 6);
        Assert.Empty(c.list.follow_list);
        Assert.Single(c.list.fans_list);
    }

    [Fact]
    public void MailHasNewWhileAnyListedMailIsUnread() {
        MailData d = Singleton<MailData>.Instance;
        // hasNew follows dic's contents: a read mail leaves it false, one noread mail makes it
        // true.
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
        // roleId is a string while leader and member ids are ints: alone as leader counts as no
        // team, leader with a member as HasTeamChief, member as WaitState, and absent from the
        // members as no team.
        SceneController.user.roleId = "7";
        TeamModel t = Singleton<TeamModel>.Instance;
        t.leader = leader;
        t.member = new List<p_team_member>(Array.ConvertAll(members, id => new p_team_member { role_id = id }));
        Assert.Equal(state, t.GetMyTeamState());
    }

    [Fact]
    public void InvitesWaitOrHideByTypeAndARepeatReplacesTheOld() {
        InviteModel m = Singleton<InviteModel>.Instance;
        // waitType sets isWaitRev; sendType sets isWaitHide instead.
        m.AddInviteByStranger(new p_friend { id = 1, nickname = "a" }, InviteDefine.waitType);
        m.AddInviteByStranger(new p_friend { id = 2, nickname = "b" }, InviteDefine.sendType);
        Assert.True(m.GetInviteByData(1).isWaitRev && m.GetInviteByData(2).isWaitHide && !m.GetInviteByData(2).isWaitRev);
        // Another invite for id 1 replaces its entry rather than adding one: the count stays 2 and
        // the entry now hides.
        m.AddInviteByStranger(new p_friend { id = 1, nickname = "a" }, InviteDefine.sendType);
        Assert.Equal(2, m.inviteList.Count);
        Assert.True(m.GetInviteByData(1).isWaitHide);
        m.AddInviteMeByData(new InviteData { roleId = 3, nickName = "c" });
        // An invite from the same role id replaces the earlier one, so the later nickname "c2" is
        // the one kept.
        m.AddInviteMeByData(new InviteData { roleId = 3, nickName = "c2" });
        Assert.Equal("c2", Assert.Single(m.inviteMeList).nickName);
        m.RemoveInviteMeById(3);
        m.RemoveInviteById(2);
        Assert.Empty(m.inviteMeList);
        Assert.Null(m.GetInviteByData(2));
    }
}

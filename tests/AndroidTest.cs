using System.IO;
using StandInServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The Android path: the phone SDK is the bridge stand-in (calls in StandIn.AndroidCalls, callbacks by StandIn.SendMessage).
public class AndroidTest : GameTest {
    readonly GameServer server = new GameServer { Log = s => { } };
    readonly int port;

    public AndroidTest() {
        port = server.Start(0);
        // as on a phone: the version check has not answered yet (the test reset ran before the platform was set)
        DriveSdkTool.checkAppUpdateResult = "-1";
    }

    public override void Dispose() {
        server.Stop();
        StandIn.Platform = RuntimePlatform.LinuxPlayer; // the next test's statics start as on a PC
        base.Dispose();
    }

    void Boot() {
        BootToLogin("127.0.0.1:" + port, android: true);
    }

    static void Sdk(string method, string arg) {
        StandIn.SendMessage(Host.RootName, method, arg);
        StandIn.Step();
    }

    static string HeadName() {
        return Find("headBg/headName").GetComponent<Text>().text;
    }

    void Login(string user = "4399___alice___u1___e1") {
        Sdk("callback_checkAppVersion", "0");
        StepUntil(() => StandIn.AndroidCalls.Contains("AndroidCall: login()"));
        Sdk("callback_login", user);
        StepUntil(() => HeadName() == user.Split("___")[1]);
    }

    [Fact]
    public void SdkLoginAfterTheVersionCheckLogsInAndSwitchUserLogsInTheNewUser() {
        StandIn.AndroidAnswers["getDeviceID"] = "dev-1";
        StandIn.AndroidAnswers["getPhoneName"] = "phone-1";
        Boot();
        StandIn.Step(10);
        Assert.DoesNotContain("AndroidCall: login()", StandIn.AndroidCalls);
        Login();
        Assert.Equal(new[] { "2=Android", "1=dev-1", "3=phone-1" }, server.ClientInfo);
        Assert.Contains("AndroidCall: severLoginBack(alice, u1, )", StandIn.AndroidCalls);
        Sdk("callback_switchUser", "bob___u2___e2");
        StepUntil(() => HeadName() == "bob");
        Assert.True(server.Accounts.ContainsKey("bob"));
    }

    [Fact]
    public void ForcedUpdateBlocksTheLogin() {
        Boot();
        Sdk("callback_checkAppVersion", DriveSdkTool.CHECK_APP_VERSION_ON_FORCE_UPDATE_LOADING);
        StandIn.Step(30);
        Assert.DoesNotContain("AndroidCall: login()", StandIn.AndroidCalls);
        Assert.Empty(server.Accounts);
    }

    [Fact]
    public void BackKeyAsksTheSdk() {
        Boot();
        StandIn.KeyDown(KeyCode.Escape);
        StandIn.Step();
        Assert.Contains("AndroidCall: onKeycodeBack()", StandIn.AndroidCalls);
    }

    // alice follows bob (id 2001) on the server; logs in as alice
    void LoginFollowingBob() {
        server.Accounts["bob"] = new Account { Id = 2001, Name = "bob", Nickname = "bob" };
        server.Accounts["alice"] = new Account { Id = 2002, Name = "alice", Nickname = "alice", Follows = { 2001 } };
        server.Accounts["bob"].Fans.Add(2002);
        Boot();
        Login();
    }

    // the parent of the active text that reads text (a button by its label, a friend card by its name), or null
    static GameObject Labelled(string text, GameObject under = null) {
        foreach (Text t in (under ?? Host.Root).GetComponentsInChildren<Text>()) {
            if (t.text == text) { return t.transform.parent.gameObject; }
        }
        return null;
    }

    [Fact]
    public void ChatReachesTheSdkFromLobbyFriendCardAndProfile() {
        LoginFollowingBob();
        Sdk("CALLBACK_chat_event", ChatData.showRed);
        Assert.True(Find("chatBtn/red").activeSelf);
        StandIn.Click(Find("chatBtn"));
        Assert.Contains("AndroidCall: callChatSdk(show, )", StandIn.AndroidCalls);
        Assert.Null(StandIn.Find("chatBtn/red"));
        StandIn.Click(Find("b2"));
        StepUntil(() => Labelled("bob") != null);
        StandIn.AndroidCalls.Clear();
        StandIn.Click(Labelled("聊天", Labelled("bob")));
        Assert.Equal("AndroidCall: callChatSdk(chatTo, 2001)", Assert.Single(StandIn.AndroidCalls));
        StandIn.Click(Labelled("bob").transform.Find("icon").gameObject);
        StepUntil(() => StandIn.Find("shareBtn3") != null);
        StandIn.AndroidCalls.Clear();
        StandIn.Click(Find("shareBtn3"));
        Assert.Equal("AndroidCall: callChatSdk(chatTo, 2001)", Assert.Single(StandIn.AndroidCalls));
    }

    [Fact]
    public void FollowAndUnfollowTellTheChatSdk() {
        LoginFollowingBob();
        StandIn.Click(Find("b2"));
        StepUntil(() => Labelled("bob") != null);
        StandIn.Click(Labelled("取消关注", Labelled("bob")));
        Assert.Contains("AndroidCall: callChatSdk(updateRelation, 2001___2)", StandIn.AndroidCalls);
        StandIn.Click(Labelled("bob").transform.Find("icon").gameObject);
        StepUntil(() => StandIn.Find("shareBtn1") != null);
        StandIn.Click(Find("shareBtn1"));
        Assert.Contains("AndroidCall: callChatSdk(updateRelation, 2001___1)", StandIn.AndroidCalls);
    }

    [Theory]
    [InlineData("7682", false)]
    [InlineData("1", true)]
    public void BindingButtonIsHiddenForTheFnChannel(string channel, bool shown) {
        StandIn.AndroidAnswers["getSYChannel"] = channel;
        Boot();
        StandIn.Click(Find("b4"));
        StepUntil(() => StandIn.Find("setPanel") != null);
        Assert.Equal(shown, StandIn.Find("setPanel/phoneBtn") != null);
        if (shown) {
            StandIn.Click(Find("setPanel/phoneBtn"));
            Assert.Contains("AndroidCall: API_4399SenselessAccountSetFunc()", StandIn.AndroidCalls);
        }
    }

    [Fact]
    public void ShareUrlSavesTheShareIconThatTheSharesSend() {
        Drive.isInnerPlayer = true; // nothing in the code sets it: a tester's build
        string icon = Global.getSDCardURL(SdkShare.ShareIcon), png = Path.Combine(StandIn.DataPath, "assistRes/icon/1.png");
        File.Delete(icon);
        Boot();
        Sdk("getShareUrl", "u___q___full___file://" + png + "___title___desc");
        StepUntil(() => File.Exists(icon));
        Assert.Equal(File.ReadAllBytes(png), File.ReadAllBytes(icon));
        StandIn.PressGUIButton("1----------------------");
        StandIn.Step();
        Assert.Contains("AndroidCall: callShareSdk(share3, title___desc___full___" + icon + ")", StandIn.AndroidCalls);
        StandIn.PressGUIButton("4----------------------");
        StandIn.Step();
        Assert.Contains("AndroidCall: callShareSdk(createShareImage, action___msj_game___head___" + icon + "___name___1___rank_number___2___points___3___best_rank___)", StandIn.AndroidCalls);
    }

    [Theory]
    [InlineData("176", false)]
    [InlineData("1", true)]
    public void GroupLinkIsHiddenForTheHeziChannel(string fnpid, bool shown) {
        StandIn.AndroidAnswers["getRawFNPid"] = fnpid;
        Boot();
        Assert.Equal(shown, StandIn.Find("login/addqqTxt") != null);
    }

    [Fact]
    public void InnerPlayersMenuButtonsCallTheSdk() {
        Drive.isInnerPlayer = true;
        Boot();
        Login();
        StandIn.PressGUIButton("ver." + Global.serverVersion + "\n\nopen");
        StandIn.Step();
        string[][] rows = {
            new[] { "login", "callChatSdk(login, u1___1___roleName___1______1___nick___0___1)" },
            new[] { "high", "callChatSdk(setConfig, showTitleMenuButton___false)" },
            new[] { "hide", "callChatSdk(hide, )" },
            new[] { "chatTo", "callShareSdk(share1, title___描述___www.hao123.com___)" },
            new[] { "takePhoto", "takePhoto(takePhoto22223, /mnt/sdcard/Android/data/com.ralsalia.union)" },
            new[] { "uploadImage", "uploadImage(/sdcard/test/icon.png)" },
        };
        foreach (string[] r in rows) {
            StandIn.AndroidCalls.Clear();
            StandIn.PressGUIButton(r[0]);
            StandIn.Step();
            Assert.Equal("AndroidCall: " + r[1], Assert.Single(StandIn.AndroidCalls));
        }
    }
}

using System;
using System.IO;
using StandInServer;
using UnityEngine;
using Xunit;

// The Android path: the phone SDK is the bridge stand-in (calls in StandIn.AndroidCalls, callbacks by StandIn.SendMessage).
public class AndroidTest : ServerTest {
    public AndroidTest() {
        // as on a phone: the version check has not answered yet (the test reset ran before the platform was set)
        DriveSdkTool.checkAppUpdateResult = "-1";
    }

    /// <summary>
    /// StandIn.Reset leaves Platform unchanged, so it is set back here, ahead of base.Dispose, so
    /// that whatever the base teardown re-runs already sees the PC platform.
    /// </summary>
    public override void Dispose() {
        StandIn.Platform = RuntimePlatform.LinuxPlayer; // the next test's statics start as on a PC
        base.Dispose();
    }

    /// <summary>
    /// The extra frame lets the game's per-frame code react to the callback. SendMessage only logs
    /// a missing object or receiver, so a misnamed callback shows up as a later assertion failure,
    /// not here.
    /// </summary>
    static void Sdk(string method, string arg) {
        StandIn.SendMessage(Host.RootName, method, arg);
        StandIn.Step();
    }

    /// <summary>
    /// The label is stored for the next frame, and Step then runs that frame's OnGUI pass.
    /// </summary>
    static void Gui(string label) {
        StandIn.PressGUIButton(label);
        StandIn.Step();
    }

    /// <summary>
    /// Matches a whole entry, so the arguments must be exact; for example, an empty argument
    /// appears as "(show, )".
    /// </summary>
    static void Called(string call) { Assert.Contains("AndroidCall: " + call, StandIn.AndroidCalls); }

    // act makes that SDK call and no other
    static void OnlyCall(string call, Action act) {
        // Clearing first keeps calls from earlier steps out of the count; Assert.Single fails on
        // zero or on several entries.
        StandIn.AndroidCalls.Clear();
        act();
        Assert.Equal("AndroidCall: " + call, Assert.Single(StandIn.AndroidCalls));
    }

    /// <summary>
    /// The login call is only expected after the version check answers "0". The default user
    /// "4399___alice___u1___e1" split on "___" gives ["4399", "alice", "u1", "e1"], so element 1,
    /// "alice", is the name awaited in headBg/headName.
    /// </summary>
    void Login(string user = "4399___alice___u1___e1") {
        Sdk("callback_checkAppVersion", "0");
        StepUntil(() => StandIn.AndroidCalls.Contains("AndroidCall: login()"));
        Sdk("callback_login", user);
        StepUntil(() => Text("headBg/headName") == user.Split("___")[1]);
    }

    [Fact]
    public void SdkLoginAfterTheVersionCheckLogsInAndSwitchUserLogsInTheNewUser() {
        StandIn.AndroidAnswers["getDeviceID"] = "dev-1";
        StandIn.AndroidAnswers["getPhoneName"] = "phone-1";
        Boot(android: true);
        // Ten frames with no version answer must not bring a login call.
        StandIn.Step(10);
        Assert.DoesNotContain("AndroidCall: login()", StandIn.AndroidCalls);
        Login();
        // Device ID and phone name come from the preset answers, in this order after the platform
        // entry.
        Assert.Equal(new[] { "2=Android", "1=dev-1", "3=phone-1" }, server.ClientInfo);
        Called("severLoginBack(alice, u1, )");
        // The switch-user argument has three "___" parts, one fewer than the login argument.
        Sdk("callback_switchUser", "bob___u2___e2");
        StepUntil(() => Text("headBg/headName") == "bob");
        Assert.True(server.Accounts.ContainsKey("bob"));
    }

    [Fact]
    public void ForcedUpdateBlocksTheLogin() {
        Boot(android: true);
        // Thirty frames after the forced-update answer, there is still no login call and the
        // server has created no account.
        Sdk("callback_checkAppVersion", DriveSdkTool.CHECK_APP_VERSION_ON_FORCE_UPDATE_LOADING);
        StandIn.Step(30);
        Assert.DoesNotContain("AndroidCall: login()", StandIn.AndroidCalls);
        Assert.Empty(server.Accounts);
    }

    [Fact]
    public void BackKeyAsksTheSdk() {
        Boot(android: true);
        // The key is down for exactly one frame: Step's Input.EndFrame clears the down state.
        StandIn.KeyDown(KeyCode.Escape);
        StandIn.Step();
        Called("onKeycodeBack()");
    }

    // alice follows bob (id 2001) on the server; logs in as alice
    void LoginFollowingBob() {
        // The follow is set on both sides: alice's Follows list and bob's Fans list.
        server.Accounts["bob"] = new Account { Id = 2001, Nickname = "bob" };
        server.Accounts["alice"] = new Account { Id = 2002, Nickname = "alice", Follows = { 2001 } };
        server.Accounts["bob"].Fans.Add(2002);
        Boot(android: true);
        Login();
    }

    // bob's friend card
    static GameObject Bob() { return Label("bob").transform.parent.gameObject; }

    /// <summary>
    /// The friend list fills in after the server replies, so frames run until bob's label is there.
    /// </summary>
    static void OpenFriends() {
        StandIn.Click(Find("b2"));
        StepUntil(() => Label("bob") != null);
    }

    // bob's profile, from his card's icon, until that button is up
    static void OpenBobsProfile(string button) {
        StandIn.Click(Bob().transform.Find("icon").gameObject);
        StepUntil(() => StandIn.Find(button) != null);
    }

    [Fact]
    public void ChatReachesTheSdkFromLobbyFriendCardAndProfile() {
        LoginFollowingBob();
        // The red dot on chatBtn is switched on from the callback's data. After the click,
        // StandIn.Find no longer returns it, because Find only sees active objects.
        Sdk("CALLBACK_chat_event", ChatData.showRed);
        Assert.True(Find("chatBtn/red").activeSelf);
        StandIn.Click(Find("chatBtn"));
        Called("callChatSdk(show, )");
        Assert.Null(StandIn.Find("chatBtn/red"));
        OpenFriends();
        // The card's chat button and the profile's shareBtn3 must each make one chatTo call with
        // bob's id, 2001.
        OnlyCall("callChatSdk(chatTo, 2001)", () => Click("聊天", Bob()));
        OpenBobsProfile("shareBtn3");
        OnlyCall("callChatSdk(chatTo, 2001)", () => StandIn.Click(Find("shareBtn3")));
    }

    [Fact]
    public void FollowAndUnfollowTellTheChatSdk() {
        LoginFollowingBob();
        OpenFriends();
        // The card's button is expected to send relation value 2 and the profile's shareBtn1 value
        // 1, each after bob's id.
        Click("取消关注", Bob());
        Called("callChatSdk(updateRelation, 2001___2)");
        OpenBobsProfile("shareBtn1");
        StandIn.Click(Find("shareBtn1"));
        Called("callChatSdk(updateRelation, 2001___1)");
    }

    [Theory]
    [InlineData("7682", false)]
    [InlineData("1", true)]
    public void BindingButtonIsHiddenForTheFnChannel(string channel, bool shown) {
        // The channel answer decides whether the settings panel shows phoneBtn; for "7682" it must
        // be absent.
        StandIn.AndroidAnswers["getSYChannel"] = channel;
        Boot(android: true);
        StandIn.Click(Find("b4"));
        StepUntil(() => StandIn.Find("setPanel") != null);
        Assert.Equal(shown, StandIn.Find("setPanel/phoneBtn") != null);
        if (shown) {
            StandIn.Click(Find("setPanel/phoneBtn"));
            Called("API_4399SenselessAccountSetFunc()");
        }
    }

    [Fact]
    public void ShareUrlSavesTheShareIconThatTheSharesSend() {
        // The value is set before Boot; the next test's reset clears it again.
        Drive.isInnerPlayer = true; // nothing in the code sets it: a tester's build
        string icon = Global.getSDCardURL(SdkShare.ShareIcon), png = Path.Combine(StandIn.DataPath, "assistRes/icon/1.png");
        // Deleting the file first keeps one left by an earlier run from satisfying the wait;
        // File.Delete does not throw when the file is missing.
        File.Delete(icon);
        Boot(android: true);
        Sdk("getShareUrl", "u___q___full___file://" + png + "___title___desc");
        StepUntil(() => File.Exists(icon));
        Assert.Equal(File.ReadAllBytes(png), File.ReadAllBytes(icon));
        // The "1" and "4" GUI buttons send shares whose arguments end with the saved icon's path.
        Gui("1----------------------");
        Called("callShareSdk(share3, title___desc___full___" + icon + ")");
        Gui("4----------------------");
        Called("callShareSdk(createShareImage, action___msj_game___head___" + icon + "___name___1___rank_number___2___points___3___best_rank___)");
    }

    [Theory]
    [InlineData("176", false)]
    [InlineData("1", true)]
    public void GroupLinkIsHiddenForTheHeziChannel(string fnpid, bool shown) {
        StandIn.AndroidAnswers["getRawFNPid"] = fnpid;
        Boot(android: true);
        // With raw FN pid "176", the login panel's addqqTxt must not be active.
        Assert.Equal(shown, StandIn.Find("login/addqqTxt") != null);
    }

    [Fact]
    public void InnerPlayersMenuButtonsCallTheSdk() {
        Drive.isInnerPlayer = true;
        Boot(android: true);
        Login();
        // The menu's button label is built from the server version, so it has to match
        // Global.serverVersion.
        Gui("ver." + Global.serverVersion + "\n\nopen");
        foreach (var (button, call) in new[] {
            ("login", "callChatSdk(login, u1___1___roleName___1______1___nick___0___1)"),
            ("high", "callChatSdk(setConfig, showTitleMenuButton___false)"),
            ("hide", "callChatSdk(hide, )"),
            ("chatTo", "callShareSdk(share1, title___描述___www.hao123.com___)"),
            ("takePhoto", "takePhoto(takePhoto22223, /mnt/sdcard/Android/data/com.ralsalia.union)"),
            ("uploadImage", "uploadImage(/sdcard/test/icon.png)") }) {
            // Each menu button must make exactly one SDK call, with the fixed arguments listed.
            OnlyCall(call, () => Gui(button));
        }
    }
}

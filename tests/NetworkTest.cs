using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using StandInServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NetworkTest : ServerTest {
    /// <summary>
    /// Shared between the server's log callback and Got, so every access takes the lock on the list
    /// itself.
    /// </summary>
    readonly List<string> got = new List<string>();

    public NetworkTest() {
        server.Log = l => { lock (got) got.Add(l); };
    }

    // requests of that id the server received
    int Got(int id) {
        // Matches on the "<- id" suffix, so Got(1000) does not count 11000, whose line ends "<-
        // 11000".
        lock (got) return got.Count(l => l.EndsWith("<- " + id));
    }

    // logs in as an account the server already holds, with its statistics
    Account LogInKnown(string name, string button = "login/loginBtn") {
        // NextId++ keeps the id unique, and Lv, Exp, Division and TotalGame are the values the
        // header and statistics assertions read back.
        Account a = new Account { Id = server.NextId++, Nickname = name.ToUpper(), Icon = "6", Lv = 3, Exp = 150, Division = 4, TotalGame = 7 };
        server.Accounts[name] = a;
        PlayerPrefs.SetInt("isMyFirst3", 1);  // the guide seen, so a start button matches
        LogIn(name, button);
        Until(() => TipsView.Instance != null);
        return a;
    }

    [Theory]
    [InlineData("login/loginBtn")]
    [InlineData("login/waitBtn")]
    public void PcLoginShowsTipFillsHeaderAndAsksForTheLists(string button) {
        LogInKnown("alice", button);
        // Waits for one request each of 22003 and 18001 and for the header to show Lv 3.
        Until(() => Got(22003) == 1 && Got(18001) == 1 && Text("headBg/headLevel") == "3级");
        Assert.Equal("登录成功！！", TipsView.Instance.transform.Find("tipsView/Panel/descText").GetComponent<Text>().text);
        Assert.Equal("ALICE", Text("headBg/headName"));
        Assert.Equal(142.5f, Find("headBg/expBg/Image").GetComponent<RectTransform>().sizeDelta.x, 1);
        Assert.Equal("白银", Find("headBg/division").GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void HeaderOpensStatisticsAndSendsTheChangedNameAndIcon() {
        Account a = LogInKnown("bob");
        StandIn.Click(Find("myInfo/headBg"));
        Until(() => StatisView.Instance != null && StatisView.Instance.gameObject.activeSelf);
        Assert.EndsWith("总轮数：</color>7", Text("rightPanel/allNum"));
        Assert.Equal("BOB", Find("leftPanel/InputField").GetComponent<InputField>().text);
        StandIn.TypeText(Find("leftPanel/InputField"), "Robert");
        StandIn.Click(Find("leftPanel/headIcon"));
        // The third Image under setPanel is the icon that the server later records as "3".
        StandIn.Click(Find("statisCanvas/setPanel").GetComponentsInChildren<Image>()[2].gameObject);
        // Clicking the mask closes the view; the Until then waits for the server's copy of the
        // account and the header to hold the edits.
        StandIn.Click(Find("statisCanvas/mask"));
        Until(() => a.Icon == "3" && Text("headBg/headName") == "Robert");
        Assert.Equal("Robert", a.Nickname);
    }

    [Fact]
    public void GameNameIsSentOnLosingFocusAndFromTheRandomButton() {
        Account a = LogInKnown("carol");
        StandIn.TypeText(Find("login/InputField"), "小明");
        Until(() => a.GameName == "小明");
        StandIn.Click(Find("login/randomBtn"));
        string drawn = Find("login/InputField").GetComponent<InputField>().text;
        // drawn != "小明" proves the random button replaced the typed name.
        Until(() => a.GameName == drawn && drawn != "小明");
    }

    [Fact]
    public void HeartbeatEveryFiveSecondsGivesServerTimeAndPing() {
        Boot();
        Until(() => SelfInfoModel.GetInstance().serveTime != 0);
        // serveTime must lie within the last 5 s of the server's clock.
        Assert.InRange(SelfInfoModel.GetInstance().serveTime, GameServer.Now() - 5, GameServer.Now());
        Assert.InRange(NetMgr.pingTime, 0, 1000);  // 0 when the reply comes in the frame of the send
        long first = NetMgr.sendHeartTime;
        Until(() => Got(1000) == 2);
        // The second heartbeat (1000) must follow the first by 5000 ms, give or take frame timing.
        Assert.InRange(NetMgr.sendHeartTime - first, 4990, 5040);
    }

    [Fact]
    public void ByteArrayRoundTripsEveryTypeBigEndianWithUtf8Strings() {
        ByteArray b = new ByteArray();
        b.Writebyte(255); b.Writeshort(-2); b.WriteInt32(0x01020304); b.WriteUInt32(uint.MaxValue);
        b.WriteInt64(long.MinValue); b.Writestring("登录成功！！"); b.Writestring("");
        // After the byte and the short (3 bytes), the int 0x01020304 reads 1,2,3,4, proving
        // big-endian order.
        Assert.Equal(new byte[] { 1, 2, 3, 4 }, b.Buffer.Skip(3).Take(4));
        // Each string is a 2-byte length plus UTF-8: six 3-byte characters make 18, and "" is 2,
        // for 41 in all.
        Assert.Equal(1 + 2 + 4 + 4 + 8 + (2 + 18) + 2, b.Length);
        b.Position = 0;
        Assert.Equal(255, b.Readbyte()); Assert.Equal(-2, b.Readshort()); Assert.Equal(0x01020304, b.ReadInt32());
        Assert.Equal(uint.MaxValue, b.ReadUInt32()); Assert.Equal(long.MinValue, b.ReadInt64());
        Assert.Equal("登录成功！！", b.Readstring()); Assert.Equal("", b.Readstring());
    }

    /// <summary>
    /// A wire frame is a 4-byte big-endian body length followed by the body (int id, then string);
    /// for (10012, "4") the body is 4+2+1 = 7 bytes and the frame is 11.
    /// </summary>
    static byte[] Frame(int id, string s) {
        ByteArray b = new ByteArray();
        b.WriteInt32(id); b.Writestring(s);
        byte[] f = new byte[4 + b.Length];
        BinaryPrimitives.WriteInt32BigEndian(f, b.Length);
        Array.Copy(b.Buffer, 0, f, 4, b.Length);
        return f;
    }

    [Fact]
    public void NetSocketFramesSendsAndJoinsSplitAndSeparatesJoinedMessages() {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        List<string> status = new List<string>();
        NetSocket sock = new NetSocket((s, d) => status.Add(s));
        sock.connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        using (TcpClient peer = listener.AcceptTcpClient()) {
            NetworkStream s = peer.GetStream();
            Assert.Equal(new[] { NetMgr.CONNECTED }, status);
            sock.send(new m__system__heartbeat__c2s());
            // The heartbeat arrives as a 9-byte frame: length 5, one byte at offset 4, then id
            // 1000 at offset 5.
            byte[] req = new byte[9];
            s.ReadExactly(req);
            Assert.Equal(5, BinaryPrimitives.ReadInt32BigEndian(req));
            Assert.Equal(1000, BinaryPrimitives.ReadInt32BigEndian(req.AsSpan(5)));
            byte[] one = Frame(12010, "小明"), two = Frame(12006, "一二三"), three = Frame(10012, "4");
            // Only the length prefix and 3 bytes of the id are sent, so the socket must hold a
            // partial frame; the sleep keeps the rest in a separate read.
            s.Write(one, 0, 7);
            Thread.Sleep(50);
            // The rest of frame one and two whole frames arrive in one write, which the socket
            // must split into three messages.
            s.Write(one.Skip(7).Concat(two).Concat(three).ToArray());
            for (int i = 0; i < 200 && sock.ProtoCount < 3; i++) { Thread.Sleep(5); }
            foreach (var (id, text) in new[] { (12010, "小明"), (12006, "一二三"), (10012, "4") }) {
                ByteArray m = sock.ReadFromQueue();
                Assert.Equal(id, m.ReadInt32());
                Assert.Equal(text, m.Readstring());
            }
            // With all three taken, the queue yields null.
            Assert.Null(sock.ReadFromQueue());
        }
        sock.close();
        listener.Stop();
    }

    [Fact]
    public void LoginAndClientInfoAreSentOnceOtherIdsEveryTime() {
        NetMgr.Instance.connect("127.0.0.1", port);
        // Each id is sent twice; the server must receive 10001 and 10008 once and heartbeat 1000
        // twice.
        foreach (int id in new[] { 10001, 10001, 10008, 10008, 1000, 1000 }) {
            NetMgr.Instance.send(Singleton<ProtoMap>.Instance.GetProto(id));
        }
        // Since TCP keeps order, once the second 1000 arrives, any duplicate 10001 or 10008 would
        // already have been counted.
        Until(() => Got(1000) == 2);
        Assert.Equal(1, Got(10001));
        Assert.Equal(1, Got(10008));
    }
}

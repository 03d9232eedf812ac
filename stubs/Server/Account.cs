// Stand-in server (not the real server): accounts, login, header, statistics, name, heartbeat; friend and mail lists.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandInServer {

public class Account {
    public int Id;
    public string Nickname, GameName = "", Icon = "";
    public short Lv = 1, Division = 1, MostKill, KillSameLv;
    public int Exp, TotalGame, TotalChampion, TotalKill, MaxScore;
    // account ids
    public List<int> Friends = new List<int>(), Follows = new List<int>(), Fans = new List<int>(), NewFans = new List<int>();
    public List<p_mail> Mails = new List<p_mail>();
    public List<p_gun_proficiency> Guns = new List<p_gun_proficiency>();

    public p_friend Friend() {
        return new p_friend { id = Id, nickname = Nickname, icon = Icon, lv = Lv };
    }
}

public partial class GameServer {
    public long NextMailId = 1;

    public static uint Now() {
        return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    public static p_mail_list Summary(p_mail m) {
        return new p_mail_list { id = m.id, state = m.state, type = m.type, title = m.title, name = m.name, time = m.time };
    }

    void WritePlayers(ByteArray o, IEnumerable<Account> list) {
        WriteList(o, list.ToList(), a => a.Friend().write(o));
    }

    // a new mail into the account's box, pushed to it
    void Deliver(Account to, p_mail m) {
        to.Mails.Add(m);
        Push(to, 18003, o => Summary(m).write(o));
    }

    void AddAccountHandlers() {
        Handlers[1000] = (c, b) => c.Send(1001, o => o.WriteUInt32(Now()));
        Handlers[10001] = Login;
        // reconnect: {role_id, ext, proto_seq} re-attaches the account
        Handlers[10009] = (c, b) => {
            c.Account = ById(b.ReadInt32());
            c.Send(10010, o => o.Writebyte((byte)(c.Account != null ? 1 : 0)));
        };
        Handlers[10006] = (c, b) => c.Send(10007, o => { o.Writeshort(c.Account.Lv); o.WriteInt32(c.Account.Exp); });
        Handlers[10004] = (c, b) => {
            Account a = ById(b.ReadInt32());
            if (a == null) { Log("no account"); return; }
            c.Send(10005, o => {
                o.WriteInt32(a.Id); o.Writestring(a.Nickname); o.Writestring(a.Icon); o.Writeshort(a.Lv);
                o.WriteInt32(a.Exp); o.Writeshort(a.Division); o.WriteInt32(a.TotalGame); o.WriteInt32(a.TotalChampion);
                o.WriteInt32(a.TotalKill); o.Writeshort(a.MostKill); o.Writeshort(a.KillSameLv); o.WriteInt32(a.MaxScore);
            });
        };
        Handlers[10011] = (c, b) => { c.Account.Icon = b.Readstring(); c.Send(10012, o => o.Writestring(c.Account.Icon)); };
        Handlers[12005] = (c, b) => { c.Account.Nickname = b.Readstring(); c.Send(12006, o => o.Writestring(c.Account.Nickname)); };
        Handlers[12007] = (c, b) => c.Send(12008, o => WriteList(o, c.Account.Guns, g => g.write(o)));
        Handlers[12009] = (c, b) => { c.Account.GameName = b.Readstring(); c.Send(12010, o => o.Writestring(c.Account.GameName)); };
        Handlers[22003] = (c, b) => c.Send(22004, o => {
            Account a = c.Account;
            WritePlayers(o, a.Friends.Select(ById)); WritePlayers(o, a.Follows.Select(ById)); WritePlayers(o, a.Fans.Select(ById));
            WriteList(o, a.NewFans, o.WriteInt32);
            // new once: sent, they are seen
            a.NewFans.Clear();
        });
        Handlers[18001] = (c, b) => c.Send(18002, o => WriteList(o, c.Account.Mails, m => Summary(m).write(o)));

        Commands["mail"] = args => {
            Account to;
            if (args.Length < 4 || !Accounts.TryGetValue(args[1], out to)) { Log("usage: mail <account> <title> <body>"); return; }
            Deliver(to, new p_mail { id = NextMailId++, name = "系统", title = args[2], content = string.Join(" ", args, 3, args.Length - 3), time = Now() });
        };
        Commands["notice"] = args => {
            string text = string.Join(" ", args, 1, args.Length - 1);
            Broadcast(17001, o => { o.Writeshort(0); o.Writebyte(1); o.Writebyte(1); o.Writebyte(0); o.Writestring(text); });
        };
    }

    // 10001 {plat_id, uid, uname, ext}: the account of that name, made on first login
    void Login(Conn c, ByteArray b) {
        b.Readstring();
        string uid = b.Readstring(), uname = b.Readstring();
        string name = uname != "" ? uname : uid;
        Account a;
        if (!Accounts.TryGetValue(name, out a)) {
            a = new Account { Id = NextId++, Nickname = name };
            Accounts[name] = a;
        }
        c.Account = a;
        c.Send(10002, o => { o.Writestring(uid); o.Writestring(uname); o.Writebyte(0); o.Writestring(""); });
        c.Send(10003, o => {
            o.Writestring(a.Id.ToString()); o.Writestring(a.Nickname); o.Writestring(a.Lv.ToString());
            o.Writestring("1"); o.Writestring("stand-in");
        });
        c.Send(10012, o => o.Writestring(a.Icon));
    }
}
}

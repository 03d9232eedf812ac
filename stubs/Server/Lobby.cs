// Stand-in server (not the real server): the lobby — mail, friends, joining a friend, rank, teams.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandInServer {

public class Team {
    public int Id;
    public Account Leader;
    public List<Account> Members = new List<Account>();
}

public partial class GameServer {
    readonly List<Team> Teams = new List<Team>();
    // feedback mails sent to receiver 0
    public readonly List<p_mail> Feedback = new List<p_mail>();
    int nextTeamId = 1;

    bool Online(Account a) {
        return Conns.Exists(c => c.Account == a);
    }

    Team TeamOf(Account a) {
        return Teams.Find(t => t.Members.Contains(a));
    }

    void WriteTeam(ByteArray o, Team t) {
        o.WriteInt32(t == null ? 0 : t.Id);
        o.WriteInt32(t == null ? 0 : t.Leader.Id);
        WriteList(o, t == null ? new List<Account>() : t.Members, m =>
            new p_team_member { role_id = m.Id, nickname = m.Nickname, gamename = m.GameName, icon = m.Icon, lv = m.Lv }.write(o));
    }

    void PushTeam(Team t, IEnumerable<Account> to) {
        foreach (Account m in to.ToList()) Push(m, 21002, o => WriteTeam(o, t));
    }

    // the team goes: its members get an empty team and 21012
    void Dismiss(Team t) {
        Teams.Remove(t);
        PushTeam(null, t.Members);
        foreach (Account m in t.Members) Push(m, 21012, o => o.WriteInt32(t.Id));
    }

    // one side's list (type 1 follow, 2 fans, 3 friend) gains or loses the other, pushed to its owner
    void Relate(List<int> list, Account owner, int type, Account other, bool add) {
        if (list.Contains(other.Id) == add) return;
        if (add) list.Add(other.Id); else list.Remove(other.Id);
        if (add) Push(owner, 22007, o => { o.Writebyte((byte)type); other.Friend().write(o); });
        else Push(owner, 22008, o => { o.Writebyte((byte)type); o.WriteInt32(other.Id); });
    }

    void Invite(Account from, Account to) {
        Push(to, 21007, o => { o.WriteInt32(from.Id); o.Writestring(from.Nickname); });
    }

    void AddLobbyHandlers() {
        Handlers[18004] = (c, b) => {
            long id = b.ReadInt64();
            p_mail m = c.Account.Mails.Find(x => x.id == id);
            if (m != null) m.state = 1;
            c.Send(18005, o => { o.Writebyte((byte)(m != null ? 1 : 0)); (m ?? new p_mail { id = id }).write(o); });
        };
        Handlers[18006] = (c, b) => {
            int to = b.ReadInt32();
            p_mail m = new p_mail { sender_id = c.Account.Id, name = c.Account.Nickname, title = b.Readstring(), content = b.Readstring(), time = Now() };
            Account r = ById(to);
            if (string.IsNullOrWhiteSpace(m.content) || (to != 0 && r == null)) {
                c.Send(18007, o => { o.Writebyte(0); o.Writestring(r == null && to != 0 ? "没有这个玩家" : "请输入内容"); });
                return;
            }
            m.id = NextMailId++;
            if (r == null) { Feedback.Add(m); Log("feedback from " + m.name + ": " + m.content); }
            else Deliver(r, m);
            c.Send(18007, o => { o.Writebyte(1); o.Writestring(""); });
        };
        Handlers[18008] = (c, b) => {
            long id = b.ReadInt64();
            int n = c.Account.Mails.RemoveAll(x => x.id == id);
            c.Send(18009, o => { o.Writebyte((byte)n); o.WriteInt64(id); });
        };

        // strangers: known accounts not followed, online ones first
        Handlers[22001] = (c, b) => {
            int num = b.Readbyte();
            Account a = c.Account;
            c.Send(22002, o => WritePlayers(o, Accounts.Values.Where(x => x != a && !a.Follows.Contains(x.Id)).OrderBy(x => !Online(x)).Take(num)));
        };
        // {operate 1 follow / 2 unfollow, id}: the other side gets or loses a fan; both following makes friends
        Handlers[22005] = (c, b) => {
            bool add = b.Readbyte() == 1;
            int id = b.ReadInt32();
            Account a = c.Account, t = ById(id);
            if (t == null || t == a) { c.Send(22006, o => { o.WriteInt32(id); o.Writebyte(0); }); return; }
            Relate(a.Follows, a, 1, t, add);
            Relate(t.Fans, t, 2, a, add);
            if (add && !t.NewFans.Contains(a.Id)) t.NewFans.Add(a.Id);
            if (!add) t.NewFans.Remove(a.Id);
            bool friends = add && t.Follows.Contains(a.Id);
            Relate(a.Friends, a, 3, t, friends);
            Relate(t.Friends, t, 3, a, friends);
            c.Send(22006, o => { o.WriteInt32(id); o.Writebyte((byte)(add ? 11 : 21)); });
        };
        // {id, nickname}: accounts whose nickname holds the text
        Handlers[22009] = (c, b) => {
            b.ReadInt32();
            string name = b.Readstring().Trim();
            c.Send(22010, o => WritePlayers(o, Accounts.Values.Where(x => x != c.Account && name != "" && x.Nickname.Contains(name, StringComparison.OrdinalIgnoreCase))));
        };
        // join a friend's game: 2 offline, 3 not in a game (the lobby keeps no games)
        Handlers[15019] = (c, b) => {
            Account t = ById(b.ReadInt32());
            c.Send(15020, o => o.Writebyte((byte)(t == null || !Online(t) ? 2 : 3)));
        };

        // the global rank: division (value1), then best score (value2)
        Handlers[25001] = (c, b) => {
            byte type = b.Readbyte();
            List<Account> list = Accounts.Values.OrderByDescending(a => a.Division).ThenByDescending(a => a.MaxScore).ThenBy(a => a.Id).ToList();
            c.Send(25002, o => {
                o.Writebyte(type);
                WriteList(o, list, a => new p_global_rank { id = a.Id, rank = (short)(list.IndexOf(a) + 1), nickname = a.Nickname, icon = a.Icon, value1 = a.Division, value2 = a.MaxScore }.write(o));
            });
        };

        Handlers[21001] = (c, b) => c.Send(21002, o => WriteTeam(o, TeamOf(c.Account)));
        // invite {ids}: 1 sent, 2 already in a team, 4 offline
        Handlers[21005] = (c, b) => {
            Account a = c.Account;
            int n = b.Readshort();
            for (int i = 0; i < n; i++) {
                int id = b.ReadInt32();
                Account t = ById(id);
                byte r = t == null || !Online(t) ? (byte)4 : TeamOf(t) != null ? (byte)2 : (byte)1;
                if (r == 1) Invite(a, t);
                c.Send(21006, o => { o.WriteInt32(id); o.Writebyte(r); });
            }
        };
        // accept {is_accept, inviter}: 1 joined (the team is made on the first accept), 2 inviter offline, 3 already in a team, 5 full
        Handlers[21008] = (c, b) => {
            bool accept = b.Readbyte() == 1;
            Account a = c.Account, inv = ById(b.ReadInt32());
            if (!accept) return;
            Team t = inv == null ? null : TeamOf(inv);
            byte r = inv == null || !Online(inv) ? (byte)2 : TeamOf(a) != null ? (byte)3 : t != null && t.Members.Count >= 5 ? (byte)5 : (byte)1;
            if (r == 1) {
                if (t == null) {
                    t = new Team { Id = nextTeamId++, Leader = inv };
                    t.Members.Add(inv);
                    Teams.Add(t);
                }
                t.Members.Add(a);
            }
            c.Send(21009, o => o.Writebyte(r));
            if (r == 1) PushTeam(t, t.Members);
        };
        // leave: the leader's leaving, or one member left, ends the team
        Handlers[21010] = (c, b) => {
            Team t = TeamOf(c.Account);
            c.Send(21011, null);
            if (t == null) return;
            t.Members.Remove(c.Account);
            PushTeam(null, new[] { c.Account });
            if (t.Leader == c.Account || t.Members.Count < 2) Dismiss(t);
            else PushTeam(t, t.Members);
        };
        // recommended teammates: online players in no team
        Handlers[21016] = (c, b) => {
            int num = b.Readbyte();
            c.Send(21017, o => WritePlayers(o, Conns.Select(x => x.Account).Where(x => x != null && x != c.Account && TeamOf(x) == null).Distinct().Take(num)));
        };

        // a team invite as if the first account had sent it from its team page
        Commands["invite"] = args => {
            Account from, to;
            if (args.Length < 3 || !Accounts.TryGetValue(args[1], out from) || !Accounts.TryGetValue(args[2], out to)) { Log("usage: invite <from account> <to account>"); return; }
            Invite(from, to);
        };
        Commands["score"] = args => {
            Account a;
            if (args.Length < 4 || !Accounts.TryGetValue(args[1], out a)) { Log("usage: score <account> <division> <max score>"); return; }
            a.Division = short.Parse(args[2]);
            a.MaxScore = int.Parse(args[3]);
        };
    }
}
}

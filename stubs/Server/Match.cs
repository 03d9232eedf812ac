// Stand-in server (not the real server): the match request (11001) and the start it leads to; the exercise end (19002).
using System.Collections.Generic;

namespace StandInServer {

public partial class GameServer {
    // The start a match gets: "exercise" (19001, free practice against local bots), "game" (11003) or "team" (20001);
    // --start on the command line.
    public string StartKind = "exercise";
    // free-practice rounds each account has finished: the next round's flag is one more
    public readonly Dictionary<Account, int> Exercises = new Dictionary<Account, int>();

    void AddMatchHandlers() {
        // {name, flag}: the game name the player starts with; flag 1 starts matching, 0 cancels; the answer 11002
        // {flag, role_id}, a team leader's to each member
        Handlers[11001] = (c, b) => {
            c.Account.GameName = b.Readstring();
            byte flag = b.Readbyte();
            Team t = TeamOf(c.Account);
            List<Account> to = t != null && t.Leader == c.Account ? t.Members : new List<Account> { c.Account };
            foreach (Account m in to)
                Push(m, 11002, o => { o.Writebyte(flag); o.WriteInt32(m.Id); });
            if (flag == 0) return;
            // each member's client gets the leader's start on its own connection
            foreach (Conn mc in Conns.FindAll(x => to.Contains(x.Account)))
                switch (StartKind) {
                    case "exercise":
                        mc.Send(19001, o => o.Writebyte((byte)(Exercises.GetValueOrDefault(mc.Account) + 1)));
                        break;
                    case "game":
                    case "team":
                        StartBattle(mc, StartKind == "team");
                        break;
                    default:
                        Log("start " + StartKind + ": not served");
                        break;
                }
        };
        // {exp, champion, total_kill, multi_kill, constant_kill}: the local player's id in free practice is ModeType.prcmode
        Handlers[19002] = (c, b) => {
            Account a = c.Account;
            int exp = b.ReadInt32();
            byte champion = b.Readbyte();
            short kills = b.Readshort(), multi = b.Readshort(), constant = b.Readshort();
            Exercises[a] = Exercises.GetValueOrDefault(a) + 1;
            Result(c, exp, champion, kills, 0, champion == 1 ? (int)ModeType.prcmode : 0, new List<p_fight_account> { new p_fight_account {
                role_id = (int)ModeType.prcmode, rank = (byte)(champion == 1 ? 1 : 2), gamename = a.GameName, icon = a.Icon, exp = exp,
                kill_num = kills, max_multi_kill = multi, max_constant_kill = constant } });
        };
    }

    // a round's result into the account, answered with the fight result 15026 the results panel reads
    void Result(Conn c, int exp, int champion, int kills, int winner, int championId, List<p_fight_account> list) {
        Account a = c.Account;
        a.Exp += exp;
        a.TotalChampion += champion;
        a.TotalKill += kills;
        if (kills > a.MostKill) a.MostKill = (short)kills;
        a.TotalGame++;
        c.Send(15026, o => {
            o.Writebyte((byte)winner); o.WriteInt32(championId); o.Writeshort(a.Division); o.Writeshort(a.Lv); o.WriteInt32(a.Exp);
            WriteList(o, list, e => e.write(o));
        });
    }
}
}

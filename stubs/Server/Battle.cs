// Stand-in server (not the real server): free multiplayer and team battles played plainly: echoes and forwards, hp from
// the bullet table, deaths and respawns, the items' equipment, the rank by kills, towers, the clock and the end; no other
// game rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace StandInServer {

public class Fighter {
    public Conn Conn;
    public p_role_info Role;
    public bool In, Chosen;
    public short Gun;
    public int Kills, Deaths, Damage, BaseDamage, Energy;
}

public class Battle {
    public bool Team, Over;
    public DateTime EndAt;
    public readonly List<Fighter> Fighters = new List<Fighter>();
    public readonly List<p_item_info> Items = new List<p_item_info>();
    public readonly List<p_energy> Energys = new List<p_energy>();
    public readonly List<p_tb_tower> Towers = new List<p_tb_tower>();
    // the map's platform keys as the client numbers them (PrcController.InitFirstPlat): key -> (partner, type, x, y)
    public readonly Dictionary<int, int[]> Plats = new Dictionary<int, int[]>();
    public readonly HashSet<int> Closed = new HashSet<int>();
}

public partial class GameServer {
    public int RoundSeconds = 300;
    // free battles; a team battle waits the gun choice time, as the client does
    public float RespawnSeconds = ConfigDefine.deadCd;
    // 20003 time, in tenths of a second
    public byte SelectTenths = 100;
    public byte MapId = 3;
    public short TowerHp = (short)TownDefine.towerMaxHp;
    // the map's spawn points (x, y ×1000): the first for free battles, the next ones for the camps, where their towers stand
    public readonly List<int[]> Born = new List<int[]>();
    public Battle Fight;

    // each shipped table read once
    static readonly Dictionary<string, JArray> tables = new Dictionary<string, JArray>();
    static JArray Table(string name) {
        lock (tables) {
            JArray t;
            if (!tables.TryGetValue(name, out t)) {
                string text = File.ReadAllText(Path.Combine(StandIn.DataPath, "StreamingAssets/abres/configs", name + "vo.ab"));
                tables[name] = t = JArray.Parse(text.Substring(text.IndexOf('\n') + 1));
            }
            return t;
        }
    }

    // a number of a table's row, 0 when there is no such row
    static int Value(string table, object key, string field) {
        JToken r = Table(table).FirstOrDefault(x => (string)x["key"] == key.ToString());
        return r != null ? (int)r[field] : 0;
    }

    void AddBattleHandlers() {
        Handlers[11004] = (c, b) => Enter(c);
        Handlers[20002] = (c, b) => Enter(c);
        Handlers[14003] = (c, b) => {
            Fighter f = Me(c);
            if (f == null) return;
            int pos = b.Position;
            Fighter t = Find(b.ReadInt32());
            if (t != null) { t.Role.x = b.ReadInt32(); t.Role.y = b.ReadInt32(); t.Role.dir = b.Readbyte(); }
            b.Position = pos;
            ToAll(14004, Rest(b));
        };
        Handlers[14005] = (c, b) => ToAll(14006, Rest(b), c);
        Handlers[15001] = (c, b) => ToAll(15002, Rest(b));
        Handlers[15003] = (c, b) => ToAll(15004, Rest(b));
        Handlers[15013] = (c, b) => ToAll(15014, Rest(b));
        Handlers[15015] = (c, b) => { var echo = Rest(b); ToAll(15016, o => { echo(o); o.Writebyte(0); }); };
        Handlers[15005] = (c, b) => {
            int pos = b.Position;
            Fighter a = Find(b.ReadInt32()), t = Find(b.ReadInt32());
            b.Readbyte();
            short skill = b.Readshort();
            b.Position = pos;
            if (a == null || t == null || t.Role.hp <= 0) return;
            ToAll(15006, Rest(b));
            int damage = Math.Min(t.Role.hp, Value("bullet", skill, "damage"));
            t.Role.hp -= (short)damage;
            a.Damage += damage;
            ToAll(12003, o => { o.WriteInt32(t.Role.role_id); o.WriteInt32(a.Role.role_id); o.Writeshort(1); o.Writebyte(1); o.WriteInt32(t.Role.hp); });
            if (t.Role.hp == 0) Kill(t, a, (short)Value("bullet", skill, "equip_id"));
        };
        Handlers[13002] = (c, b) => Take(c, b, 13003, id => {
            p_item_info i = Fight.Items.Find(x => x.id == id);
            if (i != null) { Fight.Items.Remove(i); Apply(Me(c), i); }
            return i != null;
        });
        Handlers[15008] = (c, b) => Take(c, b, 15009, id => Fight.Energys.RemoveAll(i => i.id == id) > 0);
        Handlers[13005] = (c, b) => {
            b.ReadInt32(); b.ReadInt32();
            int id = b.ReadInt32();
            Fighter f = Me(c);
            if (f != null && Fight.Items.RemoveAll(i => i.id == id) > 0) ToAll(13006, o => { o.WriteInt32(f.Role.role_id); o.WriteInt32(id); });
        };
        // portal: the partner's key and place; button: the door's key, opened or closed by turns
        Handlers[14009] = (c, b) => {
            int role = b.ReadInt32(), key = b.ReadInt32();
            int[] p;
            if (Me(c) == null || !Fight.Plats.TryGetValue(key, out p)) return;
            if (p[1] == PlatDefine.portalType) ToAll(14011, o => { o.WriteInt32(role); o.WriteInt32(p[0]); o.Writebyte(2); o.WriteInt32(p[2]); o.WriteInt32(p[3]); });
            else if (p[1] == PlatDefine.btnDoorType && p[0] > key) {
                bool open = Fight.Closed.Remove(p[0]);
                if (!open) Fight.Closed.Add(p[0]);
                ToAll(14011, o => { o.WriteInt32(role); o.WriteInt32(p[0]); o.Writebyte(3); o.WriteInt32(open ? 1 : 0); o.WriteInt32(0); });
            }
        };
        Handlers[14010] = (c, b) => {
            int role = b.ReadInt32(), key = b.ReadInt32();
            short x = b.Readshort(), y = b.Readshort();
            ToAll(14011, o => { o.WriteInt32(role); o.WriteInt32(key); o.Writebyte(1); o.WriteInt32(x); o.WriteInt32(y); }, c);
        };
        Handlers[20005] = (c, b) => {
            Fighter f = Me(c);
            if (f == null) return;
            f.Gun = b.Readshort();
            c.Send(20006, o => o.Writebyte((byte)(f.Chosen ? 1 : 2)));
            if (f.Chosen) Give(f);
            else if (Fight.Fighters.All(x => !x.In || x.Gun > 0)) GunsChosen(Fight);
        };
        Handlers[20008] = (c, b) => {
            Fighter a = Find(b.ReadInt32());
            byte id = b.Readbyte();
            short skill = b.Readshort();
            p_tb_tower t = Fight == null ? null : Fight.Towers.Find(x => x.tower_id == id);
            if (a == null || t == null || t.hp <= 0) return;
            int damage = Math.Min(t.hp, Value("bullet", skill, "damage"));
            t.hp -= (short)damage;
            a.BaseDamage += damage;
            ToAll(20009, o => { o.WriteInt32(a.Role.role_id); o.Writebyte(id); o.Writeshort(t.hp); });
            if (t.hp > 0) return;
            ToAll(20010, o => o.Writebyte(id));
            // the end once the base's explosion is over
            Battle bt = Fight;
            After(TownDefine.boomTime, () => End(bt, t.camp == ZhenyingDefine.blue ? ZhenyingDefine.red : ZhenyingDefine.blue));
        };
        Handlers[20015] = (c, b) => {
            Fighter f = Me(c);
            byte type = b.Readbyte();
            if (f != null) ToAll(20016, o => { o.WriteInt32(f.Role.role_id); o.Writebyte(type); }, null, f.Role.camp);
        };
        // likes come after the end: to everyone who was in the last battle
        Handlers[20017] = (c, b) => {
            int id = b.ReadInt32();
            if (Last != null) foreach (Fighter f in Last.Fighters) f.Conn.Send(20018, o => o.WriteInt32(id));
        };
        Commands["end"] = args => { if (Fight != null) End(Fight, 0); };
    }

    public Battle Last;

    // the match's start (11003 or 20001), into the running battle of that kind or a new one
    void StartBattle(Conn c, bool team) {
        if (Fight == null || Fight.Over || Fight.Team != team) NewBattle(team);
        Fighter f = Fight.Fighters.Find(x => x.Role.role_id == c.Account.Id);
        if (f == null) Fight.Fighters.Add(f = new Fighter { Role = Role(c.Account, team ? (byte)(Fight.Fighters.Count % 2 + 1) : (byte)0) });
        f.Conn = c;
        f.In = false;
        // the guns to choose from come first: the choice panel is built with the scene
        if (team) c.Send(12008, o => WriteList(o, Guns(c.Account), g => g.write(o)));
        c.Send(team ? 20001 : 11003, o => o.WriteInt32(c.Account.Id));
    }

    void NewBattle(bool team) {
        Battle bt = Fight = new Battle { Team = team, EndAt = DateTime.UtcNow.AddSeconds(RoundSeconds) };
        JArray plats = Table("plat");
        int key = 0, n = 0;
        Born.Clear();
        foreach (JToken r in Table("scene")) {
            if ((string)r["scene_id"] != SceneDefine.scene || (int)r["map_id"] != MapId) continue;
            JToken p = plats.FirstOrDefault(x => (string)x["key"] == (string)r["plat_id"]);
            int type = p != null ? (int)p["type"] : 0;
            int[] at = r["birth_site"].ToObject<int[]>();
            int[] to = r["destination"] != null && r["destination"].HasValues ? r["destination"].ToObject<int[]>() : at;
            if (type == PlatDefine.portalType || type == PlatDefine.btnDoorType) {
                bt.Plats[key + 1] = new[] { key + 2, type, to[0], to[1] };
                bt.Plats[key + 2] = new[] { key + 1, type, at[0], at[1] };
                key += 2;
            }
            else if (type == PlatDefine.bornPos) Born.Add(at);
            else if (type != PlatDefine.blueTowerType && type != PlatDefine.redTowerType) key++;
        }
        if (Born.Count == 0) Born.Add(new[] { 10000, 5000 });
        // an energy and an item (not the gun the roles start with) by the first spawn
        foreach (JToken r in Table("item")) {
            int x = Born[0][0] + 2000 * (n + 1), y = Born[0][1];
            if ((int)r["type"] == ItemDefine.itemEnergy) { if (bt.Energys.Count == 0) bt.Energys.Add(new p_energy { id = ++n, item_id = (short)(int)r["id"], num = 1, x = x, y = y }); }
            else if (bt.Items.Count == 0 && (int)r["id"] != (int)Table("gun").First["id"]) bt.Items.Add(new p_item_info { id = ++n, item_id = (short)(int)r["id"], type = (byte)ItemDefine.getItem, num = (short)(int)r["number"], x = x, y = y });
        }
        if (team) foreach (byte camp in new[] { (byte)ZhenyingDefine.blue, (byte)ZhenyingDefine.red }) {
            int[] at = Spawn(camp);
            bt.Towers.Add(new p_tb_tower { tower_id = camp, camp = camp, hp = TowerHp, x = at[0], y = at[1] });
        }
        After(RoundSeconds, () => End(bt, 0));
        Log("battle " + (team ? "team" : "game") + " for " + RoundSeconds + " s");
    }

    int[] Spawn(int camp) {
        return Born[Math.Min(camp, Born.Count - 1)];
    }

    p_role_info Role(Account a, byte camp) {
        JToken gun = Table("gun").First;
        int[] at = Spawn(camp);
        p_role_info r = new p_role_info {
            role_id = a.Id, name = a.GameName != "" ? a.GameName : a.Nickname, job = 1, camp = camp, lv = (byte)a.Lv,
            hp = (short)Value("role", a.Lv, "hp"), mp = (short)Value("role", a.Lv, "mp"), x = at[0], y = at[1], dir = 2
        };
        if (gun != null) r.equip_list.Add(new p_equip_info { id = (short)(int)gun["id"], num = (short)(int)gun["clip"] });
        return r;
    }

    // 11004 / 20002: the map, everything in sight, the newcomer to the others, the clock; the gun choice in a team battle
    void Enter(Conn c) {
        Fighter f = Me(c, false);
        if (f == null) return;
        Battle bt = Fight;
        f.In = true;
        c.Send(14012, o => o.Writebyte(MapId));
        if (bt.Team) {
            c.Send(20004, o => o.Writebyte(f.Role.camp));
            c.Send(20007, o => WriteList(o, bt.Towers, t => t.write(o)));
        }
        List<p_role_info> roles = bt.Fighters.Where(x => x.In && x.Role.hp > 0).Select(x => x.Role).ToList();
        c.Send(14001, o => {
            WriteList(o, roles, r => r.write(o));
            WriteList(o, bt.Items, i => i.write(o));
            WriteList(o, bt.Energys, e => e.write(o));
            o.Writeshort(0); o.Writeshort(0);
        });
        ToAll(12001, o => f.Role.write(o), c);
        ToAll(11008, o => WriteList(o, Ranks(bt), r => r.write(o)));
        c.Send(11007, o => o.WriteInt32(Math.Max(0, (int)(bt.EndAt - DateTime.UtcNow).TotalSeconds)));
        if (!bt.Team) return;
        c.Send(20003, o => o.Writebyte(SelectTenths));
        After(SelectTenths / 10f, () => GunsChosen(bt));
    }

    // the account's guns, or the gun table's when it has used none
    List<p_gun_proficiency> Guns(Account a) {
        return a.Guns.Count > 0 ? a.Guns : Table("gun").Select(g => new p_gun_proficiency { gun_id = (short)(int)g["id"] }).ToList();
    }

    // the choice ends: 20003 {0}, and each chosen gun given to its role (a gun chosen later is given at once)
    void GunsChosen(Battle bt) {
        if (bt != Fight || bt.Over) return;
        foreach (Fighter f in bt.Fighters.Where(x => x.In && !x.Chosen)) {
            f.Chosen = true;
            f.Conn.Send(20003, o => o.Writebyte(0));
            if (f.Gun > 0) Give(f);
        }
    }

    void Give(Fighter f) {
        Equip(f, f.Gun, (short)Value("gun", f.Gun, "clip"));
    }

    // an equipment to the role, in place of the one of the same kind it holds (13001 to all)
    void Equip(Fighter f, short id, short num) {
        p_equip_info gun = new p_equip_info { id = id, num = num };
        int type = Value("gun", id, "type");
        f.Role.equip_list.RemoveAll(e => e.id == id || Value("gun", e.id, "type") == type);
        f.Role.equip_list.Add(gun);
        ToAll(13001, o => { o.WriteInt32(f.Role.role_id); gun.write(o); });
    }

    // a picked-up item as free practice applies it (PrcController.GetItem): type 1 only, each equipment it gives with
    // the item's count added to the one held
    void Apply(Fighter f, p_item_info item) {
        JToken r = Table("item").FirstOrDefault(x => (int)x["id"] == item.item_id);
        if (r == null || (int)r["type"] != ItemDefine.itemEquip) return;
        foreach (short id in r["effect"].ToObject<short[]>()) {
            p_equip_info held = f.Role.equip_list.Find(e => e.id == id);
            Equip(f, id, (short)((held != null ? held.num : 0) + item.num));
        }
    }

    // the roles in the battle by kills (11008; one of them: 11009)
    static List<p_rank> Ranks(Battle bt) {
        return bt.Fighters.Where(x => x.In).OrderByDescending(x => x.Kills)
            .Select((x, i) => new p_rank { id = x.Role.role_id, rank = (byte)(i + 1), name = x.Role.name, num = x.Kills }).ToList();
    }

    void Kill(Fighter t, Fighter a, short gun) {
        t.Deaths++;
        if (a != t) a.Kills++;
        Battle bt = Fight;
        if (bt.Team) ToAll(20011, o => {
            o.WriteInt32(t.Role.role_id); o.WriteInt32(a.Role.role_id);
            WriteList(o, new List<p_tb_killer> { new p_tb_killer { killer_id = a.Role.role_id, damage = 100, gun_id = gun, multi_kill = 1 } }, k => k.write(o));
        });
        else ToAll(12004, o => { o.WriteInt32(t.Role.role_id); o.WriteInt32(a.Role.role_id); o.Writeshort(gun); o.Writebyte(1); o.Writeshort(0); });
        p_rank rank = Ranks(bt).Find(r => r.id == a.Role.role_id);
        ToAll(11009, o => rank.write(o));
        After(bt.Team ? SelectTenths / 10f : RespawnSeconds, () => {
            if (bt != Fight || bt.Over) return;
            int[] at = Spawn(t.Role.camp);
            t.Role.hp = (short)Value("role", t.Role.lv, "hp");
            t.Role.x = at[0]; t.Role.y = at[1];
            ToAll(12001, o => t.Role.write(o));
        });
    }

    // 13002 / 15008 {role_id, ids}: what is still there goes to the taker
    void Take(Conn c, ByteArray b, int answer, Func<int, bool> remove) {
        Fighter f = Me(c);
        if (f == null) return;
        b.ReadInt32();
        List<int> ids = new List<int>();
        for (int n = b.Readshort(); n > 0; n--) ids.Add(b.ReadInt32());
        ids.RemoveAll(id => !remove(id));
        if (answer == 15009) f.Energy += ids.Count;
        if (ids.Count > 0) ToAll(answer, o => { o.WriteInt32(f.Role.role_id); WriteList(o, ids, o.WriteInt32); });
    }

    // 15026 to each: every role's entry ranked by kills; the winner camp in a team battle (0: the one with more tower hp)
    void End(Battle bt, int winner) {
        if (bt.Over) return;
        bt.Over = true;
        if (bt == Fight) Fight = null;
        Last = bt;
        if (bt.Team && winner == 0) winner = bt.Towers.OrderByDescending(t => t.hp).First().camp;
        List<Fighter> ranked = bt.Fighters.OrderByDescending(f => f.Kills).ThenBy(f => f.Deaths).ToList();
        List<p_fight_account> list = ranked.Select((f, i) => new p_fight_account {
            role_id = f.Role.role_id, rank = (byte)(i + 1), camp = f.Role.camp, gamename = f.Role.name, icon = f.Conn.Account.Icon,
            energy = f.Energy, exp = 10 + 10 * f.Kills, kill_num = (short)f.Kills, dead_num = (short)f.Deaths,
            human_damage = f.Damage, base_damage = (short)f.BaseDamage, max_multi_kill = (short)Math.Min(f.Kills, 1)
        }).ToList();
        foreach (Fighter f in bt.Fighters) Result(f.Conn, 10 + 10 * f.Kills, ranked[0] == f ? 1 : 0, f.Kills, winner, ranked[0].Role.role_id, list);
        Log("battle over");
    }

    Fighter Find(int id) {
        return Fight == null ? null : Fight.Fighters.Find(f => f.Role.role_id == id);
    }

    Fighter Me(Conn c, bool entered = true) {
        Fighter f = c.Account == null ? null : Find(c.Account.Id);
        return f != null && f.Conn == c && (f.In || !entered) ? f : null;
    }

    // to everyone in the battle (but one connection; of one camp)
    void ToAll(int id, Action<ByteArray> body, Conn except = null, int camp = -1) {
        if (Fight == null) return;
        foreach (Fighter f in Fight.Fighters) if (f.In && f.Conn != except && (camp < 0 || f.Role.camp == camp)) f.Conn.Send(id, body);
    }

    // the rest of a request, as it came
    static Action<ByteArray> Rest(ByteArray b) {
        int from = b.Position;
        return o => o.WriteBytes(b.Buffer, from, b.Length - from);
    }

    void After(float seconds, Action a) {
        Task.Delay(TimeSpan.FromSeconds(seconds)).ContinueWith(_ => { lock (this) a(); });
    }
}
}

/*
 * Converts game messages between public fields and a ByteArray stream for the scene, system, team
 * and team-battle modules, along with the shared record types that those messages embed. Each
 * client-to-server class overrides write: it calls base.write, writes its own m_ProtoId as an
 * Int32, and then writes its fields in a fixed order. Each server-to-client class overrides read:
 * it calls base.read and then reads its fields in that same kind of fixed sequence. The p_ record
 * classes read and write only their own fields, with no id and no base call, so messages can nest
 * them inside lists. Every list is framed as a short count followed by that many elements. The
 * statement order inside read or write, not the order the fields are declared in, defines the byte
 * layout.
 */
using System.Collections.Generic;


//----------------------------------- 场景模块 -----------------------------------
/// <summary>
/// 服务器通知客户端平板位置有变化 <14007>
/// </summary>
public class m__scene__init_plat__s2c : ProtoBase
{
	/// <summary>
	/// Holds the decoded platforms in arrival order. read appends to this list and never clears it,
	/// so one instance is meant to be read only once.
	/// </summary>
	public List<p_init_plat> plat_list = new List<p_init_plat>();
	public m__scene__init_plat__s2c() : base()
	{
		// This runs after base(), so the id assigned here replaces any value the base constructor
		// leaves in m_ProtoId. Every message class below sets its id the same way.
		m_ProtoId = 14007;
	}
	public override void read(ByteArray kByte)
	{
		// The base class reads first. The count and the records that follow are then taken from
		// the stream in sequence after it.
		base.read(kByte);
		short _plat_listLen = 0;
		int _plat_listIdx = 0;
		// The count is a short. A count of zero or less never enters the loop and leaves the list
		// empty. For example, a count of 3 reads three p_init_plat records back to back.
		_plat_listLen = kByte.Readshort();
		for(_plat_listIdx = 0; _plat_listIdx < _plat_listLen; _plat_listIdx++)
		{
			p_init_plat _item = new p_init_plat();
			// Each record consumes its own seven fields from the same stream: key, plat_id, x1,
			// y1, x2, y2 and z. The next iteration therefore starts right after it.
			_item.read(kByte);
			plat_list.Add(_item);
		}
	}
}
/// <summary>
/// 客户端请求使用平台特效 <14010>
/// </summary>
public class m__scene__jump_plat_effect__c2s : ProtoBase
{
	public int role_id;
	public int key;
	/// <summary>
	/// Both speed components are shorts, so they must stay within -32768 to 32767 to go out
	/// unchanged.
	/// </summary>
	public short speed_x;
	public short speed_y;
	public m__scene__jump_plat_effect__c2s() : base()
	{
		m_ProtoId = 14010;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		// The id is written by hand after base.write and ahead of role_id, key and the two speeds.
		// Every client-to-server class below does the same before its own fields.
		kByte.WriteInt32(m_ProtoId);
		kByte.WriteInt32(role_id);
		kByte.WriteInt32(key);
		kByte.Writeshort(speed_x);
		kByte.Writeshort(speed_y);
	}
}
/// <summary>
/// 服务器通知角色发生离开视野 <14002>
/// </summary>
public class m__scene__leave_sight__s2c : ProtoBase
{
	/// <summary>
	/// These are five independent id lists, decoded in this declaration order. Like plat_list, each
	/// one is appended to and never cleared.
	/// </summary>
	public List<int> role_ids = new List<int>();
	public List<int> item_ids = new List<int>();
	public List<int> energy_ids = new List<int>();
	public List<int> monster_ids = new List<int>();
	public List<int> bar_ids = new List<int>();
	public m__scene__leave_sight__s2c() : base()
	{
		m_ProtoId = 14002;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		short _role_idsLen = 0;
		int _role_idsIdx = 0;
		// The five lists follow one another with no separator: role ids, item ids, energy ids,
		// monster ids, bar ids. For example, counts 2, 0, 1, 0, 0 with values 4, 9 and 12 give
		// role_ids [4, 9], energy_ids [12] and three empty lists.
		_role_idsLen = kByte.Readshort();
		for(_role_idsIdx = 0; _role_idsIdx < _role_idsLen; _role_idsIdx++)
		{
			int _item = 0;
			_item = kByte.ReadInt32();
			role_ids.Add(_item);
		}
		short _item_idsLen = 0;
		int _item_idsIdx = 0;
		// The count for item ids is read only after every role id has been consumed. Reordering
		// these blocks would misread all the lists that follow.
		_item_idsLen = kByte.Readshort();
		for(_item_idsIdx = 0; _item_idsIdx < _item_idsLen; _item_idsIdx++)
		{
			int _item = 0;
			_item = kByte.ReadInt32();
			item_ids.Add(_item);
		}
		short _energy_idsLen = 0;
		int _energy_idsIdx = 0;
		_energy_idsLen = kByte.Readshort();
		for(_energy_idsIdx = 0; _energy_idsIdx < _energy_idsLen; _energy_idsIdx++)
		{
			int _item = 0;
			_item = kByte.ReadInt32();
			energy_ids.Add(_item);
		}
		short _monster_idsLen = 0;
		int _monster_idsIdx = 0;
		_monster_idsLen = kByte.Readshort();
		for(_monster_idsIdx = 0; _monster_idsIdx < _monster_idsLen; _monster_idsIdx++)
		{
			int _item = 0;
			_item = kByte.ReadInt32();
			monster_ids.Add(_item);
		}
		short _bar_idsLen = 0;
		int _bar_idsIdx = 0;
		_bar_idsLen = kByte.Readshort();
		for(_bar_idsIdx = 0; _bar_idsIdx < _bar_idsLen; _bar_idsIdx++)
		{
			int _item = 0;
			_item = kByte.ReadInt32();
			bar_ids.Add(_item);
		}
	}
}
/// <summary>
/// 服务器通知平板位置有变化 <14008>
/// </summary>
public class m__scene__plat__s2c : ProtoBase
{
	/// <summary>
	/// Unlike p_init_plat, each p_plat carries a current position and direction (key, x_now, y_now,
	/// dir). The key field appears in both types.
	/// </summary>
	public List<p_plat> plat_list = new List<p_plat>();
	public m__scene__plat__s2c() : base()
	{
		m_ProtoId = 14008;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		short _plat_listLen = 0;
		int _plat_listIdx = 0;
		// For example, a count of 2 yields two p_plat records, each holding three Int32 values and
		// one byte.
		_plat_listLen = kByte.Readshort();
		for(_plat_listIdx = 0; _plat_listIdx < _plat_listLen; _plat_listIdx++)
		{
			p_plat _item = new p_plat();
			_item.read(kByte);
			plat_list.Add(_item);
		}
	}
}
/// <summary>
/// 客户端请求使用平台特效 <14009>
/// </summary>
public class m__scene__plat_effect__c2s : ProtoBase
{
	/// <summary>
	/// This message shares role_id and key with the 14010 request but carries no speed values.
	/// </summary>
	public int role_id;
	public int key;
	public m__scene__plat_effect__c2s() : base()
	{
		m_ProtoId = 14009;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.WriteInt32(role_id);
		// Nothing follows key. The body is just the id and two Int32 values.
		kByte.WriteInt32(key);
	}
}
/// <summary>
/// 服务器通知客户端平台特效完成 <14011>
/// </summary>
public class m__scene__plat_effect__s2c : ProtoBase
{
	public int role_id;
	public int key;
	/// <summary>
	/// effect_type is a single byte, so it ranges from 0 to 255. The two Int32 parameters follow
	/// it.
	/// </summary>
	public byte effect_type;
	public int param1;
	public int param2;
	public m__scene__plat_effect__s2c() : base()
	{
		m_ProtoId = 14011;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		role_id = kByte.ReadInt32();
		key = kByte.ReadInt32();
		// effect_type sits between key and param1. Moving it would shift both parameters.
		effect_type = kByte.Readbyte();
		param1 = kByte.ReadInt32();
		param2 = kByte.ReadInt32();
	}
}
/// <summary>
/// 客户端请求转向 <14005>
/// </summary>
public class m__scene__turn__c2s : ProtoBase
{
	/// <summary>
	/// The target id is an Int32 and the direction is one byte.
	/// </summary>
	public int id;
	public byte dir;
	public m__scene__turn__c2s() : base()
	{
		m_ProtoId = 14005;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.WriteInt32(id);
		// dir is the final byte of the body.
		kByte.Writebyte(dir);
	}
}
/// <summary>
/// 服务器转发客户端请求转向 <14006>
/// </summary>
public class m__scene__turn__s2c : ProtoBase
{
	public int id;
	public byte dir;
	public m__scene__turn__s2c() : base()
	{
		m_ProtoId = 14006;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		// This message uses the same fields in the same order as the 14005 request, but reads them
		// instead of writing them.
		id = kByte.ReadInt32();
		dir = kByte.Readbyte();
	}
}
/// <summary>
/// 客户端请求位置同步 <14003>
/// </summary>
public class m__scene__update_pos__c2s : ProtoBase
{
	/// <summary>
	/// This request and the 14004 message declare identical fields and use the same wire order for
	/// them.
	/// </summary>
	public int role_id;
	public int x;
	public int y;
	public byte dir;
	public byte state;
	public m__scene__update_pos__c2s() : base()
	{
		m_ProtoId = 14003;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.WriteInt32(role_id);
		kByte.WriteInt32(x);
		kByte.WriteInt32(y);
		// dir and state are one byte each and are written last, in this order.
		kByte.Writebyte(dir);
		kByte.Writebyte(state);
	}
}
/// <summary>
/// 服务器通知角色发生位移 <14004>
/// </summary>
public class m__scene__update_pos__s2c : ProtoBase
{
	public int role_id;
	public int x;
	public int y;
	public byte dir;
	public byte state;
	public m__scene__update_pos__s2c() : base()
	{
		m_ProtoId = 14004;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		// Values are read in the same sequence that the 14003 request writes them.
		role_id = kByte.ReadInt32();
		x = kByte.ReadInt32();
		y = kByte.ReadInt32();
		dir = kByte.Readbyte();
		state = kByte.Readbyte();
	}
}

//----------------------------------- 系统模块 -----------------------------------
/// <summary>
/// 系统错误码 <1002>
/// </summary>
public class m__system__errcode__s2c : ProtoBase
{
	/// <summary>
	/// code is an Int32 and is followed by a length-framed string.
	/// </summary>
	public int code;
	public string words;
	public m__system__errcode__s2c() : base()
	{
		m_ProtoId = 1002;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		code = kByte.ReadInt32();
		// words is read with Readstring. Its framing comes from ByteArray, not from this class.
		words = kByte.Readstring();
	}
}

//----------------------------------- 组队模块 -----------------------------------
/// <summary>
/// 客户端请求是否接受邀请 <21008>
/// </summary>
public class m__team__accept__c2s : ProtoBase
{
	/// <summary>
	/// is_accept is a byte, so the choice goes out as a number. It is written before inviter_id.
	/// </summary>
	public byte is_accept;
	public int inviter_id;
	public m__team__accept__c2s() : base()
	{
		m_ProtoId = 21008;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.Writebyte(is_accept);
		kByte.WriteInt32(inviter_id);
	}
}
/// <summary>
/// Decodes a single result byte under id 21009, which is one above the accept request's 21008.
/// </summary>
public class m__team__accept__s2c : ProtoBase
{
	public byte result;
	public m__team__accept__s2c() : base()
	{
		m_ProtoId = 21009;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		result = kByte.Readbyte();
	}
}
/// <summary>
/// Sends no fields. The body is only what base.write produces plus the id 21003.
/// </summary>
public class m__team__create__c2s : ProtoBase
{
	public m__team__create__c2s() : base()
	{
		m_ProtoId = 21003;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
	}
}
/// <summary>
/// On the wire the order is team_id, then the member list, then result. This differs from the
/// declaration order here, so any change to read must keep result after the list.
/// </summary>
public class m__team__create__s2c : ProtoBase
{
	public int team_id;
	public byte result;
	public List<p_team_member> member = new List<p_team_member>();
	public m__team__create__s2c() : base()
	{
		m_ProtoId = 21004;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		team_id = kByte.ReadInt32();
		short _memberLen = 0;
		int _memberIdx = 0;
		_memberLen = kByte.Readshort();
		for(_memberIdx = 0; _memberIdx < _memberLen; _memberIdx++)
		{
			p_team_member _item = new p_team_member();
			_item.read(kByte);
			member.Add(_item);
		}
		// result is read only after every member record has been consumed.
		result = kByte.Readbyte();
	}
}
/// <summary>
/// 服务器通知解散队伍 <21012>
/// </summary>
public class m__team__dismiss__s2c : ProtoBase
{
	public int team_id;
	public m__team__dismiss__s2c() : base()
	{
		m_ProtoId = 21012;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		team_id = kByte.ReadInt32();
	}
}
public class m__team__info__c2s : ProtoBase
{
	public int team_id;
	public m__team__info__c2s() : base()
	{
		m_ProtoId = 21001;
	}
	/// <summary>
	/// The body is the id followed by a single Int32 team_id.
	/// </summary>
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.WriteInt32(team_id);
	}
}
/// <summary>
/// Decodes team_id, leader and the member list under id 21002, which is one above the 21001 info
/// request.
/// </summary>
public class m__team__info__s2c : ProtoBase
{
	public int team_id;
	public int leader;
	public List<p_team_member> member = new List<p_team_member>();
	public m__team__info__s2c() : base()
	{
		m_ProtoId = 21002;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		team_id = kByte.ReadInt32();
		// leader is read before the member count, so both Int32 values precede the list.
		leader = kByte.ReadInt32();
		short _memberLen = 0;
		int _memberIdx = 0;
		_memberLen = kByte.Readshort();
		for(_memberIdx = 0; _memberIdx < _memberLen; _memberIdx++)
		{
			p_team_member _item = new p_team_member();
			_item.read(kByte);
			member.Add(_item);
		}
	}
}
/// <summary>
/// 客户端请求邀请队员 <21005>
/// </summary>
public class m__team__invite__c2s : ProtoBase
{
	/// <summary>
	/// Fill this list before calling write. Its current contents decide both the count prefix and
	/// the ids sent.
	/// </summary>
	public List<int> target_ids = new List<int>();
	public m__team__invite__c2s() : base()
	{
		m_ProtoId = 21005;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		short _target_idsLen = 0;
		int _target_idsIdx = 0;
		// The count is narrowed to a short for the prefix, so the list has to stay within a
		// short's range for the prefix to match. For example, the ids [5, 9] go out as 2, 5, 9.
		_target_idsLen = (short)target_ids.Count;
		kByte.Writeshort(_target_idsLen);
		// The loop bound is the narrowed count, so it always matches the prefix just written.
		for(_target_idsIdx = 0; _target_idsIdx < _target_idsLen; _target_idsIdx++)
		{
			kByte.WriteInt32(target_ids[_target_idsIdx]);
		}
	}
}
/// <summary>
/// 服务器推送邀请回复 <21006>
/// </summary>
public class m__team__invite_reply__s2c : ProtoBase
{
	public int role_id;
	public byte result;
	public m__team__invite_reply__s2c() : base()
	{
		m_ProtoId = 21006;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		// role_id comes first, followed by one result byte.
		role_id = kByte.ReadInt32();
		result = kByte.Readbyte();
	}
}
/// <summary>
/// Sends no fields beyond base.write output and the id 21010.
/// </summary>
public class m__team__leave__c2s : ProtoBase
{
	public m__team__leave__c2s() : base()
	{
		m_ProtoId = 21010;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
	}
}
public class m__team__leave__s2c : ProtoBase
{
	public m__team__leave__s2c() : base()
	{
		m_ProtoId = 21011;
	}
	/// <summary>
	/// Reads nothing after base.read. Receiving id 21011 is the entire content of this message.
	/// </summary>
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
	}
}
/// <summary>
/// 客户端请求匹配队伍 <21014>
/// </summary>
public class m__team__match__c2s : ProtoBase
{
	/// <summary>
	/// operate is one byte, so it can carry values 0 to 255.
	/// </summary>
	public byte operate;
	public m__team__match__c2s() : base()
	{
		m_ProtoId = 21014;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.Writebyte(operate);
	}
}
/// <summary>
/// Decodes one result byte under id 21015, which is one above the match request's 21014.
/// </summary>
public class m__team__match__s2c : ProtoBase
{
	public byte result;
	public m__team__match__s2c() : base()
	{
		m_ProtoId = 21015;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		result = kByte.Readbyte();
	}
}
/// <summary>
/// 服务器推送邀请组队 <21007>
/// </summary>
public class m__team__push_invite__s2c : ProtoBase
{
	public int inviter_id;
	public string nickname;
	public m__team__push_invite__s2c() : base()
	{
		m_ProtoId = 21007;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		// inviter_id is an Int32 and is followed by the nickname string.
		inviter_id = kByte.ReadInt32();
		nickname = kByte.Readstring();
	}
}
/// <summary>
/// 客户端请求随机推荐好友 <21016>
/// </summary>
public class m__team__recommond__c2s : ProtoBase
{
	/// <summary>
	/// num is a byte, so the requested count is limited to 0 to 255.
	/// </summary>
	public byte num;
	public m__team__recommond__c2s() : base()
	{
		m_ProtoId = 21016;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.Writebyte(num);
	}
}
/// <summary>
/// Decodes a count-prefixed list of p_friend records under id 21017, which is one above the 21016
/// request.
/// </summary>
public class m__team__recommond__s2c : ProtoBase
{
	public List<p_friend> recommond_list = new List<p_friend>();
	public m__team__recommond__s2c() : base()
	{
		m_ProtoId = 21017;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		short _recommond_listLen = 0;
		int _recommond_listIdx = 0;
		_recommond_listLen = kByte.Readshort();
		for(_recommond_listIdx = 0; _recommond_listIdx < _recommond_listLen; _recommond_listIdx++)
		{
			// Each p_friend reads its id, nickname, icon and lv from the stream.
			p_friend _item = new p_friend();
			_item.read(kByte);
			recommond_list.Add(_item);
		}
	}
}

//----------------------------------- 组队战模块 -----------------------------------
/// <summary>
/// 服务器通知客户端下发血量 <20009>
/// </summary>
public class m__teambattle__attribute__s2c : ProtoBase
{
	public int role_id;
	public byte tower_id;
	public short hp;
	public m__teambattle__attribute__s2c() : base()
	{
		m_ProtoId = 20009;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		role_id = kByte.ReadInt32();
		// tower_id is a byte and hp is a short, so hp must fit between -32768 and 32767.
		tower_id = kByte.Readbyte();
		hp = kByte.Readshort();
	}
}
/// <summary>
/// 服务器通知客户端塔被摧毁 <20010>
/// </summary>
public class m__teambattle__bomb__s2c : ProtoBase
{
	public byte tower_id;
	public m__teambattle__bomb__s2c() : base()
	{
		m_ProtoId = 20010;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		// The body is only the tower_id byte.
		tower_id = kByte.Readbyte();
	}
}
/// <summary>
/// 服务器通知客户端选择阵营信息 <20004>
/// </summary>
public class m__teambattle__camp__s2c : ProtoBase
{
	public byte camp;
	public m__teambattle__camp__s2c() : base()
	{
		m_ProtoId = 20004;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		// camp is a single byte.
		camp = kByte.Readbyte();
	}
}
/// <summary>
/// 服务器通知客户端创建塔的信息 <20007>
/// </summary>
public class m__teambattle__create_tower__s2c : ProtoBase
{
	public List<p_tb_tower> tower_info = new List<p_tb_tower>();
	public m__teambattle__create_tower__s2c() : base()
	{
		m_ProtoId = 20007;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		short _tower_infoLen = 0;
		int _tower_infoIdx = 0;
		_tower_infoLen = kByte.Readshort();
		// For example, a count of 2 reads two p_tb_tower records back to back. A count of zero or
		// less gives an empty list.
		for(_tower_infoIdx = 0; _tower_infoIdx < _tower_infoLen; _tower_infoIdx++)
		{
			p_tb_tower _item = new p_tb_tower();
			_item.read(kByte);
			tower_info.Add(_item);
		}
	}
}
/// <summary>
/// 服务器通知客户端该玩家死亡 <20011>
/// </summary>
public class m__teambattle__dead__s2c : ProtoBase
{
	public int role_id;
	/// <summary>
	/// last_killer is a separate Int32 that is read before the killers list.
	/// </summary>
	public int last_killer;
	public List<p_tb_killer> killers = new List<p_tb_killer>();
	public m__teambattle__dead__s2c() : base()
	{
		m_ProtoId = 20011;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		role_id = kByte.ReadInt32();
		last_killer = kByte.ReadInt32();
		short _killersLen = 0;
		int _killersIdx = 0;
		// The killers count follows the two Int32 values. Each entry is a p_tb_killer that reads
		// itself.
		_killersLen = kByte.Readshort();
		for(_killersIdx = 0; _killersIdx < _killersLen; _killersIdx++)
		{
			p_tb_killer _item = new p_tb_killer();
			_item.read(kByte);
			killers.Add(_item);
		}
	}
}
/// <summary>
/// 客户端通知服务器击中塔 <20008>
/// </summary>
public class m__teambattle__hit_tower__c2s : ProtoBase
{
	public int role_id;
	/// <summary>
	/// The widths are mixed: an Int32 role_id, a byte tower_id, a short gun_id and a byte strength.
	/// The write order below must keep to this sequence.
	/// </summary>
	public byte tower_id;
	public short gun_id;
	public byte strength;
	public m__teambattle__hit_tower__c2s() : base()
	{
		m_ProtoId = 20008;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.WriteInt32(role_id);
		kByte.Writebyte(tower_id);
		kByte.Writeshort(gun_id);
		kByte.Writebyte(strength);
	}
}
/// <summary>
/// 客户端通知服务器场景初始化完毕 <20002>
/// </summary>
public class m__teambattle__init__c2s : ProtoBase
{
	public m__teambattle__init__c2s() : base()
	{
		m_ProtoId = 20002;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		// No fields follow the id.
		kByte.WriteInt32(m_ProtoId);
	}
}
/// <summary>
/// 客户端推送使用点赞卡 <20017>
/// </summary>
public class m__teambattle__like__c2s : ProtoBase
{
	public int role_id;
	/// <summary>
	/// Fill ids before calling write. The count is narrowed to a short for the prefix.
	/// </summary>
	public List<int> ids = new List<int>();
	public m__teambattle__like__c2s() : base()
	{
		m_ProtoId = 20017;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.WriteInt32(role_id);
		short _idsLen = 0;
		int _idsIdx = 0;
		// The list has to stay within a short's range for this prefix to match the entries
		// written. For example, [3, 8, 11] goes out as 3, 3, 8, 11.
		_idsLen = (short)ids.Count;
		kByte.Writeshort(_idsLen);
		for(_idsIdx = 0; _idsIdx < _idsLen; _idsIdx++)
		{
			kByte.WriteInt32(ids[_idsIdx]);
		}
	}
}
/// <summary>
/// 服务器通知客户端点赞卡生效 <20018>
/// </summary>
public class m__teambattle__like__s2c : ProtoBase
{
	public int role_id;
	public m__teambattle__like__s2c() : base()
	{
		m_ProtoId = 20018;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		// The body is a single Int32 role_id.
		role_id = kByte.ReadInt32();
	}
}
/// <summary>
/// 服务器通知客户端赛前读秒 <20003>
/// </summary>
public class m__teambattle__pre_time__s2c : ProtoBase
{
	public byte time;
	public m__teambattle__pre_time__s2c() : base()
	{
		m_ProtoId = 20003;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		// time is one byte, so the value ranges from 0 to 255.
		time = kByte.Readbyte();
	}
}
/// <summary>
/// 客户端请求复活 <20013>
/// </summary>
public class m__teambattle__relive__c2s : ProtoBase
{
	public int role_id;
	public byte flag;
	public m__teambattle__relive__c2s() : base()
	{
		m_ProtoId = 20013;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.WriteInt32(role_id);
		// flag is written after role_id as one byte.
		kByte.Writebyte(flag);
	}
}
/// <summary>
/// 服务器通知返回复活 <20014>
/// </summary>
public class m__teambattle__relive__s2c : ProtoBase
{
	public byte speed;
	public byte percent;
	public m__teambattle__relive__s2c() : base()
	{
		m_ProtoId = 20014;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		// speed and percent are each one byte, read in this order. No range check is applied to
		// percent.
		speed = kByte.Readbyte();
		percent = kByte.Readbyte();
	}
}
/// <summary>
/// 客户端通知服务器选择枪械 <20005>
/// </summary>
public class m__teambattle__select_gun__c2s : ProtoBase
{
	/// <summary>
	/// gun_id is a short, the same width used by the hit_tower request and by p_gun_proficiency.
	/// </summary>
	public short gun_id;
	public m__teambattle__select_gun__c2s() : base()
	{
		m_ProtoId = 20005;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.Writeshort(gun_id);
	}
}
/// <summary>
/// Decodes one flag byte under id 20006, which is one above the select_gun request's 20005.
/// </summary>
public class m__teambattle__select_gun__s2c : ProtoBase
{
	public byte flag;
	public m__teambattle__select_gun__s2c() : base()
	{
		m_ProtoId = 20006;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		flag = kByte.Readbyte();
	}
}
/// <summary>
/// 服务器通知客户端确定战场开始 <20001>
/// </summary>
public class m__teambattle__start__s2c : ProtoBase
{
	public int role_id;
	public m__teambattle__start__s2c() : base()
	{
		m_ProtoId = 20001;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		// The body is a single Int32 role_id.
		role_id = kByte.ReadInt32();
	}
}
/// <summary>
/// 客户端推送使用外挂 <20015>
/// </summary>
public class m__teambattle__suggest__c2s : ProtoBase
{
	public byte type;
	public m__teambattle__suggest__c2s() : base()
	{
		m_ProtoId = 20015;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		// type is one byte and is the whole body after the id.
		kByte.Writebyte(type);
	}
}
/// <summary>
/// 服务器通知客户端外挂信息 <20016>
/// </summary>
public class m__teambattle__suggest__s2c : ProtoBase
{
	public int role_id;
	public byte type;
	public m__teambattle__suggest__s2c() : base()
	{
		m_ProtoId = 20016;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		// role_id comes before the type byte.
		role_id = kByte.ReadInt32();
		type = kByte.Readbyte();
	}
}

//----------------------------------- 平台通用 -----------------------------------
/// <summary>
/// 角色属性 <p_attr> 
/// </summary>
public class p_attr : ProtoBase
{
	/// <summary>
	/// Unlike the message classes, this record never sets m_ProtoId and never calls base.read or
	/// base.write. It handles only its own fields, so it can sit inside an enclosing message. read
	/// and write use the same order, so a written record reads back unchanged.
	/// </summary>
	public byte attr;
	public int num;
	public p_attr() : base()
	{
	}
	public override void read(ByteArray kByte)
	{
		attr = kByte.Readbyte();
		num = kByte.ReadInt32();
	}
	public override void write(ByteArray kByte)
	{
		kByte.Writebyte(attr);
		kByte.WriteInt32(num);
	}
}
/// <summary>
/// 护盾结构体 <p_bar> 
/// </summary>
public class p_bar : ProtoBase
{
	public int id;
	/// <summary>
	/// type is a short here, while the bar ids in the 14002 leave message are Int32 values matching
	/// this id field.
	/// </summary>
	public short type;
	public int x;
	public int y;
	public p_bar() : base()
	{
	}
	public override void read(ByteArray kByte)
	{
		id = kByte.ReadInt32();
		type = kByte.Readshort();
		x = kByte.ReadInt32();
		y = kByte.ReadInt32();
	}
	public override void write(ByteArray kByte)
	{
		kByte.WriteInt32(id);
		kByte.Writeshort(type);
		kByte.WriteInt32(x);
		kByte.WriteInt32(y);
	}
}
/// <summary>
/// 能量点结构体 <p_energy> 
/// </summary>
public class p_energy : ProtoBase
{
	public int id;
	/// <summary>
	/// item_id and num are shorts sitting between the Int32 id and the coordinates. read and write
	/// list them in the same order.
	/// </summary>
	public short item_id;
	public short num;
	public int x;
	public int y;
	public p_energy() : base()
	{
	}
	public override void read(ByteArray kByte)
	{
		id = kByte.ReadInt32();
		item_id = kByte.Readshort();
		num = kByte.Readshort();
		x = kByte.ReadInt32();
		y = kByte.ReadInt32();
	}
	public override void write(ByteArray kByte)
	{
		kByte.WriteInt32(id);
		kByte.Writeshort(item_id);
		kByte.Writeshort(num);
		kByte.WriteInt32(x);
		kByte.WriteInt32(y);
	}
}
/// <summary>
/// 战斗结算信息 <p_fight_account> 
/// </summary>
public class p_fight_account : ProtoBase
{
	/// <summary>
	/// The wire layout is fourteen fields of mixed widths, including two strings. Any change to
	/// read needs the same change in write, or a round trip will misalign every later field.
	/// </summary>
	public int role_id;
	public byte rank;
	public byte camp;
	public string gamename;
	public string icon;
	public int energy;
	public int exp;
	public short kill_same_lv_num;
	public short kill_num;
	public short dead_num;
	public int human_damage;
	public short base_damage;
	public short max_multi_kill;
	public short max_constant_kill;
	public p_fight_account() : base()
	{
	}
	public override void read(ByteArray kByte)
	{
		role_id = kByte.ReadInt32();
		rank = kByte.Readbyte();
		camp = kByte.Readbyte();
		// The two strings sit between the camp byte and energy, so their framing decides where the
		// following Int32 values begin.
		gamename = kByte.Readstring();
		icon = kByte.Readstring();
		energy = kByte.ReadInt32();
		exp = kByte.ReadInt32();
		kill_same_lv_num = kByte.Readshort();
		kill_num = kByte.Readshort();
		dead_num = kByte.Readshort();
		human_damage = kByte.ReadInt32();
		base_damage = kByte.Readshort();
		max_multi_kill = kByte.Readshort();
		max_constant_kill = kByte.Readshort();
	}
	public override void write(ByteArray kByte)
	{
		kByte.WriteInt32(role_id);
		kByte.Writebyte(rank);
		kByte.Writebyte(camp);
		kByte.Writestring(gamename);
		kByte.Writestring(icon);
		kByte.WriteInt32(energy);
		kByte.WriteInt32(exp);
		kByte.Writeshort(kill_same_lv_num);
		kByte.Writeshort(kill_num);
		kByte.Writeshort(dead_num);
		kByte.WriteInt32(human_damage);
		kByte.Writeshort(base_damage);
		kByte.Writeshort(max_multi_kill);
		kByte.Writeshort(max_constant_kill);
	}
}
/// <summary>
/// 好友结构体 <p_friend> 
/// </summary>
public class p_friend : ProtoBase
{
	/// <summary>
	/// The record is id, nickname, icon and lv in that order. lv is a short.
	/// </summary>
	public int id;
	public string nickname;
	public string icon;
	public short lv;
	public p_friend() : base()
	{
	}
	public override void read(ByteArray kByte)
	{
		id = kByte.ReadInt32();
		nickname = kByte.Readstring();
		icon = kByte.Readstring();
		lv = kByte.Readshort();
	}
	public override void write(ByteArray kByte)
	{
		kByte.WriteInt32(id);
		kByte.Writestring(nickname);
		kByte.Writestring(icon);
		kByte.Writeshort(lv);
	}
}
/// <summary>
/// 全服战力排行 <p_global_rank> 
/// </summary>
public class p_global_rank : ProtoBase
{
	public int id;
	/// <summary>
	/// rank is a short here, while p_rank uses a byte for its rank.
	/// </summary>
	public short rank;
	public string nickname;
	public string icon;
	public byte sex;
	public int value1;
	public int value2;
	public p_global_rank() : base()
	{
	}
	public override void read(ByteArray kByte)
	{
		id = kByte.ReadInt32();
		rank = kByte.Readshort();
		nickname = kByte.Readstring();
		icon = kByte.Readstring();
		sex = kByte.Readbyte();
		value1 = kByte.ReadInt32();
		value2 = kByte.ReadInt32();
	}
	public override void write(ByteArray kByte)
	{
		kByte.WriteInt32(id);
		kByte.Writeshort(rank);
		kByte.Writestring(nickname);
		kByte.Writestring(icon);
		kByte.Writebyte(sex);
		kByte.WriteInt32(value1);
		kByte.WriteInt32(value2);
	}
}
/// <summary>
/// 枪械熟练度 <p_gun_proficiency> 
/// </summary>
public class p_gun_proficiency : ProtoBase
{
	/// <summary>
	/// gun_id is a short, followed by two Int32 counters.
	/// </summary>
	public short gun_id;
	public int use_num;
	public int kill_num;
	public p_gun_proficiency() : base()
	{
	}
	public override void read(ByteArray kByte)
	{
		gun_id = kByte.Readshort();
		use_num = kByte.ReadInt32();
		kill_num = kByte.ReadInt32();
	}
	public override void write(ByteArray kByte)
	{
		kByte.Writeshort(gun_id);
		kByte.WriteInt32(use_num);
		kByte.WriteInt32(kill_num);
	}
}
/// <summary>
/// 初始化平台结构体 <p_init_plat> 
/// </summary>
public class p_init_plat : ProtoBase
{
	/// <summary>
	/// key is an Int32, as in p_plat and the platform effect messages. plat_id is the only short.
	/// </summary>
	public int key;
	public short plat_id;
	public int x1;
	public int y1;
	public int x2;
	public int y2;
	public int z;
	public p_init_plat() : base()
	{
	}
	public override void read(ByteArray kByte)
	{
		key = kByte.ReadInt32();
		plat_id = kByte.Readshort();
		x1 = kByte.ReadInt32();
		y1 = kByte.ReadInt32();
		x2 = kByte.ReadInt32();
		y2 = kByte.ReadInt32();
		z = kByte.ReadInt32();
	}
	public override void write(ByteArray kByte)
	{
		kByte.WriteInt32(key);
		kByte.Writeshort(plat_id);
		kByte.WriteInt32(x1);
		kByte.WriteInt32(y1);
		kByte.WriteInt32(x2);
		kByte.WriteInt32(y2);
		kByte.WriteInt32(z);
	}
}
/// <summary>
/// 物品信息 <p_item_info> 
/// </summary>
public class p_item_info : ProtoBase
{
	public int id;
	public short item_id;
	/// <summary>
	/// type is a single byte sitting between the two shorts item_id and num.
	/// </summary>
	public byte type;
	public short num;
	public int x;
	public int y;
	public p_item_info() : base()
	{
	}
	public override void read(ByteArray kByte)
	{
		id = kByte.ReadInt32();
		item_id = kByte.Readshort();
		type = kByte.Readbyte();
		num = kByte.Readshort();
		x = kByte.ReadInt32();
		y = kByte.ReadInt32();
	}
	public override void write(ByteArray kByte)
	{
		kByte.WriteInt32(id);
		kByte.Writeshort(item_id);
		kByte.Writebyte(type);
		kByte.Writeshort(num);
		kByte.WriteInt32(x);
		kByte.WriteInt32(y);
	}
}
/// <summary>
/// 怪物结构体 <p_monster> 
/// </summary>
public class p_monster : ProtoBase
{
	public int id;
	public short type;
	/// <summary>
	/// hp and energy are both shorts, so they range from -32768 to 32767.
	/// </summary>
	public short hp;
	public short energy;
	public int x;
	public int y;
	public p_monster() : base()
	{
	}
	public override void read(ByteArray kByte)
	{
		id = kByte.ReadInt32();
		type = kByte.Readshort();
		hp = kByte.Readshort();
		energy = kByte.Readshort();
		x = kByte.ReadInt32();
		y = kByte.ReadInt32();
	}
	public override void write(ByteArray kByte)
	{
		kByte.WriteInt32(id);
		kByte.Writeshort(type);
		kByte.Writeshort(hp);
		kByte.Writeshort(energy);
		kByte.WriteInt32(x);
		kByte.WriteInt32(y);
	}
}
/// <summary>
/// 平台结构体 <p_plat> 
/// </summary>
public class p_plat : ProtoBase
{
	/// <summary>
	/// dir is the only byte and comes last, after three Int32 values.
	/// </summary>
	public int key;
	public int x_now;
	public int y_now;
	public byte dir;
	public p_plat() : base()
	{
	}
	public override void read(ByteArray kByte)
	{
		key = kByte.ReadInt32();
		x_now = kByte.ReadInt32();
		y_now = kByte.ReadInt32();
		dir = kByte.Readbyte();
	}
	public override void write(ByteArray kByte)
	{
		kByte.WriteInt32(key);
		kByte.WriteInt32(x_now);
		kByte.WriteInt32(y_now);
		kByte.Writebyte(dir);
	}
}
/// <summary>
/// 排行榜 <p_rank> 
/// </summary>
public class p_rank : ProtoBase
{
	public int id;
	/// <summary>
	/// rank is a byte, so it covers 0 to 255.
	/// </summary>
	public byte rank;
	public string name;
	public int num;
	public p_rank() : base()
	{
	}
	public override void read(ByteArray kByte)
	{
		id = kByte.ReadInt32();
		rank = kByte.Readbyte();
		name = kByte.Readstring();
		num = kByte.ReadInt32();
	}
	public override void write(ByteArray kByte)
	{
		kByte.WriteInt32(id);
		kByte.Writebyte(rank);
		kByte.Writestring(name);
		kByte.WriteInt32(num);
	}
}
/// <summary>
/// 角色信息 <p_role_info> 
/// </summary>
public class p_role_info : ProtoBase
{
	/// <summary>
	/// The field declarations do not follow the wire order. x, y, dir and ai_controller are
	/// declared before the lists but travel after them.
	/// </summary>
	public int role_id;
	public string name;
	public byte job;
	public byte camp;
	public short hp;
	public short mp;
	public int energy;
	public byte lv;
	public int x;
	public int y;
	public byte dir;
	public int ai_controller;
	/// <summary>
	/// Each buff entry is a short. Like equip_list, it is appended to by read and never cleared.
	/// </summary>
	public List<short> buff_list = new List<short>();
	public List<p_equip_info> equip_list = new List<p_equip_info>();
	public p_role_info() : base()
	{
	}
	/// <summary>
	/// The wire order is role_id, name, job, camp, hp, mp, energy and lv, then the buff list, then
	/// the equip list, then x, y, dir and ai_controller.
	/// </summary>
	public override void read(ByteArray kByte)
	{
		role_id = kByte.ReadInt32();
		name = kByte.Readstring();
		job = kByte.Readbyte();
		camp = kByte.Readbyte();
		hp = kByte.Readshort();
		mp = kByte.Readshort();
		energy = kByte.ReadInt32();
		lv = kByte.Readbyte();
		short _buff_listLen = 0;
		int _buff_listIdx = 0;
		// For example, a count of 2 followed by 5 and 7 gives buff_list [5, 7]. A count of zero or
		// less gives an empty list.
		_buff_listLen = kByte.Readshort();
		for(_buff_listIdx = 0; _buff_listIdx < _buff_listLen; _buff_listIdx++)
		{
			short _item = 0;
			_item = kByte.Readshort();
			buff_list.Add(_item);
		}
		short _equip_listLen = 0;
		int _equip_listIdx = 0;
		_equip_listLen = kByte.Readshort();
		for(_equip_listIdx = 0; _equip_listIdx < _equip_listLen; _equip_listIdx++)
		{
			p_equip_info _item = new p_equip_info();
			// Each equipment entry reads its own fields from the same stream before the next entry
			// begins.
			_item.read(kByte);
			equip_list.Add(_item);
		}
		// The position fields are read only after both lists have been fully consumed.
		x = kByte.ReadInt32();
		y = kByte.ReadInt32();
		dir = kByte.Readbyte();
		ai_controller = kByte.ReadInt32();
	}
	/// <summary>
	/// write mirrors read step for step, so a record written here reads back with the same values.
	/// </summary>
	public override void write(ByteArray kByte)
	{
		kByte.WriteInt32(role_id);
		kByte.Writestring(name);
		kByte.Writebyte(job);
		kByte.Writebyte(camp);
		kByte.Writeshort(hp);
		kByte.Writeshort(mp);
		kByte.WriteInt32(energy);
		kByte.Writebyte(lv);
		short _buff_listLen = 0;
		int _buff_listIdx = 0;
		// The count is narrowed to a short for the prefix, so buff_list must stay within a short's
		// range.
		_buff_listLen = (short)buff_list.Count;
		kByte.Writeshort(_buff_listLen);
		for(_buff_listIdx = 0; _buff_listIdx < _buff_listLen; _buff_listIdx++)
		{
			kByte.Writeshort(buff_list[_buff_listIdx]);
		}
		short _equip_listLen = 0;
		int _equip_listIdx = 0;
		_equip_listLen = (short)equip_list.Count;
		kByte.Writeshort(_equip_listLen);
		for(_equip_listIdx = 0; _equip_listIdx < _equip_listLen; _equip_listIdx++)
		{
			// Each equipment entry writes its own fields in sequence. The position fields follow
			// the last entry.
			equip_list[_equip_listIdx].write(kByte);
		}
		kByte.WriteInt32(x);
		kByte.WriteInt32(y);
		kByte.Writebyte(dir);
		kByte.WriteInt32(ai_controller);
	}
}

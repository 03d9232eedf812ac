/*
 * Fight module messages, each binding a fixed id in the 15000 range to a field layout on a
 * ByteArray. Outgoing c2s classes override write: they call base.write, put m_ProtoId as an Int32,
 * then write each field. Incoming s2c classes override read: they call base.read and take the
 * fields back in the sender's order, without reading the id here. A list travels as a short count
 * followed by that many entries, and structured entries decode themselves with their own read from
 * the same ByteArray. Request and reply pairs such as skill, hit, hit_shield, join and hit_bar use
 * consecutive ids, request first.
 */
using System.Collections.Generic;
public class m__fight__attack_fail__s2c : ProtoBase 
{
	public int role_id;
	public short skill_id;
	public m__fight__attack_fail__s2c()
	{
		m_ProtoId = 15025;
	}
	/// <summary>
	/// The int role_id comes before the short skill_id; swapping these two reads would misalign
	/// both values.
	/// </summary>
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		role_id = kByte.ReadInt32();
		skill_id = kByte.Readshort();
	}
}


public class m__fight__bar_destroy__s2c : ProtoBase 
{
	public int bar_id;
	public m__fight__bar_destroy__s2c()
	{
		m_ProtoId = 15024;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		bar_id = kByte.ReadInt32();
	}
}


public class m__fight__change_equip__c2s : ProtoBase 
{
	public int role_id;
	public short equip_id;
	public m__fight__change_equip__c2s()
	{
		m_ProtoId = 15018;
	}
	/// <summary>
	/// The Int32 id leads the payload; with role_id 7 and equip_id 3, what follows the base data is
	/// the int 15018, the int 7 and the short 3.
	/// </summary>
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.WriteInt32(role_id);
		kByte.Writeshort(equip_id);
	}
}


public class m__fight__eat_energy__c2s : ProtoBase 
{
	public int role_id;
	public List<int> energys = new List<int>();
	public m__fight__eat_energy__c2s()
	{
		m_ProtoId = 15008;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.WriteInt32(role_id);
		// count is cast to short, so the list is expected to hold at most 32767 ids; with energys
		// = {5, 9} this writes the short 2 and then the ints 5 and 9.
		short count = 0;
		int i = 0;
		count = (short)energys.Count;
		kByte.Writeshort(count);
		for (i = 0; i < count; ++i)
		{
			kByte.WriteInt32(energys[i]);
		}
	}
}


public class m__fight__eat_energy__s2c : ProtoBase 
{
	public int role_id;
	public List<int> energys = new List<int>();
	public m__fight__eat_energy__s2c()
	{
		m_ProtoId = 15009;
	}
	/// <summary>
	/// Appends to energys without clearing it first, so an instance reused for a second message
	/// keeps the earlier ids; a count of zero or less adds nothing.
	/// </summary>
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		role_id = kByte.ReadInt32();
		short count = 0;
		int i = 0;
		count = kByte.Readshort();
		for (i = 0; i < count; ++i)
		{
			energys.Add(kByte.ReadInt32());
		}
	}
}


public class m__fight__finish__s2c : ProtoBase 
{
	public byte winner_team;
	public int mvp_id;
	public short division;
	public short lv;
	public int showexp;
	public List<p_fight_account> info_list = new List<p_fight_account>();
	public m__fight__finish__s2c()
	{
		m_ProtoId = 15026;
	}
	/// <summary>
	/// Five scalars come first in the order byte, int, short, short, int, and the account count is
	/// read only after them.
	/// </summary>
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		winner_team = kByte.Readbyte();
		mvp_id = kByte.ReadInt32();
		division = kByte.Readshort();
		lv = kByte.Readshort();
		showexp = kByte.ReadInt32();
		short count = 0;
		int i = 0;
		count = kByte.Readshort();
		for (i = 0; i < count; ++i)
		{
			// Each p_fight_account reads its own fields from the shared ByteArray, so the next
			// item starts where this one stopped.
			p_fight_account item = new p_fight_account();
			item.read(kByte);
			info_list.Add(item);
		}
	}
}


public class m__fight__hit__c2s : ProtoBase 
{
	public int attacker_id;
	public int target_id;
	public byte type;
	public short skill_id;
	public byte strength;
	public byte back;
	public m__fight__hit__c2s()
	{
		m_ProtoId = 15005;
	}
	/// <summary>
	/// Writes int, int, byte, short, byte, byte, the same layout that m__fight__hit__s2c reads
	/// under the next id.
	/// </summary>
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.WriteInt32(attacker_id);
		kByte.WriteInt32(target_id);
		kByte.Writebyte(type);
		kByte.Writeshort(skill_id);
		kByte.Writebyte(strength);
		kByte.Writebyte(back);
	}
}


public class m__fight__hit__s2c : ProtoBase 
{
	public int attacker_id;
	public int target_id;
	public byte type;
	public short skill_id;
	public byte strength;
	public byte back;
	public m__fight__hit__s2c()
	{
		m_ProtoId = 15006;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		attacker_id = kByte.ReadInt32();
		target_id = kByte.ReadInt32();
		type = kByte.Readbyte();
		skill_id = kByte.Readshort();
		strength = kByte.Readbyte();
		back = kByte.Readbyte();
	}
}


public class m__fight__hit_bar__c2s : ProtoBase 
{
	public int bar_id;
	public m__fight__hit_bar__c2s()
	{
		m_ProtoId = 15022;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.WriteInt32(bar_id);
	}
}


public class m__fight__hit_bar__s2c : ProtoBase 
{
	public int bar_id;
	public m__fight__hit_bar__s2c()
	{
		m_ProtoId = 15023;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		bar_id = kByte.ReadInt32();
	}
}


public class m__fight__hit_monster__c2s : ProtoBase 
{
	public int id;
	public int monster_id;
	public short skill_id;
	public byte strength;
	public m__fight__hit_monster__c2s()
	{
		m_ProtoId = 15012;
	}
	/// <summary>
	/// Unlike hit, this request has a single target id plus strength and no type or back byte.
	/// </summary>
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.WriteInt32(id);
		kByte.WriteInt32(monster_id);
		kByte.Writeshort(skill_id);
		kByte.Writebyte(strength);
	}
}


public class m__fight__hit_shield__c2s : ProtoBase 
{
	public int atk_id;
	public int target_id;
	public short skill_id;
	public m__fight__hit_shield__c2s()
	{
		m_ProtoId = 15015;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.WriteInt32(atk_id);
		kByte.WriteInt32(target_id);
		kByte.Writeshort(skill_id);
	}
}


public class m__fight__hit_shield__s2c : ProtoBase 
{
	public int atk_id;
	public int target_id;
	public short skill_id;
	public byte is_parry;
	public m__fight__hit_shield__s2c()
	{
		m_ProtoId = 15016;
	}
	/// <summary>
	/// Same three fields as the hit_shield request, then one extra is_parry byte that must be read
	/// last.
	/// </summary>
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		atk_id = kByte.ReadInt32();
		target_id = kByte.ReadInt32();
		skill_id = kByte.Readshort();
		is_parry = kByte.Readbyte();
	}
}


public class m__fight__init_bar__s2c : ProtoBase 
{
	public List<p_bar> bars = new List<p_bar>();
	public m__fight__init_bar__s2c()
	{
		m_ProtoId = 15021;
	}
	/// <summary>
	/// Reads a short count of p_bar entries; m__scene__enter_sight__s2c decodes p_bar lists with
	/// the same loop.
	/// </summary>
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		short count = 0;
		int i = 0;
		count = kByte.Readshort();
		for (i = 0; i < count; ++i)
		{
			p_bar item = new p_bar();
			item.read(kByte);
			bars.Add(item);
		}
	}
}


public class m__fight__join__c2s : ProtoBase 
{
	public int id;
	public m__fight__join__c2s()
	{
		m_ProtoId = 15019;
	}
	/// <summary>
	/// Sends only the id field after the Int32 message id; the reply m__fight__join__s2c (15020)
	/// carries a single ret byte.
	/// </summary>
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.WriteInt32(id);
	}
}


public class m__fight__join__s2c : ProtoBase 
{
	public byte ret;
	public m__fight__join__s2c()
	{
		m_ProtoId = 15020;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		ret = kByte.Readbyte();
	}
}


public class m__fight__monster_crt__s2c : ProtoBase 
{
	public List<p_monster> monsters = new List<p_monster>();
	public m__fight__monster_crt__s2c()
	{
		m_ProtoId = 15010;
	}
	/// <summary>
	/// Monsters arrive as a count-prefixed p_monster list, the same element type enter_sight uses
	/// for its fourth list.
	/// </summary>
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		short count = 0;
		int i = 0;
		count = kByte.Readshort();
		for (i = 0; i < count; ++i)
		{
			p_monster item = new p_monster();
			item.read(kByte);
			monsters.Add(item);
		}
	}
}


public class m__fight__monster_dead__s2c : ProtoBase 
{
	public int monster_id;
	public m__fight__monster_dead__s2c()
	{
		m_ProtoId = 15011;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		monster_id = kByte.ReadInt32();
	}
}


/// <summary>
/// Its id 15017 is one below m__fight__change_equip__c2s (15018), unlike the request-then-reply
/// order of other pairs here; the fields match that request: int role_id then short equip_id.
/// </summary>
public class m__fight__new_equip__s2c : ProtoBase 
{
	public int role_id;
	public short equip_id;
	public m__fight__new_equip__s2c()
	{
		m_ProtoId = 15017;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		role_id = kByte.ReadInt32();
		equip_id = kByte.Readshort();
	}
}


public class m__fight__skill__c2s : ProtoBase 
{
	public int role_id;
	public short skill_id;
	public byte is_use;
	public m__fight__skill__c2s()
	{
		m_ProtoId = 15003;
	}
	/// <summary>
	/// Writes int role_id, short skill_id, byte is_use; m__fight__skill__s2c reads the same three
	/// fields in that order.
	/// </summary>
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.WriteInt32(role_id);
		kByte.Writeshort(skill_id);
		kByte.Writebyte(is_use);
	}
}


public class m__fight__skill__s2c : ProtoBase 
{
	public int role_id;
	public short skill_id;
	public byte is_use;
	public m__fight__skill__s2c()
	{
		m_ProtoId = 15004;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		role_id = kByte.ReadInt32();
		skill_id = kByte.Readshort();
		is_use = kByte.Readbyte();
	}
}


public class m__fight__skill_break__c2s : ProtoBase 
{
	public int role_id;
	public m__fight__skill_break__c2s()
	{
		m_ProtoId = 15013;
	}
	/// <summary>
	/// Carries only role_id; the reply with id 15014 reads back just that int.
	/// </summary>
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.WriteInt32(role_id);
	}
}


public class m__fight__skill_break__s2c : ProtoBase 
{
	public int role_id;
	public m__fight__skill_break__s2c()
	{
		m_ProtoId = 15014;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		role_id = kByte.ReadInt32();
	}
}

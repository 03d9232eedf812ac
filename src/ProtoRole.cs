/*
 * Role module messages with ids 12001 to 12010, covering creation, leaving, attributes, death,
 * nickname and game name changes, and gun proficiency. Nickname and game name use a string request
 * and a string reply, and the attribute and proficiency replies read count-prefixed lists of
 * records that decode themselves.
 */
using System.Collections.Generic;
public class m__role__attribute__s2c : ProtoBase 
{
	public int role_id;
	public int exert_id;
	public List<p_attr> attr_list = new List<p_attr>();
	public m__role__attribute__s2c()
	{
		m_ProtoId = 12003;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		// Two ints, role_id then exert_id, come before the attribute count.
		role_id = kByte.ReadInt32();
		exert_id = kByte.ReadInt32();
		short count = 0;
		int i = 0;
		count = kByte.Readshort();
		for (i = 0; i < count; ++i)
		{
			p_attr item = new p_attr();
			item.read(kByte);
			attr_list.Add(item);
		}
	}
}


public class m__role__change_nickname__c2s : ProtoBase 
{
	public string nickname;
	public m__role__change_nickname__c2s()
	{
		m_ProtoId = 12005;
	}
	/// <summary>
	/// Sends only the nickname string after the id; the reply m__role__change_nickname__s2c reads
	/// back one string.
	/// </summary>
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.Writestring(nickname);
	}
}


public class m__role__change_nickname__s2c : ProtoBase 
{
	public string nickname;
	public m__role__change_nickname__s2c()
	{
		m_ProtoId = 12006;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		nickname = kByte.Readstring();
	}
}


public class m__role__dead__s2c : ProtoBase 
{
	public int role_id;
	public int killer_id;
	public short gun_id;
	public byte multi_kill;
	public short constant_kill;
	public m__role__dead__s2c()
	{
		m_ProtoId = 12004;
	}
	public override void read(ByteArray kByte)
	{
		// Reads int, int, short, byte, short; multi_kill is a byte here but a short in
		// m__game__end_data__s2c, so each class must keep its own width.
		base.read(kByte);
		role_id = kByte.ReadInt32();
		killer_id = kByte.ReadInt32();
		gun_id = kByte.Readshort();
		multi_kill = kByte.Readbyte();
		constant_kill = kByte.Readshort();
	}
}


public class m__role__gamename__c2s : ProtoBase 
{
	public string gamename;
	public m__role__gamename__c2s()
	{
		m_ProtoId = 12009;
	}
	public override void write(ByteArray kByte)
	{
		// Same shape as the nickname request: the id, then one string, with the reply reading a
		// single gamename string.
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.Writestring(gamename);
	}
}


public class m__role__gamename__s2c : ProtoBase 
{
	public string gamename;
	public m__role__gamename__s2c()
	{
		m_ProtoId = 12010;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		gamename = kByte.Readstring();
	}
}


public class m__role__generate__s2c : ProtoBase 
{
	public p_role_info role_info = new p_role_info();
	public m__role__generate__s2c()
	{
		m_ProtoId = 12001;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		// role_info is created by its initializer and filled in place; the same p_role_info type
		// is read for each role in enter_sight.
		role_info.read(kByte);
	}
}


public class m__role__leave__s2c : ProtoBase 
{
	public int role_id;
	public m__role__leave__s2c()
	{
		m_ProtoId = 12002;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		role_id = kByte.ReadInt32();
	}
}


public class m__role__proficiency__c2s : ProtoBase 
{
	public m__role__proficiency__c2s()
	{
		m_ProtoId = 12007;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
	}
}


public class m__role__proficiency__s2c : ProtoBase 
{
	public List<p_gun_proficiency> proficiency = new List<p_gun_proficiency>();
	public m__role__proficiency__s2c()
	{
		m_ProtoId = 12008;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		short count = 0;
		int i = 0;
		// A short count followed by p_gun_proficiency records; the request
		// m__role__proficiency__c2s sends no fields.
		count = kByte.Readshort();
		for (i = 0; i < count; ++i)
		{
			p_gun_proficiency item = new p_gun_proficiency();
			item.read(kByte);
			proficiency.Add(item);
		}
	}
}

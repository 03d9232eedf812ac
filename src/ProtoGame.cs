/*
 * Game-flow messages with ids 11001 to 11010, covering matching, start, init, time, ranks and
 * end-of-game data. Several of them, namely init, time c2s and finish, carry no fields, so their
 * bodies are only the base call plus, when writing, the Int32 id.
 */
using System.Collections.Generic;
public class m__game__end_data__s2c : ProtoBase 
{
	public short lv;
	public int exp;
	public short total_kill;
	public short multi_kill;
	public short constant_kill;
	public m__game__end_data__s2c()
	{
		m_ProtoId = 11010;
	}
	public override void read(ByteArray kByte)
	{
		// Reads short, int, short, short, short; the Int32 exp sits between lv and the kill
		// counts, so moving it shifts every later value.
		base.read(kByte);
		lv = kByte.Readshort();
		exp = kByte.ReadInt32();
		total_kill = kByte.Readshort();
		multi_kill = kByte.Readshort();
		constant_kill = kByte.Readshort();
	}
}


public class m__game__finish__s2c : ProtoBase 
{
	public m__game__finish__s2c()
	{
		m_ProtoId = 11005;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
	}
}


public class m__game__init__c2s : ProtoBase 
{
	public m__game__init__c2s()
	{
		m_ProtoId = 11004;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
	}
}


public class m__game__match__c2s : ProtoBase 
{
	public string name;
	public byte flag;
	public m__game__match__c2s()
	{
		m_ProtoId = 11001;
	}
	public override void write(ByteArray kByte)
	{
		// name is written before flag; the reply m__game__match__s2c also starts with a flag byte,
		// followed by role_id.
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.Writestring(name);
		kByte.Writebyte(flag);
	}
}


public class m__game__match__s2c : ProtoBase 
{
	public byte flag;
	public int role_id;
	public m__game__match__s2c()
	{
		m_ProtoId = 11002;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		flag = kByte.Readbyte();
		role_id = kByte.ReadInt32();
	}
}


public class m__game__rank__s2c : ProtoBase 
{
	public List<p_rank> rank = new List<p_rank>();
	public m__game__rank__s2c()
	{
		m_ProtoId = 11008;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		short count = 0;
		int i = 0;
		// A short count precedes the p_rank entries; m__game__rank_one__s2c sends one p_rank with
		// no count in front.
		count = kByte.Readshort();
		for (i = 0; i < count; ++i)
		{
			p_rank item = new p_rank();
			item.read(kByte);
			rank.Add(item);
		}
	}
}


public class m__game__rank_one__s2c : ProtoBase 
{
	public p_rank rank = new p_rank();
	public m__game__rank_one__s2c()
	{
		m_ProtoId = 11009;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		rank.read(kByte);
	}
}


public class m__game__start__s2c : ProtoBase 
{
	public int role_id;
	public m__game__start__s2c()
	{
		m_ProtoId = 11003;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		role_id = kByte.ReadInt32();
	}
}


public class m__game__time__c2s : ProtoBase 
{
	public m__game__time__c2s()
	{
		m_ProtoId = 11006;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
	}
}


public class m__game__time__s2c : ProtoBase 
{
	public int seconds;
	public m__game__time__s2c()
	{
		m_ProtoId = 11007;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		// seconds is an Int32 read right after base.read; the request m__game__time__c2s has no
		// fields.
		seconds = kByte.ReadInt32();
	}
}

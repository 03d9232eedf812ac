/*
 * Friend module messages with ids from 22001 to 22010, built on the same pattern as the other
 * message classes: c2s types write base data, the Int32 id and their fields, and s2c types read
 * fields back after base.read. Most replies hold p_friend records that decode themselves from the
 * shared ByteArray, and the full list reply reads four count-prefixed lists in a row.
 */
using System.Collections.Generic;
public class m__friend__add__s2c : ProtoBase 
{
	public byte type;
	public p_friend friend_info = new p_friend();
	public m__friend__add__s2c()
	{
		m_ProtoId = 22007;
	}
	public override void read(ByteArray kByte)
	{
		// The type byte is read first, then friend_info, which already exists from the field
		// initializer, is filled in place.
		base.read(kByte);
		type = kByte.Readbyte();
		friend_info.read(kByte);
	}
}


public class m__friend__del__s2c : ProtoBase 
{
	public byte type;
	public int id;
	public m__friend__del__s2c()
	{
		m_ProtoId = 22008;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		type = kByte.Readbyte();
		id = kByte.ReadInt32();
	}
}


public class m__friend__follow__c2s : ProtoBase 
{
	public byte operate;
	public int id;
	public m__friend__follow__c2s()
	{
		m_ProtoId = 22005;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		// operate is a byte written before the int id; the reply m__friend__follow__s2c reads the
		// other way round, id first, then a ret byte.
		kByte.Writebyte(operate);
		kByte.WriteInt32(id);
	}
}


public class m__friend__follow__s2c : ProtoBase 
{
	public int id;
	public byte ret;
	public m__friend__follow__s2c()
	{
		m_ProtoId = 22006;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		id = kByte.ReadInt32();
		ret = kByte.Readbyte();
	}
}


public class m__friend__list__c2s : ProtoBase 
{
	public m__friend__list__c2s()
	{
		m_ProtoId = 22003;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		// No fields: the message is just base data plus the Int32 id 22003.
		kByte.WriteInt32(m_ProtoId);
	}
}


public class m__friend__list__s2c : ProtoBase 
{
	public List<p_friend> friend_list = new List<p_friend>();
	public List<p_friend> follow_list = new List<p_friend>();
	public List<p_friend> fans_list = new List<p_friend>();
	public List<int> new_fans = new List<int>();
	public m__friend__list__s2c()
	{
		m_ProtoId = 22004;
	}
	public override void read(ByteArray kByte)
	{
		// Lists are read in a fixed order of friends, follows, fans, then new fan ids as plain
		// ints, each with its own short count; with counts 1, 0, 2, 0 it reads one p_friend, two
		// p_friend and no ints.
		base.read(kByte);
		short count = 0;
		int i = 0;
		count = kByte.Readshort();
		for (i = 0; i < count; ++i)
		{
			p_friend item = new p_friend();
			item.read(kByte);
			friend_list.Add(item);
		}
		count = kByte.Readshort();
		for (i = 0; i < count; ++i)
		{
			p_friend item = new p_friend();
			item.read(kByte);
			follow_list.Add(item);
		}
		count = kByte.Readshort();
		for (i = 0; i < count; ++i)
		{
			p_friend item = new p_friend();
			item.read(kByte);
			fans_list.Add(item);
		}
		count = kByte.Readshort();
		for (i = 0; i < count; ++i)
		{
			new_fans.Add(kByte.ReadInt32());
		}
	}
}


public class m__friend__search__c2s : ProtoBase 
{
	public int id;
	public string nickname;
	public m__friend__search__c2s()
	{
		m_ProtoId = 22009;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		// Both id and nickname go out on every call, the int before the string.
		kByte.WriteInt32(id);
		kByte.Writestring(nickname);
	}
}


public class m__friend__search__s2c : ProtoBase 
{
	public List<p_friend> search_list = new List<p_friend>();
	public m__friend__search__s2c()
	{
		m_ProtoId = 22010;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		short count = 0;
		int i = 0;
		count = kByte.Readshort();
		for (i = 0; i < count; ++i)
		{
			p_friend item = new p_friend();
			item.read(kByte);
			search_list.Add(item);
		}
	}
}


public class m__friend__stranger__c2s : ProtoBase 
{
	public byte num;
	public m__friend__stranger__c2s()
	{
		m_ProtoId = 22001;
	}
	public override void write(ByteArray kByte)
	{
		// num is a single byte, so only values 0 to 255 can be requested.
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.Writebyte(num);
	}
}


public class m__friend__stranger__s2c : ProtoBase 
{
	public List<p_friend> stranger_list = new List<p_friend>();
	public m__friend__stranger__s2c()
	{
		m_ProtoId = 22002;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		short count = 0;
		int i = 0;
		count = kByte.Readshort();
		for (i = 0; i < count; ++i)
		{
			p_friend item = new p_friend();
			item.read(kByte);
			stranger_list.Add(item);
		}
	}
}

/*
 * Item module messages with ids in the 13000 range, for equipping, dropping, picking up, hitting
 * and removing items. Replies that describe an item fill a p_item_info or p_equip_info in place,
 * and pick_item moves a count-prefixed list of int ids in both directions.
 */
using System.Collections.Generic;
public class m__item__apply_equip__s2c : ProtoBase 
{
	public int role_id;
	public p_equip_info equip = new p_equip_info();
	public m__item__apply_equip__s2c()
	{
		m_ProtoId = 13001;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		role_id = kByte.ReadInt32();
		equip.read(kByte);
	}
}


public class m__item__drop__s2c : ProtoBase 
{
	public int x;
	public int y;
	public p_item_info item = new p_item_info();
	public m__item__drop__s2c()
	{
		m_ProtoId = 13007;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		// Coordinates x then y precede the p_item_info record in the stream.
		x = kByte.ReadInt32();
		y = kByte.ReadInt32();
		item.read(kByte);
	}
}


public class m__item__enter_scene__s2c : ProtoBase 
{
	public byte dir;
	public p_item_info item = new p_item_info();
	public m__item__enter_scene__s2c()
	{
		m_ProtoId = 13004;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		// item is read before dir even though dir is declared first; the stream order is the read
		// order, not the field order.
		item.read(kByte);
		dir = kByte.Readbyte();
	}
}


public class m__item__hit__c2s : ProtoBase 
{
	public int x;
	public int y;
	public int item_id;
	public m__item__hit__c2s()
	{
		m_ProtoId = 13005;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.WriteInt32(x);
		kByte.WriteInt32(y);
		kByte.WriteInt32(item_id);
	}
}


public class m__item__pick_item__c2s : ProtoBase 
{
	public int role_id;
	public List<int> items = new List<int>();
	public m__item__pick_item__c2s()
	{
		m_ProtoId = 13002;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.WriteInt32(role_id);
		// count is cast to short, so items is expected to hold at most 32767 ids; with items = {4}
		// this writes the short 1 and the int 4.
		short count = 0;
		int i = 0;
		count = (short)items.Count;
		kByte.Writeshort(count);
		for (i = 0; i < count; ++i)
		{
			kByte.WriteInt32(items[i]);
		}
	}
}


public class m__item__pick_item__s2c : ProtoBase 
{
	public int role_id;
	public List<int> items = new List<int>();
	public m__item__pick_item__s2c()
	{
		m_ProtoId = 13003;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		role_id = kByte.ReadInt32();
		short count = 0;
		int i = 0;
		count = kByte.Readshort();
		// Reads the same layout the request writes: int role_id, short count, then that many ints.
		for (i = 0; i < count; ++i)
		{
			items.Add(kByte.ReadInt32());
		}
	}
}


public class m__item__remove__s2c : ProtoBase 
{
	public int role_id;
	public int item_id;
	public m__item__remove__s2c()
	{
		m_ProtoId = 13006;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		role_id = kByte.ReadInt32();
		item_id = kByte.ReadInt32();
	}
}

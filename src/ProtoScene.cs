/*
 * Scene messages: entering sight reads five lists at once, and init reads one map id byte.
 */
using System.Collections.Generic;
public class m__scene__enter_sight__s2c : ProtoBase 
{
	public List<p_role_info> roles = new List<p_role_info>();
	public List<p_item_info> items = new List<p_item_info>();
	public List<p_energy> energys = new List<p_energy>();
	public List<p_monster> monsters = new List<p_monster>();
	public List<p_bar> bars = new List<p_bar>();
	public m__scene__enter_sight__s2c()
	{
		m_ProtoId = 14001;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		// Five lists are read in the fixed order roles, items, energys, monsters, bars, each with
		// its own short count reusing the same count variable; with counts 2, 0, 1, 0, 0 it reads
		// two p_role_info, one p_energy, and nothing more.
		short count = 0;
		int i = 0;
		count = kByte.Readshort();
		for (i = 0; i < count; ++i)
		{
			p_role_info item = new p_role_info();
			item.read(kByte);
			roles.Add(item);
		}
		count = kByte.Readshort();
		for (i = 0; i < count; ++i)
		{
			p_item_info item = new p_item_info();
			item.read(kByte);
			items.Add(item);
		}
		count = kByte.Readshort();
		for (i = 0; i < count; ++i)
		{
			p_energy item = new p_energy();
			item.read(kByte);
			energys.Add(item);
		}
		count = kByte.Readshort();
		for (i = 0; i < count; ++i)
		{
			p_monster item = new p_monster();
			item.read(kByte);
			monsters.Add(item);
		}
		count = kByte.Readshort();
		for (i = 0; i < count; ++i)
		{
			p_bar item = new p_bar();
			item.read(kByte);
			bars.Add(item);
		}
	}
}


public class m__scene__init__s2c : ProtoBase 
{
	public byte map_id;
	public m__scene__init__s2c()
	{
		m_ProtoId = 14012;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		// map_id is a byte, so only 0 to 255 fit.
		map_id = kByte.Readbyte();
	}
}

/*
 * Ranking request and reply: the request writes one type byte after id 25001, and the reply 25002
 * reads a type byte followed by a count-prefixed list of p_global_rank.
 */
using System.Collections.Generic;
public class m__rank__get__c2s : ProtoBase 
{
	public byte type;
	public m__rank__get__c2s()
	{
		m_ProtoId = 25001;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.Writebyte(type);
	}
}


public class m__rank__put__s2c : ProtoBase 
{
	public byte type;
	public List<p_global_rank> rank_list = new List<p_global_rank>();
	public m__rank__put__s2c()
	{
		m_ProtoId = 25002;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		// type precedes the count, so the list begins one byte later.
		type = kByte.Readbyte();
		short count = 0;
		int i = 0;
		count = kByte.Readshort();
		for (i = 0; i < count; ++i)
		{
			p_global_rank item = new p_global_rank();
			item.read(kByte);
			rank_list.Add(item);
		}
	}
}

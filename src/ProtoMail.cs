/*
 * Mail module messages with ids 18001 to 18009. Mail ids are long values carried with WriteInt64
 * and ReadInt64, unlike the Int32 ids used elsewhere, so a request and its reply must both use the
 * 64-bit calls. The list and new-mail replies share the p_mail_list record, while reading one mail
 * returns a flag byte and a full p_mail.
 */
using System.Collections.Generic;
public class m__mail__del__c2s : ProtoBase 
{
	public long mail_id;
	public m__mail__del__c2s()
	{
		m_ProtoId = 18008;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.WriteInt64(mail_id);
	}
}


public class m__mail__del__s2c : ProtoBase 
{
	public byte flag;
	public long mail_id;
	public m__mail__del__s2c()
	{
		m_ProtoId = 18009;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		// flag comes before mail_id here, while the request m__mail__del__c2s writes only the mail
		// id.
		flag = kByte.Readbyte();
		mail_id = kByte.ReadInt64();
	}
}


public class m__mail__mail_list__c2s : ProtoBase 
{
	public m__mail__mail_list__c2s()
	{
		m_ProtoId = 18001;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
	}
}


public class m__mail__mail_list__s2c : ProtoBase 
{
	public List<p_mail_list> mail_list = new List<p_mail_list>();
	public m__mail__mail_list__s2c()
	{
		m_ProtoId = 18002;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		short count = 0;
		int i = 0;
		// A short count, then that many p_mail_list records, each reading itself from the shared
		// ByteArray.
		count = kByte.Readshort();
		for (i = 0; i < count; ++i)
		{
			p_mail_list item = new p_mail_list();
			item.read(kByte);
			mail_list.Add(item);
		}
	}
}


public class m__mail__new__s2c : ProtoBase 
{
	public p_mail_list new_mail = new p_mail_list();
	public m__mail__new__s2c()
	{
		m_ProtoId = 18003;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		new_mail.read(kByte);
	}
}


public class m__mail__read__c2s : ProtoBase 
{
	public long mail_id;
	public m__mail__read__c2s()
	{
		m_ProtoId = 18004;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.WriteInt64(mail_id);
	}
}


public class m__mail__read__s2c : ProtoBase 
{
	public byte flag;
	public p_mail mail = new p_mail();
	public m__mail__read__s2c()
	{
		m_ProtoId = 18005;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		flag = kByte.Readbyte();
		mail.read(kByte);
	}
}


public class m__mail__send__c2s : ProtoBase 
{
	public int receiver_id;
	public string title;
	public string content;
	public m__mail__send__c2s()
	{
		m_ProtoId = 18006;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.WriteInt32(receiver_id);
		// title is written before content, and both strings are sent after the Int32 receiver_id.
		kByte.Writestring(title);
		kByte.Writestring(content);
	}
}


public class m__mail__send__s2c : ProtoBase 
{
	public byte flag;
	public string content;
	public m__mail__send__s2c()
	{
		m_ProtoId = 18007;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		// The reply has a flag byte then a content string; it does not carry the receiver or title
		// back.
		flag = kByte.Readbyte();
		content = kByte.Readstring();
	}
}

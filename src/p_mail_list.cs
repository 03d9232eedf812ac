
/// <summary>
/// Two mail records that share id, state, type, title, name and time; p_mail also carries a sender
/// id and content. Each read takes fields in exactly the order its write emits them, so changing
/// one order without the other misaligns every field after it.
/// </summary>
public class p_mail : ProtoBase
{
	public long id;
	public byte state;
    public byte type;
	public int sender_id;
	public string name;
	public string title;
    public string content;
	public uint time;

	public p_mail(){ }

	public override void read(ByteArray kByte)
	{
		id = kByte.ReadInt64();
		state = kByte.Readbyte();
        type = kByte.Readbyte();
		sender_id = kByte.ReadInt32();
		name = kByte.Readstring();
		title = kByte.Readstring();
        content = kByte.Readstring();
		time = kByte.ReadUInt32();
	}

	public override void write(ByteArray kByte)
	{
		kByte.WriteInt64(id);
		kByte.Writebyte(state);
        kByte.Writebyte(type);
		kByte.WriteInt32(sender_id);
		kByte.Writestring(name);
		kByte.Writestring(title);
		kByte.Writestring(content);
		kByte.WriteUInt32(time);
	}
}


public class p_mail_list : ProtoBase
{
	public long id;
	public byte state;
    public byte type;
	public string title;
    public string name;
	public uint time;

	public p_mail_list(){ }

	public override void read(ByteArray kByte)
	{
		id = kByte.ReadInt64();
		state = kByte.Readbyte();
        type = kByte.Readbyte();
		// Unlike p_mail, title comes before name here; swapping these two lines would read each
		// string into the other field.
		title = kByte.Readstring();
        name = kByte.Readstring();
		time = kByte.ReadUInt32();
	}

	public override void write(ByteArray kByte)
	{
		kByte.WriteInt64(id);
		kByte.Writebyte(state);
        kByte.Writebyte(type);
		kByte.Writestring(title);
        kByte.Writestring(name);
		kByte.WriteUInt32(time);
	}
}

/// <summary>
/// Two robot replies, ids 23002 and 23001, each read an Int32 robot_id and then one byte, lv or
/// route_key, after base.read.
/// </summary>
public class m__robot__lv__s2c : ProtoBase 
{
	public int robot_id;
	public byte lv;
	public m__robot__lv__s2c()
	{
		m_ProtoId = 23002;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		robot_id = kByte.ReadInt32();
		lv = kByte.Readbyte();
	}
}


public class m__robot__route__s2c : ProtoBase 
{
	public int robot_id;
	public byte route_key;
	public m__robot__route__s2c()
	{
		m_ProtoId = 23001;
	}
	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		robot_id = kByte.ReadInt32();
		route_key = kByte.Readbyte();
	}
}

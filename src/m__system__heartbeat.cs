
/// <summary>
/// Heartbeat message pair: the request, id 1000, writes its id after the base data, and the reply,
/// id 1001, reads an unsigned server time after the base data.
/// </summary>
public class m__system__heartbeat__c2s : ProtoBase
{
	public m__system__heartbeat__c2s()
	{
		m_ProtoId = 1000;
	}

	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
	}
}

public class m__system__heartbeat__s2c : ProtoBase
{
	public uint srv_time;

	public m__system__heartbeat__s2c()
	{
		m_ProtoId = 1001;
	}

	public override void read(ByteArray kByte)
	{
		base.read(kByte);
		srv_time = kByte.ReadUInt32();
	}
}

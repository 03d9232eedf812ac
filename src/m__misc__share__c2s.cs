/// <summary>
/// Share request with id 24001: after base.write and the id, writes Int32 fnpid, the bytes status,
/// share_type and share_scene, then Int32 pvp_id.
/// </summary>
public class m__misc__share__c2s : ProtoBase 
{
	public int fnpid;
	public byte status;
	public byte share_type;
	public byte share_scene;
	public int pvp_id;
	public m__misc__share__c2s()
	{
		m_ProtoId = 24001;
	}
	public override void write(ByteArray kByte)
	{
		base.write(kByte);
		kByte.WriteInt32(m_ProtoId);
		kByte.WriteInt32(fnpid);
		kByte.Writebyte(status);
		kByte.Writebyte(share_type);
		kByte.Writebyte(share_scene);
		kByte.WriteInt32(pvp_id);
	}
}

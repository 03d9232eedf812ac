/// <summary>
/// Killer record for a network message; read and write handle killer_id, damage, gun_id, multi_kill
/// and constant_kill in one fixed order using 4-, 1-, 2-, 1- and 2-byte fields, ten bytes in all,
/// and both must change together.
/// </summary>
public class p_tb_killer : ProtoBase
{
	public int killer_id;
	public byte damage;
	public short gun_id;
	public byte multi_kill;
	public short constant_kill;

	public p_tb_killer()
	{ 
		
	}
	
	public override void read(ByteArray kByte)
	{
		killer_id = kByte.ReadInt32();
		damage = kByte.Readbyte();
		gun_id = kByte.Readshort();
		multi_kill = kByte.Readbyte();
		constant_kill = kByte.Readshort();
	}
	
	public override void write(ByteArray kByte)
	{
		kByte.WriteInt32(killer_id);
		kByte.Writebyte(damage);
		kByte.Writeshort(gun_id);
		kByte.Writebyte(multi_kill);
		kByte.Writeshort(constant_kill);
	}
}

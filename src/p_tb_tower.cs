/// <summary>
/// Tower record that reads and writes tower_id, camp, hp, x and y in one fixed order, using 1-, 1-,
/// 2-, 4- and 4-byte fields for twelve bytes; read and write must stay in step.
/// </summary>
public class p_tb_tower : ProtoBase
{
	public byte tower_id;
	public byte camp;
	public short hp;
	public int x;
	public int y;

	public p_tb_tower()
	{ 
		
	}
	
	public override void read(ByteArray kByte)
	{
		tower_id = kByte.Readbyte();
		camp = kByte.Readbyte();
		hp = kByte.Readshort();
		x = kByte.ReadInt32();
		y = kByte.ReadInt32();
	}
	
	public override void write(ByteArray kByte)
	{
		kByte.Writebyte(tower_id);
		kByte.Writebyte(camp);
		kByte.Writeshort(hp);
		kByte.WriteInt32(x);
		kByte.WriteInt32(y);
	}
}

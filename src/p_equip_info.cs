
/// <summary>
/// Two 16-bit values, id then num, read and written in matching order.
/// </summary>
public class p_equip_info : ProtoBase
{
	public short id;
	public short num;

	public p_equip_info(){ }

	public override void read(ByteArray kByte)
	{
		id = kByte.Readshort();
		num = kByte.Readshort();
	}

	public override void write(ByteArray kByte)
	{
		kByte.Writeshort(id);
		kByte.Writeshort(num);
	}
}

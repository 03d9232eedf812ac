
/// <summary>
/// Key/value record serialized as one byte and then a string; read and write keep the same field
/// order.
/// </summary>
public class p_client_info : ProtoBase
{
	public byte key;
	public string value;

	public p_client_info(){ }

	public override void read(ByteArray kByte)
	{
		key = kByte.Readbyte();
		value = kByte.Readstring();
	}

	public override void write(ByteArray kByte)
	{
		kByte.Writebyte(key);
		kByte.Writestring(value);
	}
}

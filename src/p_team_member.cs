/// <summary>
/// Team member record serialized as role_id, then nickname, gamename and icon as strings, then lv
/// as a short; read and write follow this same order, so field order changes must update both.
/// </summary>
public class p_team_member : ProtoBase
{
	public int role_id;
	public string nickname;
	public string gamename;
	public string icon;
	public short lv;

	public p_team_member()
	{ 
		
	}
	
	public override void read(ByteArray kByte)
	{
		role_id = kByte.ReadInt32();
		nickname = kByte.Readstring();
		gamename = kByte.Readstring();
		icon = kByte.Readstring();
		lv = kByte.Readshort();
	}
	
	public override void write(ByteArray kByte)
	{
		kByte.WriteInt32(role_id);
		kByte.Writestring(nickname);
		kByte.Writestring(gamename);
		kByte.Writestring(icon);
		kByte.Writeshort(lv);
	}
}

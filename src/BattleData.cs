/// <summary>
/// Holds ids and names for the killer and dead sides, plus a gunId.
/// </summary>
public class BattleData{
	public int killerid;
	public string killerName;

	public int deadId;
	public string deadName;

	public int gunId;
}

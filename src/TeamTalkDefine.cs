/// <summary>
/// Three cooldown values and a start tip string for team talk.
/// </summary>
public class TeamTalkDefine
{
	public static float teamTalkCd = 4f;
	public static float firstCd    = 3f;
	public static float secondCd   = 0.5f;

	public static string startTips = "摧毁敌方基地";
}

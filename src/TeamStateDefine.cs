/// <summary>
/// The local player's team state, as TeamModel.GetMyTeamState returns it.
/// </summary>
public class TeamStateDefine {
    public const int NotTeamState = 0;
    public const int HasTeamChief = 1;
    public const int WaitState = 2;
}

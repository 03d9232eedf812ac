/// <summary>
/// TeamView pages: 1 my team, 2 find teammates.
/// </summary>
public enum TeamPanelEnum {
    MyTeam = 1,
    TeamFind = 2
}

/// <summary>
/// Holds one team view time value, 1, as a static float.
/// </summary>
public class TeamTimeDefine
{
    public static float teamViewTime = 1f;
}

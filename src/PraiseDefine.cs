/// <summary>
/// Display labels for four praise categories, plus one scroll speed value.
/// </summary>
public class PraiseDefine
{
    public static string killType = "消灭数";
    public static string damageType = "伤害量";
    public static string constType = "连续消灭";
    public static string multiType = "最强战绩";

    public static float _scrolSpeed = 4000;
}

/// <summary>
/// Tower tuning values: max HP 1000, a 12 by 6 search extent, and two timers.
/// </summary>
public class TownDefine
{
    public static float attackColorCd = 1.0f;

    public static int towerMaxHp = 1000;
    public static float towerSearchX = 12.0f;
    public static float towerSearchY = 6.0f;

    public static float boomTime = 3;
}

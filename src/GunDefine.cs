/*
 * Weapon category codes 1 to 4, a second set of type codes 3 to 5, the search cone and its timing,
 * and three button names tied to weapon ids.
 */
using UnityEngine;

public class GunDefine {
    /// <summary>
    /// Four codes share one declaration; powerType and constType below reuse the numbers 3 and 4,
    /// but in a separate set.
    /// </summary>
    public static int blade = 1, littleGun = 2, bigGun = 3,itemGun = 4;
    public static float lockTimeCd = 0.43f;
    public static int powerType = 3;
    public static int constType = 4;
    public static int targetType = 5;
   
    public static float searchAngle = 90;
    public static float searchAngleSpeed = 1.5f;
    public static float searchCd = 0.2f;
    public static float searchDis = 12f;
	public static string Name1101 = "but_gun";
    public static string Name1201 = "but_knife";
    public static string Name1301 = "but_hammer";
}

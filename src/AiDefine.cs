/*
 * Tuning values for the computer-controlled players: timing intervals for their checks, distances
 * for moving, attacking, picking up items and searching, and limits on their level and number.
 * Every field is static and not readonly, so a value changed at run time is seen by every reader.
 */
using UnityEngine;

public class AiDefine {
    public static float attackCdTime = 0.5f;
    public static float moveCdTime = 1f;
    public static float checkBloodCdTime = 1f;
    public static float checkRunCdTime = 1f;
    public static float checkGunNumTime = 1f;
    public static float checkHitItemTime = 1f;
    public static float checkUseItemTime = 1f;
    public static float checkforceTime = 3;
    public static float checkcliderTime = 0.1f;
    public static float moveMinDistance = 4f;
    public static float attckMinDistance = 2f;
    public static float itemMinDistance = 0.2f;
    public static float searchLeth = 15;
    public static float searchCharaLeth = 15f;
    public static float searchItemLeth = 15f;
    public static float attackDistance = 15f;
    /// <summary>
    /// stateCdTime has no initializer, so it starts at 0 until some code assigns it.
    /// </summary>
    public static float stateCdTime;
    public static string AiName = "陪练机器人";
    /// <summary>
    /// Levels start at 2 and are capped by maxAiLevel at 10.
    /// </summary>
    public static int startAiLevel = 2;
    public static int maxAiLevel = 10;
    public static int maxAiNum = 7;

    //搜索时候，两个ai之间距离镜头范围在searchBtweenDis才去箭头
    public static float searchBtweenDis = 5;

    public static float useItemDis = 5;
    //有配置才继续
    public static float searchTowerPercent = 100;

    //hatred cd
    public static float hatredCd = 10;

    //gun dis
    public static float gunDis = 4;
    public static float dao = 2;
    public static float chui = 2;

    public static float useShiledCd = 0.2f;

	public static float actioveRangeX = 14f;

}

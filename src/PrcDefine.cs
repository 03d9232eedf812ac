/*
 * Practice-mode timers and caps: creation intervals for items and AI, a cap of 20 on floating
 * items, spawn point timing with 8 positions, a kill interval and a cap of 9 team AI.
 */
using UnityEngine;

public class PrcDefine {
    // ai创建计时器时间
    public static float itemCreateTime = 5f;
    public static float aiCreateTime = 3f;
    public static int itemFlySinMaxNum = 20;

    public static float bornPosTime = 5;
    public static float bornPosMaxId = 8;

    public static float killCdTime = 5;

    public static int maxTeamAi = 9;
}

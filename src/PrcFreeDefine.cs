/*
 * Practice weapon id 1101, respawn offsets in X and Y, and a rebirth count of 2.
 */
using UnityEngine;

public class PrcFreeDefine
{
    public static int firstPrcGun = 1101;
    //重生位置
    public static float posxDisX = 5, posxDisY = 3;

    public static int rebornNum = 2;
}

/*
 * Use-mode codes 1 to 3, plus minRecSpeed 100 and recoverAllTime 0.5.
 */
using UnityEngine;

public class MpDefine
{
    public static int useOnce = 1;
    public static int useContinue = 2;
    public static int usemoment = 3;

    public static int minRecSpeed = 100;

    public static float recoverAllTime = 0.5f;
}

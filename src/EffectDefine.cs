/*
 * Codes 1 to 4 for how an effect moves: toward a target, to a point, or along a jump or straight
 * path.
 */
using UnityEngine;

public class EffectDefine {
    public static int moveToTarget = 1;
    public static int moveToPos = 2;
    public static int moveCliderJump = 3;
    public static int moveCliderLine = 4;
}

/*
 * Seat codes 1 to 4 and two move-type codes, all mutable static ints.
 */
using UnityEngine;

public class SpeSkillDefine
{
    public static int seat1 = 1;
    public static int seat2 = 2;
    public static int seat3 = 3;
    public static int seat4 = 4;

    public static int moveTypeShunyi = 1;
    public static int moveTypeSpeed = 2;
}

/*
 * Integer codes for action states, held as mutable static ints numbered 1 to 8 with no repeated
 * value.
 */
using UnityEngine;

public class ActionType
{
    public static int idle = 1;
    public static int run = 2;
    public static int up = 3;
    public static int down = 4;
    public static int die = 5;
    public static int yun = 6;
    public static int brkShield = 7;
    public static int attacked = 8;
}

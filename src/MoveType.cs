/*
 * Movement codes 1 to 7 and 10; range has no initializer, so it is 0.
 */
using UnityEngine;

public class MoveType {
    public static int line = 1;
    public static int circle = 2;
    public static int rayLine = 3;
    public static int pos = 4;
    public static int target = 5;
    public static int jump = 6;
    public static int boomcar = 7;
    public static int range;
    public static int shield = 10;
}

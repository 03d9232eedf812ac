/*
 * Vertical motion codes 0, 1, 2, 7 and 9; the set has gaps.
 */
using UnityEngine;

public class UpDownType {
    public static int stop=0;
    public static int down=1;
    public static int up=2;
    public static int posXY=7;
    public static int upBreak=9;
}

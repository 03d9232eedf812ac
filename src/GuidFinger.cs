/*
 * Motion modes 1 to 5 for a guide finger, with move and scale speeds, a count of 1 and a minimum
 * scale of 0.5.
 */
using UnityEngine;

public class GuidFinger {
    public static int horiState = 1;
    public static int verState = 2;
    public static int circleState = 3;
    public static int scaleState = 4;
    public static int scaleBigState = 5;
    public static float speed = 0.5f;
    public static float scaleSpeed = 0.8f;
    public static int _allNum = 1;
    public static float scaleMin = 0.5f;
}

/*
 * Settings for a flying blood display in three stages, 1 to 3, each lasting 0.2. They include
 * scales, a random spread of 30, and separate timings and scales for additions.
 */
using UnityEngine;

public class flyBloodDefine {
    public static float bloodFlyDis = 25;
    public static int firstState = 1;
    public static float firstTime = 0.2f, firstScale = 0.2f;
    /// <summary>
    /// startScale has no initializer, so it starts at 0.
    /// </summary>
    public static float startScale;

    public static int secondState = 2;
    public static float secondTime = 0.2f;
    public static int thirdState = 3;

    public static float thirdTime = 0.2f;

    public static float randomBlood = 30;

    public static float addFirestTime = 0.5f, addFirstScale = 0.5f;

    /// <summary>
    /// secondheight and secondHideTime are ints, while the times around them are floats.
    /// </summary>
    public static int secondheight = 1;
    public static int secondHideTime = 1;
    public static float addSecondTime = 2f;  

    public static float addFlyScale = 0.8f;
}

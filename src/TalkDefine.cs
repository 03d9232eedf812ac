/*
 * Durations of two dialogue stages: 2, then 0.5.
 */
using UnityEngine;

public class TalkDefine {
    public static float firstStateTime = 2;
    public static float secondStateTime = 0.5f;
}

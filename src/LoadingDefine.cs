/*
 * A load code of 1 and a delay of 3.
 */
using UnityEngine;

public class LoadingDefine {
    public static int loadRes = 1;
    public static float delayTime = 3f;

}

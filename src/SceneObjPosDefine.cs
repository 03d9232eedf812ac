/*
 * Position offsets for each object kind, from -0.2 for effects up to 2 for platforms; chara is 0.
 */
using UnityEngine;

public class SceneObjPosDefine {
    public static float effect = -0.2f, isMy = -0.1f, item = 0.1f, plat = 2f, tower = 0.2f, chara = 0;
}

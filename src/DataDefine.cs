/*
 * One distance value for weapon type, set to 1.5.
 */
using UnityEngine;

public class DataDefine {
    public static float GunTypeDis = 1.5f;
}

/*
 * Delays after a death: 5 for characters and 1 for monsters.
 */
using UnityEngine;

public class ConfigDefine {
    public static float deadCd = 5f;
    public static float monsterDeadCd = 1f;
}

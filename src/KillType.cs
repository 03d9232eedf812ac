/*
 * Codes 1 to 4 for the kinds of kill.
 */
using UnityEngine;

public class KillType {
    public static int player_kill = 1;
    public static int multi_kill = 2;
    public static int constant_kill = 3;
    public static int deadKill = 4;
}

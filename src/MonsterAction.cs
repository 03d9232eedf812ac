/*
 * Static string names for monster actions; each value is identical to its field name.
 */
using UnityEngine;

public class MonsterAction
{
    public static string idle = "idle";
    public static string shouji = "shouji";
    public static string die = "die";
    public static string jump = "jump";
    public static string angry_idle = "angry_idle";
    public static string animation = "animation";
}

/*
 * One cooldown of 2 after being hurt.
 */
using UnityEngine;

public class Hurt {
    public static float cdTime = 2;
}

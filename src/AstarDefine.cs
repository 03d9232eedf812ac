/*
 * Mutable static tuning values: two float distances set to 1 and a tick count of 10.
 */
using UnityEngine;

public class AstarDefine
{
    public static float disX=1;
    public static float disY=1;

    public static int tickNum = 10;
}

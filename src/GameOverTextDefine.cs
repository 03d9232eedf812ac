/*
 * Static settings for a game over text: start scale and position, a time, two scale-direction
 * codes (1 and 2), and a default speed and scale.
 */
using UnityEngine;

public class GameOverTextDefine
{
    public static Vector3 startScale = new Vector3(1, 1, 1);
    public static Vector3 startposition = new Vector3(55, 322, 0);
    public static float vicTime = 10;


    public static int bigToSmall = 1;
    public static int smallToBig = 2;
    public static Vector3 vicScale = new Vector3(1, 1, 1);

    public static float defalSpeed = 0.5f;
    public static Vector3 defalScale = new Vector3(1f, 1f, 1f);
}

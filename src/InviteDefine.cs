/*
 * Pairs each of four invite states with an int code from 1 to 4 and a Vector3 RGB color; refuse is
 * red, rev green, wait and send white.
 */
using UnityEngine;

public class InviteDefine
{
    public static int waitType = 1;
    public static Vector3 waitColor = new Vector3(1, 1, 1);
    public static int refuseType = 2;
    public static Vector3 refuseColor = new Vector3(1, 0, 0);
    public static int revType = 3;
    public static Vector3 revColor = new Vector3(0, 1, 0);

    public static int sendType = 4;
    public static Vector3 sendColor = new Vector3(1, 1, 1);
}

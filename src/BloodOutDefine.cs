/*
 * Static width and color settings for health bars and name labels, with role and tower variants,
 * plus two layer numbers.
 */
using UnityEngine;

public class BloodOutDefine
{
    public static float roleBloodWidth = 60;
    public static float towerBloodWidth = 60;

    #region 颜色定义
    /// <summary>
    /// Colors are Vector3 RGB triples in the 0 to 1 range; entries written as n/255 convert byte
    /// values, so 255f/255 gives 1 and 0f/255 gives 0.
    /// </summary>
    public static Vector3 myColor = new Vector3(1f, 0.686f, 0);
    public static Vector3 myTeamColor = new Vector3(0f / 255, 255f / 255, 255f / 255);
    public static Vector3 direnColor = new Vector3(0.863f, 0f, 0f);

    public static Vector3 myNameColor = new Vector3(1, 1, 1);
    public static Vector3 myTeamNameColor = new Vector3(178f / 255, 244f / 255, 43f / 255);
    public static Vector3 direnNameColor = new Vector3(1, 1, 1);

    public static Vector3 myTeamTowerColor = new Vector3(0f / 255, 255f / 255, 255f / 255);
    public static Vector3 direnTowerColor = new Vector3(1f, 0.2f, 0.05f);

    public static Vector3 blueColor = new Vector3(88f / 255, 214f / 255, 1f);
    #endregion

    #region 层级Layer
    public static int roleLayer = 100;
    public static int towerLayer = 1;
    #endregion
}

/*
 * Static RGB colours stored as Vector3 triples, each component between 0 and 1.
 */
using UnityEngine;

public class DiffColor
{
    public static Vector3 myColor = new Vector3(1.0f, 1.0f, 0);

    public static Vector3 myTeamColor = new Vector3(0, 1.0f, 1.0f);

    public static Vector3 direnColor = new Vector3(1.0f, 0.25f, 0.05f);

    /// <summary>
    /// Same value as myTeamColor, but a separate field that can be changed alone.
    /// </summary>
    public static Vector3 myPlatColor = new Vector3(0, 1.0f, 1.0f);

    public static Vector3 direnPlatColor = new Vector3(1.0f, 0.4f, 0.4f);

    public static Vector3 myArrow = new Vector3(0.2f, 0.7f, 1.0f);

    public static Vector3 direnArrow = new Vector3(1.0f, 0.2f, 0.2f);
}

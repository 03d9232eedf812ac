/*
 * Holds gameName, a mutable static string whose default is "myname".
 */
using UnityEngine;

public class Player_prefs
{
    public static string gameName = "myname";
}

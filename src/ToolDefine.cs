/*
 * Two mutable static flags: isInGame starts true, testPause starts false.
 */
using UnityEngine;

public class ToolDefine
{

    public static bool isInGame = true;

    public static bool testPause = false;
}

/*
 * now is a mutable static set initially to end (2); start and end are its constants.
 */
using UnityEngine;

public class GameStatus
{
    public static int now = 2;

    public const int start = 1;
    public const int end = 2;

}

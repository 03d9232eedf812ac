/*
 * myModel is mutable and starts as "player2", the same string as p2.
 */
using UnityEngine;

public class PlayerModel
{
    public static string myModel = "player2";

    public const string p1 = "player1";
    public const string p2 = "player2";
}

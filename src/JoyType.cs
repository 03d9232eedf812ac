/*
 * A key string and two control-mode values; these are const, so code that uses them has the values
 * compiled in.
 */
using UnityEngine;

public class JoyType {
    public const string Joy = "msj_JoyType";
    public const int round = 0;
    public const int btn = 1;
}

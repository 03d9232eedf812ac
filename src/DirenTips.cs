/*
 * One scale factor of 3, held in a static field that any code can change.
 */
using UnityEngine;

public class DirenTips
{
    public static float scale = 3;
}

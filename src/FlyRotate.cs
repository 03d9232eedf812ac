/*
 * Direction codes 1 to 4, in the order up, down, left, right.
 */
using UnityEngine;

public class FlyRotate {
    public static int up=1;
    public static int down=2;
    public static int left = 3;
    public static int right=4;
}

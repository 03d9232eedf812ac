/*
 * Movement and search ranges. moveMinX, leftSliderPos, rightSliderPos and minx have no
 * initializer, so they hold 0 until some code assigns them, and the left/right split on minx uses
 * 0 until then.
 */
using UnityEngine;

public class MoveBetween {
    public static float movex = 60;
    public static float movey = 10;
    public static float moveRedc = 2;
    public static float moveMaxy = 35;
    //移动位置
    public static float moveMinX;
    //搜索范围
    public static float searchX = 10;
    public static float searchY = 6;
    public static float leftSliderPos;
    public static float rightSliderPos;
    //机关最大值，高于minx属于右边，低于minx属于左边
    public static float minx;
    public static float maxx = 170;
    public static float maxy = 90;

}

/*
 * Integer codes for the states of the computer-controlled players; the values 1 to 13 are each
 * used exactly once.
 */
using UnityEngine;

public class AiState {
    //搜索
    public static int search = 1;
    //攻击
    public static int moveToChara = 2;
    //获取
    public static int moveToItem = 3;
    //攻击机关
    public static int moveToTower = 4;
    //补血
    public static int moveToBlood = 5;
    //呲溜
    public static int moveRunOut = 6;
    //补枪
    public static int moveGunNum = 7;

    public static int moveHitItem = 8;
    //使用道具
    public static int useItem = 9;
    public static int forceSearch = 10;
    /// <summary>
    /// cliderTime is 13 while run and attack below are 11 and 12, so the codes do not follow
    /// declaration order.
    /// </summary>
    public static int cliderTime = 13;
    //移动到终点
    public static int run = 11;
    //攻击敌人
    public static int attack = 12;
}

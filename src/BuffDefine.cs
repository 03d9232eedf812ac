/*
 * Integer codes for buff types, from 1 to 6 with one code each.
 */
using UnityEngine;

public class BuffDefine {
    //无敌
    public static int wudiType = 1;
    //+血
    public static int getBlood = 2;
    //-血
    public static int reduceBlood = 3;
    public static int yunxuan = 4;
    //减速
    public static int reduceSpeed = 5;
    //冰冻，下降速度
    public static int icecontrol = 6;
}

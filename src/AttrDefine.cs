/*
 * Integer ids for character attributes, numbered 1 to 7 in declaration order.
 */
using UnityEngine;

public class AttrDefine {
	//属性系统
	public static int blood=1;
	public static int speed=2;
	public static int iceControl=3;
	public static int yunxuan=4;
    public static int speSkill = 5;
    public static int lv = 6;
    public static int mp = 7;
}

/*
 * String names for five buttons: left, right, down, and the two lower diagonals.
 */
using UnityEngine;

public class BtnDefine
{
	public static string left = "aBtn1";
	public static string right = "aBtn2";
	public static string down = "aBtn3";
	public static string down_l = "aBtn4";
	public static string down_r = "aBtn5";
}

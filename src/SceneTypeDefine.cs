/*
 * Scene type codes; practice has no initializer, so it is 0.
 */
using UnityEngine;

public class SceneTypeDefine {
	public static int freedom=1;
	public static int frePrc=2;
	public static int practice;
	public static int guid=10;
	public static int personal=101;
	public static int team=102;
}

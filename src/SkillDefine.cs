/*
 * Cooldown type codes 101 and 102, and skill type codes 1001 and 1002.
 */
using UnityEngine;

public class SkillDefine {
    public static int cdTypeOver = 101;
    public static int cdTypeSave = 102;
	
	public static int typeShoot = 1001;
	public static int typeSelf = 1002;
}

/*
 * Keyboard bindings for movement, attack, pickup, jump, two skills, equipment change and a break
 * action.
 */
using UnityEngine;

public class KeyDefine {
	/// <summary>
	/// Up is bound to Q and jump to W, so W is not the up key here.
	/// </summary>
	public static KeyCode up = KeyCode.Q;
	public static KeyCode down = KeyCode.S;
	public static KeyCode left = KeyCode.A;
	public static KeyCode right = KeyCode.D;
	/// <summary>
	/// nullCode is bound to F9.
	/// </summary>
	public static KeyCode nullCode = KeyCode.F9;
	public static KeyCode normalAttack = KeyCode.J;
	public static KeyCode getGoods = KeyCode.I;
	public static KeyCode jump = KeyCode.W;
	public static KeyCode skill1 = KeyCode.B;
	public static KeyCode skill2 = KeyCode.K;
	public static KeyCode changeEquip = KeyCode.E;
	public static KeyCode breakCode = KeyCode.L;

}

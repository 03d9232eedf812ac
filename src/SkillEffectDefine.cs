/*
 * Timings, lengths and sizes for skill effects and bullets.
 */
using UnityEngine;

public class SkillEffectDefine {
	
	public static float isAttackCd = 0.1f;
	public static float rangeAttackCd = 0.2f;
	/// <summary>
	/// effectYSpeed has no initializer, so it starts at 0.
	/// </summary>
	public static float effectYSpeed;
	public static float gunRayLength = 1.5f;
	public static float overBoxWidth = 0.5f;
	public static float bulletRotate = 10;
	public static float effectDelayTime = 0.28f;
	public static float baqiangTime = 0.5f;
	public static float baqiangSpeed = 1.67f;
	public static float moveDelayTime = 0.3f;
}

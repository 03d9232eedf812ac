/*
 * Timing and scale values for kill announcements, a hatred cooldown of 5 that differs from the 10
 * in AiDefine, and a kill count cap of 21.
 */
using UnityEngine;

public class KillDefine {
	public static float killDesAllTime=0.8f;
	public static float killDesChaTime=0.5f;
	public static float killEndScale=0.3f;
	public static float killScaleTime=0.05f;
	public static float killEndPercent=500;
	public static float deadDescCd=0.5f;
	public static float hatredCd=5;
	public static int maxKillNum=21;
}

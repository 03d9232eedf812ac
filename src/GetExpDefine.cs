/*
 * Timing and distance values for a scrolling experience display, plus two effect ids and an effect
 * duration of 1.
 */
using UnityEngine;

public class GetExpDefine {
	public static float scorlDis=320f;
	public static float scorlMoveAddDis=900;
	public static float _scrolSpeed=2000;
	public static float _scrolStayTime=1;
	public static float _scrolBtweenTime=0.3f;
	/// <summary>
	/// _maxIdx holds a count of 3 but is declared as a float.
	/// </summary>
	public static float _maxIdx=3;
	public static float expAlLTime=3;

    public static int effectFirestId = 10050;
    public static int effectXunHuanId = 10051;
    public static float effectTime = 1f;
}

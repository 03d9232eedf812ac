/*
 * Platform data: start and target points for sample moving platforms, type codes for platform
 * kinds, piece ids, contact timers, and state and position codes.
 */
using UnityEngine;

public class PlatDefine {
    /// <summary>
    /// The X pair shares y 9.6 and spans x 10 to 30; the Y pair below shares x 20 and spans y 5 to
    /// 20.
    /// </summary>
    public static Vector3 firstXStartPos = new Vector3(10, 9.6f, 0);
    public static Vector3 targetXStartPos = new Vector3(30, 9.6f, 0);

    public static Vector3 firstYStartPos = new Vector3(20, 5, 0);
    public static Vector3 targetYStartPos = new Vector3(20, 20, 0);

    public static Vector3 firstJumpStartPos = new Vector3(15, 0.25f, 0);

	/// <summary>
	/// Platform type codes run from 1 to 17 with one code each, including spawn points, the two
	/// towers, items and the two search zones.
	/// </summary>
	public static int sliderType=1;
	public static float sliderDisY = 1;
	public static float sliderDisZ = 0.001f;
	public static int leftWall=2;
	public static int rightWall=3;
	public static int moveXType=4;
	public static int moveYType=5;
	public static int jumpType=6;
	public static int portalType = 7;
	public static int iceType = 8;
	public static int mudType = 9;
	public static int btnDoorType = 10;
	public static int btnType = 11;
	public static int bornPos = 12;
    public static int blueTowerType = 13;
    public static int redTowerType = 14;
    public static int itemType = 15;
    public static int blueSearchType = 16;
    public static int redSearchType = 17;

	/// <summary>
	/// Piece ids 104 to 108: arrows are 104 and 105, and normal left, center and right are 106 to
	/// 108.
	/// </summary>
	public static int normalLeft = 106;
	public static int normalCenter = 107;
	public static int normalRight = 108;
	public static int arrowLeft = 104;
	public static int arrowRight = 105;

    public static float judgecliderCd = 2;
    public static float jumpcliderCd = 0.3f;

    /// <summary>
    /// Several sets reuse 1 and 2 (start/end, move start/target, clider move/patrol), so a code
    /// only has meaning within its own set.
    /// </summary>
    public static int startState = 1;
    public static int endState = 2;

    public static int moveStartState = 1;
    public static int moveTargetState = 2;
    public static int cliderMove = 1;
    public static int cliderpartol = 2;

    public static int cliderBtn = 3;

    /// <summary>
    /// posType1 to posType6 each equal their suffix.
    /// </summary>
    public static int posType1 = 1;
    public static int posType2 = 2;
    public static int posType3 = 3;
    public static int posType4 = 4;
    public static int posType5 = 5;
    public static int posType6 = 6;

}

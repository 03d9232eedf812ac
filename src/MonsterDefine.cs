/*
 * Monster ids, the first spawn point at (20, 5, 0), state codes 1 to 3 and timing for hatred
 * reduction.
 */
using UnityEngine;

public class MonsterDefine {
	public static int styAttMon = 1;
	public static int firstMonsterId = 1001;
	public static Vector3 firstAi=new Vector3(20,5,0);
	public static int secondMonsterId = 1002;
    //怪物ai状态
    public static int idleState = 1;
    //搜索
    public static int searchState = 2;
    //锁定攻击
    public static int attackState = 3;
	public static float hatreReducdCd=1;
    public static float hatreStartReducdCd = 1;

}

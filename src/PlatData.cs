using UnityEngine;

/// <summary>
/// 平台数据: config row, prefab abres/prefab/plat&lt;platId&gt;, the two ends of its path and its
/// open and moving state.
/// </summary>
public class PlatData : BaseData
{
	public int platId;
	public PlatVo platVo;
	public Vector3 birthPos;
	public Vector3 destinaPos;
	//传送阵、按钮门另一半的key
	public int partolId;
	public bool isOpen = true;
	public bool isMoving;
	//移动平台先往destinaPos走
	public int moveState = PlatDefine.startState;

	public PlatData(int platId)
	{
		this.platId = platId;
		platVo = PlatModel.instance().GetVo(platId + "");
		url = UrlConst.getPrefabUrl("plat" + platId);
	}

	//移动时的z取起点的
	public Vector3 startPos
	{
		get { return birthPos; }
	}
}

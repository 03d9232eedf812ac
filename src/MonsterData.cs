using System.Collections.Generic;

/// <summary>
/// A monster's config row and hatred state (MonsterCtrs): hatred per attacker id, the accept
/// window and the decay timers.
/// </summary>
public class MonsterData
{
	public MonsterdefVo monsterVo;
	public int state = MonsterDefine.idleState;
	public int hatredId;
	public int hatred;
	public Dictionary<int, int> hatredList = new Dictionary<int, int>();
	//受伤时是否记仇恨，开局就记
	public bool hatreAccept = true;
	public bool startAcceptTime;
	public float hatreAcceptTime;
	public bool hatreReduce;
	public float hatreReduceTime;
	public float hatreStartReduTime;

	public MonsterData(int type)
	{
		monsterVo = MonsterdefModel.instance().GetVo(type + "");
	}
}

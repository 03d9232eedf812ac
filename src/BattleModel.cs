/*
 * Keeps a kill feed. RefreBatByID looks up the killer and victim by ID, records their names and
 * the gun used, and keeps only the five newest entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleModel : Singleton<BattleModel>
{
	public List<BattleData> battleDataList;

	public BattleModel()
	{
		battleDataList = new List<BattleData>();
	}

	public void ResetBat()
	{
		battleDataList.Clear();
	}

	public void RefreBatByID(int deadId,int killerId,int gunId)
	{
		BaseChara killer = SceneMgr.GetInstance().GetObj(SceneObjDefine.charaDefine, killerId) as BaseChara;
		BaseChara dead = SceneMgr.GetInstance().GetObj(SceneObjDefine.charaDefine, deadId) as BaseChara;

		// Nothing is recorded if either character or its data is missing.
		if(killer == null || dead == null)
		{
			return;
		}
		if(killer.charaData == null || dead.charaData == null){
			return;
		}

		BattleData bat = new BattleData();
		bat.killerid = killerId;
		bat.killerName = killer.charaData.name;
		bat.deadId = deadId;
		bat.deadName = dead.charaData.name;

		bat.gunId = gunId;

		battleDataList.Add(bat);
		// Adding a sixth entry drops the oldest.
		if(battleDataList.Count > 5){
			battleDataList.RemoveAt(0);
		}
	}

	public void RefreshBattle(BattleData battleData)
	{
	}
}

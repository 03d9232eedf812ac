/*
 * Runtime state of one skill effect, plus a per-target log that IsHasAttack checks and
 * UpdateAttackInfo ages out after tempEffect.damageInterval.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillEffData{
	public int effectKey;
	public int effectId;
	public float effectAngle;
	public float effectSpeed;
	public float effectYSpeed;
	public float effectAllTime;
	public float lastTime;
	public int sparkKey;
	public int playerId;
	public int movetype;
	public int attack;
	public bool isAddPower;
	public bool isPower;

	public float scale;

	public int skillId;
	public int hitEffectId;
	public int powerPercent;
	public int targetId;
	public GameObject effectObj;
	public GameObject parentObj;
	public bool isAttack;
	public float isAttackLastTime;
	public float isAttackCd;
	public SkillTempEffect tempEffect;//技能模版信息，避免一次次读

	public List<AttackInfo> attackList;
	public float bulletScale=1f;
	public SkillEffData(){
		scale=1.0f;
		attackList=new List<AttackInfo>();
	}
	/// <summary>
	/// Checks and records in one step. It returns true if the object is already logged; otherwise
	/// it logs the object with age 0 and returns false. So only the first call for a target in each
	/// interval returns false.
	/// </summary>
	public bool IsHasAttack(GameObject getobj){
		for(var i=0;i<attackList.Count;i++){
			if(attackList[i].gameObj==getobj){
				return true;
			}
		}
		AttackInfo newAttack=new AttackInfo();
		newAttack.lastTime=0.0f;
		newAttack.gameObj=getobj;
		attackList.Add(newAttack);
		return false;
	}
	public void UpdateAttackInfo(float dt){
		// Iterates backwards so that RemoveAt does not skip entries. tempEffect must be set before
		// this runs.
		for(var i=attackList.Count-1;i>=0;i--){
			attackList[i].lastTime+=dt;
			if(attackList[i].lastTime>tempEffect.damageInterval){
				attackList.RemoveAt(i);
			}
		}
	}
}
/// <summary>
/// One logged target and the seconds since it was logged.
/// </summary>
public class AttackInfo{
	public GameObject gameObj;
	public float lastTime;
}

/*
 * Per-character AI state: timers, current target, jump cooldowns, and a hatred list of characters
 * that recently provoked it. The constructor and RefreshLv load the tuning record for an AI level
 * and reroll the jump cooldowns from it. Update ages the hatred entries and the shield timer each
 * frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class AiData 
{
    public int state;
	public float stateCdTime; // 状态倒计时
	public float stateLastTime;
	public bool isInState; // 在goal的路线上
	public bool isLockState; // 锁定当前状态，保证执行重要的goal结束

	public int moveState; // 移动状态

    public BaseObj targetObj; // 攻击目标的索引
	public Vector2 targetPos; // 攻击目标的位置
    public int battleState; // 不同级别的战斗状态
    public BaseObj attackObj; // 攻击障碍物的索引

	public float forceTime;
    public float cliderTime;

	public float useItemTime;
	public float hitItemTime;
	public float gunNumTime;

	public float runOutTime;
	public float bloodChangeTime;
	public float charaMoveTime;
	public float towerMoveTime;
	public float itemMoveTime;
	public float searchMoveTime;
	public float jumpCdTime;
	public float jumpLastTime;
	public float jumpTwoCdTime;
	public float jumpTwoLastTime;
	public float attackLastTime;

	public AicontrolVo aicontrolVo;

	private int routeFlag;
	public AirouteVo routeVo;

	public bool isUseSkill1;
	public int useShiledKillId;
	public bool useShiledStart;
	public float useShiledLastTime;

	public bool isInActiveRange;

    public AiData(int level)
    {
        
        stateLastTime = 0;
		attackLastTime = 0;
		stateCdTime = AiDefine.stateCdTime;
		forceTime = 0;
		cliderTime = 0;
		useItemTime = 0;
		hitItemTime = 0;
		gunNumTime = 0;
		runOutTime = 0;
		bloodChangeTime = 0;
		charaMoveTime = 0;
		towerMoveTime = 0;
		itemMoveTime = 0;
		searchMoveTime = 0;
		
		// The level number is turned into a string key for the config lookup.
		aicontrolVo = AicontrolModel.instance().GetVo(level+"");

		ResetJumpCd();
		ResetTwoJumpCd();
    }

	public void RefreshRoute(int getflag)
	{
		routeFlag = getflag;
		// A flag of zero or less is recorded, but the previous routeVo is kept.
		if(getflag <= 0){
			return;
		}
		routeVo = AirouteModel.instance().GetVo(routeFlag+"");

	}
	public void RefreshLv(int lv)
	{
		aicontrolVo = AicontrolModel.instance().GetVo(lv+"");
		ResetJumpCd();
		ResetTwoJumpCd();
	}

	public void ResetJumpCd()
	{
		jumpLastTime = 0;
		// jump_cd is divided by GmDefine.configPercent, and the cooldown is drawn at random
		// between 0 and that value.
		float configFloat = aicontrolVo.jump_cd/GmDefine.configPercent;
		jumpCdTime = UnityEngine.Random.Range(0,configFloat);
	}

	public void ResetTwoJumpCd(){
		jumpTwoLastTime = 0;
		jumpTwoCdTime = 0.4f;
	}

	public void ResetTargetObj()
	{
		targetObj = null;
		attackObj = null;
	}

	public List<HatredData> hatredList = new List<HatredData>();
	public List<float> disPos = new List<float>();
	public void Update(float dt)
	{
		UpdateHatred(dt);
	}

	public void AddHatred(int charaId)
	{
		// Each call appends a new entry, even for a character already listed.
		BaseChara chara = SceneMgr.GetInstance().GetObj(SceneObjDefine.charaDefine, charaId) as BaseChara;
		HatredData hatred = new HatredData();
		hatred.chara = chara;
		hatred.lastTime = 0;

		hatredList.Add(hatred);
	}

	private void UpdateHatred(float dt)
	{
		// Iterates backwards so RemoveAt skips nothing. An entry is dropped when its character is
		// null or its age exceeds AiDefine.hatredCd.
		for (int i=hatredList.Count-1; i>=0; i--) {
			hatredList[i].lastTime += dt;
			if(hatredList[i].chara == null)
			{
				hatredList.RemoveAt(i);
			}else if(hatredList[i].lastTime > AiDefine.hatredCd)
			{
				hatredList.RemoveAt(i);
			}
		}
		useShiledLastTime += dt;
	}
}

/*
 * Stats and status flags for one character. The level sets max hp and max mp from the role config.
 * Each frozen_* group pairs a flag with its elapsed time and duration. blueRecover follows costNum
 * gradually: assigning CostNum sets the direction and rate, and Update advances it each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharaData : BaseData
{
    public string name;
    public int charaType;
    public int roleId;
    public int zhenying;
    public int job;
    public int type2;
    public int lv = 1;
    public int experience;
    public int aiLv;

    public RoleVo roleVo;
    public int attack;
    public int attackCro;
    public int magic;
    public int magicCro;
    public int defence;
    public int resistance;
    public int attackSpe;
    public int magicCold;

    public int boomNum;
    public int boomPer;

    public int runsh;

	public float moveSpeed;
    public int reduceSpeed;
	
	public int hp;
    public int maxHp;


    public int skillCostType;
	public int costNum;
    public int costMaxNum;

    public bool iceControl;
    public bool yunxuan;
    public int kill;
    public int hit;

    /// 无敌状态
    public bool isWudi;

    /// 朝向
	public int flipRotate;

    public bool isHurt;
    public float isHurtCdTime;
    public float isHurtLastTime;
    
    public bool isUsingSkill1;
    public bool isUseSkill1ToS;

    public bool isSelectGun; // 是否重新选枪

    public float nowSkillSpeed;

    public float addSkillSpeed;

    public bool isMaxSpeed;
    public float reduceSkillSpeed;

    public float addSkillMaxSpeed;

    public List<SkillLevelData> _skillList;
    public List<BuffLevelData> _buffList;
    public List<EquipData> _equipList;

    /// 冻结状态
    public bool frozen_actionCs;
    public float frozen_actionCsLast;
    public float frozen_actionCsCd;

    public bool frozen_action;
    public float frozen_actionLast;
    public float frozen_actionCd;

    /// 移动禁止
    public bool frozen_move;
    public float frozen_moveLast;
    public float frozen_moveCd;

    public bool frozen_moveY;
    public float frozen_moveYLast;
    public float frozen_moveYCd;

    public bool frozen_direction;
    public float frozen_directionLast;
    public float frozen_directionCd;

    /// 中断
    public bool interruption;
    public float interruptionLast;
    public float interruptionCd;

    /// 相互推动
    public bool sendFrozen;
    public float sendFrozenLast;
    public float sendFrozenCd;

    /// 瞬移
    public bool frozen_shunyiStart;
    public float frozen_shunyiStartCd;
    public float frozen_shunyiStartLast;
    public bool frozen_shunyi;
    public float frozen_shunyiCd;
    public float frozen_shunyiLast;
    public float frozen_shunyiSpeed;
    public float frozen_shunyiDir;

    public float frozen_shunyiDirX;
    public float frozen_shunyiDirY;

    //死亡状态
    public bool isDead;

    private int blueRecover;
    /// 0-不恢复，1-恢复，-1-消耗
    private int recover;

    private int recoverNum;

    public List<SpeBuffGetData> speGetList;


    public CharaData()
    {
        // This value is overwritten right away by udpateLv from the level 1 role config.
        maxHp = 100;
        isDead = false;
        kill = 0;
        aiLv = 1;

        udpateLv(lv);
        charaType = 0;

        hit = 0;

        moveSpeed = GmDefine.speed;
        reduceSpeed = 0;
        iceControl = false;
        yunxuan = false;
        isSelectGun = false;
        ResetHurtInfo();

        speGetList = new List<SpeBuffGetData>();
    }

    /// 更新level
    public void udpateLv(int v)
    {
        lv = v;
		// The role config is keyed by the level as a string.
		roleVo = RoleModel.instance().GetVo(lv.ToString());
		maxHp = roleVo.hp;
        costMaxNum = roleVo.mp;
    }

    /// <summary>
    /// Sets the hurt flag and restarts its timer, using Hurt.cdTime as the duration.
    /// </summary>
    public void ResetHurtInfo(bool hurt = false)
    {
        isHurt = hurt;
        isHurtCdTime = Hurt.cdTime;
        isHurtLastTime = 0;
    }

    public void ResetOtherInfo()
    {
        frozen_shunyiDirY = 0;
    }

    public void SetRigity(EquipData data)
    {
        
    }

    /// <summary>
    /// Both get and set clamp negative values to 0. The setter also recomputes which way, and how
    /// fast, blueRecover moves toward the new value.
    /// </summary>
    public int CostNum
    {
        get{
            if(costNum < 0)
            {
                costNum = 0;
            }
            return costNum;
        }
        set{
            costNum = value;
            if(costNum < 0)
            {
                costNum = 0;
            }
            RefreshSpeedRecover();
        }
    }

	/// <summary>
	/// Setting this directly does not change the recover direction; only assigning CostNum does.
	/// </summary>
	public int BlueRecover {
		get {
            return blueRecover;
		}
		set {
 			blueRecover = value;
		}
	}
    
    public void Update(float dt)
    {
        UpdateRecoverBlue(dt);
    }

    /// <summary>
    /// Moves blueRecover toward costNum by recoverNum per second, truncating each frame's step to
    /// an int. Once it passes costNum it snaps to costNum and stops. Example: recoverNum 200 and dt
    /// 0.02 give a step of 4.
    /// </summary>
    private void UpdateRecoverBlue(float dt)
    {
        if(recover == 1)
        {
            blueRecover += (int)(recoverNum * dt);
            if(blueRecover > costNum)
            {
                recover = 0;
                blueRecover = costNum;
            }
        }else if(recover == -1)
        {
            blueRecover -= (int)(recoverNum *dt);
            if(blueRecover < costNum)
            {
                recover = 0;
                blueRecover = costNum;
            }
        }
    }

    /// <summary>
    /// Picks the direction from the gap between blueRecover and costNum, and computes a rate only
    /// when there is a gap.
    /// </summary>
    private void RefreshSpeedRecover()
    {
        /// 0-不恢复，1-恢复，-1-消耗
        if(blueRecover < costNum)
        {
            recover = 1;
            GetRecoverSpeed();
        }else if(blueRecover > costNum){
            recover = -1;
            GetRecoverSpeed();
        }else{
            recover = 0;
        }
    }

    private void GetRecoverSpeed()
    {
        // The rate is the gap divided by MpDefine.recoverAllTime, with MpDefine.minRecSpeed as the
        // floor. Example: a gap of 60 with recoverAllTime 2 gives 30 per second.
        recoverNum = (int)(Mathf.Abs(blueRecover - costNum) / MpDefine.recoverAllTime);
        if(recoverNum <= MpDefine.minRecSpeed){
            recoverNum = MpDefine.minRecSpeed;
        }
    }

}

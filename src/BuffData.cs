/*
 * Runtime state of one buff. SetVo loads its config and scales the times by
 * GmDefine.configPercent. SetLastCdTime sets isGet once the accumulated time passes the parm1
 * interval.
 */
using UnityEngine;

public class BuffData 
{
	public int buffId;
	public float lastTime; // cd时间
	public float cdTime; // 总时间
	public bool CanGetNext;
	public int effectKey;
	public BuffVo buffVo;
	public float getLastCd;
	public float getLastTime;
	public bool isGet;
	public int getSameNum;
	public int killerId;
	public int skillId;

    public BuffData()
    {
    }

	/// <summary>
	/// When no values are given, killer defaults to -1 and skill to 1202.
	/// </summary>
	public void SetVo(int id,int getkillerId = -1,int getskillId = 1202)
	{
		buffId = id;
		buffVo = BuffModel.instance().GetVo(id+"");
		CanGetNext = true;
		lastTime = 0;
		getLastCd = buffVo.parm1/GmDefine.configPercent;
		getSameNum = 1;
		killerId = getkillerId;
		skillId = getskillId;
		cdTime = buffVo.time/GmDefine.configPercent;
		ResetGetInfo();
	}


	public void SetLastCdTime(float dt)
	{
		getLastTime += dt;
		if(getLastTime > getLastCd){
			isGet = true;
		}
	}

	public void ResetGetInfo(bool get = false)
	{
		getLastTime = 0;
		isGet = get;
	}
}

public class BuffNextCd
{
	public int buffId;
	public float LastTime; // cd时间
	public float cdTime; // 总时间
}

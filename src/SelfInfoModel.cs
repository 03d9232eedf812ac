/*
 * Keeps the local player's profile and lobby-side lists. SelfInfoData loads level, exp, match
 * totals, name, division and a PlayerModel.myModel string from PlayerPrefs when constructed. It
 * writes the numeric stats back only in SaveInt. SelfInfoModel is a singleton that owns one
 * SelfInfoData, a queue of scrolling messages drained by priority through GetScrolData, and a
 * per-gun usage list that ResetGunUseData seeds and AddGunUseList merges server data into. lastLv
 * and lastExp hold a snapshot taken by SaveInfoData.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelfInfoData
{
	public int role_id;
	public string role_name;
	public int level;
	public int exp;
	public int total_game;
	public int total_champion;
	public int total_kill;
	public int most_kill;
	public int kill_same_lv_num;
	public int max_score;
	/// <summary>
	/// Raw division id, read through Division or used as the DivisionVo key in getDivision;
	/// persisted under roledivision by SaveInt.
	/// </summary>
	private int division;
	public delegate void fun();
	/// <summary>
	/// Static callback invoked by every Division assignment, shared across all SelfInfoData
	/// instances.
	/// </summary>
	public static fun divisionUpdate;
	
	/// <summary>
	/// Defaults are set first so that GetInt only overrides values whose PlayerPrefs keys exist;
	/// with no saved keys the data keeps level 1 and zero totals.
	/// </summary>
	public SelfInfoData()
	{
		role_name=string.Empty;
		level = 1;
		exp=0;
		total_game=0;
		total_champion=0;
		total_kill=0;
		most_kill=0;
		GetInt();
	}

	public int Division
	{
		get{ return division;}
		// Setting the division notifies divisionUpdate at once but does not write PlayerPrefs;
		// that waits for SaveInt.
		set{
			division = value;
			divisionUpdate();
		}
	}
	
	public DivisionVo getDivision ()
	{
		// The int is turned into a string key, e.g. division 3 looks up DivisionVo "3".
		return DivisionModel.instance().GetVo(division+string.Empty);
	}

	/// <summary>
	/// 设置角色名
	/// </summary>
	/// <param name="name"></param>
	public void SetRoleName(string name)
	{
		role_name = name;
		// The name is written to PlayerPrefs here rather than in SaveInt.
		PlayerPrefs.SetString("rolename", role_name);
	}
	
	/// <summary>
	/// 获取角色经验和等级
	/// </summary>
	private void GetInt()
	{
		if(PlayerPrefs.HasKey("rolelevel"))
		{
			level = PlayerPrefs.GetInt("rolelevel");
		}
		if(PlayerPrefs.HasKey("roleexp"))
		{
			exp = PlayerPrefs.GetInt("roleexp");
		}
		if(PlayerPrefs.HasKey("roletotal_game"))
		{
			total_game = PlayerPrefs.GetInt("roletotal_game");
		}
		if(PlayerPrefs.HasKey("roletotal_champion"))
		{
			total_champion = PlayerPrefs.GetInt("roletotal_champion");
		}
		if(PlayerPrefs.HasKey("roletotal_kill"))
		{
			total_kill = PlayerPrefs.GetInt("roletotal_kill");
		}
		if(PlayerPrefs.HasKey("rolemost_kill"))
		{
			most_kill = PlayerPrefs.GetInt("rolemost_kill");
		}
		if(PlayerPrefs.HasKey("rolename"))
		{
			role_name = PlayerPrefs.GetString("rolename");
		}
		if(PlayerPrefs.HasKey("roledivision"))
		{
			division = PlayerPrefs.GetInt("roledivision");
		}
		if(PlayerPrefs.HasKey("roleObj"))
		{
			// Besides the profile fields, this restores the static PlayerModel.myModel string
			// saved under roleObj.
			PlayerModel.myModel = PlayerPrefs.GetString("roleObj");
		}
	}

	/// <summary>
	/// 保存角色经验和等级
	/// </summary>
	public void SaveInt()
	{
		// role_id, kill_same_lv_num and max_score are not among the keys written here or read in
		// GetInt.
		PlayerPrefs.SetInt("rolelevel", level);
		PlayerPrefs.SetInt("roleexp", exp);
		PlayerPrefs.SetInt("roletotal_game", total_game);
		PlayerPrefs.SetInt("roletotal_champion", total_champion);
		PlayerPrefs.SetInt("roletotal_kill", total_kill);
		PlayerPrefs.SetInt("rolemost_kill", most_kill);
		PlayerPrefs.SetInt("roledivision", division);
	}
}

public class SelfInfoModel : Singleton<SelfInfoModel> 
{
	//个人信息
	public SelfInfoData infoData;
	//服务器时间
	public long serveTime;
	//滚动信息列表数据
	public List<ScrolData> scrolInfoList;
	//上次结算前的等级和经验
	public int lastLv;
	public int lastExp;
	//枪械使用数据
	public List<GunUseData> gunUseList;
	//标记场景
	public string sceneStr;
	//是否初始化开始界面数据
	public bool initStartData;
	//是否需要初始化地图数据
	public bool InitMapData;

	public SelfInfoModel ()
	{
		infoData = new SelfInfoData();
		scrolInfoList = new List<ScrolData> ();
		gunUseList = new List<GunUseData> ();

		lastLv = 1;
		lastExp = 0;
		initStartData = false;
		sceneStr = SceneDefine.login;
	}

	#region 滚动信息协议相关
	/// <summary>
	/// 添加滚动信息
	/// </summary>
	/// <param name="data"></param>
	public void AddScrolInfo(ScrolData scrolInfo)
	{
		// Messages accumulate until GetScrolData consumes them; each add also requests the
		// ScrolView panel.
		scrolInfoList.Add(scrolInfo);
		//游戏未开始时,滚动信息面板
		BasePanel.showPanel(new LoadPanelVo(ScrolView.CLASS_NAME,ScrolView.CLASS_NAME,Vector3.zero,false,true,true),null,true);
	}

	/// <summary>
	/// 是否有更高优先级的
	/// </summary>
	/// <param name="nowPriority"></param>
	/// <returns></returns>
	public bool HasMorePriority(int nowPriority)
	{
		// True only if some queued entry has a priority strictly above nowPriority; an equal
		// priority does not count.
		if(scrolInfoList.Count > 0)
		{
			for(int i = scrolInfoList.Count-1; i >= 0; i--)
			{
				if(scrolInfoList[i].priority > nowPriority)
				{
					return true;
				}
			}
			return false;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// 获得滚动信息
	/// </summary>
	/// <returns></returns>
	public ScrolData GetScrolData()
	{
		ScrolData data = new ScrolData ();
		data.desc = string.Empty;

		// An empty queue returns an entry with empty desc and priority 0.
		if(scrolInfoList.Count <= 0)
		{
			return data;
		}
		//先获得最高优先级
		int priority = GetMostPriority();
		data.priority = priority;

		//先获得调高优先级的播放内容
		for(int i = scrolInfoList.Count-1; i >= 0; i--)
		{
			// The loop runs from the end so RemoveAt does not shift entries not yet visited, and
			// texts are joined newest first. Example: A(priority 2, "x", num 1) then B(priority 2,
			// "y", num 3) gives desc "yx", removes A and leaves B with num 2.
			if(scrolInfoList[i].priority == data.priority)
			{
				data.desc = data.desc+scrolInfoList[i].desc;
				
				// Entries whose num is 9000 or more are never decremented, so they stay queued and
				// are returned on every call while their priority is the highest.
				if(scrolInfoList[i].num < 9000)
				{
					scrolInfoList[i].num--;
				}
				if(scrolInfoList[i].num <= 0)
				{
					scrolInfoList.RemoveAt(i);
				}
			}
		}
		return data;
	}


	/// <summary>
	/// 获得最高优先级
	/// </summary>
	public int GetMostPriority()
	{
		if(scrolInfoList.Count <= 0)
		{
			return 0;
		}
		// Starting from 0 means a queue whose priorities are all below 0 reports 0, and
		// GetScrolData then matches no entry.
		int priority = 0;
		for(int i = scrolInfoList.Count-1; i >= 0; i--)
		{
			if(scrolInfoList[i].priority > priority)
			{
				priority = scrolInfoList[i].priority;
			}
		}
		return priority;
	}
	#endregion

	#region 枪械使用记录
	/// <summary>
	/// 添加枪械使用数据
	/// </summary>
	/// <param name="data"></param>
	public void AddGunUseData(GunUseData data)
	{
		// Entries are unique per gunId: a matching entry is replaced by the new object, otherwise
		// it is appended; null is ignored.
		if(data == null)
		{
			return;
		}
        for (int i = 0; i < gunUseList.Count; i++)
        {
            if (gunUseList[i].gunId == data.gunId)
            {
                gunUseList[i] = data;
                return;
            }
        }

        gunUseList.Add(data);

	}

	public List<GunUseData> GetGunRankList()
	{
		// Sorts gunUseList in place by proficien descending, then killNum descending, and returns
		// that same list. Example: proficien 2, 5(kill 1), 5(kill 3) ends as 5(kill 3), 5(kill 1),
		// 2.
		for(int i = 0; i < gunUseList.Count; i++)
		{
			for(int j = i+1; j < gunUseList.Count; j++)
			{
				if(gunUseList[i].proficien < gunUseList[j].proficien)
				{
					ChangeRank(i,j);
				}
				else
				{
					if(gunUseList[i].proficien == gunUseList[j].proficien)
					{
						if(gunUseList[i].killNum < gunUseList[j].killNum)
						{
							ChangeRank(i,j);
						}
					}
				}
			}
		}
		return gunUseList;
	}

	public void ChangeRank(int i,int j)
	{
		GunUseData tempDataj = gunUseList[j];
		GunUseData tempDatai = gunUseList[i];
		gunUseList[i] = tempDataj;
		gunUseList[j] = tempDatai;
	}

	public GunUseData GetMostGunData()
	{
		// Picks the highest proficien, breaking ties by higher killNum; on a full tie the earliest
		// entry wins, and an empty list gives null.
		GunUseData mostGun = null;
		for(int i = 0; i < gunUseList.Count; i++)
		{
			if(mostGun == null)
			{
				mostGun = gunUseList[i];
			}
			else
			{
				if(mostGun.proficien < gunUseList[i].proficien)
				{
					mostGun = gunUseList[i];
				}
				else if(mostGun.proficien == gunUseList[i].proficien)
				{
					if(mostGun.killNum < gunUseList[i].killNum)
					{
						mostGun = gunUseList[i];
					}
				}
			}
		}
		return mostGun;
	}

	public GunUseData GetGunDataById(int id)
	{
		for(int i = 0; i < gunUseList.Count; i++)
		{
			if(gunUseList[i].gunId == id)
			{
				return gunUseList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// 使用后重置gunUseList
	/// </summary>
	public void ResetGunUseData()
	{
		// Rebuilds the list with one zeroed entry per gun returned for GunDefine.bigGun, which
		// AddGunUseList can then overwrite by gunId.
		gunUseList.Clear();
		List<GunVo> allGunList = GunModel.instance().GetGunList(GunDefine.bigGun);
		for(int i = 0; i < allGunList.Count; i++)
		{
			GunUseData data = new GunUseData(allGunList[i].id);
			data.gunId =  allGunList[i].id;
			data.proficien = 0;
			data.killNum = 0;
			gunUseList.Add(data);
		}
	}

	public void AddGunUseList(m__role__proficiency__s2c profiList)
	{
		// A null message or an empty proficiency list leaves gunUseList untouched; otherwise each
		// row replaces or adds the entry with the same gun_id.
		if(profiList == null || profiList.proficiency.Count <= 0)
		{
			return;
		}
		for(int i = 0; i < profiList.proficiency.Count; i++)
		{
			GunUseData data = new GunUseData(profiList.proficiency[i].gun_id);
			data.gunId = profiList.proficiency[i].gun_id;
			data.proficien = profiList.proficiency[i].use_num;
			data.killNum = profiList.proficiency[i].kill_num;
			AddGunUseData(data);
		}
	}

	#endregion

	public void SaveInfoData()
	{
		// Copies the current level and exp into lastLv and lastExp, where they stay until the next
		// call.
		lastLv = infoData.level;
		lastExp = infoData.exp;
	}
}

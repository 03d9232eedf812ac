/*
 * Holds the local player's in-match state as a singleton. SelfModel owns a lazily created
 * CharaData and a SelfData carrying game and battle type. It counts kills, records how often each
 * multi-kill and no-death streak length occurred, and turns those records into descending rank
 * lists. SetTeamGunSelect reacts to the team gun-selection countdown by opening or refreshing
 * SelectGunView, or, when time runs out, choosing a gun for the player. ResetKillInfo returns the
 * per-match fields to their starting values and the battle type to personal.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 角色数据
/// </summary>
public class KillListData
{
	/// <summary>
	/// id is a streak length and num how many times that length was recorded, as filled by the rank
	/// methods.
	/// </summary>
	public int id;
	public int num;
	public string name;
}

public class SelfData
{
	public int gameType;
	public int battleType;

	public SelfData ()
	{
		// A new SelfData starts at gameType 1 and the personal battle type.
		gameType=1;
		battleType = SceneTypeDefine.personal;
	}
}

public class SelfModel : Singleton<SelfModel> {
	
	private CharaData myData;
	private SelfData mySelfData;
	/// <summary>
	/// -1 is also the value ResetKillInfo restores.
	/// </summary>
	public int hatreId=-1;
	
	public bool isMatchGame;
	
	public int nowTime;						//按2倍速计算的现在时间
	public int total_kill;					//总共击杀数
	public int multi_kill;					//5秒内总共击杀数
	public int constant_kill;				//不死情况下的总共击杀数	
	//按翻译做
	public int teamKill;
	public int myInvolKill;
	public int teamDead;
	public int myInvolDead;
	public float killTimes;					//击杀次数
	public float teamSelectTime=10;			//选枪时间
	public int createAiNum;					//初始时候加入局内创建的Ai数量
	public bool isGetAiByLv;				//是否是通过总等级生产Ai
	public int getKillExp;					//获得击杀玩家经验
	public int getGuidExp;					//获得击杀目标经验
	public int rebornNum;					//重生次数
	public int frePrcIdx;					//熟练度编码，弹出加成记录增加的经验多少

	//记录历史最快的的击杀数
	public int Maxtotal_kill;				//总共击杀数
	public int Maxmulti_kill;				//5秒内总共击杀数
	public int Maxconstant_kill;			//不死情况下的总共击杀数
	public float hatreLastTime;
	
	public bool SearchHatre;				//是否拉仇恨
	public int sceneId;
	public int flag;
	/// <summary>
	/// Maps a streak length to how many times that length was recorded; filled by SetKillListInfo
	/// and cleared by ResetKillInfo.
	/// </summary>
	public Dictionary<int,int> allMulti_kill;
	public Dictionary<int,int> allConstant_kill;
	public Dictionary<string,ResData> resList;
	//diff
	public bool isSelectTeamGun;			//组队是否选择枪械
	public float teamAllTime;				//总共的分钟数
	public bool isTeamBatTowerEnd;			//塔是否已经被破坏完毕
	public bool isTeamEnd;					//队伍是否已经结束
	public bool GetWard;					//是否结算掉经验
	public float selectGunTime=10;			//选枪时间
	
	public SelfModel () {
		mySelfData = new SelfData();
		nowTime=GmDefine.nowTime;
		allMulti_kill=new Dictionary<int, int>();
		allConstant_kill=new Dictionary<int, int>();
		resList=new Dictionary<string, ResData>();
	}

	public void RefreshMyData (CharaData data)
	{
		PlayerData = data; 
	}

	public void RefreshMySelfData (SelfData data)
	{
		mySelfData = data; 
	}
	/// <summary>
	/// 当前玩家发送数据
	/// </summary>
	/// <value>The player data.</value>
	public CharaData PlayerData {
		get{
			// Creating the CharaData on first access lets LoginInfo, RefreshId and SetMyZhenying
			// write fields before RefreshMyData has supplied one; assigning null makes the next
			// read create a fresh object.
			if(myData==null)
			{
				myData=new CharaData();
			}
			return myData;
		}
		set{
			myData=value;
		}
	}

	public SelfData GetPlayerSelfData ()
	{
		return mySelfData;
	}

	public void LoginInfo (string name)
	{
		PlayerData.name = name;
	}

	public void RefreshId(int playerId)
	{
		PlayerData.key = playerId;
	}
	public int GetMyId()
	{
		if (PlayerData == null) {
			return 0;
		}
		return PlayerData.key;
	}

	public string GetMyName()
	{
		if(PlayerData==null)
		{
			return string.Empty;
		}
		return PlayerData.name;
	}
	public void SetGameType(int type)
	{
		mySelfData.gameType=type;
	}
	public int GetGameType()
	{
		return mySelfData.gameType;
	}
	public void SetBattleType(int type)
	{
		mySelfData.battleType = type;
	}
	public int GetBattleType()
	{
		return mySelfData.battleType;
	}

	public void SetMyZhenying(byte zhenying)
	{
		// The blood-position refresh runs only when a TeamBataView instance exists.
		PlayerData.zhenying = zhenying;
		//diff
		if (TeamBataView.Instance) {
			TeamBataView.Instance.RefreshBloodPos();
		}
	}
	
	public int NowTime {
		get{ return nowTime;}
		set{
			nowTime=value;
		}
	}

	/// <summary>
	/// 设置最大被击杀信息
	/// </summary>
	/// <param name="total_killGet"></param>
	/// <param name="multi_killGet"></param>
	/// <param name="constant_killGet"></param>
	public void SetMaxKill(int total_killGet,int multi_killGet,int constant_killGet)
	{
		// Each maximum only grows; smaller or equal values are ignored until ResetKillInfo sets
		// them back to 0.
		if(Maxtotal_kill < total_killGet)
		{
			Maxtotal_kill = total_killGet;
		}
		if(Maxmulti_kill < multi_killGet)
		{
			Maxmulti_kill = multi_killGet;
		}
		if(Maxconstant_kill < constant_killGet)
		{
			Maxconstant_kill = constant_killGet;
		}
	}

	/// <summary>
	/// 记录最大连杀数和终止时的连杀数
	/// </summary>
	/// <param name="nowMultikill">Now multikill.</param>
	/// <param name="nowConstantkill">Now constantkill.</param>
	public void SetKillListInfo(int nowMultikill,int nowConstantkill)
	{
		// Only streaks longer than one kill are recorded. Example: two calls with nowMultikill 3
		// leave allMulti_kill[3] at 2.
		if(nowMultikill > 1)
		{
			if(!allMulti_kill.ContainsKey(nowMultikill))
			{
				allMulti_kill.Add(nowMultikill,0);
			}
			allMulti_kill[nowMultikill]++;
		}
		if(nowConstantkill > 1)
		{
			if(!allConstant_kill.ContainsKey(nowConstantkill))
			{
				allConstant_kill.Add(nowConstantkill,0);
			}
			allConstant_kill[nowConstantkill]++;
		}
	}

	/// <summary>
	/// 获得五秒内杀敌排行榜
	/// </summary>
	/// <returns>The multi kill rank.</returns>
	public List<KillListData> GetMultiKillRank()
	{
		List<KillListData> multiList = new List<KillListData> ();
		if(allMulti_kill == null)
		{
			return null;
		}
		// Keys are copied to an array before the loop, and the list is then sorted by id
		// descending, so the longest streak comes first.
		int[] keys = new int[allMulti_kill.Count];
		allMulti_kill.Keys.CopyTo(keys,0);
		foreach(int key in keys)
		{
			KillListData vo = new KillListData();
			vo.id = key;
			vo.num = allMulti_kill[key];
			multiList.Add(vo);
			
		}
		for(int i=0;i<multiList.Count;i++)
		{
			for(int j=i+1;j<multiList.Count;j++)
			{
				if(multiList[i].id<multiList[j].id)
				{
					KillListData tempj = multiList[j];
					KillListData tempi = multiList[i];
					multiList[i]=tempj;
					multiList[j]=tempi;
				}
			}
		}
		return multiList;
	}

	/// <summary>
	/// 获得不死情况下的杀敌排行榜
	/// </summary>
	/// <returns>The constant kill rank.</returns>
	public List<KillListData> GetConstantKillRank()
	{
		List<KillListData> constantList = new List<KillListData> ();
		if(allConstant_kill == null)
		{
			return null;
		}
		int[] keys = new int[allConstant_kill.Count];
		allConstant_kill.Keys.CopyTo(keys,0);
		foreach(int key in keys)
		{
			// Streak lengths whose KillscoreVo row has a score2 of 0 are left out of this list.
			if(JudgeHasExp(key))
			{
				KillListData vo = new KillListData();
				vo.id = key;
				vo.num = allConstant_kill[key];
				constantList.Add(vo);
			}
			
		}
		for(int i=0;i<constantList.Count;i++)
		{
			for(int j=i+1;j<constantList.Count;j++)
			{
				if(constantList[i].id<constantList[j].id)
				{
					KillListData tempj = constantList[j];
					KillListData tempi = constantList[i];
					constantList[i]=tempj;
					constantList[j]=tempi;
				}
			}
		}
		return constantList;
	}
	private bool JudgeHasExp(int key)
	{
		int nowKey=key;
		// Lengths above KillDefine.maxKillNum use the row for maxKillNum; if the cap were 10, a
		// streak of 12 would read row "10".
		if(nowKey>KillDefine.maxKillNum)
		{
			nowKey=KillDefine.maxKillNum;
		}
		int allExp = KillscoreModel.instance().GetVo(nowKey+string.Empty).score2;
		if(allExp==0)
		{
			return false;
		}
		return true;
	}
	#region diff
	public void SetTeamGunSelect(byte scTime)
	{
		// scTime is a byte, so this branch runs only when the countdown value is 0.
		if(scTime <= 0)
		{
			if(TeamBataView.Instance != null)
			{
				TeamBataView.Instance.SetSelectVis(false);
			}
			// If the player has not picked a gun, the most used gun is chosen: through
			// SelectGunView when it exists, which returns before SetHasSelectGun, or otherwise by
			// calling GameController.SelectTeamGun with that gunId. With no usage data nothing is
			// chosen and the method returns.
			if(!isSelectTeamGun)
			{
				GunUseData data = Singleton<SelfInfoModel>.GetInstance().GetMostGunData();
				if(data == null)
				{
					return;
				}
				if(SelectGunView.Instance != null)
				{
					SelectGunView.Instance.SelectOkGun();
					return;
				}
				else
				{
					Singleton<GameController>.GetInstance().SelectTeamGun(GetMyId(),data.gunId);
				}
				
			}
			if(SelectGunView.Instance != null)
			{
				SelectGunView.Instance.SetHasSelectGun(1);
			}
		}
		else
		{
			isSelectTeamGun = false;
			// scTime is divided by 10 for both timers, e.g. 85 gives 8.5.
			teamSelectTime = (float)scTime/10;
			selectGunTime = (float)scTime/10;
			// An existing SelectGunView that is past its first showing is refreshed in place;
			// otherwise the panel is opened through BasePanel.
			if(SelectGunView.Instance != null && !SelectGunView.Instance.isFirst)
			{
				if(TeamBataView.Instance != null)
				{
					TeamBataView.Instance.SetSelectVis(true);
				}
				SelectGunView.Instance.Refresh();
			}
			else
			{
				BasePanel.showPanel(new LoadPanelVo(SelectGunView.CLASS_NAME,SelectGunView.CLASS_NAME,Vector3.zero,false,true,true));
			}
		}
	}
	#endregion
	/// <summary>
	/// 重置击杀数据(重生后调用)
	/// </summary>
	public void ResetKillInfo()
	{
		// Restores per-match counters, maxima, streak records, timers and flags; fields not
		// assigned here, such as isMatchGame, killTimes and createAiNum, keep their values.
		multi_kill = 0;
		constant_kill = 0;
		total_kill = 0;
		teamKill = 0;
		myInvolKill = 0;
		teamDead = 0;
		myInvolDead = 0;
		getKillExp = 0;
		getGuidExp = 0;

		rebornNum = 0;
		frePrcIdx = 0;

		Maxtotal_kill = 0;
		Maxmulti_kill = 0;
		Maxconstant_kill = 0;
		hatreId = -1;
		hatreLastTime = 0;
		flag = 0;
		sceneId = 0;
		teamSelectTime = 10;
		selectGunTime = 10;
		teamAllTime = 0;
		SearchHatre = false;
		allMulti_kill.Clear();
		allConstant_kill.Clear();
		resList.Clear();
		nowTime = GmDefine.nowTime;
		isSelectTeamGun = false;
		// This goes through PlayerData, so it creates a CharaData if none exists.
		PlayerData.zhenying = 0;
		isTeamBatTowerEnd = false;
		isTeamEnd = false;
		GetWard = false;
		SetBattleType (SceneTypeDefine.personal);
	}
}

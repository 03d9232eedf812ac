/*
 * Stores end-of-battle scoreboard rows and answers queries on them for result screens.
 * SetTeamEndInfo rebuilds teamDataList from the server message, copies the local player's kill
 * records into SelfModel, and moves SelfInfoModel's level and experience forward while keeping the
 * old values. The query methods filter by winning camp, pick leaders per stat, or sort in place by
 * rank. AddEvalueNum counts praises and refreshes PraiseView when it is open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeamBatModel  :Singleton<TeamBatModel> {
	public List<TeamBatData> teamDataList;
	public int winTeamCamp;
	public int mvpId;
	public int diversion;//1.分流成功  2.分流失败
	public TeamBatModel(){
		teamDataList=new List<TeamBatData>();
		winTeamCamp=0;
		mvpId=0;
		diversion=0;
	}
//	战斗结束信息
	public void SetTeamEndInfo(m__fight__finish__s2c data){
		// Clearing first means a finish message replaces earlier results instead of merging with
		// them.
		ResetTeamBatList();
		winTeamCamp=data.winner_team;
		mvpId=data.mvp_id;
		diversion=data.division;
		for(var i=0;i<data.info_list.Count;i++){
			TeamBatData newBatData=new TeamBatData();
			newBatData.role_id=data.info_list[i].role_id;
			newBatData.name=data.info_list[i].gamename;
			newBatData.camp=data.info_list[i].camp;
			newBatData.kill_num=data.info_list[i].kill_num;
			newBatData.dead_num=data.info_list[i].dead_num;
			newBatData.human_damage=data.info_list[i].human_damage;
			newBatData.base_damage=data.info_list[i].base_damage;
			// Total damage is derived here as base plus human damage, for example 300 + 1200 =
			// 1500.
			newBatData.all_damage=data.info_list[i].base_damage+data.info_list[i].human_damage;			
			newBatData.max_multi_kill=data.info_list[i].max_multi_kill;
			newBatData.max_constant_kill=data.info_list[i].max_constant_kill;
			newBatData.icon=data.info_list[i].icon;
			newBatData.evlueNum=0;
			newBatData.exp=data.info_list[i].exp;
			newBatData.energy=data.info_list[i].energy;
			newBatData.mvp=false;
			newBatData.rankId=data.info_list[i].rank;
			if(data.info_list[i].role_id==data.mvp_id){
				newBatData.mvp=true;
			}
			if(data.info_list[i].role_id==Singleton<SelfModel>.GetInstance().GetMyId()){
				Singleton<SelfModel>.GetInstance().Maxtotal_kill=data.info_list[i].kill_num;
				Singleton<SelfModel>.GetInstance().Maxmulti_kill=data.info_list[i].max_multi_kill;
				Singleton<SelfModel>.GetInstance().Maxconstant_kill=data.info_list[i].max_constant_kill;
			}
			AddTeamBatList(newBatData);
		}
		// The old level and experience are saved before being overwritten, so both old and new
		// values are available afterwards. Moving these two lines below the assignments would
		// store the new values twice.
		Singleton<SelfInfoModel>.GetInstance().lastLv=Singleton<SelfInfoModel>.GetInstance().infoData.level;
		Singleton<SelfInfoModel>.GetInstance().lastExp=Singleton<SelfInfoModel>.GetInstance().infoData.exp;
		Singleton<SelfInfoModel>.GetInstance().infoData.level=data.lv;
		Singleton<SelfInfoModel>.GetInstance().infoData.exp=data.showexp;
		Singleton<SelfInfoModel>.GetInstance().infoData.SaveInt();
	}
	/// <summary>
	/// Increments every row with this role id and refreshes the praise view once per matching row.
	/// </summary>
	public void AddEvalueNum(int roleId){
		for(var i=0;i<teamDataList.Count;i++){
			if(teamDataList[i].role_id==roleId){
				teamDataList[i].evlueNum++;
				if(PraiseView.Instance){
					PraiseView.Instance.RefreshEvlueAllNum();
				}
			}
		}
	}
	public void ResetTeamBatList(bool isReset=true){
		if(isReset){
			this.teamDataList.Clear();
		}
	}

	/// <summary>
	/// Null is ignored. A row with an existing role id replaces the old row in place, keeping its
	/// position in the list.
	/// </summary>
	public void AddTeamBatList(TeamBatData data){
		if(data==null){
			return;
		}
		for(var i=0;i<teamDataList.Count;i++){
			if(teamDataList[i].role_id==data.role_id){
				teamDataList[i]=data;
				return;
			}
		}
		teamDataList.Add(data);
	}
	/// <summary>
	/// Returns the index of the first row flagged mvp in the given list, or -1 if there is none.
	/// </summary>
	public int GetMvp(List<TeamBatData> getList){
		for(var i=0;i<getList.Count;i++){
			if(getList[i].mvp){
				return i;
			}
		}
		return -1;
	}
	/// <summary>
	/// 最大数据
	/// </summary>
	public TeamBatData GetMaxBat(int type,List<TeamBatData> outList=null){
		// type picks the stat: 1 kills, 2 total damage, 3 max_constant_kill, 4 max_multi_kill.
		// Rows whose role id is in outList are skipped. Comparisons are strict, so the earlier row
		// wins a tie. Any other type returns the first row not skipped, and null comes back when
		// every row is skipped or the list is empty.
		TeamBatData getBat=null;
		for(var i=0;i<teamDataList.Count;i++){
			if(isInOutList(teamDataList[i].role_id,outList)){
				continue;
			}
			if(getBat==null){
				getBat=teamDataList[i];
				continue;
			}
			if(getBat.kill_num<teamDataList[i].kill_num&&type==1){
				getBat=teamDataList[i];
				continue;
			}
			if(getBat.all_damage<teamDataList[i].all_damage&&type==2){
				getBat=teamDataList[i];
				continue;
			}
			if(getBat.max_constant_kill<teamDataList[i].max_constant_kill&&type==3){
				getBat=teamDataList[i];
				continue;
			}
			if(getBat.max_multi_kill<teamDataList[i].max_multi_kill&&type==4){
				getBat=teamDataList[i];
				continue;
			}
		}
		return getBat;
	}
	/// <summary>
	/// A null or empty outList skips nothing.
	/// </summary>
	private bool isInOutList(int teamDataId,List<TeamBatData>  outList=null){
		if(outList==null || outList.Count<=0){
			return false;
		}
		for(var i=0;i<outList.Count;i++){
			if(teamDataId==outList[i].role_id){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// 获得优秀战士数据
	/// </summary>
	public List<TeamBatData> GetGoodTeamBatList(){
		// Each pick skips earlier winners, so one player fills at most one slot. The result has up
		// to four rows, and fewer when there are fewer players.
		List<TeamBatData> outList=new List<TeamBatData>();
		TeamBatData get1=GetMaxBat(1,outList);//杀人数
		if(get1!=null){
			outList.Add(get1);
		}
		TeamBatData get2=GetMaxBat(2,outList);//总伤害
		if(get2!=null){
			outList.Add(get2);
		}      
		TeamBatData get3=GetMaxBat(3,outList);//最大连杀
		if(get3!=null){
			outList.Add(get3);
		}      
		TeamBatData get4=GetMaxBat(4,outList);//最大多杀
		if(get4!=null){
			outList.Add(get4);
		}
		return outList;      
	}
	/// <summary>
	/// 获得所有战士数据  and　排序
	/// </summary>
	public List<TeamBatData> GetTeamBatList(){
		// Exchange sort in place by ascending rankId. It reorders teamDataList itself and returns
		// that same list, not a copy.
		for(var i=0;i<teamDataList.Count;i++){
			for(var j=i+1;j<teamDataList.Count;j++){
				if(teamDataList[i].rankId>teamDataList[j].rankId){
					TeamBatData tempI=teamDataList[j];
					TeamBatData tempJ=teamDataList[i];
					teamDataList[i]=tempI;
					teamDataList[j]=tempJ;
				}

			}
		}
		return this.teamDataList;
	}
	/// <summary>
	/// 获得本玩家数据
	/// </summary>
	public TeamBatData GetMyData(){
		for(var i=0;i<teamDataList.Count;i++){
			// Returns null when the local player has no row, for example before any finish message
			// has arrived.
			if(teamDataList[i].role_id==Singleton<SelfModel>.GetInstance().GetMyId()){
				return teamDataList[i];
			}
		}
		return null;
	}
	/// <summary>
	/// 获得胜利玩家数据
	/// </summary>
	public List<TeamBatData> GetWinTeamBatList(){
		List<TeamBatData> getList=new List<TeamBatData>();
		// A new list is built, but the rows in it are the same objects as in teamDataList.
		for(var i=0;i<teamDataList.Count;i++){
			if(teamDataList[i].camp==winTeamCamp){
				getList.Add(teamDataList[i]);
			}
		}
		return getList;
	}
	/// <summary>
	/// 重新赋予战报数据
	/// </summary>
	public void RefreshDataList(List<TeamBatData> getTeamBatList){
		// Keeps the caller's list by reference, so later changes to that list show up here, and
		// the previous list is dropped.
		this.teamDataList=getTeamBatList;
	}
}

/*
 * Queues team chat messages and hands them out highest priority first. AddTeamTalkInfo appends an
 * entry and, when TeamBataView is open, tells it to start showing messages. GetTeamTalkData
 * removes and returns one entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamTalkModel  :Singleton<TeamTalkModel> {
	public List<TeamTalkData> teamTalkList;//存储队内信息
	public TeamTalkModel(){
		teamTalkList=new List<TeamTalkData>();
	}
//	添加
	public void AddTeamTalkInfo(TeamTalkData teamTalkData){
		
		teamTalkList.Add(teamTalkData);

		if(TeamBataView.Instance){
			TeamBataView.Instance.BeginRevTeamTalk();
		}
	}
//	对比优先级是否更高
	public bool HasMorePriority(int nowPriority){
		// True if any queued entry's priority is above the given one; false when the queue is
		// empty.
		if(teamTalkList.Count>0){
			for(var i=teamTalkList.Count-1;i>=0;i--){
				if(teamTalkList[i].priority>nowPriority){
					return true;
				}
			}
			return false;
		}else{
			return false;
		}
	}
//	得到一条数据
	public TeamTalkData GetTeamTalkData(){
		if(teamTalkList.Count>0){
			int nowPriorityNum=GetMostPriority();
			int getRightNum=teamTalkList.Count-1;
			// Scans from the end toward the front, so the last match kept is the earliest entry
			// with the top priority; for example, priorities [2,5,5] give index 1. If no entry
			// reaches the top value, as happens when all are negative, the last entry is taken.
			for(var i=teamTalkList.Count-1;i>=0;i--){
				if(nowPriorityNum<=teamTalkList[i].priority){
					getRightNum=i;
				}else{
					continue;
				}
			}
			TeamTalkData getData=teamTalkList[getRightNum];
			teamTalkList.RemoveAt(getRightNum);
			return getData;
		}else{
			return null;
		}
	}
//	获得当前优先级
	public int GetMostPriority(){
		if(teamTalkList.Count>0){
			// Starts at 0, so negative priorities are reported as 0.
			int getNum=0;
			for(var i=teamTalkList.Count-1;i>=0;i--){
				if(teamTalkList[i].priority>getNum){
					getNum=teamTalkList[i].priority;
				}
			}
			return getNum;
		}else{
			return 0;
		}
	}
}

/*
 * One team chat entry; TeamTalkModel picks entries by priority.
 */
using UnityEngine;

public class TeamTalkData {
	public int type;//类型
	public int priority;//优先级
	public string name;
	public string desc;
	public int iconId;
	public TeamTalkData(){
	}
}

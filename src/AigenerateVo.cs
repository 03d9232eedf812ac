using System.Collections.Generic;
using System;

//AigenerateVo

[Serializable]
public class AigenerateVo : IConfig<string>
{	
	public string key;   //key = lv_player

	public int lv_player;        //玩家等级
	public int ai_number;        //ai总数量
	public int lv_ai;        //生成Ai最低等级
	public int max_lv;        //Ai最高等级
	/// <summary>
	/// Inner lists are not length-checked here; readers must cope with ragged or empty rows.
	/// </summary>
	public List<List<int>> probability;        //概率
	
	public string GetKey()
	{
		return key;
	}
}

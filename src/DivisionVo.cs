using System.Collections.Generic;
using System;

//DivisionVo

[Serializable]
public class DivisionVo : IConfig<string>
{	
	public string key;   //key = id

	public int id;        //编号
	public string division;        //段位(与文本索引对应)
	public int lv;        //等级
	public int star;        //星级上限(扣光后下降一级)
	public int lv_up;        //当前段位晋级场次
	public int lv_down;        //当前段位免下降场次
	/// <summary>
	/// Each inner list pairs a division with a reward, in that order.
	/// </summary>
	public List<List<int>> season_award;        //赛季段位奖励（段位，奖励）
	public int season_next;        //赛季继承段位(重置赛季时继承到的段位)
	
	public string GetKey()
	{
		return key;
	}
}

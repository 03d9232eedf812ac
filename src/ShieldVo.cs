using System.Collections.Generic;
using System;

//ShieldVo

[Serializable]
public class ShieldVo : IConfig<string>
{	
	public string key;   //key = num

	public int num;        //编码
	public int lv;        //等级
	public int duration;        //时长
	public int buff_id;        //BUFFid
	public int mp_expend;        //每秒消耗
	/// <summary>
	/// Several effect ids per shield; the list may hold any count.
	/// </summary>
	public List<int> effect;        //盾特效
	
	public string GetKey()
	{
		return key;
	}
}

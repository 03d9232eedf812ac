using System.Collections.Generic;
using System;

//ItemVo

[Serializable]
public class ItemVo : IConfig<string>
{	
	public string key;   //key = id

	public int id;        //编号
	public string name;        //道具名称
	public int model;        //模型编号
	public int game_mode;        //使用模式
	public int type;        //道具效果类型
	/// <summary>
	/// Several numbers per item; their count and order depend on type.
	/// </summary>
	public List<int> effect;        //道具效果数值
	public int number;        //场景道具最大数量上限
	public int rate;        //刷出概率
	
	public string GetKey()
	{
		return key;
	}
}

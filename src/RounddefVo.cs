/*
 * Serializable config row giving a map_id, two amount limits and a list of starting gun ids,
 * returned through GetKey's key.
 */
using System.Collections.Generic;
using System;

//RounddefVo

[Serializable]
public class RounddefVo : IConfig<string>
{	
	public string key;   //key = fresh_amount

	public int fresh_amount;        //场景内最大数量触发上限
	public int max_amount;        //人物战107变为100，战场不变。场景内人物数量上限
	public int map_id;        //地图编码
	public List<int> gun_list;        //出生枪编码集
	
	public string GetKey()
	{
		return key;
	}
}

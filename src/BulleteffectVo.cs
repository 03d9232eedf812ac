/*
 * Serializable config row pairing a bullet_id and trigger factor with a list of buff ids.
 */
using System.Collections.Generic;
using System;

//BulleteffectVo

[Serializable]
public class BulleteffectVo : IConfig<string>
{	
	public string key;   //key = bullet_id

	public int bullet_id;        //子弹id
	public int factor1;        //触发因子
	public List<int> buff_id;        //BUFFid
	
	public string GetKey()
	{
		return key;
	}
}

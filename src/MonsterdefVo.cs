using System;

//MonsterdefVo

[Serializable]
public class MonsterdefVo : IConfig<string>
{	
	/// <summary>
	/// Only this string is used for lookup; id, model and lv are plain data.
	/// </summary>
	public string key;   //key = id

	public int id;        //怪物编码
	public int model;        //模型
	public int type;        //AI性格
	public int lv;        //初始等级
	public int weapon;        //武器{id:ratio}
	public int hatred;        //仇恨度
	public int hatred_waiting;        //仇恨等待时间
	public int hatred_damping;        //仇恨衰减度秒
	public int hatred_time;        //仇恨消失时间
	public int hatred_cd;        //仇恨施放CD时间
	public int hp;        //怪物血值
	
	public string GetKey()
	{
		return key;
	}
}

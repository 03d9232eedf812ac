using System;

//BuffVo

[Serializable]
public class BuffVo : IConfig<string>
{	
	public string key;   //key = key

	public int id;        //编码
	public string description;        //描述
	public int type;        //类别
	public int parm1;        //参数A
	public int parm2;        //参数B
	public int parm3;        //参数C
	public int time;        //持续时间
	public int lay_type;        //叠加类型
	public int number;        //叠加上限
	/// <summary>
	/// Zero means no cap; treat 0 as absent, not as a real buff id.
	/// </summary>
	public int max_buff_id;        //上限BUFFID_0为无上限
	public int cdtime;        //可触发类BUFF冷却时间
	public int effect;        //BUFF特效编码
	
	public string GetKey()
	{
		return key;
	}
}

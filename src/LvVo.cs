using System;

//LvVo

[Serializable]
public class LvVo : IConfig<string>
{	
	/// <summary>
	/// GetKey returns this string; lv is not used for lookup.
	/// </summary>
	public string key;   //key = lv

	public int lv;        //等级
	public int exp;        //升级所需要经验
	public int totalexp;
	
	public string GetKey()
	{
		return key;
	}
}

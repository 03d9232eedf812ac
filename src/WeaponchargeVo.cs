using System;

//WeaponchargeVo

[Serializable]
public class WeaponchargeVo : IConfig<string>
{	
	/// <summary>
	/// Only this string is used for lookup; id is plain data.
	/// </summary>
	public string key;   //key = id

	public int id;        //编号
	public int percent;        //子弹停滞停滞时间
	public int knock_percent;        //受击倒表现持续时间与蓄力百分比
	public int retreat_percent;        //受后退表现持续时间与蓄力百分比
	
	public string GetKey()
	{
		return key;
	}
}

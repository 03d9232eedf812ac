using System;

//RoleVo

[Serializable]
public class RoleVo : IConfig<string>
{	
	/// <summary>
	/// Rows are fetched by this string; lv is stored separately.
	/// </summary>
	public string key;   //key = lv

	public int lv;        //等级
	public int hp;        //最大HP
	public int mp;        //最大MP
	public int mps;        //每秒回的MP
	public int size;        //大小
	public int camera;        //等级
	
	public string GetKey()
	{
		return key;
	}
}

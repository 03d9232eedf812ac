using System;

//CreatenameVo

[Serializable]
public class CreatenameVo : IConfig<string>
{	
	/// <summary>
	/// Lookup key is this string; id is a separate column that GetKey never reads.
	/// </summary>
	public string key;   //key = id

	public int id;        //编号
	public string prename;        //姓
	public string male_name;        //男
	public string female_name;        //女
	
	public string GetKey()
	{
		return key;
	}
}

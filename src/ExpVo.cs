using System;

//ExpVo

[Serializable]
public class ExpVo : IConfig<string>
{	
	/// <summary>
	/// GetKey returns this field as is; order is never used for lookup.
	/// </summary>
	public string key;   //key = order

	public int order;        //编号
	public int exp;        //加多少经验
	
	public string GetKey()
	{
		return key;
	}
}

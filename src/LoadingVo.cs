using System;

//LoadingVo

[Serializable]
public class LoadingVo : IConfig<string>
{	
	/// <summary>
	/// Lookup goes through this string only, never through id.
	/// </summary>
	public string key;   //key = id

	public int id;        //编码
	public string describe;        //描述
	
	public string GetKey()
	{
		return key;
	}
}

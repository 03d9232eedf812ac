using System;

//FloorVo

[Serializable]
public class FloorVo : IConfig<string>
{	
	/// <summary>
	/// The row has no id column; this string alone identifies it.
	/// </summary>
	public string key;   //key = key

	public int down;        //层编码
	public int up;        //层编码
	
	public string GetKey()
	{
		return key;
	}
}

using System;

//PlatVo

[Serializable]
public class PlatVo : IConfig<string>
{	
	/// <summary>
	/// Lookup uses this string, not the id column.
	/// </summary>
	public string key;   //key = id

	public int id;        //平台类型
	public int type;        //平台类型
	public int isground;        //是否落地
	public int parm1;        //参数1
	public int parm2;        //参数2
	public int parm3;        //参数3
	public int parm4;        //平台类型
	
	public string GetKey()
	{
		return key;
	}
}

using System;

//TeamreviveVo

[Serializable]
public class TeamreviveVo : IConfig<string>
{	
	/// <summary>
	/// Rows are keyed by this string rather than by the time column.
	/// </summary>
	public string key;   //key = time

	public int time;        //局内时间
	public int revive;        //复活人数
	
	public string GetKey()
	{
		return key;
	}
}

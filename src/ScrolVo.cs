using System;

//ScrolVo

[Serializable]
public class ScrolVo : IConfig<string>
{	
	/// <summary>
	/// Rows are fetched by this string; id is a separate column.
	/// </summary>
	public string key;   //key = id

	public int id;        //编号
	public string describe;        //内容格式
	public int cycle;        //滚动间隔
	public int order;        //优先级
	
	public string GetKey()
	{
		return key;
	}
}

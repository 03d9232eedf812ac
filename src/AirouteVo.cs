using System.Collections.Generic;
using System;

//AirouteVo

[Serializable]
public class AirouteVo : IConfig<string>
{	
	public string key;   //key = num

	public int num;        //编码
	public int route_id;        //路线编码
	public int camp;        //AI适应阵营 0蓝，1红，2所有
	/// <summary>
	/// Route stages are split over five fixed columns, so a sixth stage needs a new field here and
	/// in the table.
	/// </summary>
	public List<int> point_1;        //循环顺序
	public List<int> point_2;        //循环顺序
	public List<int> point_3;        //循环顺序
	public List<int> point_4;        //循环顺序
	public List<int> point_5;        //循环顺序
	
	public string GetKey()
	{
		return key;
	}
}

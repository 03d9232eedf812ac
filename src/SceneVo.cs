using System.Collections.Generic;
using System;

//SceneVo

[Serializable]
public class SceneVo : IConfig<string>
{	
	public string key;   //key = num

	public int num;        //平台类型
	public string scene_id;        //平台类型
	public int map_id;        //平台类型
	public int plat_id;        //平台类型
	/// <summary>
	/// Flat int list; any grouping into coordinates is up to the code that reads it.
	/// </summary>
	public List<int> birth_site;        //角色可行走的范围，坐标点是人物实际站着的离地高度
	public List<int> destination;        //切换场景的传送点
	
	public string GetKey()
	{
		return key;
	}
}

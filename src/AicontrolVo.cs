using System.Collections.Generic;
using System;

//AicontrolVo

[Serializable]
public class AicontrolVo : IConfig<string>
{	
	/// <summary>
	/// Kept as a string; GetKey returns it unchanged, so lookups use this text, not lv.
	/// </summary>
	public string key;   //key = str

	public int lv;        //人物等级
	public int speed_alter;        //移动速度加成
	public int reload_alter;        //换弹速度加成
	public int height;        //呐敌距离
	public int distance;        //移动点偏移量
	public int sight_x;        //视野范围
	public int sight_y;        //视野范围
	public List<int> lv_fight;        //战术的使用权重
	public List<int> lv_hitback;        //战术的使用权重
	public List<int> lv_avoid;        //战术的使用权重
	public List<int> lv_escape;        //战术的使用权重
	public int jump_cd;        //节点乱跳CD
	public int jump_p;        //节点乱跳概率(1/100)
	public int finddelay;        //索敌频率(ms)
	public int grenade;        //使用手榴弹概率(1/100)
	public int escape;        //血量低于多少使用溜人战术（1/100)
	public int shield;        //血量低于多少使用卡位战术（1/100)
	/// <summary>
	/// This chance is per ten thousand, unlike the per-hundred chances around it, so 150 means 1.5
	/// percent.
	/// </summary>
	public int pickitem;        //捡道具概率（1/10000）
	public int pickblood;        //血量低于多少主动捡血包（1/100)
	public int pickbullet;        //弹量低于多少主动捡子弹（1/100)
	
	public string GetKey()
	{
		return key;
	}
}

using System;

//BulletVo

[Serializable]
public class BulletVo : IConfig<string>
{	
	/// <summary>
	/// GetKey returns this string as stored; it is not rebuilt from id.
	/// </summary>
	public string key;   //key = Id

	public int id;        //Id
	public int equip_id;        //装备Id
	public string name;        //子弹名称
	public int effect;        //子弹特效
	/// <summary>
	/// Sound columns are strings while effect columns are ints; keep that split when editing the
	/// table.
	/// </summary>
	public string sound_id;        //子弹音效
	public int effect_hit;        //命中特效
	public string sound_hit;        //命中音效
	public string role_attack;        //we
	public string role_hit;        //Person
	public int trail;        //弹痕
	public int mp_type;        //能量类型
	public int mp_expend;        //每次消耗
	public int number;        //发射数量
	public int speed;        //子弹飞速
	public int change_cd;        //切换时间
	public int damage;        //伤害
	public int aoe;        //爆炸范围
	public int radius;        //爆炸半径
	public int move_speed;        //移动速度
	public int move_time;        //移动时间
	public int range;        //攻击距离
	public int retreat;        //受后退
	public int retreat_time;        //后退时间
	public int knock;        //受击倒
	public int rigor;        //硬直
	public int armor_correct;        //护甲修正
	
	public string GetKey()
	{
		return key;
	}
}

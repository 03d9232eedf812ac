using System;

//GunVo

[Serializable]
public class GunVo : IConfig<string>
{	
	public string key;   //key = Id

	public int id;        //Id
	public string name;        //名称
	public int model_id;        //模型编码
	/// <summary>
	/// Refers to a bullet by number, while BulletVo rows are looked up by their string key.
	/// </summary>
	public int bullet_id;        //子弹编码
	public int skill_id1;        //技能编码1
	public int type;        //类型
	public int subtype;        //类型子类
	public int clip;        //弹夹
	public int ammunition;        //弹药
	public int speed;        //子弹飞行速度
	public int high;        //枪高
	public int recoil;        //后座压枪
	public int reload;        //换弹时间
	public int charge;        //蓄力时间
	/// <summary>
	/// An int flag rather than a bool, matching the table's numeric column.
	/// </summary>
	public int is_auto;        //可连续开火
	public int length;        //长
	public int width;        //宽
	public int price;        //购买价格
	public int lv;        //装备等级
	public int item_id;        //道具ID
	public int picture_id;        //图片编码
	public string describe;        //描述
	
	public string GetKey()
	{
		return key;
	}
}

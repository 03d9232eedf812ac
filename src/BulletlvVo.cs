using System;

//BulletlvVo

[Serializable]
public class BulletlvVo : IConfig<string>
{	
	/// <summary>
	/// Rows are fetched by this string; gun_id and lv are separate int columns.
	/// </summary>
	public string key;   //key = gun_id

	public int gun_id;        //装备ID
	public int lv;        //等级
	public int speed;        //子弹飞速
	public int damage;        //伤害
	public int position;        //开镜星位
	public int radius;        //爆炸半径
	public int move_speed;        //移动速度
	public int move_time;        //子弹移动时间
	public int shield;        //破盾克星
	public int run;        //护甲破除率
	
	public string GetKey()
	{
		return key;
	}
}

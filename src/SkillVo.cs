using System.Collections.Generic;
using System;

//SkillVo

[Serializable]
public class SkillVo : IConfig<string>
{	
	/// <summary>
	/// GetKey returns this string; skill_id is a separate column and plays no part in lookup.
	/// </summary>
	public string key;   //key = gun_id

	public int skill_id;        //技能ID
	public int skill_type;        //技能类型
	public int next_type;        //技能类型
	public int skill_next;        //技能前后衔接ID
	public int next_time;        //技能前后衔接ID持续时间
	public int cd;        //技能CD
	public int frozen_action;        //冻结操作
	public int frozen_move;        //冻结横向移动
	public int frozen_move_y;        //冻结纵向移动
	public int frozen_direction;        //冻结转向
	public int interruption;        //技能期间能否移动
	public string action_id;        //动作ID
	public int action_cycle;        //技能动作循环
	public int action_duration;        //动作持续时间
	public int action_speed;        //动作播放速度
	public int pmove_type;        //人物移动类型
	public int pmove_direction;        //人物移动方向
	public int pmove_parm1;        //人物移动参数1
	public int pmove_parm2;        //人物移动参数2
	public int pmove_parm3;        //人物移动参数3
	/// <summary>
	/// A plain count; the list columns below are not checked against it here.
	/// </summary>
	public int bullet_num;        //子弹数量
	public List<int> is_aoe;        //是否AOE范围伤害
	public List<int> bullet_collide;        //碰撞类型
	public List<int> bullet_birth;        //子弹出生时间
	public List<int> damage_interval;        //伤害间隔
	/// <summary>
	/// Each entry is itself a list, unlike the flat per-bullet lists around it.
	/// </summary>
	public List<List<int>> bullet_size;        //子弹体积
	public List<int> bullet_position_x;        //发射坐标x
	public List<int> bullet_position_y;        //发射坐标y
	public List<int> bullet_direction;        //发射方向
	public List<int> bullet_speed;        //子弹速度
	public List<int> bullet_life;        //子弹生命周期
	public List<int> bullet_remove;        //子弹移除时间
	public List<int> effect_bullet;        //发射特效
	public List<int> effect_spark;        //触发特效
	public List<int> effect_spark_duration;        //触发特效持续时间
	
	public string GetKey()
	{
		return key;
	}
}

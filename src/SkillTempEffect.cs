using UnityEngine;

/// <summary>
/// This is a cached template of skill settings, so the config is not read again for every effect.
/// </summary>
public class SkillTempEffect {
	public int skillId;//技能id
	public SkillVo skillVo;
	public int effectId;//模型id
	public int sparkEffectId;//父级特效id
	public float sparkEffectCd;//父级特效生成时间
	public float direction;//初始角度
	public int powerPercent;//爆气加成比例
	public int targetId;//技能目标
	public float posx;//出生x坐标偏移
	public float posy;//出生y坐标偏移
	public int aoe;//aoe范围
	public int bullet_collide;//子弹碰撞效果
	public float damageInterval;//伤害间隔
	public int sizeType;//碰撞检测范围  1代表是要选中目标，2代表无目标

	public float sizeX;//碰撞检测范围长
	public float sizeY;//碰撞检测范围宽
	public bool isDelay;//是否需要延时
	public float delayLastTime;//延时时间
	public float delayCd;//延时cd
	public Vector2 startPos;//技能发射点
	public Vector2 selfStartPos;//自身发射点
	public float startDirection;//发射方向
	public float startSpeed;//起始速度
	public float startLife;//生命值
	public int bulletRemove;//危险子弹范围删除
	public int level;//技能id等级  -1读取配置   有的使用
	public int useRoleId;//使用人的角色id

	public int maxLevel;//技能最大等级
	public float lvLastTime;//等级存在时间
	public float lvLastCd;//等级存在间隔


	public SkillTempEffect(){
	}

}

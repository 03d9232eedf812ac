/*
 * Per-character skill state built from config. The constructor loads the bullet, bullet level and
 * skill records for the id and level, and SetChangeVo adjusts the cooldown modifier for AI
 * characters.
 */
using UnityEngine;

public class SkillData {
	public int id;
	public int level;
	public int typeStart;
	public string name;
	public bool isPower;
	public int cdType;
	public int cdTypeAllNum;
	public int cdTypeLastNum;
	public float lastTime;
	public float effectRange;
	public GameObject parentObj;
	public bool isCanAddPower;
	public BulletVo bulletVo;
	public SkillVo skillVo;
	public BulletlvVo bulletLvVo;

	public float skillcdChange;

	public SkillData(int skillId,int lv=1){
		this.id = skillId;
		this.skillcdChange = 0;
		this.typeStart=SkillDefine.typeShoot;
		this.cdType=SkillDefine.cdTypeOver;
		this.bulletVo=BulletModel.instance().GetVo(skillId+"");
		// Needs bulletVo to be loaded first, since the level record is looked up by its equip_id.
		this.bulletLvVo=BulletLvModel.instance().GetVo(lv,bulletVo.equip_id);
		this.skillVo=SkillModel.instance().GetVoBySkillId(skillId);
		// Config values are divided by GmDefine.configPercent to get the working value.
		this.lastTime=bulletVo.change_cd/GmDefine.configPercent;
	}
	public void SetChangeVo(BaseChara baseChara){
		if(baseChara.charaData==null){
			return;
		}
		if(baseChara.charaData.charaType==SceneObjDefine.charaAi){
			AiChara AiChara=baseChara as AiChara;
			// Adds on every call, so calling this twice for one skill applies the change twice.
			this.skillcdChange+=AiChara._aiCtrs.aiData.aicontrolVo.speed_alter/GmDefine.configPercent;
		}
	}
}

/*
 * Loads a gun's config, plus the bullet and skill configs of its normal attack.
 */
using UnityEngine;

public class GunUseData  {
	public int gunId;
	public int proficien; // 熟练度
	public GunVo gunvo;
	public BulletVo bulletVo;
	public SkillVo skillVo;
	public int killNum;

	public GunUseData(int id)
	{
		gunvo = GunModel.instance().GetVo(id+"");
		bulletVo = BulletModel.instance().GetVo(GetNormalSkillIdByBullet(gunvo.bullet_id)+"");
		skillVo = SkillModel.instance().GetVoBySkillId(GetNormalSkillIdByBullet(gunvo.bullet_id));
	}

	public int GetNormalSkillIdByBullet(int bulletId)
	{
		// The normal skill ID is bulletId*10+1, so bullet 52 gives 521. It keys both the bullet
		// and skill lookups.
		int skillID = bulletId*10 + 1;
		return skillID;
	}
}

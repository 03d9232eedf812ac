/// <summary>
/// Loads the SkillVo and BulletVo config records for a skill id at construction.
/// </summary>
public class SpecialSkillData {
	public int id;
	public SkillVo skillVo;
	public BulletVo bulletVo;
	public SpecialSkillData(int skillId){
		this.id = skillId;
		this.skillVo=SkillModel.instance().GetVoBySkillId(skillId);
		this.bulletVo=BulletModel.instance().GetVo(skillId+"");
	}
}

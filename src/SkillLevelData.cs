/// <summary>
/// Skill entry in a character's skill list; a new skill replaces the one of the same type.
/// </summary>
public class SkillLevelData
{
	public int id;
	public int skillType;
}

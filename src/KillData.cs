/// <summary>
/// Holds a type, name, num and damage value, with no base class or logic.
/// </summary>
public class KillData
{
	public int type;
	public string name;
	public int num;
	public int damage;
}

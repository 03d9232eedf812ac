/// <summary>
/// A PlayerChara subclass holding a MonsterCtrs field; its initialization only runs the base
/// version.
/// </summary>
public class Monster : PlayerChara
{
	public MonsterCtrs _monsterCtrs;
	public Monster ()
	{
	}

	protected override void InitOtherData ()
	{
		base.InitOtherData ();
	}
}

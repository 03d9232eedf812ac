/*
 * A PlayerChara subclass for characters not under self control. InitOtherData binds a new
 * MonsterCtrs to this character, and every tick's UpdateOtherTeam forwards dt to it.
 */
using UnityEngine;

public class MonsterChara : PlayerChara
{
	public MonsterCtrs _monsterCtrs;
	public MonsterChara ()
	{
	}

	protected override void InitOtherData ()
	{
		base.InitOtherData ();
		_monsterCtrs = new MonsterCtrs (this);
	}

	protected override void UpdateOtherTeam (float dt)
	{
		_monsterCtrs.update (dt);
	}
}

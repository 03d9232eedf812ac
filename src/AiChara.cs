/*
 * Character driven by an AiCtrs controller, which is created after the base data setup and ticked
 * every frame before item pickup.
 */
using UnityEngine;

public class AiChara : PlayerChara
{
	public AiCtrs _aiCtrs;

	public AiChara()
		: base()
	{
		
	}

	protected override void  InitOtherData()
	{
		base.InitOtherData();

		_aiCtrs = new AiCtrs(this);
	}

	protected override void UpdateOtherTeam(float dt)
	{
		_aiCtrs.update(dt);

		ControGetItem();
	}

	public void SetRoute(int key)
	{
		if (_aiCtrs.aiData != null)
		{
			_aiCtrs.aiData.RefreshRoute(key);
		}
	}
	public void SetLv(int lv)
	{
		// The level is stored on the character data even when no AI data exists yet.
		charaData.aiLv = lv;
		if (_aiCtrs.aiData!=null)
		{
			_aiCtrs.aiData.RefreshLv(charaData.aiLv);
		}
	}
}

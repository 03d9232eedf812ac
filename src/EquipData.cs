/*
 * Weapon item. The constructor loads the gun config by item ID, caps the ammo at the config's
 * ammunition, and fills the clip with up to clip rounds. Guns whose type is above 3 are marked as
 * items.
 */
using UnityEngine;

public class EquipData : ItemBaseData
{
	public int clipHasNum;
	public float clipLastTime;
	public bool isClip;
	public GunVo gunVo;

	public bool isItem;

	public float clipCdChange;
	public float powerLastTime;
	public float changeLastTime;
 
	public bool changeTrans;

	public EquipData(int keys,int itId,int num)
	{
		key = keys;
		keyType = SceneObjDefine.itemDefine;
		typeName = "Item";
		worldPosx = 0;
		worldPosy = 0;
		worldPosz = 0;

		itemId = itId;
		itemNum = num;
		clipCdChange = 0;
		itemType = ItemDefine.equip;
		gunVo = GunModel.instance().GetVo(itemId+"");

		// Example: with ammunition 90 and clip 30, a num of 100 gives itemNum 90 and clipHasNum
		// 30. A num of 12 gives clipHasNum 12.
		if(itemNum > gunVo.ammunition)
		{
			itemNum = gunVo.ammunition;
		}

		if(gunVo.clip < itemNum){
			clipHasNum = gunVo.clip;
		}else{
			clipHasNum = itemNum;
		}
		clipLastTime = 0;

		if(gunVo.type > 3){
			isItem = true;
		}
		url = UrlConst.getPrefabUrl("equip"+gunVo.model_id);
	}

	public void SetChangeVo(BaseChara baseChara)
	{
		if(baseChara.charaData == null)
		{
			return;
		}
		if(baseChara.charaData.charaType == SceneObjDefine.charaAi)
		{
			AiChara aiChara = baseChara as AiChara;
			// For AI holders, the AI level's reload_alter is added to clipCdChange. Each call adds
			// it again.
			clipCdChange += aiChara._aiCtrs.aiData.aicontrolVo.reload_alter/GmDefine.configPercent;
		}
	}

	public void UpdateChangeTime(float dt)
	{
		changeLastTime += dt;
	}

	public void ResetPowerTime()
	{
		powerLastTime = 0;
	}
}

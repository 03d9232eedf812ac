/*
 * Pickup item data. Loads the item config, keeps flyGroud only for config type 1, and points url
 * at the item's prefab.
 */
using UnityEngine;

public class ItemData : ItemBaseData
{
	public ItemVo itemVo;
    public bool flySin;
    public int flyRotate;
    public string flyUrl;
    public bool noEat;

    public float bornX;
    public float bornY;
    public int energyType;

    public bool gush;

    public ItemData(int itId,int itType,int itNum)
	{
		itemId = itId;
		itemType = itType;
		itemNum = itNum;
        flyGroud = true;

		itemVo = ItemModel.instance().GetVo(itemId+"");

		if(itemVo.type != 1)
		{
			flyGroud = false;
		}
        url = UrlConst.getPrefabUrl("item"+itemVo.model);
	}

    /// <summary>
    /// Switches the item to balloon form. url becomes a balloon prefab, chosen at random from 1 to
    /// 3 when flyModel is 0, and flyUrl keeps the item prefab.
    /// </summary>
    public void SetFlyRote(int flyRotate,int flyModel = 0)
    {
        flySin = true;
        flyGroud = false;
        this.flyRotate = flyRotate;
        if(flyModel == 0)
        {
            flyModel = UnityEngine.Random.Range(1,4);
            url = UrlConst.getPrefabUrl("balloon"+flyModel);
        }else{
            url = UrlConst.getPrefabUrl("balloon"+flyModel);
        }
        flyUrl = UrlConst.getPrefabUrl("item"+itemVo.model);
    }
}

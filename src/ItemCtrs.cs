/*
 * Turns server item and energy records into ItemData, registers them with SceneMgr under the item
 * category, and answers lookups over the items SceneMgr holds. Server positions are divided by
 * GmDefine.posRate to get world units. Queries skip items without a loaded object and items
 * flagged noEat. Removal either deletes an item at once or hands it back to BaseItem to finish its
 * exit. This covers flying items and blood pins heading to a character, and BaseItem later calls
 * RemoveItem again with isRemove set.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemCtrs : Singleton<ItemCtrs>
{

    public ItemCtrs()
    {

    }

    /// <summary>
    /// Adds records from last to first; a null list adds nothing.
    /// </summary>
    public void AddItemList(List<p_item_info> items_info)
    {
        if (items_info == null)
        {
            return;
        }

        for (int i = items_info.Count - 1; i >= 0; i--)
        {
            AddItemInfo(items_info[i]);
        }
    }

    /// <summary>
    /// Energy records are added the same way, each with the given type.
    /// </summary>
    public void AddItemList(List<p_energy> items_info, int type)
    {
        if (items_info == null)
        {
            return;
        }

        for (int i = items_info.Count - 1; i >= 0; i--)
        {
            AddItemInfo(items_info[i], type);
        }
    }
    /// <summary>
    /// With gush set, BaseItem starts the item hidden, then after one second throws it from (x, y)
    /// to its position.
    /// </summary>
    public void AddItemInfo(p_item_info item_info, bool gush = false, float x = 0, float y = 0)
    {
        ItemData addData = GetIteminfoByCS(item_info, x, y);
        addData.gush = gush;
        SceneMgr.GetInstance().AddObj(addData.keyType, addData);
    }
    /// <summary>
    /// The position comes from the record and the born point is (0, 0); SetFlyRote receives the
    /// record's dir.
    /// </summary>
    public void AddFlyItemInfo(m__item__enter_scene__s2c item_info)
    {
        ItemData addData = GetIteminfoByCS(item_info.item, 0, 0);
        addData.SetFlyRote(item_info.dir, 0);
        SceneMgr.GetInstance().AddObj(addData.keyType, addData);
    }
    /// <summary>
    /// x and y are the born point in server units, scaled the same way as the position.
    /// </summary>
    public ItemData GetIteminfoByCS(p_item_info item_info, float x = 0, float y = 0)
    {
        ItemData addData = new ItemData(item_info.item_id, item_info.type, item_info.num);
        addData.key = item_info.id;
        addData.keyType = SceneObjDefine.itemDefine;
        addData.typeName = SceneObjDefine.itemName;
        addData.worldPosx = item_info.x / GmDefine.posRate;
        addData.worldPosy = item_info.y / GmDefine.posRate;
        addData.worldPosz = SceneObjPosDefine.item;
        addData.bornX = x / GmDefine.posRate;
        addData.bornY = y / GmDefine.posRate;
        addData.worldRotateY = 90;
        addData.parentObj = SceneCtrs.objParent;
        return addData;
    }
    /// <summary>
    /// Energy type 2 makes the item appear as a gush arc from (x, y).
    /// </summary>
    public void AddItemInfo(p_energy item_info, int type = 1, float x = 0, float y = 0)
    {
        ItemData addData = GetIteminfoByCS(item_info, x, y);
        addData.energyType = type;
        if (addData.energyType == 2)
        {
            addData.gush = true;
        }
        SceneMgr.GetInstance().AddObj(addData.keyType, addData);
    }
    /// <summary>
    /// Energy records use ItemDefine.getItem with a count of 100, and a rotation of 0 rather than
    /// 90.
    /// </summary>
    public ItemData GetIteminfoByCS(p_energy item_info, float x, float y)
    {
        ItemData addData = new ItemData(item_info.item_id, ItemDefine.getItem, 100);
        addData.key = item_info.id;
        addData.keyType = SceneObjDefine.itemDefine;
        addData.typeName = SceneObjDefine.energyName;
        addData.worldPosx = item_info.x / GmDefine.posRate;
        addData.worldPosy = item_info.y / GmDefine.posRate;
        addData.worldPosz = SceneObjPosDefine.item;
        addData.bornX = x / GmDefine.posRate;
        addData.bornY = y / GmDefine.posRate;
        addData.worldRotateY = 0;
        addData.parentObj = SceneCtrs.objParent;
        return addData;
    }
    /// <summary>
    /// range shrinks to each accepted distance, so every added item is at least as close as those
    /// before it and the last element is the nearest. The list does not hold every item within the
    /// original range. Example: distances 3, 5, 2 with range 4 give [3, 2].
    /// </summary>
    public List<BaseItem> GetNearItem(Vector2 pos, float range)
    {
        List<BaseItem> list = new List<BaseItem>();
        Dictionary<int, BaseObj> dictory = SceneMgr.GetInstance().GetList(SceneObjDefine.itemDefine);
        if (dictory == null)
        {
            return list;
        }
        foreach (BaseItem chara in dictory.Values)
        {
            if (chara.baseObj != null && chara.itemData.noEat == false)
            {
                Vector3 pos1 = chara.baseObj.transform.position;
                Vector2 pos2 = new Vector2(pos1.x, pos1.y);
                float distance = Vector2.Distance(pos, pos2);
                if (distance <= range)
                {
                    list.Add(chara);
                    range = distance;
                }
            }
        }
        return list;
    }
    /// <summary>
    /// Returns all collectable items in a box around pos: x distance up to rangex inclusive, y
    /// distance strictly under rangey.
    /// </summary>
    public List<BaseItem> GetNearRangeItem(Vector2 pos, float rangex, float rangey)
    {
        List<BaseItem> list = new List<BaseItem>();
        Dictionary<int, BaseObj> dictory = SceneMgr.GetInstance().GetList(SceneObjDefine.itemDefine);
        if (dictory == null)
        {
            return list;
        }
        foreach (BaseItem chara in dictory.Values)
        {
            if (chara.baseObj != null && chara.itemData.noEat == false)
            {
                Vector3 pos1 = chara.baseObj.transform.position;
                Vector2 pos2 = new Vector2(pos1.x, pos1.y);
                float distanceY = Mathf.Abs(pos2.y - pos.y);
                float distanceX = Mathf.Abs(pos2.x - pos.x);
                if (distanceX <= rangex && distanceY < rangey)
                {
                    list.Add(chara);
                }
            }
        }
        return list;
    }
    /// <summary>
    /// Returns the collectable item of itemVo.type type with the smallest vertical distance inside
    /// the box, also limited to absolute world x and y bounds. rangey shrinks with a strict
    /// comparison, so a later item at an equal distance does not replace an earlier one. Returns
    /// null when nothing matches.
    /// </summary>
    public BaseItem GetNearRangeByType(Vector2 pos, float rangex, float rangey, int type,float disMinX =0 , float disMaxX = 10000,float disMinY =0, float disMaxY =10000)
    {
        BaseItem selectItem = null;
        Dictionary<int, BaseObj> dictory = SceneMgr.GetInstance().GetList(SceneObjDefine.itemDefine);
        if (dictory == null)
        {
            return null;
        }
        foreach (BaseItem chara in dictory.Values)
        {
            if (chara.baseObj != null && chara.itemData.itemVo.type == type && chara.itemData.noEat == false)
            {
                Vector3 pos1 = chara.baseObj.transform.position;
                Vector2 pos2 = new Vector2(pos1.x, pos1.y);
                float distanceY = Mathf.Abs(pos2.y - pos.y);
                float distanceX = Mathf.Abs(pos2.x - pos.x);
                if (distanceX <= rangex && distanceY < rangey && pos2.x >= disMinX && pos2.x <= disMaxX && pos2.y >= disMinY && pos2.y <= disMaxY)
                {
                    selectItem = chara;
                    rangey = distanceY;
                }
            }
        }
        return selectItem;
    }
    /// <summary>
    /// Runs the same search as GetNearRangeByType, for equipment items only and without absolute
    /// bounds.
    /// </summary>
    public BaseItem GetRangeEquipItem(Vector2 pos, float rangex, float rangey)
    {
        BaseItem selectItem = null;
        Dictionary<int, BaseObj> dictory = SceneMgr.GetInstance().GetList(SceneObjDefine.itemDefine);
        if (dictory == null)
        {
            return null;
        }
        foreach (BaseItem chara in dictory.Values)
        {
            if (chara.baseObj != null && chara.itemData.itemVo.type == ItemDefine.itemEquip && chara.itemData.noEat == false)
            {
                Vector3 pos1 = chara.baseObj.transform.position;
                Vector2 pos2 = new Vector2(pos1.x, pos1.y);
                float distanceY = Mathf.Abs(pos2.y - pos.y);
                float distanceX = Mathf.Abs(pos2.x - pos.x);
                if (distanceX <= rangex && distanceY < rangey)
                {
                    selectItem = chara;
                    rangey = distanceY;
                }
            }
        }
        return selectItem;
    }
    /// <summary>
    /// Counts collectable wavy flying items that have a loaded object.
    /// </summary>
    public int GetFlySinItemNum()
    {
        Dictionary<int, BaseObj> dictory = SceneMgr.GetInstance().GetList(SceneObjDefine.itemDefine);
        if (dictory == null)
        {
            return 0;
        }
        int num = 0;
        foreach (BaseItem chara in dictory.Values)
        {
            if (chara.baseObj != null && chara.itemData.flySin && chara.itemData.noEat == false)
            {
                num++;
            }
        }
        return num;
    }
    /// <summary>
    /// Matches itemData.itemType, not itemVo.type, and returns the first hit in SceneMgr's
    /// dictionary order.
    /// </summary>
    public BaseItem GetOneItemByType(int type)
    {
        Dictionary<int, BaseObj> dictory = SceneMgr.GetInstance().GetList(SceneObjDefine.itemDefine);
        if (dictory == null)
        {
            return null;
        }
        foreach (BaseItem chara in dictory.Values)
        {
            if (chara.baseObj != null && chara.itemData.itemType == type && chara.itemData.noEat == false)
            {
                return chara;
            }
        }
        return null;
    }
    /// <summary>
    /// isRemove deletes at once, and a key with no BaseItem is still passed to SceneMgr.RemoveObj.
    /// A blood pin picked up by a role flies to that role instead. Otherwise RemovePackItem runs
    /// first. A flySin item then has isFlyToSky set and is left for MoveToSky to delete, while any
    /// other item is deleted here.
    /// </summary>
    public void RemoveItem(int key, bool isRemove = false, int roleId = 0)
    {
        if (isRemove)
        {
            SceneMgr.GetInstance().RemoveObj(SceneObjDefine.itemDefine, key);
            return;
        }
        BaseItem item = SceneMgr.GetInstance().GetObj(SceneObjDefine.itemDefine, key) as BaseItem;
        if (item == null)
        {
            SceneMgr.GetInstance().RemoveObj(SceneObjDefine.itemDefine, key);
            return;
        }
        if (item.itemData.itemVo.type == ItemDefine.itemBloodPin)
        {
            if (roleId != 0)
            {
                RemoveEnergy(key, roleId);
                return;
            }
        }
        item.RemovePackItem();
        if (item.isFlyToSky)
        {
            return;
        }
        SceneMgr.GetInstance().RemoveObj(SceneObjDefine.itemDefine, key);
    }
    /// <summary>
    /// Ignores a missing item or one already homing, so a second call does not retarget it. The
    /// character may be null, and the item's next tick then removes it.
    /// </summary>
    public void RemoveEnergy(int key, int roleId)
    {
        BaseItem item = SceneMgr.GetInstance().GetObj(SceneObjDefine.itemDefine, key) as BaseItem;
        if (item == null || item.isGoTarget)
        {
            return;
        }
        BaseChara baseChara = SceneMgr.GetInstance().GetObj(SceneObjDefine.charaDefine, roleId) as BaseChara;
        item.SetGoTarget(baseChara);
    }
}

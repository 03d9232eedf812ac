/*
 * Turns server records for bases (p_tb_tower), monsters (p_monster) and obstacles (p_bar) into
 * TowerData and registers each one with SceneMgr under the tower key. Later server hp updates and
 * deaths reach the scene object through GetTower, so a record must be added before those calls can
 * find it. The remaining methods query the same SceneMgr tower list: towers by camp, the enemy
 * base to circle on the minimap, and the nearest tower inside a rectangle.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class TowerCtrs : Singleton<TowerCtrs>
{


    public TowerCtrs()
    {

    }

    /// <summary>
    /// 添加碉堡
    /// </summary>
    /// <param name="tower_infoList"></param>
    public void AddTowerInfoList(List<p_tb_tower> tower_infoList)
    {
        // A null list is ignored. Otherwise entries are added one by one in list order, and the
        // other two overloads do the same.
        if (tower_infoList == null)
        {
            return;
        }
        for (int i = 0; i < tower_infoList.Count; i++)
        {
            AddTowerInfo(tower_infoList[i]);
        }
    }

    public void AddTowerInfoList(List<p_monster> tower_infoList)
    {
        if (tower_infoList == null)
        {
            return;
        }
        for (int i = 0; i < tower_infoList.Count; i++)
        {
            AddTowerInfo(tower_infoList[i]);
        }
    }

    public void AddTowerInfoList(List<p_bar> tower_infoList)
    {
        if (tower_infoList == null)
        {
            return;
        }
        for (int i = 0; i < tower_infoList.Count; i++)
        {
            AddTowerInfo(tower_infoList[i]);
        }
    }

    /// <summary>
    /// 添加碉堡
    /// </summary>
    /// <param name="tower_info"></param>
    public void AddTowerInfo(p_tb_tower tower_info)
    {
        TowerData townData = GetTowerinfoByCS(tower_info);

        Singleton<SceneMgr>.GetInstance().AddObj(townData.keyType, townData);
    }



    /// <summary>
    /// 获取碉堡数据
    /// </summary>
    /// <param name="tower_data"></param>
    public TowerData GetTowerinfoByCS(p_tb_tower tower_data)
    {
        // Only bases build TowerData with 0 and set isJidi true. isJidi is what makes BaseTowerObj
        // update the team blood bars and run the explosion ending instead of the die animation.
        TowerData charactorinfo = new TowerData(0);
        charactorinfo.key = tower_data.tower_id;
        charactorinfo.keyType = SceneObjDefine.towerDefine;
        charactorinfo.typeName = SceneObjDefine.towerName;
        // Server coordinates are in thousandths of a unit, so x = 2500 becomes worldPosx 2.5.
        charactorinfo.worldPosx = tower_data.x / 1000f;
        charactorinfo.worldPosy = tower_data.y / 1000f;
        // Depth is a fixed scene constant for every tower kind and is not taken from the server.
        charactorinfo.worldPosz = SceneObjPosDefine.tower;
        charactorinfo.worldRotateY = 0;
        charactorinfo.parentObj = SceneCtrs.objParent;
        charactorinfo.zhenying = tower_data.camp;
        charactorinfo.hp = tower_data.hp;
        charactorinfo.isJidi = true;
        charactorinfo.url = UrlConst.getPrefabUrl("plat" + 8);
        return charactorinfo;
    }

    /// <summary>
    /// 怪物角色
    /// </summary>
    /// <param name="tower_info"></param>
    public void AddTowerInfo(p_monster tower_info)
    {
        TowerData townData = GetTowerinfoByCS(tower_info);

        Singleton<SceneMgr>.GetInstance().AddObj(townData.keyType, townData);
    }

    /// <summary>
    /// 获取怪物角色
    /// </summary>
    /// <param name="tower_data"></param>
    /// <returns></returns>
    public TowerData GetTowerinfoByCS(p_monster tower_data)
    {
        // The url line below reads monsterVo.model without a null check, so the TowerData built
        // from this type must already carry a monsterVo.
        TowerData charactorinfo = new TowerData(tower_data.type);
        charactorinfo.key = tower_data.id;
        charactorinfo.keyType = SceneObjDefine.towerDefine;
        charactorinfo.townType = SceneObjDefine.monster;
        charactorinfo.typeName = SceneObjDefine.towerName;
        charactorinfo.worldPosx = tower_data.x / 1000f;
        charactorinfo.worldPosy = tower_data.y / 1000f;
        charactorinfo.worldPosz = SceneObjPosDefine.tower;
        charactorinfo.worldRotateY = 0;
        charactorinfo.parentObj = SceneCtrs.objParent;
        charactorinfo.hp = tower_data.hp;
        charactorinfo.isJidi = false;
        charactorinfo.url = UrlConst.getPrefabUrl(charactorinfo.monsterVo.model + "");

        return charactorinfo;
    }

    /// <summary>
    /// 障碍物角色
    /// </summary>
    /// <param name="bar_info"></param>
    public void AddTowerInfo(p_bar bar_info)
    {
        TowerData townData = GetTowerinfoByCS(bar_info);

        Singleton<SceneMgr>.GetInstance().AddObj(townData.keyType, townData);
    }

    /// <summary>
    /// 获取障碍物角色
    /// </summary>
    /// <param name="tower_data"></param>
    /// <returns></returns>
    public TowerData GetTowerinfoByCS(p_bar tower_data)
    {
        TowerData charactorinfo = new TowerData(tower_data.type);
        charactorinfo.key = tower_data.id;
        charactorinfo.keyType = SceneObjDefine.towerDefine;
        charactorinfo.townType = SceneObjDefine.monster;
        charactorinfo.typeName = SceneObjDefine.towerName;
        charactorinfo.worldPosx = tower_data.x / 1000f;
        charactorinfo.worldPosy = tower_data.y / 1000f;
        charactorinfo.worldPosz = SceneObjPosDefine.tower;
        charactorinfo.worldRotateY = 0;
        charactorinfo.parentObj = SceneCtrs.objParent;
        // Unlike the base and monster paths, no hp is copied for obstacles.
        charactorinfo.isJidi = false;
        charactorinfo.url = UrlConst.getPrefabUrl(charactorinfo.monsterVo.model + "");
        return charactorinfo;
    }



    /// <summary>
    /// 获取碉堡对象
    /// </summary>
    /// <param name="towerId"></param>
    /// <returns></returns>
    public BaseTowerObj GetTower(int towerId)
    {
        // The "as" cast gives null for a missing id and also for an object of another type stored
        // under the tower key.
        BaseTowerObj tower = Singleton<SceneMgr>.GetInstance().GetObj(SceneObjDefine.towerDefine, towerId) as BaseTowerObj;
        if (tower == null)
        {
            return null;
        }

        return tower;
    }



    /// <summary>
    /// 从服务器更新碉堡信息
    /// </summary>
    public void RefreshTowerInfo(int towerId, int type, int num, int killId = 0)
    {
        BaseTowerObj tower = GetTower(towerId);
        if (tower == null || tower.towerData == null)
        {
            return;
        }
        // Only blood updates are handled; any other attribute type is ignored.
        if (type == AttrDefine.blood)
        {
            // The change is the new value minus the old one: hp going from 1200 to 900 gives -300,
            // a loss, and a positive value is a heal.
            int deltNum = num - tower.towerData.hp;

            if (InfoView.Instance)
            {
                // The floating number appears when the local player caused the change, when no
                // killer id was given, or on any heal. Damage dealt by other players is not shown.
                if (killId == Singleton<SelfModel>.GetInstance().GetMyId() || killId == 0 || deltNum > 0)
                {
                    InfoView.Instance.AddFlyBlood(tower.towerData.key, deltNum);
                }
            }
            tower.towerData.hp = num;
            // The red tint is applied only on a loss, and only towers whose data has isAttackColor
            // react to it.
            if (deltNum < 0)
            {
                tower.SetAttackColor();
            }

            // shouji plays on every blood change, heals included. When that loop ends,
            // BaseTowerObj follows it with angry_idle for 5 seconds.
            tower.setAction(MonsterAction.shouji);
            // RefreshViewBlood changes the team bars only for bases; for other towers it returns
            // at once.
            tower.RefreshViewBlood();
        }

    }

    /// <summary>
    /// 碉堡死亡的时候
    /// </summary>
    public void DeadTower(int towerId, int killerId = 0, int skillId = 0)
    {
        BaseTowerObj tower = GetTower(towerId);
        // A missing, unloaded or already-dead tower is removed straight away with no sound or
        // effect, so a repeated death call only removes the tower.
        if (tower == null || tower.towerData == null || tower.baseObj == null || tower.towerData.isDead)
        {
            Singleton<SceneMgr>.GetInstance().RemoveObj(SceneObjDefine.towerDefine, towerId);
            return;
        }
        //是自己击杀
        if (killerId == Singleton<SelfModel>.GetInstance().GetMyId())
        {
            SoundMgr.PlayAudio(AudioDefine.killmonster);
        }
        // isDead is set before the effects, so a second call takes the early path above, and
        // GetNearRangeTower stops returning this tower.
        tower.towerData.isDead = true;
        Vector3 pos = new Vector3();
        pos.x = tower.baseObj.transform.position.x;
        // The effect sits at the top centre of the collider: a tower at y 3 with collider height 2
        // gives y 4.
        pos.y = tower.baseObj.transform.position.y + tower.boxCollider.size.y / 2;
        pos.z = 0;

        // Models below 10 use one effect and models above 10 the other; a model of exactly 10
        // matches neither test, and an entry without monsterVo gets neither.
        if (tower.towerData.monsterVo != null && tower.towerData.monsterVo.model < 10)
        {
            Singleton<EffectCtrs>.GetInstance().CreateEffect(9001, SceneCtrs.effectObj, pos, 0, 0, true, 2f, 0f, 0f);
        }

        if (tower.towerData.monsterVo != null && tower.towerData.monsterVo.model > 10)
        {
            Singleton<EffectCtrs>.GetInstance().CreateEffect(9002, SceneCtrs.effectObj, pos, 0, 0, true, 2f, 0f, 0f);
        }

        // Dead chooses the ending: a base starts explosions and the camera turn, a slider is
        // removed at once, and anything else plays die and is removed one second later.
        tower.Dead();

    }
    /// <summary>
    /// 获取塔的集合
    /// </summary>
    /// <returns></returns>
    public List<BaseTowerObj> GetTeamTowerByCamp(int camp)
    {
        List<BaseTowerObj> towerlist = new List<BaseTowerObj>();
        Dictionary<int, BaseObj> objList = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.towerDefine);
        if (objList == null)
        {
            // Returns null when there is no tower list at all, but an empty list when towers exist
            // and none match the camp.
            return null;
        }
        foreach (BaseTowerObj item in objList.Values)
        {
            if (item.towerData == null || item.towerData.zhenying != camp)
            {
                continue;
            }

            towerlist.Add(item);
        }
        return towerlist;
    }

    /// <summary>
    /// 设置敌方的作为攻击目标
    /// </summary>
    public void SetDirenCircle()
    {
        Dictionary<int, BaseObj> objList = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.towerDefine);

        // The camp is read from PlayerData, whereas IsMyTeamTower prefers the live character's
        // camp when one exists.
        int zhenying = Singleton<SelfModel>.GetInstance().PlayerData.zhenying;

        if (objList == null)
        {
            return;
        }
        foreach (BaseTowerObj item in objList.Values)
        {
            // Skips own-camp entries and everything that is not a base.
            if (item.towerData == null || item.towerData.zhenying == zhenying || item.towerData.isJidi == false)
            {
                continue;
            }
            if (MiniMapView.Instance)
            {
                MiniMapView.Instance.SetMiniCircle(item.minimapKey);
                // Stops after circling the first enemy base found. If MiniMapView is absent, the
                // loop goes on without circling anything.
                return;
            }
        }
    }

    /// <summary>
    /// 获取矩形范围的砖块
    /// </summary>
    /// <returns></returns>

    public BaseTowerObj GetNearRangeTower(GameObject posObj, float rangex, float rangey, bool judgeZhenying = false, float minX = 0f, float maxX = 10000f, float minY = 0f, float maxY = 10000f)
    {
        BaseTowerObj getObj = null;
        Vector2 posVect = new Vector2(posObj.transform.position.x, posObj.transform.position.y);
        Dictionary<int, BaseObj> objList = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.towerDefine);
        BaseChara myChara = Singleton<SceneMgr>.GetInstance().GetObjByObject(SceneObjDefine.charaDefine, posObj) as BaseChara;
        if (objList == null)
        {
            return null;
        }

        foreach (BaseTowerObj item in objList.Values)
        {
            // Skips the caller's own object, dead towers, entries without monsterVo, and sliders.
            if (item.baseObj == null || item.baseObj == posObj || item.towerData.isDead || item.towerData.monsterVo == null || item.towerData.monsterVo.type == MonsterTypeDefine.sliderType)
            {
                continue;
            }
            Vector3 itemPos = item.baseObj.transform.position;
            Vector2 oneObj = new Vector2(itemPos.x, itemPos.y);
            float rangyOne = Mathf.Abs(oneObj.y - posVect.y);
            float rangxOne = Mathf.Abs(oneObj.x - posVect.x);

            // A candidate must lie within rangex and rangey of posObj on each axis and inside the
            // min/max box.
            if (rangyOne <= rangey && rangxOne <= rangex && oneObj.x >= minX && oneObj.x <= maxX && oneObj.y >= minY && oneObj.y <= maxY)
            {
                getObj = item;
                // Only the vertical limit tightens, so the result is the candidate with the
                // smallest vertical distance, and horizontal distance never ranks candidates. With
                // rangey 5, towers at dy 4 and then dy 2 end on the dy 2 tower, and a later dy 3
                // fails. Because the test uses <=, a later tower with an equal dy replaces the
                // earlier one.
                rangey = rangyOne;
            }
        }
        return getObj;
    }

}

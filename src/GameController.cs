/*
 * Sends each gameplay action to one of two back ends, chosen by the current game type held in
 * SelfModel. Practice, free-practice and guide modes mostly go to the local PrcController, with
 * LearnController taking guide login and guide game over; other modes go out through
 * SceneController requests. Each action method re-reads the game type through the Is* checks at
 * call time, so a mode change applies on the next call and no mode state is kept here. World
 * coordinates are scaled by GmDefine.posRate and truncated to ints before they are passed on.
 * GameAgin and GameStart clear kill stats and PrcController state between rounds.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController : Singleton<GameController>
{
    public GameController()
    {

    }



    /// <summary>
    /// 登录
    /// </summary>
    public void Login(byte job, string name, byte state)
    {
        // Only three modes are handled, so in free-practice or any other type Login does nothing.
        // Practice login passes a fixed 1 and does not use job or state.
        if (IsPrc())
        {
            Singleton<PrcController>.GetInstance().PrcLogin(name, 1);
        }
        else if (IsFree())
        {
            SceneController.C2SMatch(name, state);
        }
        else if (IsGuid())
        {
            Singleton<LearnController>.GetInstance().LearnLogin(name);
        }
    }

    public void Info()
    {
        // Free-practice shares the local path here, unlike in Login. Guide mode matches no branch
        // and makes no call.
        if (IsPrc() || IsFreePrc())
        {
            Singleton<PrcController>.GetInstance().PrcRoleInfo();
        }
        else if (IsFree())
        {
            SceneController.C2SInit();
        }
    }

    public void TeamInfo()
    {
        if (IsPrc() || IsFreePrc())
        {
            Singleton<PrcController>.GetInstance().PrcTeamInfo();
        }
        else if (IsFree())
        {
            SceneController.C2SInitTeam();
        }
    }

    /// <summary>
    /// 同步坐标
    /// </summary>
    public void sendPos(int targetId, float x, float y, int moveRotate, int moveType)
    {
        // If posRate were 100, x = 1.257 would become 125. The cast truncates toward zero, so any
        // fraction left after scaling is dropped.
        int factorX = (int)(x * GmDefine.posRate);
        int factorY = (int)(y * GmDefine.posRate);
        // Any type that is not one of the three local modes, including freedom, goes to the
        // network call.
        if (IsPrc() || IsFreePrc() || IsGuid())
        {
            Singleton<PrcController>.GetInstance().PrcUpdatePos(targetId, factorX, factorY, moveRotate, moveType);
        }
        else
        {
            SceneController.C2SUpdatePos(targetId, factorX, factorY, moveRotate, moveType);
        }
    }

    /// <summary>
    /// 同步方向
    /// </summary>
    /// <param name="targetId"></param>
    /// <param name="rotate"></param>
    public void SendRotate(int targetId, int rotate)
    {
        if (IsPrc() || IsFreePrc() || IsGuid())
        {
            Singleton<PrcController>.GetInstance().PrcUpdateRotate(targetId, rotate);
        }
        else
        {
            SceneController.C2SUpdateRotate(targetId, rotate);
        }
    }


    public void SkillTo(BaseChara chara, int skillId, float direction, int powerPercent = 0,
        int targetId = -1, float x = 0, float y = 0) 
    {
        // Direction is sent in tenths as an int, so 37.46 becomes 374.
        int tempdire = (int)(direction * 10);
        int factorX = (int)(x * GmDefine.posRate);
        int factorY = (int)(y * GmDefine.posRate);

        // The local path does not use the scaled target point; only the network call carries
        // factorX and factorY.
        if (IsPrc() || IsFreePrc() || IsGuid())
        {
            Singleton<PrcController>.GetInstance().fightSkill(chara.charaData.key, skillId, tempdire, powerPercent, targetId);
        }
        else
        {
            SceneController.fightAttack(chara.charaData.key, skillId, tempdire, factorX, factorY, powerPercent, targetId);
        }

    }

    public void UseSpecialSkill(int charaKey, int skill_id, bool use)
    {
        // Both back ends take the flag as 0 or 1 rather than as a bool.
        int isUse = use ? 1 : 0;
        if (IsPrc() || IsGuid() || IsFreePrc())
        {
            Singleton<PrcController>.GetInstance().UseSpecialSkill(charaKey, skill_id, isUse);
        }
        else
        {
            SceneController.UseSpecialSkill(charaKey, skill_id, isUse);
        }
    }

    public void SendShieldEffect(int roleId, int attackedId, int skillId)
    {
        if (IsPrc() || IsGuid() || IsFreePrc())
        {

        }
        else
        {
            SceneController.SendShieldEffect(roleId, attackedId, skillId);
        }
    }

    /// <summary>
    /// 发送打断技能
    /// </summary>
    /// <param name="charaKey"></param>
    public void SendBreakSkill(int charaKey) 
    {
        if (IsPrc() || IsFreePrc() || IsGuid())
        {
            Singleton<PrcController>.GetInstance().SendBreakSkill(charaKey);
        }
        else
        {
            SceneController.SendBreakSkill(charaKey);
        }
    }

    /// <summary>
    /// 命中人
    /// </summary>
    public void Hit(int playerId, int targetId, int skillId, int dir,int powerPercent = 0, CharaData data = null)
    {
        // The data argument is not forwarded. The network call sends a fixed 1 as its third
        // argument.
        if (IsPrc() || IsFreePrc() || IsGuid())
        {
            Singleton<PrcController>.GetInstance().Hurt(playerId, targetId, skillId, dir, powerPercent);
        }
        else
        {
            SceneController.fightHit(playerId, targetId, 1, skillId, dir, powerPercent);
        }
    }

    /// <summary>
    /// 命中建筑
    /// </summary>
    public void HitItem(int playerId, int key, Vector3 pos)
    {
        // Only the network path needs the hit point, so scaling happens inside the else branch.
        if (IsPrc() || IsFreePrc() || IsGuid())
        {
            Singleton<PrcController>.GetInstance().HitItem(playerId, key);
        }
        else
        {
            int factorX = (int)(pos.x * GmDefine.posRate);
            int factorY = (int)(pos.y * GmDefine.posRate);
            SceneController.HitItem(key, factorX, factorY);
        }
    }

    public void HitTower(int attackId, int targetId, int skillId, int powerPercent = 0, BaseTowerObj tower = null)
    {
        if (IsPrc() || IsFreePrc() || IsGuid())
        {
            Singleton<PrcController>.GetInstance().HitTower(attackId, targetId, skillId, powerPercent);
        }
        else
        {
            // The network path reads tower.towerData, so tower must not be null here; the local
            // path does not use it. Monsters whose MonsterVo type is sliderType go to HitBar with
            // only the target id, other monsters go to mosterHit, and non-monster objects go to
            // HitTower.
            if (tower.towerData.townType == SceneObjDefine.monster)
            {
                if (tower.towerData.monsterVo != null && tower.towerData.monsterVo.type == MonsterTypeDefine.sliderType)
                {
                    SceneController.HitBar(targetId);
                }
                else
                {
                    SceneController.mosterHit(attackId, targetId, skillId, powerPercent);
                }
            }
            else
            {
                SceneController.HitTower(attackId, targetId, skillId, powerPercent);
            }
        }
    }

    /// <summary>
    /// 拾取道具
    /// </summary>
    public void GetItem(int playerId, List<BaseItem> list)
    {
        // Each item is sent in its own request. On the network path, energy items (typeName equal
        // to energyName) go to eatEnergy and all others go to PickItem. The lists are created
        // inside the loop, so each call carries a single key. The local path sends itemData.key,
        // and the network path sends baseData.key.
        foreach (var baseItem in list)
        {
            if (IsPrc() || IsFreePrc() || IsGuid())
            {
                Singleton<PrcController>.GetInstance().GetItem(playerId, baseItem.itemData.key);
            }
            else
            {
                //item进行分类
                List<int> eatItemIdList = new List<int>();
                List<int> pickItemIdList = new List<int>();
                if (baseItem.baseData.typeName == SceneObjDefine.energyName)
                {
                    eatItemIdList.Add(baseItem.baseData.key);
                }
                else
                {
                    pickItemIdList.Add(baseItem.baseData.key);
                }
                if (eatItemIdList.Count > 0)
                {
                    SceneController.eatEnergy(playerId, eatItemIdList);
                }
                if (pickItemIdList.Count > 0)
                {
                    SceneController.PickItem(playerId, pickItemIdList);
                }
            }
        }
    }

    public void ChangeGun(int playerId, int gunId)
    {
        if (IsPrc() || IsFreePrc() || IsGuid())
        {
        }
        else
        {
            SceneController.ChangeGun(playerId, gunId);
        }
    }

    /// <summary>
    /// platKey is forwarded only on the network path.
    /// </summary>
    public void CliderMove(int playerId, int platKey, int speedX, int speedY)
    {
        if (IsPrc() || IsFreePrc() || IsGuid())
        {
            Singleton<PrcController>.GetInstance().CliderMove(playerId, speedX, speedY);
        }
        else
        {
            SceneController.CliderMove(playerId, platKey, speedX, speedY);
        }
    }

    /// <summary>
    /// On the network path, both this method and CliderBtn send the same PlatEffect request.
    /// </summary>
    public void CliderPartol(int playerId, int platKey)
    {
        if (IsPrc() || IsFreePrc() || IsGuid())
        {
            Singleton<PrcController>.GetInstance().CliderPartol(playerId, platKey);
        }
        else
        {
            SceneController.PlatEffect(playerId, platKey);
        }
    }

    public void CliderBtn(int playerId, int platKey)
    {
        if (IsPrc() || IsFreePrc() || IsGuid())
        {
            Singleton<PrcController>.GetInstance().CliderBtn(playerId, platKey);
        }
        else
        {
            SceneController.PlatEffect(playerId, platKey);
        }
    }

    public void MoveBtweenPos(GameObject baseObj, int flyRotate)
    {
        // A null object is ignored. Network modes send nothing here, because only the local
        // controller resets positions.
        if (baseObj == null)
        {
            return;
        }
        if (IsPrc() || IsGuid() || IsFreePrc())
        {
            Singleton<PrcController>.GetInstance().PrcResetPos(baseObj, flyRotate);
        }
    }

    public void SendTeamTalk(int roleId, int type)
    {
        if (IsPrc() || IsGuid() || IsFreePrc())
        {
            Singleton<PrcController>.GetInstance().PrcSendTeamTalk(roleId, type);
        }
        else
        {
            SceneController.SendTeamTalk(roleId, type);
        }
    }

    public void SendPraise(int roleId, List<int> lists)
    {
        if (IsPrc() || IsGuid() || IsFreePrc())
        {

        }
        else
        {
            SceneController.SendPraise(roleId, lists);
        }
    }

    public void GameOver()
    {
        // Guide mode ends through LearnController only while its isBattle flag is set. Network
        // modes do nothing here.
        if (IsPrc() || IsFreePrc())
        {
            Singleton<PrcController>.GetInstance().GameOver();
        }
        else if (IsGuid() && Singleton<LearnController>.GetInstance().isBattle)
        {
            Singleton<LearnController>.GetInstance().GameOver();
        }
        
    }

    public void SendEndInfo()
    {
        // Only free-practice and guide modes report end stats, and both report through the network
        // call.
        if (IsFreePrc())
        {
            int killExp = Singleton<SelfModel>.GetInstance().getKillExp;
            int m_kill = Singleton<SelfModel>.GetInstance().Maxtotal_kill;
            int multi_kill = Singleton<SelfModel>.GetInstance().Maxmulti_kill;
            int con_kill = Singleton<SelfModel>.GetInstance().Maxconstant_kill;

            int rank = Singleton<RankModel>.GetInstance().GetRankById(Singleton<SelfModel>.GetInstance().GetMyId());
            // Byte flag that is 1 when RankModel ranks this player first and 0 otherwise.
            byte isMvp = 0;
            if (rank == 1)
            {
                isMvp = 1;
            }
            SceneController.SendEndInfo(killExp, m_kill, multi_kill, con_kill, isMvp);
        }
        else if(IsGuid())
        {
            // Guide totals add guide experience to kill experience, and the MVP flag is always 0.
            int killExp = Singleton<SelfModel>.GetInstance().getGuidExp + Singleton<SelfModel>.GetInstance().getKillExp;
            int m_kill = Singleton<SelfModel>.GetInstance().Maxtotal_kill;
            int multi_kill = Singleton<SelfModel>.GetInstance().Maxmulti_kill;
            int con_kill = Singleton<SelfModel>.GetInstance().Maxconstant_kill;
            SceneController.SendEndInfo(killExp, m_kill, multi_kill, con_kill, 0);
        }
    }

    public void GameAgin()
    {
        // Steps in order: enter the login scene, hide the panels, clear kill counters and local
        // practice state, then show the login view.
        Singleton<EnterScene>.GetInstance().enter(SceneDefine.login);
        UIMgr.UI.setPanelActive(false, true);
        Singleton<SelfModel>.GetInstance().ResetKillInfo();
        Singleton<PrcController>.GetInstance().ResetAllPrcInfo(false);
        BasePanel.showPanel(new LoadPanelVo("loginview", loginView.CLASS_NAME, Vector3.zero, false, true, true), null, true, null);
    }

    public void GameStart()
    {
        // Resets run only when the current scene is not the login scene; GameAgin performs the
        // same resets itself when it returns to login.
        if (Singleton<SelfInfoModel>.GetInstance().sceneStr != SceneDefine.login)
        {
            UIMgr.UI.setPanelActive(false, true);
            Singleton<SelfModel>.GetInstance().ResetKillInfo();
            Singleton<PrcController>.GetInstance().ResetAllPrcInfo(false);
        }
    }

    public void GetProficiency()
    {
        SceneController.GetProficiency();
    }

    public void SelectTeamGun(int roleId, int gunId)
    {
        if (IsPrc() || IsGuid() || IsFreePrc())
        {
            Singleton<PrcController>.GetInstance().SelectTeamGun(roleId, gunId);
        }
        else
        {
            // The network request carries only gunId; roleId is used only by the local path.
            SceneController.SelectTeamGun(gunId);
        }
    }

    public void SelectTimeOver()
    {
        // Only the local modes act when the selection timer ends.
        if (IsPrc() || IsGuid() || IsFreePrc())
        {
            Singleton<PrcController>.GetInstance().SelectTimeOver();
        }
    }

    #region 游戏模式
    /// <summary>
    /// 单机单人对战
    /// </summary>
    /// <returns></returns>
    public bool IsPrc()
    {
        if (Singleton<SelfModel>.GetInstance().GetGameType() == SceneTypeDefine.practice)
            return true;
        return false;
    }

    /// <summary>
    /// 自由单机对战
    /// </summary>
    /// <returns></returns>
    public bool IsFreePrc()
    {
        if (Singleton<SelfModel>.GetInstance().GetGameType() == SceneTypeDefine.frePrc)
            return true;
        return false;
    }

    /// <summary>
    /// 自由多人对战
    /// </summary>
    /// <returns></returns>
    public bool IsFree()
    {
        if (Singleton<SelfModel>.GetInstance().GetGameType() == SceneTypeDefine.freedom)
            return true;
        return false;
    }

    /// <summary>
    /// 单人教学
    /// </summary>
    /// <returns></returns>
    public bool IsGuid()
    {
        if (Singleton<SelfModel>.GetInstance().GetGameType() == SceneTypeDefine.guid)
            return true;
        return false;
    }

    /// <summary>
    /// 本地角色操作
    /// </summary>
    /// <returns></returns>
    public bool IsControlBySelf()
    {
        // True for practice and free-practice only. Guide mode is routed locally elsewhere but
        // does not count as self-controlled here.
        if (Singleton<SelfModel>.GetInstance().GetGameType() == SceneTypeDefine.practice ||
            Singleton<SelfModel>.GetInstance().GetGameType() == SceneTypeDefine.frePrc)
            return true;
        return false;
    }

    /// <summary>
    /// 团队匹配
    /// </summary>
    /// <returns></returns>
    public bool IsTeamBattle()
    {
        // Reads the battle type, which is separate from the game type the other checks read.
        if (Singleton<SelfModel>.GetInstance().GetBattleType() == SceneTypeDefine.team)
            return true;
        return false;
    }
    #endregion
}

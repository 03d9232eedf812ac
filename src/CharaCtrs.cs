/*
 * Turns server role records into scene character data and registers them with SceneMgr. It then
 * routes later per-character server events, such as movement, rotation, skills, attribute changes,
 * buffs, equipment, hits, deaths and kills, to the BaseChara found by id through GetChara. Most
 * handlers return without effect when the character, its data or its game object is missing, and
 * many also skip dead characters, so events for unknown or removed ids are dropped. Death handlers
 * update team kill and death tallies on SelfModel before marking the character dead, then report
 * the result to BattleModel. The rest are spatial queries over all scene characters, range checks
 * and AI helpers; the only state owned here is equipKey, the counter behind every EquipData key.
 */
using UnityEngine;
using System.Collections.Generic;

// 角色控制器
public class CharaCtrs : Singleton<CharaCtrs>
{
    /// <summary>
    /// Counter for EquipData keys. GetEquipInfo increments it before each use, so with this start
    /// value the first equipment gets key 1001, the next 1002, and so on; this class never lowers
    /// it.
    /// </summary>
    public int equipKey = 1000;

    // 添加角色
    public void AddCharaList(List<p_role_info> roles_info)
    {
        // A null list is ignored, and an empty list adds nothing.
        if (roles_info == null)
        {
            return;
        }
        // Walks the list backwards, so the last record is added first. A role whose ai_controller
        // equals the local player's id becomes an AI character at level 3; every other role is
        // added as an ordinary character.
        for (int i = roles_info.Count - 1; i >= 0; i--)
        {
            if (roles_info[i].ai_controller == Singleton<SelfModel>.GetInstance().GetMyId())
            {
                AddAiInfo(roles_info[i], 3);
            }
            else
            {
                AddCharaInfo(roles_info[i]);
            }
        }
    }

    // 添加角色数据，自己玩家
    public void AddCharaInfo(p_role_info role_info)
    {
        // Only the local player's own record calls UIMgr.setGray(false), and it does so before the
        // character data is built and registered.
        if (role_info.role_id == Singleton<SelfModel>.Instance.GetMyId())
        {
            UIMgr.setGray(false);
        }
        // The data is keyed by role_id under keyType charaDefine, which is the same bucket
        // GetChara later searches.
        CharaData obj = GetCharaInfoByCS(role_info);
        Singleton<SceneMgr>.GetInstance().AddObj(obj.keyType, obj);
    }

    // 通过协议获得角色数据
    public CharaData GetCharaInfoByCS(p_role_info role_info)
    {
        // Builds a fresh CharaData from a protocol record but does not register it. AddCharaInfo,
        // AddAiInfo and AddMonsterInfo each set their type-specific fields on the result and then
        // pass it to SceneMgr.AddObj.
        CharaData obj = new CharaData();
        obj.key = role_info.role_id;
        obj.keyType = SceneObjDefine.charaDefine;
        obj.typeName = SceneObjDefine.charaName;
        // 位置
        obj.worldPosx = role_info.x / GmDefine.posRate;
        obj.worldPosy = role_info.y / GmDefine.posRate;
        // Other characters get the depth SceneObjPosDefine.chara, and the local player's character
        // is overridden to isMy below, so the two sit on separate z layers.
        obj.worldPosz = SceneObjPosDefine.chara;
        //isMy
        if (role_info.role_id == Singleton<SelfModel>.GetInstance().GetMyId())
        {
            obj.worldPosz = SceneObjPosDefine.isMy;
        }
        // 父级
        obj.parentObj = SceneCtrs.objParent;
        // 模型方向
        obj.worldRotateY = 90f;
        // 水平翻转
        obj.flipRotate = role_info.dir - 1;
        obj.name = role_info.name;
        // 阵营
        obj.zhenying = role_info.camp;
        // 职业
        obj.job = role_info.job;
        // 当前hp
        obj.hp = role_info.hp;
        // 耗蓝
        obj.BlueRecover = role_info.mp;
        // Both BlueRecover and CostNum start from the record's mp. A later mp update through
        // RefreshInfos changes only CostNum.
        obj.CostNum = role_info.mp;
        // 当前等级
        obj.udpateLv(role_info.lv);
        // 模型地址
        obj.url = UrlConst.getPrefabUrl(PlayerModel.myModel);

        // 装备
        List<EquipData> equipList = new List<EquipData>();
        // Each equipment entry gets a new EquipData with its own key from GetEquipInfo. The same
        // item id listed twice therefore yields two entries with different keys.
        for (int i = 0; i < role_info.equip_list.Count; i++)
        {
            EquipData equip = GetEquipInfo(role_info.equip_list[i]);
            equipList.Add(equip);
        }
        obj._equipList = equipList;
        // BUFF
        List<BuffLevelData> buffList = new List<BuffLevelData>();
        // Buffs arrive as bare ids, so only buffId is filled on each BuffLevelData.
        for (int i = 0; i < role_info.buff_list.Count; i++)
        {
            BuffLevelData data = new BuffLevelData();
            data.buffId = role_info.buff_list[i];
            buffList.Add(data);
        }
        obj._buffList = buffList;
        return obj;
    }

    // 获得物品
    public EquipData GetEquipInfo(p_equip_info info)
    {
        // The counter is incremented before use, so no two EquipData made here share a key. The id
        // and num are taken from the record unchanged.
        equipKey++;
        EquipData obj = new EquipData(equipKey, info.id, info.num);
        return obj;
    }

    // 通过协议获得角色
    public BaseChara GetChara(int id)
    {
        // Looks the id up among charaDefine objects. The `as` cast yields null when the stored
        // object is not a BaseChara, and in either case the result is passed back to the caller.
        BaseChara chara = Singleton<SceneMgr>.GetInstance().GetObj(SceneObjDefine.charaDefine, id) as BaseChara;
        if (chara == null)
        {
            return null;
        }
        return chara;
    }

    // 刷新位置信息
    public void RefreshCharaPos(int targetId, float x, float y, int moveRotate, int moveType)
    {
        BaseChara chara = GetChara(targetId);
        // Position updates are dropped for dead characters and for characters without a game
        // object.
        if (chara == null || chara.charaData == null || chara.charaData.isDead || chara.baseObj == null)
        {
            return;
        }
        chara.RefreshPos(x, y, moveRotate, moveType);
    }

    // 刷新方向信息
    public void RefreshCharaRotate(int targetId, int rotate)
    {
        BaseChara chara = GetChara(targetId);
        if (chara == null || chara.charaData == null || chara.charaData.isDead || chara.baseObj == null)
        {
            return;
        }
        // A character under local control keeps its own facing, so server rotations apply only to
        // characters controlled elsewhere.
        if (chara.isSelfControl)
        {
            return;
        }
        chara.RefreshRotate(rotate);
    }

    // 释放技能
    public void fightSkill(int playerId, int skillId, int angle, int powerPercent = 0, int targetId = -1, int posx = 0, int posy = 0)
    {
        BaseChara chara = GetChara(playerId);
        if (chara == null || chara.charaData == null || chara.charaData.isDead || chara.baseObj == null)
        {
            return;
        }
        // The angle arrives scaled by 10, so 455 becomes 45.5. Bullet coordinates use the same
        // posRate division as spawn positions.
        float getAngle = angle / 10f;
        float bulletPosx = posx / GmDefine.posRate;
        float bulletPosy = posy / GmDefine.posRate;
        chara.UseSkillById(skillId, getAngle, powerPercent, targetId, bulletPosx, bulletPosy);
    }

    // 刷新数值属性
    public void RefreshInfos(int playerId, int type, int num, int killId = 0)
    {
        // This guard checks only that the character and its data exist, so attribute updates also
        // reach dead characters.
        BaseChara chara = GetChara(playerId);
        if (chara == null || chara.charaData == null)
        {
            return;
        }

        if (type == AttrDefine.blood)
        {
            // hpWill is the signed change against the old hp. A new value of 70 from 100 gives -30
            // (damage), and 120 from 100 gives +20 (a heal). It must be computed before hp is
            // overwritten below.
            int hpWill = num - chara.charaData.hp;
            if (InfoView.Instance)
            {
                // A floating number is shown when the local player dealt or took the change, when
                // killId is 0, or for any heal. Damage between two other characters shows nothing.
                if (killId == Singleton<SelfModel>.GetInstance().GetMyId()
                    || playerId == Singleton<SelfModel>.GetInstance().GetMyId()
                    || killId == 0 || hpWill > 0)
                {
                    InfoView.Instance.AddFlyBlood(chara.charaData.key, hpWill);
                }
            }
            // The new hp is stored even when no floating number was shown.
            chara.charaData.hp = num;
            if (hpWill < 0)
            {
                // Only damage goes on from here. Hurt info is reset, an AI character adds hatred
                // toward killId, and a monster receives Attacked with the positive amount (-30
                // becomes 30). Players get no further handling in this branch.
                chara.charaData.ResetHurtInfo();

                // 怪物 info
                if (chara.charaData.charaType == SceneObjDefine.charaAi)
                {
                    AiChara ai = chara as AiChara;
                    ai._aiCtrs.AddHatred(killId);

                }
                else if (chara.charaData.charaType == SceneObjDefine.charaMonster)
                {
                    MonsterChara monster = chara as MonsterChara;
                    monster._monsterCtrs.Attacked(killId, Mathf.Abs(hpWill));
                }
            }
        }
        else if (type == AttrDefine.speed)
        {
            // The speed attribute is stored directly as reduceSpeed, with no scaling.
            chara.charaData.reduceSpeed = num;
        }
        else if (type == AttrDefine.iceControl)
        {
            // A value of 1 sets the flag and breaks all current frozen states. Any other value
            // only clears the flag.
            if (num == 1)
            {
                chara.charaData.iceControl = true;
                // judge break
                chara.BreakAllfrozen(true);
            }
            else
            {
                chara.charaData.iceControl = false;
            }
        }
        else if (type == AttrDefine.yunxuan)
        {
            // This follows the same rule as iceControl: only 1 sets yunxuan and breaks frozen
            // states, and any other value clears it.
            if (num == 1)
            {
                chara.charaData.yunxuan = true;
                // judge break
                chara.BreakAllfrozen(true);
            }
            else
            {
                chara.charaData.yunxuan = false;
            }
        }
        else if (type == AttrDefine.lv)
        {
            // The level goes through chara.setLv rather than being written to charaData directly.
            chara.setLv(num);
        }
        else if (type == AttrDefine.mp)
        {
            // Negative mp is clamped to zero, so -5 is stored as 0. Only CostNum is updated.
            if (num < 0)
            {
                num = 0;
            }
            chara.charaData.CostNum = num;
        }
    }

    // 使用技能
    public void UseSpeSkill(int playerId, int skillId, bool use = true)
    {
        BaseChara chara = GetChara(playerId);
        if (chara == null || chara.charaData == null)
        {
            return;
        }


        // isUseSkill1ToS is cleared on every call. Only skills whose pmove_type is moveTypeSpeed
        // go on to change speed fields; any other skill type stops after that flag.
        SkillVo skillInfo = SkillModel.instance().GetVoBySkillId(skillId);
        chara.charaData.isUseSkill1ToS = false;
        if (skillInfo.pmove_type == SpeSkillDefine.moveTypeSpeed)
        {
            // Both parameters are stored in thousandths, so a pmove_parm1 of 1500 becomes 1.5.
            float addPm = skillInfo.pmove_parm1 / 1000f;
            float addSpeed = skillInfo.pmove_parm2 / 1000f;
            chara.charaData.isUsingSkill1 = use;
            if (use)
            {
                chara.charaData.addSkillSpeed = addPm;
                chara.charaData.addSkillMaxSpeed = addSpeed;
                chara.charaData.reduceSkillSpeed = 0f;
                // AddSpeedRotate follows the model's current Y euler angle. A value strictly
                // between 0 and 180 gives 1, for example 90; a value of 0, or 180 and above such
                // as 270, gives -1.
                if (chara.baseObj.transform.eulerAngles.y > 0)
                {
                    if (chara.baseObj.transform.eulerAngles.y < 180)
                    {
                        chara.AddSpeedRotate = 1;
                    }
                    else
                    {
                        chara.AddSpeedRotate = -1;
                    }
                }
                else
                {
                    chara.AddSpeedRotate = -1;
                }
            }
            else
            {
                // Ending the skill zeroes both boosts and reuses addPm as reduceSkillSpeed. For
                // example, a parm1 of 1500 leaves a reduceSkillSpeed of 1.5.
                chara.charaData.addSkillSpeed = 0f;
                chara.charaData.addSkillMaxSpeed = 0f;
                chara.charaData.reduceSkillSpeed = addPm;
            }
        }
    }

    // 打断技能
    public void BreakSkill(int playerId)
    {
        // This has no dead check, and breaking always passes true to BreakAllfrozen.
        BaseChara chara = GetChara(playerId);
        if (chara == null || chara.charaData == null)
        {
            return;
        }
        chara.BreakAllfrozen(true);
    }

    // 盾牌抵挡
    public void HitShield(int attackedId, int skillId, int is_parry)
    {
        BaseChara chara = GetChara(attackedId);
        if (chara == null || chara.charaData == null)
        {
            return;
        }
        // The steps run in a fixed order: play the shield effect, clear the send-frozen state,
        // break frozen states, then play the brkShield action.
        chara._skillMgr._skillEffMgr.HitShieldEffect(skillId, is_parry);
        chara.SetSendFrozen(false, 0);
        // 打断
        bool judge = false;
        // judge is true only for a locally controlled character, and that is the value
        // BreakAllfrozen receives.
        if (chara.isSelfControl)
        {
            judge = true;
        }
        chara.BreakAllfrozen(judge);
        // A non-zero is_parry skips the brkShield action. The effect and the frozen reset above
        // still run.
        if (is_parry == 0)
        {
            chara._action.SetActionByType(ActionType.brkShield);
        }
    }

    /// <summary>
    /// Clears the character's action-driven frozen state after a failed attack. It has no dead
    /// check.
    /// </summary>
    public void AttackFail(int attackedId)
    {
        BaseChara chara = GetChara(attackedId);
        if (chara == null || chara.charaData == null)
        {
            return;
        }
        chara.SetFrozen_actionCs(false, 0);
    }

    // 受伤
    public void Hurt(int playerId, int skillId, int hurtRote, int powerPercent = 0)
    {
        BaseChara chara = GetChara(playerId);
        if (chara == null || chara.charaData == null || chara.charaData.isDead)
        {
            return;
        }
        // Monsters never play hurt rigor from this call; players and AI do.
        if (chara.charaData.charaType == SceneObjDefine.charaMonster)
        {
            return;
        }
        chara.HurtRigor(skillId, hurtRote, powerPercent);
    }

    // 改变装备
    public void RefreshEquip(int playerId, int itemId, int itemNum)
    {
        BaseChara chara = GetChara(playerId);
        if (chara == null || chara.charaData == null || chara.baseObj == null || chara.charaData.isDead)
        {
            return;
        }

        // Wraps the ids in a protocol-shaped record so that GetEquipInfo assigns the key. The
        // short casts wrap values outside the short range, so 40000 becomes -25536.
        p_equip_info eInfo = new p_equip_info();
        eInfo.id = (short)itemId;
        eInfo.num = (short)itemNum;
        EquipData data = GetEquipInfo(eInfo);
        chara.AddEquip(data);
    }

    // 增加临时装备
    public void AddEquipTemp(int playerId, int equipId)
    {
        BaseChara chara = GetChara(playerId);
        if (chara == null || chara.charaData == null)
        {
            return;
        }
        p_equip_info eInfo = new p_equip_info();
        eInfo.id = (short)equipId;
        // Temporary equipment gets a fixed num of 10000 and goes to the equip manager's temporary
        // list, not through AddEquip.
        eInfo.num = 10000;
        EquipData data = GetEquipInfo(eInfo);
        chara._equipMgr.AddTempEquipList(data);
    }

    // 增加BUFF
    public void AddBuff(int playerId, int buffId, int killerId = -1, int skillId = 1202)
    {
        // The default killerId of -1 and skillId of 1202 are passed through unchanged when the
        // caller omits them.
        BaseChara chara = GetChara(playerId);
        if (chara == null || chara.charaData == null || chara.charaData.isDead)
        {
            return;
        }

        chara.AddBuff(buffId,killerId,skillId);
    }

    // 移除BUFF
    public void RemoveBuff(int playerId, int buffId)
    {
        BaseChara chara = GetChara(playerId);
        if (chara == null || chara.charaData == null || chara.charaData.isDead)
        {
            return;
        }
        chara.RemoveBuff(buffId);
    }

    // 刷新速度信息
    public void CliderMove(int playerId, int speedX, int speedY)
    {
        // Speed updates, like rotations, are ignored for a locally controlled character.
        BaseChara chara = GetChara(playerId);
        if (chara == null || chara.charaData == null)
        {
            return;
        }
        if (chara.isSelfControl)
        {
            return;
        }

        chara.CliderMove(speedX, speedY);
    }

    // 靠近一个点
    public void CliderPartol(int posx, int posy, int partolId, int playerId)
    {
        BaseChara chara = GetChara(playerId);
        if (chara == null || chara.charaData == null)
        {
            return;
        }
        // The target point is scaled by posRate like every other server position before the
        // character is sent toward it.
        float posxf = posx / GmDefine.posRate;
        float posyf = posy / GmDefine.posRate;
        chara.PartolToPos(posxf, posyf, partolId);
    }

    // 死亡
    public void Dead(int deadId, int killerId, int killGunId)
    {
        // The killer may be absent from the scene; RefreshTeamKillInfo tolerates a null killer.
        // The isDead guard makes a repeated death event for the same character do nothing, so
        // tallies are not counted twice.
        BaseChara deadChara = GetChara(deadId);
        BaseChara killerChara = GetChara(killerId);
        if (deadChara == null || deadChara.charaData == null || deadChara.baseObj == null || deadChara.charaData.isDead)
        {
            return;
        }
        // Tallies are updated before the character is flagged dead and Dead() runs.
        RefreshTeamKillInfo(deadChara, killerChara);
        deadChara.charaData.isDead = true;
        deadChara.Dead();
        // 判断击杀人为自己特效
        Vector3 pos;
        // The effect position is one unit above the dead character's current position, with z
        // forced to 0.
        pos = new Vector3();
        pos.x = deadChara.baseObj.transform.position.x;
        pos.y = deadChara.baseObj.transform.position.y + 1f;
        pos.z = 0f;
        // Effect 9001 plays only when the local player is the one who died or the killer.
        if (deadId == Singleton<SelfModel>.GetInstance().GetMyId()
            || killerId == Singleton<SelfModel>.GetInstance().GetMyId())
        {
            Singleton<EffectCtrs>.GetInstance().CreateEffect(9001, SceneCtrs.effectObj, pos, 0f, 0, true, 2f);
        }
        // 判断死亡人为自己的情况
        if (deadChara.isSelfControl)
        {
            // The death panel is shown only for a locally controlled victim and names the killer.
            // Nothing is shown if the killer cannot be found.
            if (FightView.Instance)
            {
                BaseChara unknowChara = GetChara(killerId);
                if (unknowChara != null && unknowChara.charaData != null && FightView.Instance)
                {
                    FightView.Instance.SetDeadInfo(unknowChara.charaData.name, false);
                }
            }
        }
        // BattleModel is updated on every death that passes the guard, whether or not the killer
        // is present.
        Singleton<BattleModel>.GetInstance().RefreBatByID(deadId, killerId, killGunId);

    }

    // 击杀数，无 
    public void KillNum(int deadId, int killerId, int multi_kill, int constant_kill, int damage = 100)
    {
        // Both characters must be present. Everything after this point is feedback for the killing
        // side only.
        BaseChara deadChara = GetChara(deadId);
        BaseChara killerChara = GetChara(killerId);
        if (deadChara == null || deadChara.charaData == null || killerChara == null || killerChara.charaData == null)
        {
            return;
        }
        // 只有攻击者自己能看见
        if (!killerChara.isSelfControl)
        {
            return;
        }

        // With no FightView open, nothing is shown or played. The kill sound checks isSelf, which
        // is a separate flag from isSelfControl.
        if (FightView.Instance == null)
        {
            return;
        }
        // 播放杀人语音
        if (killerChara.isSelf)
        {
            SoundMgr.PlayAudio(AudioDefine.killrole);
        }

        // 新手引导中不显现
        if (Singleton<GameController>.GetInstance().IsGuid() && !Singleton<LearnController>.GetInstance().isBattle)
        {
            return;
        }
        // 连杀
        if (multi_kill > 1)
        {
            // Counts matter only above 1. SetKillListInfo runs only when the count differs from
            // the one stored on SelfModel, so two events that both report 2 trigger it once. The
            // multi-kill count goes in the first argument and the constant-kill count in the
            // second, with the other set to 0.
            if (multi_kill != Singleton<SelfModel>.GetInstance().multi_kill)
            {
                Singleton<SelfModel>.GetInstance().multi_kill = multi_kill;
                Singleton<SelfModel>.GetInstance().SetKillListInfo(multi_kill, 0);
            }
        }
        // 终结
        if (constant_kill > 1)
        {
            if (constant_kill != Singleton<SelfModel>.GetInstance().constant_kill)
            {
                Singleton<SelfModel>.GetInstance().constant_kill = constant_kill;
                Singleton<SelfModel>.GetInstance().SetKillListInfo(0, constant_kill);
            }
        }
    }

    // 组队死亡判定
    public void DeadTeam(int deadId, int lastKilldr, List<p_tb_killer> killers)
    {
        // Handles a death credited to several killers. lastKilldr is the final hitter, and killers
        // holds each participant's entry.
        BaseChara deadChara = GetChara(deadId);
        BaseChara lastChara = GetChara(lastKilldr);
        BaseChara myChara = null;
        p_tb_killer lastInfo = null;
        p_tb_killer myInfo = null;
        if (deadChara == null || deadChara.charaData == null || deadChara.baseObj == null || deadChara.charaData.isDead)
        {
            return;
        }
        // Picks out the local player's entry into myInfo and lastKilldr's entry into lastInfo. If
        // an id appears more than once, the later entry wins.
        for (int i = 0; i < killers.Count; i++)
        {
            if (Singleton<SelfModel>.GetInstance().GetMyId() == killers[i].killer_id)
            {
                myChara = GetChara(killers[i].killer_id);
                myInfo = killers[i];
            }
            if (lastKilldr == killers[i].killer_id)
            {
                lastInfo = killers[i];
            }
        }
        // Kill credit for the tallies goes to the local player's character when it appears among
        // the killers, and otherwise to the last killer.
        if (myChara != null)
        {
            RefreshTeamKillInfo(deadChara, myChara);
        }
        else
        {
            RefreshTeamKillInfo(deadChara, lastChara);
        }
        deadChara.charaData.isDead = true;
        deadChara.Dead();

        // 判断击杀人为自己特效
        Vector3 pos;
        pos = new Vector3();
        pos.x = deadChara.baseObj.transform.position.x;
        pos.y = deadChara.baseObj.transform.position.y + 1f;
        pos.z = 0f;
        // The effect plays when the local player died or is among the killers, not only when they
        // landed the last hit.
        if (deadId == Singleton<SelfModel>.GetInstance().GetMyId() || myChara != null)
        {
            Singleton<EffectCtrs>.GetInstance().CreateEffect(9001, SceneCtrs.effectObj, pos, 0f, 0, true, 2f);
        }
        if (deadChara.isSelfControl)
        {
            if (FightView.Instance)
            {
                // The death panel names the last killer, even when the local player also took part
                // in the kill.
                BaseChara unknowChara = GetChara(lastKilldr);
                if (unknowChara != null && unknowChara.charaData != null && FightView.Instance)
                {
                    FightView.Instance.SetDeadInfo(unknowChara.charaData.name, false);
                }
            }
        }

        // 击杀
        Singleton<BattleModel>.GetInstance().RefreBatByID(deadId, lastKilldr, lastInfo.gun_id);
        // Kill streak feedback runs only for the local player, using that player's own entry from
        // killers.
        if (myChara != null)
        {
            KillNum(deadId, Singleton<SelfModel>.GetInstance().GetMyId(), myInfo.multi_kill, myInfo.constant_kill, myInfo.damage);
        }
    }

    // 刷新组队击杀详情
    void RefreshTeamKillInfo(BaseChara deadChara, BaseChara killerChara)
    {
        // The dead side is updated before the killer side, and the team view is refreshed after
        // both counts change.
        RefreshTeamDead(deadChara);
        RefreshTeamKiller(killerChara);
        // 设置界面
        if (TeamBataView.Instance)
        {
            TeamBataView.Instance.RefreshTeamKillInfo();
        }
    }

    // 刷新组队死亡
    void RefreshTeamDead(BaseChara deadChara)
    {
        if (deadChara == null || deadChara.charaData == null)
        {
            return;
        }
        // One death can raise both counters: myInvolDead for a locally controlled character, and
        // teamDead for any character in the local player's camp.
        if (deadChara.isSelfControl)
        {
            Singleton<SelfModel>.GetInstance().myInvolDead++;
        }
        if (deadChara.isMyZhenying())
        {
            Singleton<SelfModel>.GetInstance().teamDead++;
        }
    }

    // 刷新组队击杀
    void RefreshTeamKiller(BaseChara killerChara)
    {
        if (killerChara == null || killerChara.charaData == null)
        {
            return;
        }
        // This mirrors RefreshTeamDead: myInvolKill counts locally controlled killers, and
        // teamKill counts killers in the local player's camp.
        if (killerChara.isSelfControl)
        {
            Singleton<SelfModel>.GetInstance().myInvolKill++;
        }
        if (killerChara.isMyZhenying())
        {
            Singleton<SelfModel>.GetInstance().teamKill++;
        }
    }

    // 求视线内范围最近角色，无限制
    public BaseChara GetLookNearChara(GameObject posObj, float range, int LookRotate, bool judgeZhenying = false)
    {
        // Scans every scene character and returns the nearest live one within range that lies on
        // the facing side, or null if none qualifies.
        BaseChara nearChara = null;
        Vector2 posObjPos = new Vector2(posObj.transform.position.x, posObj.transform.position.y);
        Dictionary<int, BaseObj> objList = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.charaDefine);
        BaseChara posChara = Singleton<SceneMgr>.GetInstance().GetObjByObject(SceneObjDefine.charaDefine, posObj) as BaseChara;
        if (objList == null)
        {
            return null;
        }
        foreach (BaseChara chara in objList.Values)
        {
            // The object at the search origin, characters without data or a game object, and dead
            // characters are skipped.
            if (chara.baseObj != null && chara.baseObj != posObj && chara.charaData != null && !chara.charaData.isDead)
            {
                // 判断阵营
                if (judgeZhenying && posChara != null && posChara.IsSameZhenYing(chara))
                {
                    continue;
                }
                Vector3 vector = chara.baseObj.transform.position;
                Vector2 otherPosObj = new Vector2(vector.x, vector.y);
                float distance = Vector2.Distance(posObjPos, otherPosObj);
                // dirJudge is LookRotate times the horizontal offset, and it must not be negative.
                // With LookRotate 1 and an origin at x 5, a character at x 3 gives -2 and is
                // skipped, while one at x 7 passes. Equal x always passes.
                float dirJudge = LookRotate * (otherPosObj.x - posObjPos.x);
                if (distance <= range && dirJudge >= 0)
                {
                    nearChara = chara;
                    // Shrinking range to the accepted distance means any later candidate must be
                    // at least as close. The result is the closest match, with ties going to the
                    // one iterated later.
                    range = distance;
                }
            }
        }
        return nearChara;
    }

    // 求视线内范围最近角色 (矩形范围)
    public BaseChara GetLookNearRangeChara(GameObject posObj, float rangex, float rangey, int LookRotate, bool judgeZhenying = false)
    {
        BaseChara nearChara = null;
        Vector2 posObjPos = new Vector2(posObj.transform.position.x, posObj.transform.position.y);
        Dictionary<int, BaseObj> objList = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.charaDefine);
        BaseChara posChara = Singleton<SceneMgr>.GetInstance().GetObjByObject(SceneObjDefine.charaDefine, posObj) as BaseChara;
        if (objList == null)
        {
            return null;
        }
        foreach (BaseChara chara in objList.Values)
        {
            if (chara.baseObj != null && chara.baseObj != posObj && !chara.charaData.isDead)
            {
                // 判断阵营
                if (judgeZhenying && posChara != null && posChara.IsSameZhenYing(chara))
                {
                    continue;
                }
                Vector3 vector = chara.baseObj.transform.position;
                Vector2 otherPosObj = new Vector2(vector.x, vector.y);
                float distancex = Mathf.Abs(posObjPos.x - otherPosObj.x);
                float distancey = Mathf.Abs(posObjPos.y - otherPosObj.y);
                float dirJudge = LookRotate * (otherPosObj.x - posObjPos.x);
                // Both limits shrink to the accepted offsets, so a later candidate must be no
                // farther on either axis. After accepting a character at offsets (1, 4), one at
                // (2, 1) is rejected because 2 > 1.
                if (distancex <= rangex && distancey <= rangey && dirJudge >= 0)
                {
                    nearChara = chara;
                    rangex = distancex;
                    rangey = distancey;
                }
            }
        }
        return nearChara;
    }

    // 求范围最近角色
    public BaseChara GetNearChara(GameObject posObj, float range)
    {
        // This variant has no camp or facing filter and works like the circular search above.
        BaseChara nearChara = null;
        Vector2 posObjPos = new Vector2(posObj.transform.position.x, posObj.transform.position.y);
        Dictionary<int, BaseObj> objList = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.charaDefine);
        if (objList == null)
        {
            return null;
        }
        foreach (BaseChara chara in objList.Values)
        {
            if (chara.baseObj != null && chara.baseObj != posObj && !chara.charaData.isDead)
            {
                Vector3 vector = chara.baseObj.transform.position;
                Vector2 otherPosObj = new Vector2(vector.x, vector.y);
                float distance = Vector2.Distance(posObjPos, otherPosObj);
                if (distance <= range)
                {
                    nearChara = chara;
                    range = distance;
                }
            }
        }
        return nearChara;
    }

    // 求范围最近角色 (矩形范围)
    public BaseChara GetNearRangeChara(GameObject posObj, float rangex, float rangey, bool judgeZhenying = false)
    {
        BaseChara nearChara = null;
        Vector2 posObjPos = new Vector2(posObj.transform.position.x, posObj.transform.position.y);
        Dictionary<int, BaseObj> objList = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.charaDefine);
        BaseChara posChara = Singleton<SceneMgr>.GetInstance().GetObjByObject(SceneObjDefine.charaDefine, posObj) as BaseChara;
        int lowesthp = 10000;
        if (objList == null)
        {
            return null;
        }
        foreach (BaseChara chara in objList.Values)
        {
            if (chara.baseObj != null && chara.baseObj != posObj && !chara.charaData.isDead)
            {
                // 判断阵营
                if (judgeZhenying && posChara != null && posChara.IsSameZhenYing(chara))
                {
                    continue;
                }
                Vector3 vector = chara.baseObj.transform.position;
                Vector2 otherPosObj = new Vector2(vector.x, vector.y);
                float distancey = Mathf.Abs(otherPosObj.y - posObjPos.y);
                float distancex = Mathf.Abs(otherPosObj.x - posObjPos.x);
                // Only rangey shrinks here, so later candidates must be vertically no farther,
                // while the full rangex still applies.
                if (distancey <= rangey && distancex <= rangex)
                {
                    nearChara = chara;
                    rangey = distancey;
                    lowesthp = chara.charaData.hp;
                }
            }
        }
        return nearChara;
    }

    // 求范围最近角色列表 (矩形范围)
    public List<BaseChara> GetNearCharaList(GameObject posObj, float rangex, float rangey, bool judgeZhenying = false)
    {
        // Collects every live match in the rectangle. It returns null when the scene has no
        // character list and an empty list when nothing matches.
        List<BaseChara> charaList = new List<BaseChara>();
        Vector2 posObjPos = new Vector2(posObj.transform.position.x, posObj.transform.position.y);
        Dictionary<int, BaseObj> objList = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.charaDefine);
        BaseChara posChara = Singleton<SceneMgr>.GetInstance().GetObjByObject(SceneObjDefine.charaDefine, posObj) as BaseChara;
        if (objList == null)
        {
            return null;
        }
        foreach (BaseChara chara in objList.Values)
        {
            if (chara.baseObj != null && chara.baseObj != posObj && !chara.charaData.isDead)
            {
                // 判断阵营
                if (judgeZhenying && posChara != null && posChara.IsSameZhenYing(chara))
                {
                    continue;
                }
                Vector3 vector = chara.baseObj.transform.position;
                Vector2 otherPosObj = new Vector2(vector.x, vector.y);
                float distancey = Mathf.Abs(otherPosObj.y - posObjPos.y);
                float distancex = Mathf.Abs(otherPosObj.x - posObjPos.x);
                if (distancey <= rangey && distancex <= rangex)
                {
                    charaList.Add(chara);
                }
            }
        }
        return charaList;
    }

    // 求范围是否存在低血量角色，矩形
    public bool IsNearAndBloodChara(GameObject posObj, float rangex, float rangey, bool judgeZhenying = false, int getHpPercet = 100)
    {
        Vector2 posObjPos = new Vector2(posObj.transform.position.x, posObj.transform.position.y);
        Dictionary<int, BaseObj> objList = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.charaDefine);
        if (objList == null)
        {
            return false;
        }
        foreach (BaseChara chara in objList.Values)
        {
            if (chara.baseObj != null && chara.baseObj != posObj && !chara.charaData.isDead)
            {
                Vector3 vector = chara.baseObj.transform.position;
                Vector2 otherPosObj = new Vector2(vector.x, vector.y);
                float distancey = Mathf.Abs(otherPosObj.y - posObjPos.y);
                float distancex = Mathf.Abs(otherPosObj.x - posObjPos.x);
                // The hp percentage is computed in floats; hp 30 of maxHp 120 gives 25, which
                // passes the default limit of 100. A maxHp of 0 yields infinity or NaN, and either
                // fails the test.
                float hpPercent = chara.charaData.hp * 100f / chara.charaData.maxHp;
                if (distancey <= rangey && distancex <= rangex && hpPercent <= getHpPercet)
                {
                    return true;
                }
            }
        }
        return false;
    }

    // 是否在自己的ai或者玩家范围内 (矩形范围)
    public bool isInSelfRange(GameObject posObj, float rangex, float rangey)
    {
        // The reference point is the local player's own character, looked up by the player's id.
        BaseChara selfChara = GetChara(Singleton<SelfModel>.GetInstance().GetMyId());
        if (selfChara == null || selfChara.baseObj == null)
        {
            return false;
        }
        Vector3 vector = posObj.transform.position;
        Vector3 otherVector = selfChara.baseObj.transform.position;

        float distancey = Mathf.Abs(otherVector.y - vector.y);
        float distancex = Mathf.Abs(otherVector.x - vector.x);
        if (distancey <= rangey && distancex <= rangex)
        {
            return true;
        }
        return false;
    }

    // 是否在视角范围中
    public bool IsInCamRange(GameObject posObj, float rangex, float rangey)
    {
        // With no camera object, every position counts as in view.
        if (SceneCtrs.cameObj == null)
        {
            return true;
        }
        Vector3 vector = posObj.transform.position;
        Vector3 otherVector = SceneCtrs.cameObj.transform.position;
        float distancey = Mathf.Abs(otherVector.y - vector.y);
        float distancex = Mathf.Abs(otherVector.x - vector.x);
        if (distancey <= rangey && distancex <= rangex)
        {
            return true;
        }
        return false;
    }

    // 是否在自己的队伍的范围中 (矩形范围)
    public bool IsInMyTeamRange(GameObject posObj, float rangex, float rangey)
    {
        // True as soon as any character in the local player's camp has posObj within its
        // rectangle. There is no isDead check.
        Dictionary<int, BaseObj> objList = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.charaDefine);
        if (objList == null)
        {
            return false;
        }
        foreach (BaseChara chara in objList.Values)
        {
            if (chara.charaData == null || chara.baseObj == null || !chara.isMyZhenying())
            {
                continue;
            }

            if (isInSameRange(chara.baseObj, posObj, rangex, rangey))
            {
                return true;
            }
        }
        return false;
    }

    // 是否在自己队伍的雷达站范围内
    public bool IsInMySearChPlat(GameObject posObj)
    {
        // Only platforms of the local player's camp are checked. Each platform's own parm2 and
        // parm3 serve as its horizontal and vertical reach.
        List<BasePlatObj> platList = Singleton<PlatCtrs>.GetInstance().GetSearchPlat(Singleton<SelfModel>.GetInstance().PlayerData.zhenying);
        if (platList == null)
        {
            return false;
        }
        for (int i = 0; i < platList.Count; i++)
        {
            if (platList[i].baseObj == null)
            {
                continue;
            }
            if (isInSameRange(platList[i].baseObj, posObj, platList[i].platData.platVo.parm2, platList[i].platData.platVo.parm3))
            {
                return true;
            }
        }
        return false;
    }

    // 是否在队伍的塔范围中
    public bool IsInMySearchTower(GameObject posObj)
    {
        // Towers of the local player's camp all share the fixed TownDefine search extents.
        List<BaseTowerObj> towerList = Singleton<TowerCtrs>.GetInstance().GetTeamTowerByCamp(Singleton<SelfModel>.GetInstance().PlayerData.zhenying);
        if (towerList == null)
        {
            return false;
        }
        for (int i = 0; i < towerList.Count; i++)
        {
            if (towerList[i].baseObj == null)
            {
                continue;
            }
            if (isInSameRange(towerList[i].baseObj, posObj, TownDefine.towerSearchX, TownDefine.towerSearchY))
            {
                return true;
            }
        }
        return false;
    }

    // 是否在单个物体的范围中
    public bool isInSameRange(GameObject setposObj, GameObject posObj, float rangex, float rangey)
    {
        // The ranges are half-extents around setposObj, and the bounds are inclusive. A target 3
        // units right and 1 up passes with rangex 3 and rangey 2.
        Vector3 vector = posObj.transform.position;
        Vector3 otherVector = setposObj.transform.position;
        float distancey = Mathf.Abs(otherVector.y - vector.y);
        float distancex = Mathf.Abs(otherVector.x - vector.x);
        if (distancey <= rangey && distancex <= rangex)
        {
            return true;
        }
        return false;
    }

    // 准备重生
    public void ReBorn(CharaData charaData)
    {
        // In self-controlled mode every character is sent to PrcReBorn. In guide mode only
        // non-monsters are sent there. In every other case the character is removed from the
        // scene.
        if (Singleton<GameController>.GetInstance().IsControlBySelf())
        {
            Singleton<PrcController>.GetInstance().PrcReBorn(charaData);
            return;
        }
        else if (Singleton<GameController>.GetInstance().IsGuid() && charaData.charaType != SceneObjDefine.charaMonster)
        {
            Singleton<PrcController>.GetInstance().PrcReBorn(charaData);
            return;
        }
        Singleton<SceneMgr>.GetInstance().RemoveObj(SceneObjDefine.charaDefine, charaData.key);
    }

    // 添加Ai集合
    public void AddAiList(List<p_role_info> roles_info, int level)
    {
        if (roles_info == null)
        {
            return;
        }
        // Walks the list backwards like AddCharaList, and every role in it gets the same AI level.
        for (int i = roles_info.Count - 1; i >= 0; i--)
        {
            AddAiInfo(roles_info[i], level);
        }
    }

    // 添加Ai数据
    public void AddAiInfo(p_role_info role_info, int level)
    {
        // The type and AI level are set on the data before it is handed to SceneMgr.AddObj.
        CharaData charaData = GetCharaInfoByCS(role_info);
        charaData.charaType = SceneObjDefine.charaAi;
        charaData.aiLv = level;
        Singleton<SceneMgr>.GetInstance().AddObj(charaData.keyType, charaData);
    }

    // 添加怪物数据
    public void AddMonsterInfo(p_role_info role_info, int type2)
    {
        CharaData charaData = GetCharaInfoByCS(role_info);
        charaData.charaType = SceneObjDefine.charaMonster;
        charaData.type2 = type2;
        Singleton<SceneMgr>.GetInstance().AddObj(charaData.keyType, charaData);
    }

    // 通过type判断场上角色数
    public int GetCharaNumByType(int charaType)
    {
        // Counts characters of the given type that have a game object, dead ones included.
        Dictionary<int, BaseObj> objList = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.charaDefine);
        if (objList == null)
        {
            return 0;
        }
        int num = 0;
        foreach (BaseChara chara in objList.Values)
        {
            if (chara.baseObj != null && chara.charaData.charaType == charaType)
            {
                num++;
            }
        }
        return num;
    }

    // 通过type取角色
    public BaseChara GetOneCharaByType(int charaType)
    {
        // Returns the first match in dictionary enumeration order, or null if there is none.
        Dictionary<int, BaseObj> objList = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.charaDefine);
        if (objList == null)
        {
            return null;
        }
        foreach (BaseChara chara in objList.Values)
        {
            if (chara.baseObj != null && chara.charaData.charaType == charaType)
            {
                return chara;
            }
        }
        return null;
    }

    // 游戏暂时状态
    public void IsPauseUpdate(bool state = true, bool all = true, int id = 0)
    {
        // 除个人外，全部控制
        if (all)
        {
            // Every character gets the new state, including the local one. When all is false,
            // nothing changes.
            Dictionary<int, BaseObj> objList = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.charaDefine);
            foreach (BaseChara chara in objList.Values)
            {
                chara.pauseUpdate = state;
            }
        }
    }

    // 正在选枪
    public void SetSelectGun(bool select = true)
    {
        // In a non-free game every character is flagged. In a free game only AI characters and
        // locally controlled characters are flagged.
        if (!Singleton<GameController>.GetInstance().IsFree())
        {
            Dictionary<int, BaseObj> objList = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.charaDefine);
            if (objList == null)
            {
                return;
            }
            foreach (BaseChara chara in objList.Values)
            {
                if (chara == null || chara.charaData == null)
                {
                    continue;
                }
                chara.charaData.isSelectGun = select;
            }
        }
        else
        {
            Dictionary<int, BaseObj> objList = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.charaDefine);
            if (objList == null)
            {
                return;
            }
            foreach (BaseChara chara in objList.Values)
            {
                if (chara == null || chara.charaData == null || (chara.charaData.charaType != SceneObjDefine.charaAi && !chara.isSelfControl))
                {
                    continue;
                }
                chara.charaData.isSelectGun = select;
            }
        }

    }

    // 通知队友
    public void SendTeamTalk(int roleId, int type)
    {
        BaseChara chara = GetChara(roleId);
        if (chara == null || chara.charaData == null)
        {
            return;
        }
        // The talk entry uses priority 1, the type as its icon id, an empty description and the
        // speaker's name. The minimap circle then marks that character.
        TeamTalkData teamTalk = new TeamTalkData();
        teamTalk.type = type;
        teamTalk.priority = 1;
        teamTalk.name = chara.charaData.name;
        teamTalk.desc = string.Empty;
        teamTalk.iconId = type;
        Singleton<TeamTalkModel>.GetInstance().AddTeamTalkInfo(teamTalk);
        if (MiniMapView.Instance)
        {
            MiniMapView.Instance.SetMiniCircle(chara.minimapKey);
        }
    }

    // 获得ai用的最小象限
    public int GetLessRange()
    {
        // Counts characters in four quadrants around a middle point and returns the index of the
        // emptiest: 0 is left-below, 1 left-above, 2 right-above and 3 right-below.
        List<int> countList = new List<int>();
        for (int i = 0; i < 4; i++)
        {
            countList.Add(0);
        }
        Vector2 middle;
        middle = new Vector2();
        // The middle point is a midpoint of two bounds. For example, movex 20 with searchBtweenDis
        // 2 gives x = 11.
        middle.x = (MoveBetween.movex + AiDefine.searchBtweenDis) / 2f;
        middle.y = (MoveBetween.movey + 1f) / 2f;
        Dictionary<int, BaseObj> objList = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.charaDefine);
        foreach (BaseChara chara in objList.Values)
        {
            if (chara != null && chara.baseObj != null)
            {
                if (chara.baseObj.transform.position.x < middle.x)
                {
                    if (chara.baseObj.transform.position.y < middle.y)
                    {
                        countList[0]++;
                        continue;
                    }
                }
                if (chara.baseObj.transform.position.x < middle.x)
                {
                    if (chara.baseObj.transform.position.y > middle.y)
                    {
                        countList[1]++;
                        continue;
                    }
                }
                if (chara.baseObj.transform.position.x > middle.x)
                {
                    if (chara.baseObj.transform.position.y > middle.y)
                    {
                        countList[2]++;
                        continue;
                    }
                }
                if (chara.baseObj.transform.position.x > middle.x)
                {
                    if (chara.baseObj.transform.position.y < middle.y)
                    {
                        countList[3]++;
                        continue;
                    }
                }
            }
        }
        // The strict < means ties go to the lower index, so counts [2, 0, 0, 1] return 1. A
        // character lying exactly on a middle line falls into no quadrant.
        int key = 0;
        int minValue = 100;
        for (int i = 0; i < 4; i++)
        {
            if (countList[i] < minValue)
            {
                key = i;
                minValue = countList[i];
            }
        }
        return key;
    }

    // 设置路线
    public void SetRoute(int roleId, int key)
    {
        BaseChara chara = GetChara(roleId);
        if (chara == null || chara.charaData == null)
        {
            return;
        }
        // Routes are applied only to AI characters; other character types ignore the call.
        if (chara.charaData.charaType == SceneObjDefine.charaAi)
        {
            AiChara ai = chara as AiChara;
            ai.SetRoute(key);
        }
    }

    // ai等级
    public void SetAiLv(int roleId, int lv)
    {
        // Levels of zero or below are raised to 1 before the lookup, and only AI characters
        // receive the level.
        if (lv <= 0)
        {
            lv = 1;
        }
        BaseChara chara = GetChara(roleId);
        if (chara == null || chara.charaData == null)
        {
            return;
        }
        if (chara.charaData.charaType == SceneObjDefine.charaAi)
        {
            AiChara ai = chara as AiChara;
            ai.SetLv(lv);
        }
    }


}

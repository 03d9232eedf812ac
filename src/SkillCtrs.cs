/*
 * Tracks one character's equipped skills, their cooldowns or charges, and a queue of casts waiting
 * to start. Equipping a skill first removes any equipped skill of the same type, and IsCanUse
 * checks mana and cooldown against these entries. A cast goes through createSkill, which expands
 * the skill chain in GetAllSkill; AddSkillTemp then starts each entry at once or queues it while
 * the character reports skill control. UpdateSkill must run every tick: it advances cooldowns,
 * discards or starts queued casts, times the running skill in nowSkillData for combo cancelling,
 * and updates effects.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillCtrs {

    /// <summary>
    /// Equipped skills with their cooldown state; every lookup here scans it linearly by id.
    /// </summary>
    private List<SkillData> _skilList;
    public BaseChara baseChara;
    public SkillEffectMgr _skillEffMgr;
    /// <summary>
    /// Casts held back while the character has skill control; EnterNextSkill takes them first in,
    /// first out.
    /// </summary>
    public List<SkillTempData> _skillTempList;
    /// <summary>
    /// The running skill, or null; its lastTime decides whether GetNextSkillId may cancel it into a
    /// follow-up.
    /// </summary>
    public SkillTempData nowSkillData;

    public SkillCtrs(BaseChara chara)
    {
        baseChara = chara;
        _skilList = new List<SkillData>();
        _skillTempList = new List<SkillTempData>();
        nowSkillData = null;
        _skillEffMgr = new SkillEffectMgr(baseChara);
    }

    /**刷新可以装备的技能槽*/
    public void RefreshSkillList()
    {
        // Only the equipped list is emptied; queued casts and nowSkillData are left as they are.
        _skilList.Clear();
    }

    public void AddSkillById(int id)
    {
        SkillData skillData = new SkillData(id, 1);
        //技能cd改变
        skillData.SetChangeVo(baseChara);

        // Walks backward so RemoveAt does not shift entries still to be visited; every equipped
        // skill sharing the new skill's type is detached from its parentObj and dropped before the
        // new one is appended.
        for (int i = _skilList.Count - 1; i >= 0; i--)
        {
            if (_skilList[i].skillVo.skill_type == skillData.skillVo.skill_type)
            {
                _skilList[i].parentObj = null;
                _skilList.RemoveAt(i);
            }
        }

        _skilList.Add(skillData);
    }

    public void AddSkillByEquip(GunVo gunvo)
    {
        // Each skill tied to the gun's bullet is equipped in order, so a later skill of the same
        // type replaces an earlier one from this same list.
        List<SkillVo> skillList = SkillModel.instance(null).GetSkillVoByBullet(gunvo.bullet_id);

        for (int i = 0; i < skillList.Count; i++)
        {
            int skillId = skillList[i].skill_id;
            AddSkillById(skillId);
        }
    }

    public void AddSkill(SkillLevelData data)
    {
        // Same type replacement as AddSkillById, but matched on data.skillType, and the new entry
        // gets no SetChangeVo cooldown change.
        for (int i = _skilList.Count - 1; i >= 0; i--)
        {
            if (_skilList[i].skillVo.skill_type == data.skillType)
            {
                _skilList[i].parentObj = null;
                _skilList.RemoveAt(i);
            }
        }

        SkillData skillData = new SkillData(data.id, 1);
        _skilList.Add(skillData);
    }

    public void ReMoveSkillById(int id)
    {
        // Only the first entry with this id is removed; returning right after RemoveAt means no
        // index is skipped.
        for (int i = 0; i < _skilList.Count; i++)
        {
            if (_skilList[i].id == id)
            {
                _skilList[i].parentObj = null;
                _skilList.RemoveAt(i);
                return;
            }
        }
    }

    public int GetIsUsingNormalId()
    {
        // Returns 0 whatever the state.
        return 0;
    }

    /**使用技能*/
    public void UseSkill(int skillId, float direction, int powerPercent = 0, int targetId = -1, float posx = 0, float posy = 0)
    {
        createSkill(skillId, direction, powerPercent, targetId, posx, posy);
    }

    //创建技能
    public void createSkill(int skillId, float direction, int powerPercent = 0, int targetId = -1, float posx = 0, float posy = 0)
    {
        // Id 0 means no skill: nothing is queued or started.
        if (skillId == 0)
        {
            return;
        }

        // The requested skill comes first, then its ground-landing follow-ups, each started or
        // queued in that order.
        List<SkillFrozen> skillList = GetAllSkill(skillId);

        for (int i = 0; i < skillList.Count; i++)
        {
            AddSkillTemp(skillList[i].skillId, direction, powerPercent, targetId, posx, posy, skillList[i]);
        }
    }

    private List<SkillFrozen> GetAllSkill(int skillId)
    {
        List<SkillFrozen> skillList = new List<SkillFrozen>();
        SkillFrozen skillFrozen = GetSkillFrozen(skillId, false);
        skillList.Add(skillFrozen);

        // Follows skill_next until it reaches 0; a follow-up is added, flagged frozen, only when
        // the skill before it has next_type cliderGroundSkill. Example: A → B → C → 0 where only A
        // has that next_type gives [A unflagged, B frozen]. The chain must end in 0 or this loop
        // never ends.
        SkillVo nextSkillVo = SkillModel.instance(null).GetVoBySkillId(skillId);

        int nextId = nextSkillVo.skill_next;

        while (nextId != 0)
        {
            if (nextSkillVo.next_type == SkillVoDefine.cliderGroundSkill)
            {
                SkillFrozen skillFrozen2 = GetSkillFrozen(nextId, true);
                skillList.Add(skillFrozen2);
            }

            nextSkillVo = SkillModel.instance(null).GetVoBySkillId(nextId);
            nextId = nextSkillVo.skill_next;
        }

        return skillList;
    }

    private SkillFrozen GetSkillFrozen(int skillId, bool skillFrozen)
    {
        SkillFrozen frozen = new SkillFrozen();
        frozen.skillId = skillId;
        frozen.skillFrozen = skillFrozen;
        return frozen;
    }

    public void AddSkillTemp(int skillId, float direction, int powerPercent = 0, int targetId = -1, float posx = 0, float posy = 0, SkillFrozen skillFrozen = null)
    {
        SkillTempData skillTempData = new SkillTempData();

        skillTempData.skillId = skillId;
        skillTempData.direction = direction;
        skillTempData.powerPercent = powerPercent;
        skillTempData.targetId = targetId;
        skillTempData.posx = posx;
        skillTempData.posy = posy;
        skillTempData.skillFrozen = skillFrozen;

        skillTempData.skillVo = SkillModel.instance(null).GetVoBySkillId(skillId);

        // Shield-type skills break every freeze on the character and start at once, never waiting
        // in the queue.
        if (skillTempData.skillVo.skill_type == SkillVoDefine.skillShield)
        {
            baseChara.BreakAllfrozen(true);
            StartSkill(skillTempData);
            return;
        }

        // While the character reports skill control, the cast waits in _skillTempList; otherwise
        // it starts now.
        if (baseChara.GetSkillControl())
        {
            _skillTempList.Add(skillTempData);
        }
        else
        {
            StartSkill(skillTempData);
        }
    }

    public void StartSkill(SkillTempData data)
    {
        // Ends the current freeze before spawning the effect, then applies this skill's freeze and
        // makes it the running skill with its timer at zero.
        baseChara.EndFrozen();
        _skillEffMgr.CreateSkillEffect(data.skillId, data.direction, data.powerPercent, data.targetId, data.posx, data.posy);
        baseChara.SetFrozenInfo(data.skillId);
        SetNowSkillData(data.skillId);
    }

    public void UseRefSkillCd(int skillId)
    {
        /**找到skill*/
        for (int i = 0; i < _skilList.Count; i++)
        {
            // Every entry with this id is affected: charge-type skills spend one charge, never
            // going below zero, and cooldown-type skills restart their timer at zero.
            if (_skilList[i].id == skillId)
            {
                if (_skilList[i].cdType == SkillDefine.cdTypeSave)
                {
                    if (_skilList[i].cdTypeLastNum > 0)
                    {
                        _skilList[i].cdTypeLastNum = _skilList[i].cdTypeLastNum - 1;
                    }
                }
                else if (_skilList[i].cdType == SkillDefine.cdTypeOver)
                {
                    _skilList[i].lastTime = 0;
                }
            }
        }
    }

    public bool GetUseMpBySkill(BulletVo bulletVo)
    {
        // Fails when CostNum is below the cost: the bullet's mp_expend for the once and continuous
        // types, the level-1 shield's mp_expend for the moment type; any other mp_type passes.
        if (bulletVo.mp_type == MpDefine.useOnce)
        {
            if (baseChara.charaData.CostNum < bulletVo.mp_expend)
            {
                return false;
            }
        }
        else if (bulletVo.mp_type == MpDefine.useContinue)
        {
            if (baseChara.charaData.CostNum < bulletVo.mp_expend)
            {
                return false;
            }
        }
        else if (bulletVo.mp_type == MpDefine.usemoment)
        {
            ShieldVo shieldVo = ShieldModel.instance(null).GetVoByLv(1);
            if (baseChara.charaData.CostNum < shieldVo.mp_expend)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Result codes: 0 not equipped, 4 not enough mana, 1 ready, 3 still cooling down or out of
    /// charges. The mana check runs on each entry before its id is compared.
    /// </summary>
    public int IsCanUse(int id)
    {
        for (int i = 0; i < _skilList.Count; i++)
        {
            bool isMpEnough = GetUseMpBySkill(_skilList[i].bulletVo);
            if (!isMpEnough && _skilList[i].id == id)
            {
                return 4;
            }
            if (_skilList[i].id == id)
            {
                // The limit is the configured cd divided by configPercent plus this character's
                // skillcdChange, the same formula UpdateCd uses.
                float skillLimitTime = _skilList[i].skillVo.cd / GmDefine.configPercent + _skilList[i].skillcdChange;
                if (_skilList[i].cdType == SkillDefine.cdTypeOver && _skilList[i].lastTime >= skillLimitTime)
                {
                    return 1;
                }
                if (_skilList[i].cdType == SkillDefine.cdTypeSave && _skilList[i].cdTypeLastNum > 0)
                {
                    return 1;
                }
                // Reached for a cooldown skill still timing, a charge skill with no charges, or
                // any other cdType.
                return 3;
            }
        }
        return 0;
    }

    public SkillData GetSkill(int id)
    {
        for (int i = 0; i < _skilList.Count; i++)
        {
            if (_skilList[i].id == id)
            {
                return _skilList[i];
            }
        }
        return null;
    }

    public List<SkillData> GetSkillByBulletId(int bulletId)
    {
        List<SkillData> returnList = new List<SkillData>();
        for (int i = 0; i < _skilList.Count; i++)
        {
            // Matches through the equip manager's bullet lookup, not the skill's own bulletVo.
            if (baseChara._equipMgr.GetBulletIdBySkillId(_skilList[i].id) == bulletId)
            {
                returnList.Add(_skilList[i]);
            }
        }
        return returnList;
    }

    /**刷新技能*/
    public void UpdateSkill(float dt)
    {
        // Cooldowns, queue and running-skill timing are updated before effects.
        UpdateCd(dt);
        _skillEffMgr.UpdateSkillEff(dt);
    }

    private void UpdateCd(float dt)
    {
        for (int i = 0; i < _skilList.Count; i++)
        {
            // Charge skills: example with a limit of 2, cdTypeAllNum 3 and 1 charge: lastTime
            // grows by dt until it reaches 2, the next tick adds a charge and resets it to 0; at
            // full charges a timer below the limit stops growing.
            if (_skilList[i].cdType == SkillDefine.cdTypeSave)
            {
                float skillLimitTime = _skilList[i].skillVo.cd / GmDefine.configPercent + _skilList[i].skillcdChange;

                if (_skilList[i].lastTime < skillLimitTime)
                {
                    if (_skilList[i].cdTypeLastNum < _skilList[i].cdTypeAllNum)
                    {
                        _skilList[i].lastTime = _skilList[i].lastTime + dt;
                    }
                }
                else
                {
                    if (_skilList[i].cdTypeLastNum < _skilList[i].cdTypeAllNum)
                    {
                        _skilList[i].cdTypeLastNum = _skilList[i].cdTypeLastNum + 1;
                    }
                    _skilList[i].lastTime = 0;
                }
            }
            // Cooldown skills: lastTime grows by dt until it reaches the limit and then holds,
            // which IsCanUse reads as ready.
            if (_skilList[i].cdType == SkillDefine.cdTypeOver)
            {
                float skillLimitTime = _skilList[i].skillVo.cd / GmDefine.configPercent + _skilList[i].skillcdChange;
                if (_skilList[i].lastTime >= skillLimitTime)
                {
                    continue;
                }

                _skilList[i].lastTime = _skilList[i].lastTime + dt;
            }
        }
        // UpdateJudgeRemove and UpdateSkillTempList do nothing while the character holds skill
        // control; UpdateNowSkillTime always runs.
        UpdateJudgeRemove(dt);
        UpdateNowSkillTime(dt);
        UpdateSkillTempList(dt);
    }

    public void ResetSkillCdById(int id)
    {
        for (int i = 0; i < _skilList.Count; i++)
        {
            if (_skilList[i].id == id)
            {
                // For any limit below 10000, a cooldown skill becomes ready at once; a charge
                // skill gains one charge on the next UpdateCd tick if not full, then its timer
                // restarts at 0.
                _skilList[i].lastTime = 10000f;
            }
        }
    }

    /**当前技能是否能取消*/
    public int GetNextSkillId(int skillId)
    {
        // Returns the input id unless the running skill can be cancelled: it must still be inside
        // its own cd window, have a skill_next with next_type nextSkillType, and have isCanUseNext
        // set.
        int cancelId = skillId;
        if (nowSkillData == null || nowSkillData.lastTime >= nowSkillData.skillVo.cd / GmDefine.configPercent)
        {
            return cancelId;
        }
        if (nowSkillData.skillVo.skill_next == 0 || nowSkillData.skillVo.next_type != SkillVoDefine.nextSkillType)
        {
            return cancelId;
        }
        if (!nowSkillData.isCanUseNext)
        {
            return cancelId;
        }
        /**找到下一个技能id*/
        int nextId = skillId;

        // Walks the chain from the pressed skill until it meets the running skill's skill_next or
        // 0. Example: with follow-up N, pressing N or any skill whose chain reaches N yields N; a
        // chain ending in 0 returns the input id.
        while (nextId != 0)
        {
            if (nowSkillData.skillVo.skill_next == nextId)
                break;
            nextId = SkillModel.instance(null).GetVoBySkillId(nextId).skill_next;
        }

        // A follow-up already queued is not picked again; the pressed id is returned instead.
        if (GetIsInTempSkill(nextId))
        {
            return cancelId;
        }

        if (nextId == nowSkillData.skillVo.skill_next)
        {
            cancelId = nextId;
        }

        return cancelId;
    }

    public void SetNowSkillData(int id)
    {
        // A fresh record replaces the running skill, so cancelling stays blocked until
        // UpdateNowSkillTime passes next_time again.
        SkillTempData data = new SkillTempData();
        data.skillId = id;
        data.skillVo = SkillModel.instance(null).GetVoBySkillId(data.skillId);
        data.lastTime = 0;
        data.isCanUseNext = false;
        nowSkillData = data;
    }

    //更新冻结
    public void UpdateJudgeRemove(float dt)
    {
        // Once skill control ends, queued ground-landing follow-ups flagged frozen by GetAllSkill
        // are discarded; each queued entry must carry a skillFrozen, as createSkill's entries do.
        if (baseChara.GetSkillControl())
        {
            return;
        }
        for (int i = _skillTempList.Count - 1; i >= 0; i--)
        {
            if (_skillTempList[i].skillFrozen.skillFrozen)
            {
                _skillTempList.RemoveAt(i);
            }
        }
    }

    /**刷新当前技能使用时间*/
    public void UpdateNowSkillTime(float dt)
    {
        // The landing check runs first and may clear or replace nowSkillData before the timer
        // advances.
        JudgeCliderGroudSkill();
        if (nowSkillData == null)
        {
            return;
        }
        nowSkillData.lastTime = nowSkillData.lastTime + dt;
        // isCanUseNext turns true once elapsed time reaches next_time divided by configPercent.
        if (nowSkillData.lastTime < nowSkillData.skillVo.next_time / GmDefine.configPercent)
        {
            nowSkillData.isCanUseNext = false;
        }
        else
        {
            nowSkillData.isCanUseNext = true;
        }
    }

    //判断站在地上技能
    private void JudgeCliderGroudSkill()
    {
        if (nowSkillData == null)
            return;
        if (nowSkillData.skillVo.next_type == SkillVoDefine.cliderGroundSkill)
        {
            // A running skill that chains on landing ends when the character is grounded or below
            // y 0; the next queued cast starts, or with none the character's freeze ends.
            if (baseChara.m_InGrounded || (baseChara.baseObj != null && baseChara.baseObj.transform.position.y < 0))
            {
                bool isNext = EnterNextSkill();
                if (!isNext)
                {
                    baseChara.EndFrozen();
                }
            }
        }
    }

    /**判断是不是直接切换下一个技能 返回true表示切换技能，false表示没有切换技能*/
    private bool EnterNextSkill()
    {
        // Cleared even when the queue is empty; StartSkill sets a new running skill only when a
        // queued cast exists.
        nowSkillData = null;

        if (_skillTempList.Count > 0)
        {
            SkillTempData data = _skillTempList[0];
            _skillTempList.RemoveAt(0);
            StartSkill(data);

            return true;
        }
        return false;
    }

    //更新技能列表
    public void UpdateSkillTempList(float dt)
    {
        if (baseChara.GetSkillControl())
        {
            return;
        }

        // Without skill control, each tick clears nowSkillData and starts at most one queued cast.
        EnterNextSkill();
    }

    public bool GetIsInTempSkill(int skillId)
    {
        for (int i = 0; i < _skillTempList.Count; i++)
        {
            if (_skillTempList[i].skillId == skillId)
            {
                return true;
            }
        }
        return false;
    }

    /**清除缓存*/
    public void ClearSkillTemp()
    {
        // Cooldowns and active effects are left alone; DestroyEffect also removes effects.
        _skillTempList.Clear();
        nowSkillData = null;
    }

    /**把技能里所有的后面技能的cd也减掉*/
    public void ResetAllCd()
    {
        // Makes each queued skill and the running one ready at once through ResetSkillCdById;
        // other equipped skills keep their timers.
        for (int i = 0; i < _skillTempList.Count; i++)
        {
            ResetSkillCdById(_skillTempList[i].skillId);
        }
        if (nowSkillData != null)
        {
            ResetSkillCdById(nowSkillData.skillId);
        }
    }

    /// <summary>
    /// Empties the queue and the running skill like ClearSkillTemp, then removes every effect
    /// through the effect manager.
    /// </summary>
    public void DestroyEffect()
    {
        _skillTempList.Clear();
        nowSkillData = null;
        _skillEffMgr.RemoveSkillEffect();
    }

}

/*
 * Holds one character's special skills keyed by seat id, rebuilt from equipment and looked up by
 * seat. ResetSpeSkillByEquip fills seat1 from the gun's skill_id1 and clears the other three
 * seats, because a zero id removes a seat's entry. BreakSkillByIdx acts on a seated skill and sets
 * the character's isUseSkill1ToS flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialSkillCtrs
{

    private Dictionary<int, SpecialSkillData> _specialSkill;
    public BaseChara baseChara;


    public SpecialSkillCtrs(BaseChara chara) 
    {
        baseChara = chara;
        _specialSkill = new Dictionary<int, SpecialSkillData>();
    }

    private void AddSpeSkillByEquip(int seatId, int speSkillId)
    {
        // Zero means no skill, so the seat is removed; removing a seat that is already empty does
        // nothing.
        if (speSkillId == 0)
        {
            if (_specialSkill.ContainsKey(seatId))
            {
                _specialSkill.Remove(seatId);
            }
            return;
        }

        SpecialSkillData sskillData = new SpecialSkillData(speSkillId);
        // Indexer assignment replaces any skill already in the seat with new data.
        _specialSkill[seatId] = sskillData;
    }

    public void ResetSpeSkillByEquip(EquipData data)
    {
        int skillId = data.gunVo.skill_id1;
        AddSpeSkillByEquip(SpeSkillDefine.seat1, skillId);
        int skillId2 = 0;
        AddSpeSkillByEquip(SpeSkillDefine.seat2, skillId2);
        int skillId3 = 0;
        AddSpeSkillByEquip(SpeSkillDefine.seat3, skillId3);
        int skillId4 = 0;
        AddSpeSkillByEquip(SpeSkillDefine.seat4, skillId4);
    }


    public SpecialSkillData GetSpeSkillByIdx(int idx) 
    {
        // Returns null for an empty seat.
        if (_specialSkill.ContainsKey(idx))
        {
            return _specialSkill[idx];
        }

        return null;
    }

    /// <summary>
    /// 子弹战魂技
    /// </summary>
    public void BreakSpeSkillByEquip() 
    {
        // Runs only when the flag is already set.
        if (baseChara.charaData.isUseSkill1ToS)
        {
            BreakSkillByIdx(SpeSkillDefine.seat1);
        }
    }

    /// <summary>
    /// 使用战魂技
    /// </summary>
    /// <param name="seatId"></param>
    public void BreakSkillByIdx(int seatId) 
    {
        if (!_specialSkill.ContainsKey(seatId))
        {
            return;
        }

        SpecialSkillData skillData = _specialSkill[seatId];
        // Only speed-type skills are switched off through the character, but the flag is set for
        // any seated skill.
        if (skillData.skillVo.pmove_type == SpeSkillDefine.moveTypeSpeed)
        {
            baseChara.UseSpecialSkill(skillData.skillVo.skill_id, false);
        }
        baseChara.charaData.isUseSkill1ToS = true;
    }
}

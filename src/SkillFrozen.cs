/*
 * Tags a queued skill id with whether UpdateJudgeRemove may discard it.
 */
using UnityEngine;

public class SkillFrozen  {

    public int skillId;
    public bool skillFrozen;

}

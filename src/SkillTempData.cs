/*
 * One cast request holding direction, power, target and position, plus the timing and cancel state
 * it carries once it becomes the running skill.
 */
using UnityEngine;

public class SkillTempData  {

    /**技能id*/
    public int skillId;
    public SkillVo skillVo;
    /**方向*/
    public float direction;
    public int powerPercent;
    public int targetId;
    public float posx;
    public float posy;
    public float lastTime;
    /**当前技能是否能被技能切换掉*/
    public bool isCanUseNext;
    /**是否结束破解其他冻结*/
    public SkillFrozen skillFrozen;

}

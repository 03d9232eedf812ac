/*
 * Groups of static int codes for skill settings, split by blank lines, plus gunSkillNum, a count
 * of 4.
 */
using UnityEngine;

public class SkillVoDefine
{
    public static int type0 = 0;
    public static int type1 = 1;
    public static int type2 = 2;
    public static int type3 = 3;
    public static int type4 = 4;

    public static int gunSkillNum = 4;

    public static int sizeCircle = 1;
    public static int sizeBox = 2;

    /// <summary>
    /// Groups reuse values: cliderBoom, nextSkillType and cliderItem are all 1, so a code only
    /// means something within its own group.
    /// </summary>
    public static int cliderBoom = 1;
    public static int cliderOut = 2;
    public static int cliderShield = 3;
    public static int cliderOutSlider = 4;

    public static int nextSkillType = 1;
    public static int cliderGroundSkill = 2;

    public static int skillShield = 0;

    public static int cliderItem = 1;
    public static int cliderTower = 2;
    public static int cliderEffect = 3;
    public static int cliderSlider = 4;
}

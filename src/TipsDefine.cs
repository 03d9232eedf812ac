/*
 * Tip text, display and fade durations, a scroll speed and a scrolling tip type code.
 */
using UnityEngine;

public class TipsDefine {
     public static string noGoOut = "暂未开放,敬请期待";
    //普通提示持续时间
    public static float tipsTime = 3f;
    //提示消失时间
    public static float tipsHideTime = 0.5f;
    public static float scrolSpeed = 50;
    public static int normalScrolTip = 1;
}

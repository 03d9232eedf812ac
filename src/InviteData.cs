/*
 * One invite entry: the other player's ID, name, icon and level, plus wait flags and a timer.
 */
using UnityEngine;

public class InviteData {
    public int roleId;
    public string nickName;
    public string headId;
    public short lv;

    public bool isWaitRev;
    public bool isWaitHide;

    public float lastTime;

    public int type; // type 是否是从vip组队进的

    public InviteData(){

    }
}

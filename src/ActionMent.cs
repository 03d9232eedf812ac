/*
 * Holds playback settings for one animation and a table of them keyed by name. CharaAction keeps
 * one ActionMentData as its current state and reads its lock and removal flags from it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActionMentData {
    public string name;
    public float speed;
    public bool isLoop;
    public bool changeBySelf;
    public bool isLock;
    public bool isLockNormal;
    public float lockLast;
    public float lockCdTime;
    public bool isCanotRemove;
}

public class ActionMent {
    public Dictionary<string,ActionMentData> actionList;
    public ActionMent() {
        actionList = new Dictionary<string, ActionMentData>();
    }

    /// <summary>
    /// Adding a name that is already present replaces the earlier entry. The lock fields keep their
    /// defaults of false and 0.
    /// </summary>
    public void AddAction(string name,float speed,bool isLoop){
        ActionMentData actionMentData = new ActionMentData();
        actionMentData.name = name;
        actionMentData.speed = speed;
        actionMentData.isLoop = isLoop;
        actionList[name] = new ActionMentData();
        actionList[name] = actionMentData;
    }
};

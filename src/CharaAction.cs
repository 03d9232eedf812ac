/*
 * Picks a character's Spine animation from its equipped gun and an action type, and holds short
 * locks that keep other requests from replacing it. SetActionByType looks up the configured
 * animation, works out its speed, loop and lock settings, and passes them to RefreshAction.
 * RefreshAction overwrites the single current-state record and applies it to the
 * SkeletonAnimation. update must be called each frame with the elapsed time so that locks expire.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class CharaAction {
    BaseChara       baseChara;
    SkeletonAnimation anim;
    ActionMentData   getActionMentData;
    /// <summary>
    /// This is the only current-state record, and each change edits it in place rather than
    /// replacing it.
    /// </summary>
    ActionMentData    nowActionMentData;

    public CharaAction(BaseChara chara)
    {
        baseChara = chara;
        anim = baseChara.anim;
        getActionMentData = new ActionMentData();
        nowActionMentData = new ActionMentData();
    }

    public void ResetAction(){
        SetActionByType(ActionType.idle,true);
    }

    /// <summary>
    /// Guards run in order: a death animation blocks every request, and a hard lock blocks unless
    /// forceAction is set. A hit-reaction lock blocks only idle, run and yun, so other types still
    /// play.
    /// </summary>
    public void SetActionByType(int type, bool forceAction = false) {
        if (baseChara == null || baseChara._equipMgr == null)
            return;
        if (nowActionMentData != null && nowActionMentData.isCanotRemove)
            return;
        if (!forceAction && nowActionMentData != null && nowActionMentData.isLock)
            return;
        if (nowActionMentData != null && nowActionMentData.isLockNormal)
        {
            if(type == ActionType.idle || type == ActionType.run || type == ActionType.yun)
            {
                return;
            }
        }
        EquipData baseChara_equip = baseChara._equipMgr.GetIsEquip();
        if (baseChara_equip == null)
            return;
        int id = baseChara_equip.gunVo.id;
        ActiondefVo activePullData = ActiondefModel.instance().GetNormalAction(type, id);
        string action_id = activePullData.action_id;
        // Config stores speed scaled by configPercent; if that divisor were 100, a stored 150
        // would give 1.5x playback.
        float time_scale = activePullData.time_scale / GmDefine.configPercent;
        bool is_cycle = activePullData.is_cycle == 1;

        bool isLock = false;
        float lockCdTime = 0;
        bool isCanotRemove = false;

        if (activePullData.action_type == ActionType.die)
        {
            isCanotRemove = true;
        }

        // At max speed, the run animation is swapped for the one from the special skill in seat1,
        // when that skill exists.
        if (activePullData.action_type == ActionType.run && baseChara.charaData.isMaxSpeed)
        {
            SpecialSkillData spedata = baseChara._specSkillCtrs.GetSpeSkillByIdx(SpeSkillDefine.seat1);
            if (spedata != null) {
                action_id = spedata.skillVo.action_id;
                time_scale = spedata.skillVo.action_speed / GmDefine.configPercent;
                is_cycle = spedata.skillVo.action_cycle == 1;
            }            
        }
        bool isLockNormal = false;
        if (activePullData.action_type == ActionType.attacked) {
            isLockNormal = true;

            // The hit-reaction lock lasts exactly as long as the animation, read from the skeleton
            // data.
            lockCdTime = anim.state.Data.SkeletonData.FindAnimation(action_id).Duration;
        }
        if (activePullData.action_type == ActionType.brkShield) {
            isLock = true;
            // Shield break locks for a fixed 0.8 s, which SetActionByType respects unless
            // forceAction is set.
            lockCdTime = 0.8f;
        }
        RefreshAction(action_id, isCanotRemove, time_scale, is_cycle,isLock,lockCdTime,false,isLockNormal);
    }


    public void RefreshAction(string name, bool isCanotRemove = false, float speed = 1f, bool isLoop = true,bool isLock =false,float lockCdTime = 0,bool isChange = false,bool isLockNormal = false)
    {
        if (nowActionMentData != null && nowActionMentData.isCanotRemove)
            return;
        // With isChange, idle is played first through ResetAction, and then the requested
        // animation overwrites it in the same call.
        if(isChange){
            ResetAction();
        }
        nowActionMentData.name = name;
        nowActionMentData.isCanotRemove = isCanotRemove;
        nowActionMentData.speed = speed;
        nowActionMentData.isLoop = isLoop;
        nowActionMentData.isLock = isLock;
        nowActionMentData.isLockNormal = isLockNormal;
        nowActionMentData.lockCdTime = lockCdTime;
        // lockLast restarts at zero so that update measures the new lock from the start.
        nowActionMentData.lockLast = 0;
        SetAction(nowActionMentData);
    }

    void SetAction(ActionMentData actionMent) {
        if (anim == null) return;
        
        anim.loop = actionMent.isLoop;
        anim.timeScale = actionMent.speed;
        anim.AnimationName = actionMent.name;
    }

    /// <summary>
    /// Both locks clear once the total time passes lockCdTime; for brkShield at 0.1 s per frame,
    /// that is around the ninth call.
    /// </summary>
    public void update(float dt){
        if(nowActionMentData != null){
            if(nowActionMentData.isLock || nowActionMentData.isLockNormal){
                nowActionMentData.lockLast += dt;
                if(nowActionMentData.lockLast > nowActionMentData.lockCdTime){
                    nowActionMentData.isLock = false;
                    nowActionMentData.isLockNormal = false;
                }
            }
        }       
    }

    /// <summary>
    /// This clears only the hard lock, while the hit-reaction lock and the death flag stay set.
    /// </summary>
    public void BreakAction()
    {
        if(nowActionMentData != null){
            nowActionMentData.isLock = false;
        }
    }
}

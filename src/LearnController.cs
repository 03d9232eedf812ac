/*
 * Runs a scripted tutorial as a step machine ticked by GlobalTimer. LearnLogin logs in, enters the
 * choose scene and subscribes update, and each tick SetState runs the handler that matches
 * sceneState. Every handler has two phases keyed on hasComplete: the first call shows text or
 * spawns characters, items or effects and sets hasComplete, and later calls poll a condition such
 * as reaching a position, an item vanishing, a monster dying or a timer, then call EnterNextState.
 * The steps share controlChara, targetEffectKey, lastTime and isCreate, and the last step sets up
 * a practice battle with bots and has no exit of its own. ResetAllLearnInfo(false), as GameOver
 * calls it, unsubscribes update and so stops the steps.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Reached through Singleton&lt;LearnController&gt;.GetInstance(). All tutorial progress lives in
/// the public fields below, and other code such as FightView's shoot button writes some of them
/// between ticks.
/// </summary>
public class LearnController : Singleton<LearnController>
{
    /// <summary>
    /// Current step. 0 runs SetStartGuid, and any other value is matched against LearnDefine.guid1
    /// to guid24 in SetState. A value that matches none runs no handler. Only EnterNextState and
    /// ResetAllLearnInfo change it here.
    /// </summary>
    public int sceneState = 0;
    /// <summary>
    /// Seconds accumulated by GetIsOverTime for the current step. It is reset to 0 on each step
    /// change.
    /// </summary>
    public float lastTime = 0;
    /// <summary>
    /// Handle returned by EffectCtrs.CreateEffect for the current target marker, kept so the step
    /// can remove it when the goal is met. Each marker step overwrites it.
    /// </summary>
    public int targetEffectKey = -1;
    /// <summary>
    /// False means the current step's setup has not run yet. Setup sets it true, and later ticks
    /// poll the step's exit condition.
    /// </summary>
    public bool hasComplete = false;

    /// <summary>
    /// SetAttackFly's setup clears this, so a shoot press from an earlier step cannot lift its
    /// pause.
    /// </summary>
    public bool isUsingToAttack = false;
    /// <summary>
    /// Per-step flag meaning the step's item has been seen in the scene. Steps 13, 15 and 17 only
    /// advance on the item vanishing after this is true, so an item that has not loaded yet is not
    /// taken as gone.
    /// </summary>
    public bool  isCreate = false;

    /// <summary>
    /// Cached player character used by IsGoToPos and SetStartUsePower. SetChara fetches it again
    /// whenever it, its object or its data is null.
    /// </summary>
    public BaseChara controlChara = null;
    /// <summary>
    /// True from the portal setup in step 22 until SetGoBattle has computed the move bounds.
    /// </summary>
    public bool IsGoBattle = false;

    /// <summary>
    /// Set from PrcController.PrcPlatNum right after the portal platform is created in step 22.
    /// </summary>
    public int portalKey = 0;

    /// <summary>
    /// Set by SetLearnBattle when the practice battle starts. ResetAllLearnInfo clears it.
    /// </summary>
    public bool isBattle = false;

    /// <summary>
    /// Callback that ResetAllLearnInfo(true) registers with GlobalTimer. dt is passed through to
    /// the step timers.
    /// </summary>
    public void update(float dt)
    {
        SetState(dt);
    }
    /// <summary>
    /// Logs in with the given name, sets id 1 and enters the choose scene, then resets and starts
    /// ticking. Step 0 only moves on once FightView exists, so no step advances before the fight
    /// view is up.
    /// </summary>
    public void LearnLogin(string name)
    {
        Singleton<SelfModel>.GetInstance().LoginInfo(name);
        Singleton<SelfModel>.GetInstance().RefreshId(1);
        Singleton<EnterScene>.GetInstance().enter(SceneCtrs.chooseScene);
        ResetAllLearnInfo(true);
    }
    /// <summary>
    /// Returns the step fields to their start values and resets PrcController. controlChara and
    /// targetEffectKey are left as they are.
    /// </summary>
    public void ResetAllLearnInfo(bool reStart)
    {
        sceneState = 0;
        lastTime = 0;
        portalKey = 0;
        hasComplete = false;
        isUsingToAttack = false;
        isCreate = false;
        IsGoBattle = false;
        isBattle = false;
        Singleton<PrcController>.GetInstance().ResetAllPrcInfo(false);
        // Unsubscribing first means repeated restarts do not stack extra subscriptions of this
        // method.
        SingletonMonoBehaviour<GlobalTimer>.GetInstance().update -= new GlobalTimer.UpdateCallBack(this.update);
        // With false, as GameOver passes, the controller stays unsubscribed and no step runs until
        // a later restart.
        if (reStart)
        {
            SingletonMonoBehaviour<GlobalTimer>.GetInstance().update += new GlobalTimer.UpdateCallBack(this.update);
        }
    }
    /// <summary>
    /// Runs one step handler per tick, chosen by sceneState. A handler that calls EnterNextState
    /// only changes the state, so the next step's setup runs on the following tick.
    /// </summary>
    public void SetState(float dt)
    {
        if (sceneState == 0)
        {
            SetStartGuid(dt);
        }
        else if (sceneState == LearnDefine.guid1)
        {
            SetEnterGuid(dt);
        }
        else if (sceneState == LearnDefine.guid2)
        {
            SetMoveGuid(dt);
        }
        else if (sceneState == LearnDefine.guid3)
        {
            SetGuid3Get(dt);
        }
        else if (sceneState == LearnDefine.guid4)
        {
            SetJump(dt);
        }
        else if (sceneState == LearnDefine.guid5)
        {
            SetGuid5Get(dt);
        }
        else if (sceneState == LearnDefine.guid6)
        {
            SetRebornAI(dt);
        }
        else if (sceneState == LearnDefine.guid7)
        {
            SetShootAI(dt);
        }
        else if (sceneState == LearnDefine.guid8)
        {
            SetDown(dt);
        }
        else if (sceneState == LearnDefine.guid9)
        {
            SetGuid9Get(dt);
        }
        else if (sceneState == LearnDefine.guid10)
        {
            SetItemAttack(dt);
        }
        else if (sceneState == LearnDefine.guid11)
        {
            SetGuid11Get(dt);
        }
        else if (sceneState == LearnDefine.guid12)
        {
            SetPickGun(dt);
        }
        else if (sceneState == LearnDefine.guid13)
        {
            SetAttackGun(dt);
        }
        else if (sceneState == LearnDefine.guid14)
        {
            SetAttackFly(dt);
        }
        else if (sceneState == LearnDefine.guid15)
        {
            SetPickOtherGun(dt);
        }
        else if (sceneState == LearnDefine.guid16)
        {
            SetGuid16Get(dt);
        }
        else if (sceneState == LearnDefine.guid17)
        {
            SetEatFly(dt);
        }
        else if (sceneState == LearnDefine.guid18)
        {
            SetPickPowerGun(dt);
        }
        else if (sceneState == LearnDefine.guid19)
        {
            SetUsePower(dt);
        }
        else if (sceneState == LearnDefine.guid20)
        {
            SetStartUsePower(dt);
        }
        else if (sceneState == LearnDefine.guid21)
        {
            SetOverGuid(dt);
        }
        else if (sceneState == LearnDefine.guid22)
        {
            SetStartBattle(dt);
        }
        else if (sceneState == LearnDefine.guid23)
        {
            SetChangeControl(dt);
        }
        else if (sceneState == LearnDefine.guid24)
        {
            SetBattle(dt);
        }
        // This runs after the current step's handler, so holding the primary button sets the down
        // state on every frame in every step once FightView exists. SetDown clears it in its setup
        // and then waits for this flag to come back true.
        if (Input.GetMouseButton(0) && FightView.Instance)
        {
            FightView.Instance.SetDownState(true);
        }
    }
    /// <summary>
    /// Step 0. On the first tick that FightView exists it hides the touch stick, and on the next
    /// tick it moves to step 1. Until FightView exists it keeps waiting.
    /// </summary>
    private void SetStartGuid(float dt)
    {
        if (hasComplete == false)
        {
            if (FightView.Instance)
            {
                hasComplete = true;
                Singleton<TouchStickCtrs>.GetInstance().HideTouch();
            }
        }
        else
        {
            EnterNextState(LearnDefine.guid1);
        }
    }

    /// <summary>
    /// Step 1. Opens GuidView with the step 1 text as its argument and hides the scene objects,
    /// then waits guid1Time seconds.
    /// </summary>
    private void SetEnterGuid(float dt)
    {
        if (hasComplete == false)
        {
            string m_oPanel = LearnDefine.guid1Str;
            BasePanel.showPanel(new LoadPanelVo(GuidView.CLASS_NAME, GuidView.CLASS_NAME, Vector3.zero), null, true, new ArrayList() { m_oPanel });
            // Called with defaults, so every direct child of the scene object except slider and
            // ground pieces is deactivated. Later steps reveal single platforms.
            HideObj();
            hasComplete = true;
        }
        else
        {
            // The setup tick adds no time. With dt 0.02 and a guid1Time of 1, the step advances on
            // roughly the 51st polling tick, when lastTime first exceeds 1.
            bool isOverTime = GetIsOverTime(dt, LearnDefine.guid1Time);
            if (isOverTime)
            {
                EnterNextState(LearnDefine.guid2);
            }
        }
    }

    /// <summary>
    /// Step 2. Waits for GuidView to exist, then shows the scene, spawns the player, places a
    /// target marker and points the finger at the move control. It advances when the player stands
    /// within targetMin of the target on both x and y.
    /// </summary>
    private void SetMoveGuid(float dt)
    {
        if (hasComplete == false)
        {
            // GuidView is opened by step 1's showPanel. Until that panel instance exists, this
            // check skips setup and the step retries on later ticks.
            if (GuidView.Instance)
            {
                SceneCtrs.gameObj.SetActive(true);
                CreatePlayer();
                GuidView.Instance.SetText(LearnDefine.guid2Str, string.Empty);
                targetEffectKey = Singleton<EffectCtrs>.GetInstance().CreateEffect(7001, SceneCtrs.effectObj, LearnDefine.guid2TargetPos, 90, 0, false, 100000f);
                hasComplete = true;
                GuidView.Instance.SetBtnVisible(true);
                GuidView.Instance.SetFinger(GuidFinger.scaleState, FightView.Instance.GetBtnMovePos(), new Vector3(GuidFinger.scaleMin, GuidFinger.scaleMin, GuidFinger.scaleMin), false, null, null, false, GuidFinger._allNum);

            }
        }
        else
        {
            // The tip is anchored 2 world units above the target and projected to screen space
            // each tick, so it follows camera movement.
            Vector3 tipsPos = new Vector3();
            tipsPos = LearnDefine.guid2TargetPos;
            tipsPos.y = (LearnDefine.guid2TargetPos.y + 2f);
            tipsPos = Camera.main.WorldToScreenPoint(tipsPos);
            GuidView.Instance.SetSceneTips(LearnDefine.guid2StrTips, tipsPos);
            bool isGo = IsGoToPos(LearnDefine.guid2TargetPos, Singleton<SelfModel>.GetInstance().GetMyId());
            if (isGo)
            {
                Singleton<EffectCtrs>.GetInstance().RemoveEffect(targetEffectKey);
                // On completion the finger is set again with the fourth argument true and a final
                // value of 11000, as the other finger steps do. Setup passed false and
                // GuidFinger._allNum.
                GuidView.Instance.SetFinger(GuidFinger.scaleState, FightView.Instance.GetBtnMovePos(), new Vector3(GuidFinger.scaleMin, GuidFinger.scaleMin, GuidFinger.scaleMin), true, null, null, false, 11000);
                EnterNextState(LearnDefine.guid3);
            }
        }
    }


    /// <summary>
    /// Step 3. Shows the completion text with the reward as "+N", adds N to the guide exp, then
    /// waits getCdTime seconds. Steps 5, 9, 11 and 16 repeat this pattern, and step 21 waits
    /// overTime instead.
    /// </summary>
    private void SetGuid3Get(float dt)
    {
        if (hasComplete == false)
        {
            GuidView.Instance.SetText(LearnDefine.guid3End, "+" + LearnDefine.guid3EndGet, true);
            GetGuidExp(LearnDefine.guid3EndGet);
            hasComplete = true;
        }
        else
        {
            bool isOverTime = GetIsOverTime(dt, LearnDefine.getCdTime);
            if (isOverTime)
            {
                EnterNextState(LearnDefine.guid4);
            }
        }
    }

    /// <summary>
    /// Step 4. The finger over the jump button gets press and release callbacks that forward to
    /// FightView's OnDown and OnUp for that button, so touching the finger acts as touching the
    /// button. It reveals one platform and advances when the player reaches guid4TargetPos.
    /// </summary>
    private void SetJump(float dt)
    {
        if (hasComplete == false)
        {
            GuidView.Instance.SetText(LearnDefine.guid4Str, string.Empty);
            GuidView.ClickCallBack cb = delegate
            {
                FightView.Instance.OnDown(FightView.Instance.GetJumpBtnObj());
            };
            GuidView.ClickCallBack cbUp = delegate
            {
                FightView.Instance.OnUp(FightView.Instance.GetJumpBtnObj());
            };
            FightView.Instance.SetJumpBtnCir();
            GuidView.Instance.SetFinger(GuidFinger.scaleState, FightView.Instance.GetJumpBtnPos(), new Vector3(GuidFinger.scaleMin, GuidFinger.scaleMin, GuidFinger.scaleMin), false, cb, cbUp, false, GuidFinger._allNum);
            targetEffectKey = Singleton<EffectCtrs>.GetInstance().CreateEffect(7001, SceneCtrs.effectObj, LearnDefine.guid4TargetPos, 90, 0, false, 100000f);
            // Activates only the first direct child whose name is "platform " plus the index; with
            // an index of 3 that is "platform 3".
            HideObj(false, LearnDefine.no4HideIdx);
            hasComplete = true;
        }
        else
        {
            Vector3 tipsPos = new Vector3();
            tipsPos = LearnDefine.guid4TargetPos;
            tipsPos.y = (LearnDefine.guid4TargetPos.y + 2f);
            tipsPos = Camera.main.WorldToScreenPoint(tipsPos);
            GuidView.Instance.SetSceneTips(LearnDefine.guid4StrTips, tipsPos);
            bool isGo = IsGoToPos(LearnDefine.guid4TargetPos, Singleton<SelfModel>.GetInstance().GetMyId());
            if (isGo)
            {
                Singleton<EffectCtrs>.GetInstance().RemoveEffect(targetEffectKey);
                GuidView.Instance.SetFinger(GuidFinger.scaleState, FightView.Instance.GetJumpBtnPos(), new Vector3(GuidFinger.scaleMin, GuidFinger.scaleMin, GuidFinger.scaleMin), true, null, null, false, 11000);
                EnterNextState(LearnDefine.guid5);
            }
        }
    }
    private void SetGuid5Get(float dt)
    {
        if (hasComplete == false)
        {
            GuidView.Instance.SetText(LearnDefine.guid5End, "+" + LearnDefine.guid5EndGet, true);
            GetGuidExp(LearnDefine.guid5EndGet);
            hasComplete = true;
        }
        else
        {
            bool isOverTime = GetIsOverTime(dt, LearnDefine.getCdTime);
            if (isOverTime)
            {

                EnterNextState(LearnDefine.guid6);
            }
        }
    }

    /// <summary>
    /// Step 6. Reveals another platform and spawns the first monster at its configured position,
    /// then waits guid6Time seconds.
    /// </summary>
    private void SetRebornAI(float dt)
    {
        if (hasComplete == false)
        {
            HideObj(false, LearnDefine.no7HideIdx);
            CreateMonster(MonsterDefine.firstMonsterId, MonsterDefine.firstAi.x, MonsterDefine.firstAi.y);
            GuidView.Instance.SetText(LearnDefine.guid6Str, string.Empty);
            hasComplete = true;
        }
        else
        {
            bool isOverTime = GetIsOverTime(dt, LearnDefine.guid6Time);
            if (isOverTime)
            {
                EnterNextState(LearnDefine.guid7);
            }
        }
    }

    /// <summary>
    /// Step 7. Points at the shoot button with forwarding callbacks as in step 4. Each tick it
    /// looks up a monster, and while none is found it returns and keeps waiting.
    /// </summary>
    private void SetShootAI(float dt)
    {
        if (hasComplete == false)
        {
            GuidView.Instance.SetText(LearnDefine.guid7Str, string.Empty);
            GuidView.ClickCallBack cb = delegate
            {
                FightView.Instance.OnDown(FightView.Instance.GetShootBtnObj());
            };
            GuidView.ClickCallBack cbUp = delegate
            {
                FightView.Instance.OnUp(FightView.Instance.GetShootBtnObj());
            };
            FightView.Instance.SetShootBtnCir();
            GuidView.Instance.SetFinger(GuidFinger.scaleState, FightView.Instance.GetShootBtnPos(), new Vector3(GuidFinger.scaleMin, GuidFinger.scaleMin, GuidFinger.scaleMin), false, cb, cbUp, false, GuidFinger._allNum);
            hasComplete = true;
        }
        else
        {

            BaseChara baseM = Singleton<CharaCtrs>.GetInstance().GetOneCharaByType(SceneObjDefine.charaMonster);
            if (baseM == null)
            {
                return;
            }
            else
            {
                if (baseM.baseObj != null)
                {
                    Vector3 tipsPos = new Vector3();
                    tipsPos = baseM.baseObj.transform.position;
                    // The tip sits 4 units above the monster, higher than the 2 used for fixed
                    // targets.
                    tipsPos.y = (baseM.baseObj.transform.position.y + 4f);
                    tipsPos = Camera.main.WorldToScreenPoint(tipsPos);
                    GuidView.Instance.SetSceneTips(LearnDefine.guid7StrTips, tipsPos);
                }
                // The found character is cast to MonsterChara, and the step ends once that
                // monster's controller reports isUsingSkill.
                bool isUseSkill = (baseM as MonsterChara)._monsterCtrs.isUsingSkill;
                if (isUseSkill)
                {
                    GuidView.Instance.SetFinger(GuidFinger.scaleState, FightView.Instance.GetShootBtnPos(), new Vector3(GuidFinger.scaleMin, GuidFinger.scaleMin, GuidFinger.scaleMin), true, null, null, false, 11000);
                    EnterNextState(LearnDefine.guid8);
                }
            }
        }
    }

    /// <summary>
    /// Step 8. Pauses scene updates and clears FightView's down flag during setup, then waits for
    /// the flag to turn true again.
    /// </summary>
    private void SetDown(float dt)
    {
        if (hasComplete == false)
        {

            GuidView.Instance.SetText(LearnDefine.guid8Str, string.Empty);
            // The scene stays frozen while the player looks for the down control. Every pause and
            // unpause in this class passes true as the second argument.
            Singleton<SceneMgr>.GetInstance().IsPauseUpdate(true, true);
            GuidView.Instance.SetFinger(GuidFinger.scaleState, FightView.Instance.GetBtnMoveDownPos(), new Vector3(GuidFinger.scaleMin, GuidFinger.scaleMin, GuidFinger.scaleMin), false, null, null, false, GuidFinger._allNum);
            hasComplete = true;
            FightView.Instance.SetDownState(false);
        }
        else
        {
            bool isDown = FightView.Instance.GetDownState();
            if (isDown)
            {
                // The flag is cleared and the pause lifted before moving on, so scene updates
                // resume in step 9.
                FightView.Instance.SetDownState(false);
                Singleton<SceneMgr>.GetInstance().IsPauseUpdate(false, true);
                GuidView.Instance.SetFinger(GuidFinger.scaleState, FightView.Instance.GetBtnMoveDownPos(), new Vector3(GuidFinger.scaleMin, GuidFinger.scaleMin, GuidFinger.scaleMin), true, null, null, false, 11000);
                EnterNextState(LearnDefine.guid9);
            }
        }
    }

    private void SetGuid9Get(float dt)
    {
        if (hasComplete == false)
        {
            GuidView.Instance.SetText(LearnDefine.guid9End, "+" + LearnDefine.guid9EndGet, true);
            GetGuidExp(LearnDefine.guid9EndGet);
            hasComplete = true;
        }
        else
        {
            bool isOverTime = GetIsOverTime(dt, LearnDefine.getCdTime);
            if (isOverTime)
            {
                EnterNextState(LearnDefine.guid10);
            }
        }
    }


    /// <summary>
    /// Step 10. Places a marker and shows a scene tip, and advances only once no monster is found
    /// or the found monster is marked dead.
    /// </summary>
    private void SetItemAttack(float dt)
    {
        if (hasComplete == false)
        {
            GuidView.Instance.SetText(LearnDefine.guid10Str, string.Empty);
            targetEffectKey = Singleton<EffectCtrs>.GetInstance().CreateEffect(7001, SceneCtrs.effectObj, LearnDefine.guid10TargetPos, 90, 0, false, 100000f);
            hasComplete = true;
        }
        else
        {
            Vector3 tipsPos = new Vector3();
            tipsPos = LearnDefine.guid10TargetPos;
            tipsPos.y = (LearnDefine.guid10TargetPos.y + 2f);
            tipsPos = Camera.main.WorldToScreenPoint(tipsPos);
            GuidView.Instance.SetSceneTips(LearnDefine.guid4StrTips, tipsPos);
            bool isGo = IsGoToPos(LearnDefine.guid10TargetPos, Singleton<SelfModel>.GetInstance().GetMyId());
            BaseChara baseM = Singleton<CharaCtrs>.GetInstance().GetOneCharaByType(SceneObjDefine.charaMonster);
            if (baseM == null || baseM.charaData.isDead == true)
            {
                // The marker is removed before the step change, since the next marker step
                // overwrites targetEffectKey.
                Singleton<EffectCtrs>.GetInstance().RemoveEffect(targetEffectKey);
                EnterNextState(LearnDefine.guid11);
            }
        }
    }

    private void SetGuid11Get(float dt)
    {
        if (hasComplete == false)
        {
            GuidView.Instance.SetText(LearnDefine.guid11End, "+" + LearnDefine.guid11EndGet, true);
            GetGuidExp(LearnDefine.guid11EndGet);
            hasComplete = true;
        }
        else
        {
            bool isOverTime = GetIsOverTime(dt, LearnDefine.getCdTime);
            if (isOverTime)
            {
                EnterNextState(LearnDefine.guid12);
            }
        }
    }

    /// <summary>
    /// Step 12. Advances as soon as no getItem item is found or its object is gone. That includes
    /// the case where none exists on the first polling tick.
    /// </summary>
    private void SetPickGun(float dt)
    {
        if (hasComplete == false)
        {
            GuidView.Instance.SetText(LearnDefine.guid12Str, string.Empty);
            hasComplete = true;
        }
        else
        {
            BaseItem baseI = Singleton<ItemCtrs>.GetInstance().GetOneItemByType(ItemDefine.getItem);
            if (baseI == null || baseI.baseObj == null)
            {
                EnterNextState(LearnDefine.guid13);
            }
            else
            {
                Vector3 tipsPos = new Vector3();
                tipsPos = baseI.baseObj.transform.position;
                tipsPos.y = (baseI.baseObj.transform.position.y + 2f);
                tipsPos = Camera.main.WorldToScreenPoint(tipsPos);
                GuidView.Instance.SetSceneTips(LearnDefine.guid12StrTips, tipsPos);
            }
        }
    }

    /// <summary>
    /// Step 13. Spawns a pack item and waits for the player to be just below it with the gun skill
    /// ready.
    /// </summary>
    private void SetAttackGun(float dt)
    {
        if (hasComplete == false)
        {
            CreatePicPacAge((short)LearnDefine.flyGunId1, (int)LearnDefine.fly13GunPos.x, (int)LearnDefine.fly13GunPos.y, LearnDefine.flyGunRote);
            hasComplete = true;
        }
        else
        {
            BaseItem baseI = Singleton<ItemCtrs>.GetInstance().GetOneItemByType(ItemDefine.packItem);
            if (baseI == null || baseI.baseObj == null)
            {
                // Only once the balloon has loaded and then gone, as in steps 15 and 17.
                if (isCreate)
                {
                    EnterNextState(LearnDefine.guid15);
                }
            }
            else
            {
                // Seeing the item loaded arms the vanish check above.
                isCreate = true;
                BaseChara moveChara = Singleton<CharaCtrs>.GetInstance().GetChara(Singleton<SelfModel>.GetInstance().GetMyId());
                // Vertical gap from player to item. With the item at y 5.9 and the player at 5.0
                // the gap is 0.9, inside the open range 0.6 to 1.2, so the shot prompt can start.
                float LenghtY = baseI.baseObj.transform.position.y - moveChara.baseObj.transform.position.y;
                EquipData equip = moveChara._equipMgr.GetIsEquip();
                // The skill id comes from the equipped gun's bullet, and IsCanUse must return 1
                // for the prompt to start.
                int bulletSkillId = moveChara._equipMgr.GetNormalSkillIdByBullet(equip.gunVo.bullet_id);
                int isCanUse = moveChara._skillMgr.IsCanUse(bulletSkillId);
                if (LenghtY < 1.2f && LenghtY > 0.6f && isCanUse == 1)
                {
                    // Scene updates stay paused into step 14 until the shoot button is pressed
                    // there.
                    Singleton<SceneMgr>.GetInstance().IsPauseUpdate(true, true);
                    // Faces the player toward the item: 1 when the item is at or right of the
                    // player, otherwise -1.
                    if (baseI.baseObj.transform.position.x >= moveChara.baseObj.transform.position.x)
                    {
                        moveChara.ChangeFlip(1);
                    }
                    else
                    {
                        moveChara.ChangeFlip(-1);
                    }
                    EnterNextState(LearnDefine.guid14);
                }
            }
        }
    }

    /// <summary>
    /// Step 14. Shows the shoot prompt while the scene is paused, and advances to step 15 once the
    /// pack item is gone.
    /// </summary>
    private void SetAttackFly(float dt)
    {
        if (hasComplete == false)
        {
            GuidView.Instance.SetText(LearnDefine.guid14Str, string.Empty);
            isUsingToAttack = false;
            hasComplete = true;
        }
        else
        {
            if (isUsingToAttack)
            {
                // FightView's shoot button sets isUsingToAttack in this step. Once it is true, the
                // pause from step 13 is lifted a single time and the flag is cleared.
                Singleton<SceneMgr>.GetInstance().IsPauseUpdate(false, true);
                isUsingToAttack = false;
            }
            else
            {
                {
                    BaseItem baseI = Singleton<ItemCtrs>.GetInstance().GetOneItemByType(ItemDefine.packItem);
                    if (baseI == null || baseI.baseObj == null)
                    {
                        EnterNextState(LearnDefine.guid15);
                    }
                    else
                    {
                        Vector3 tipsPos = new Vector3();
                        tipsPos = baseI.baseObj.transform.position;
                        tipsPos.y = (baseI.baseObj.transform.position.y + 2f);
                        tipsPos = Camera.main.WorldToScreenPoint(tipsPos);
                        GuidView.Instance.SetSceneTips(LearnDefine.guid14StrTips, tipsPos);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Step 15 has three phases: setup, then waiting until a getItem item has loaded, then waiting
    /// until it is gone while a tip shows above it.
    /// </summary>
    private void SetPickOtherGun(float dt)
    {
        if (hasComplete == false)
        {
            GuidView.Instance.SetText(LearnDefine.guid15Str, string.Empty);
            isCreate = false;
            hasComplete = true;
        }
        else if (isCreate == false)
        {
            BaseItem baseI = Singleton<ItemCtrs>.GetInstance().GetOneItemByType(ItemDefine.getItem);
            if (baseI != null && baseI.baseObj != null)
            {
                isCreate = true;
            }
        }
        else
        {
            BaseItem baseI = Singleton<ItemCtrs>.GetInstance().GetOneItemByType(ItemDefine.getItem);

            if (baseI == null || baseI.baseObj == null)
            {
                EnterNextState(LearnDefine.guid16);
            }
            else
            {
                Vector3 tipsPos = new Vector3();
                tipsPos = baseI.baseObj.transform.position;
                tipsPos.y = (baseI.baseObj.transform.position.y + 2f);
                tipsPos = Camera.main.WorldToScreenPoint(tipsPos);
                GuidView.Instance.SetSceneTips(LearnDefine.guid15StrTips, tipsPos);
            }
        }
    }

    private void SetGuid16Get(float dt)
    {
        if (hasComplete == false)
        {
            GuidView.Instance.SetText(LearnDefine.guid16End, "+" + LearnDefine.guid16EndGet, true);
            GetGuidExp(LearnDefine.guid16EndGet);
            hasComplete = true;
        }
        else
        {
            bool isOverTime = GetIsOverTime(dt, LearnDefine.getCdTime);
            if (isOverTime)
            {
                EnterNextState(LearnDefine.guid17);
            }
        }
    }

    /// <summary>
    /// Step 17. Spawns a second pack item with direction 4 and follows the same appear-then-vanish
    /// phases as step 15, but for packItem.
    /// </summary>
    private void SetEatFly(float dt)
    {
        if (hasComplete == false)
        {
            isCreate = false;
            GuidView.Instance.SetText(LearnDefine.guid17Str, string.Empty);
            CreatePicPacAge((short)LearnDefine.flyGunId2, (int)LearnDefine.fly17GunPos.x, (int)LearnDefine.fly17GunPos.y, 4);
            hasComplete = true;
        }
        else if (isCreate == false)
        {
            BaseItem baseI = Singleton<ItemCtrs>.GetInstance().GetOneItemByType(ItemDefine.packItem);
            if (baseI != null && baseI.baseObj != null)
            {
                isCreate = true;
            }
        }
        else
        {
            BaseItem baseI = Singleton<ItemCtrs>.GetInstance().GetOneItemByType(ItemDefine.packItem);

            if (baseI == null || baseI.baseObj == null)
            {
                EnterNextState(LearnDefine.guid18);
            }
            else
            {
                Vector3 tipsPos = new Vector3();
                tipsPos = baseI.baseObj.transform.position;
                tipsPos.y = (baseI.baseObj.transform.position.y + 2f);
                tipsPos = Camera.main.WorldToScreenPoint(tipsPos);
                GuidView.Instance.SetSceneTips(LearnDefine.guid17StrTips, tipsPos);
            }
        }
    }


    /// <summary>
    /// Step 18. Setup only marks the step started, and the step reuses step 17's tip text while it
    /// waits for the getItem item to disappear.
    /// </summary>
    private void SetPickPowerGun(float dt)
    {
        if (hasComplete == false)
        {
            hasComplete = true;
        }
        else
        {

            BaseItem baseI = Singleton<ItemCtrs>.GetInstance().GetOneItemByType(ItemDefine.getItem);
            if (baseI == null || baseI.baseObj == null)
            {
                EnterNextState(LearnDefine.guid19);

            }
            else
            {
                Vector3 tipsPos = new Vector3();
                tipsPos = baseI.baseObj.transform.position;
                tipsPos.y = (baseI.baseObj.transform.position.y + 2f);
                tipsPos = Camera.main.WorldToScreenPoint(tipsPos);
                GuidView.Instance.SetSceneTips(LearnDefine.guid17StrTips, tipsPos);
            }
        }
    }

    /// <summary>
    /// Step 19. Spawns the second monster at (1, 1) before scaling and places a marker at
    /// guid19TargetPos. It advances as soon as a monster with a loaded object is found, so it
    /// mainly waits for the spawn to load.
    /// </summary>
    private void SetUsePower(float dt)
    {
        if (hasComplete == false)
        {
            GuidView.Instance.SetText(LearnDefine.guid19Str, string.Empty);
            CreateMonster(MonsterDefine.secondMonsterId, 1f, 1f);
            targetEffectKey = Singleton<EffectCtrs>.GetInstance().CreateEffect(7001, SceneCtrs.effectObj, LearnDefine.guid19TargetPos, 90, 0, false, 100000f);
            hasComplete = true;
        }
        else
        {
            Vector3 tipsPos = new Vector3();
            tipsPos = LearnDefine.guid19TargetPos;
            tipsPos.y = (LearnDefine.guid19TargetPos.y + 2f);
            tipsPos = Camera.main.WorldToScreenPoint(tipsPos);
            GuidView.Instance.SetSceneTips(LearnDefine.guid19StrTips, tipsPos);
            BaseChara baseM = Singleton<CharaCtrs>.GetInstance().GetOneCharaByType(SceneObjDefine.charaMonster);
            if (baseM != null && baseM.baseObj != null)
            {
                EnterNextState(LearnDefine.guid20);
            }
        }
    }

    /// <summary>
    /// Step 20. Shows the tip above controlChara, which an earlier position check must already have
    /// set.
    /// </summary>
    private void SetStartUsePower(float dt)
    {
        if (hasComplete == false)
        {
            hasComplete = true;
        }
        else
        {
            Vector3 tipsPos = new Vector3();
            tipsPos = controlChara.baseObj.transform.position;
            tipsPos.y = (controlChara.baseObj.transform.position.y + 4f);
            tipsPos = Camera.main.WorldToScreenPoint(tipsPos);
            GuidView.Instance.SetSceneTips(LearnDefine.guid20StrTips, tipsPos);
            // Reaching the target removes the marker. This repeats on each tick while the player
            // stays there.
            bool isGo = IsGoToPos(LearnDefine.guid19TargetPos, Singleton<SelfModel>.GetInstance().GetMyId());
            if (isGo)
            {
                Singleton<EffectCtrs>.GetInstance().RemoveEffect(targetEffectKey);
            }
            BaseChara baseM = Singleton<CharaCtrs>.GetInstance().GetOneCharaByType(SceneObjDefine.charaMonster);
            // Advances once no monster is found or it is marked dead, and removes the marker again
            // in case the player never reached it.
            if (baseM == null || baseM.charaData.isDead == true)
            {

                EnterNextState(LearnDefine.guid21);
                Singleton<EffectCtrs>.GetInstance().RemoveEffect(targetEffectKey);

            }
        }
    }
    /// <summary>
    /// Step 21. Same reward pattern as the exp steps, but it waits overTime seconds before the
    /// battle lead-in.
    /// </summary>
    private void SetOverGuid(float dt)
    {
        if (hasComplete == false)
        {
            GuidView.Instance.SetText(LearnDefine.guid21End, "+" + LearnDefine.guid21EndGet, true);
            GetGuidExp(LearnDefine.guid21EndGet);
            hasComplete = true;
        }
        else
        {
            bool isOverTime = GetIsOverTime(dt, LearnDefine.overTime);
            if (isOverTime)
            {
                EnterNextState(LearnDefine.guid22);
            }
        }
    }

    /// <summary>
    /// Step 22. Initialises the first platform, creates the portal platform at guid22TargetPos
    /// (passed both as separate coordinates and as vectors) and records its number in portalKey.
    /// </summary>
    private void SetStartBattle(float dt)
    {
        if (hasComplete == false)
        {

            GuidView.Instance.SetText(LearnDefine.guid22End, string.Empty);
            Singleton<PrcController>.GetInstance().InitFirstPlat();
            IsGoBattle = true;
            Singleton<PrcController>.GetInstance().PrcOutPlat(LearnDefine.platPortalId, LearnDefine.guid22TargetPos.x, LearnDefine.guid22TargetPos.y, LearnDefine.guid22TargetPos.z, LearnDefine.guid22TargetPos, LearnDefine.guid22TargetPos, 0);
            portalKey = Singleton<PrcController>.GetInstance().PrcPlatNum;
            hasComplete = true;
        }
        else
        {
            Vector3 tipsPos = new Vector3();
            tipsPos = LearnDefine.guid22TargetPos;
            tipsPos.y = (LearnDefine.guid22TargetPos.y + 2f);
            tipsPos = Camera.main.WorldToScreenPoint(tipsPos);
            GuidView.Instance.SetSceneTips(LearnDefine.guid22StrTips, tipsPos);
            bool isGo = IsGoToPos(LearnDefine.guid22TargetPos, Singleton<SelfModel>.GetInstance().GetMyId());
            // On arrival the move bounds are computed, controlChara is sent toward guidPortalPos,
            // and step 23 begins.
            if (isGo)
            {
                SetGoBattle();
                controlChara.PartolToPos(LearnDefine.guidPortalPos.x, LearnDefine.guidPortalPos.y, 0);
                EnterNextState(LearnDefine.guid23);
            }
        }
    }

    /// <summary>
    /// Sets MoveBetween's x bounds from every slider-tagged transform under the scene root, which
    /// is found by name on first use and cached in SceneCtrs.gameObj0. If the root is missing it
    /// returns early, leaving IsGoBattle true and the bounds unchanged.
    /// </summary>
    public void SetGoBattle()
    {
        // The starting values take part in the result. With sliders at x 4, 12 and 30 the range is
        // 4 to 30. If every slider has x below 0 the max stays 0, and with no sliders the range is
        // 0 to 1000.
        float maxX = 0f;
        float minx = 1000f;
        if (SceneCtrs.gameObj0 == null)
        {
            SceneCtrs.gameObj0 = GameObject.Find("SceneObject 1");
            if (SceneCtrs.gameObj0 == null)
            {
                return;
            }
        }
        // The true argument includes inactive children, and the array also holds the root itself.
        Transform[] childTransforms = SceneCtrs.gameObj0.transform.GetComponentsInChildren<Transform>(true);

        foreach (Transform child in childTransforms)
        {
            if (child.tag == TagDefine.slider)
            {
                if (child.gameObject.transform.position.x > maxX)
                {
                    maxX = child.gameObject.transform.position.x;
                }
            }
            if (child.tag == TagDefine.slider)
            {
                if (child.gameObject.transform.position.x < minx)
                {
                    minx = child.gameObject.transform.position.x;
                }
            }
        }
        MoveBetween.movex = maxX;
        MoveBetween.moveMinX = minx;
        IsGoBattle = false;

    }

    /// <summary>
    /// Step 23. Shows the control-change hint at the fixed position (-18, -30, 0) rather than a
    /// projected world point and starts the practice battle. It advances after changeBtnTime
    /// seconds, or as soon as the joystick type is round.
    /// </summary>
    private void SetChangeControl(float dt)
    {
        if (hasComplete == false)
        {

            GuidView.Instance.SetText(LearnDefine.guid23End, string.Empty);
            GuidView.Instance.SetRotate(0);

            GuidView.Instance.SetFigerChangePos(-35f);
            GuidView.Instance.SetSceneTipScale(0.7f);
            GuidView.Instance.SetBtnVisible(false);

            Vector3 tipsPos = new Vector3();
            tipsPos.x -= 18;
            tipsPos.y -= 30;
            GuidView.Instance.SetSceneTips(LearnDefine.guid23StrTips, tipsPos);
            SetLearnBattle();

            hasComplete = true;
        }
        else
        {
            bool isOverTime = GetIsOverTime(dt, LearnDefine.changeBtnTime);

            if (isOverTime || FightView.joyType==JoyType.round)
            {
                // Clears the guide text before the battle step shows its own.
                GuidView.Instance.SetText(string.Empty, string.Empty);
                EnterNextState(LearnDefine.guid24);
            }
        }
    }
    /// <summary>
    /// Step 24. Adds the player to the rank list and spawns the bots, then stays in this step,
    /// since nothing here leaves it; the tutorial ends through GameOver or a reset.
    /// </summary>
    private void SetBattle(float dt)
    {
        if (hasComplete == false)
        {
            GuidView.Instance.SetText(LearnDefine.guid24End, string.Empty, true);
            SetMyLearnInfo();
            SetLearnAi();
            hasComplete = true;
        }
    }

    /// <summary>
    /// Gives the player a fixed weapon id and skin id before the practice battle.
    /// </summary>
    private void RefreshEquip()
    {
        int weaponId = 4001;
        int skinId = 1;
        int roleId = Singleton<SelfModel>.GetInstance().GetMyId();
        Singleton<CharaCtrs>.GetInstance().RefreshEquip(roleId, weaponId, skinId);
    }

    /// <summary>
    /// Equips the player, zeroes SelfModel.flag, resets PrcController with true, sets isBattle and
    /// starts FightView's clock at learnBattleTime.
    /// </summary>
    public void SetLearnBattle()
    {
        RefreshEquip();
        Singleton<SelfModel>.GetInstance().flag = 0;
        Singleton<PrcController>.GetInstance().ResetAllPrcInfo(true);
        isBattle = true;
        FightView.Instance.RefreshTime(LearnDefine.learnBattleTime);
    }

    public void SetMyLearnInfo()
    {
        Singleton<PrcController>.GetInstance().AddNewRankById(Singleton<SelfModel>.GetInstance().GetMyId(), Singleton<SelfModel>.GetInstance().GetMyName());
    }

    /// <summary>
    /// The SelfModel settings are made before the four AddNextAi calls, so those calls see the cap
    /// and the non-level setting.
    /// </summary>
    public void SetLearnAi()
    {
        // AddNextAi counts from 1 (free practice's first bot), so a cap of 5 lets the 4 calls add 4 bots.
        Singleton<SelfModel>.GetInstance().createAiNum = 5;
        Singleton<SelfModel>.GetInstance().isGetAiByLv = false;
        for (int i = 0; i < 4; i++)
        {
            Singleton<PrcController>.GetInstance().AddNextAi();
        }
        Singleton<PrcController>.GetInstance().createAi = true;
    }

    /// <summary>
    /// Walks only the direct children of SceneCtrs.gameObj. With all true it deactivates every
    /// child not tagged slider or ground. With false it activates the first child named "platform "
    /// + idx and stops, and does nothing if no name matches.
    /// </summary>
    private void HideObj(bool all = true, int idx = 1)
    {
        if (all)
        {
            foreach (Transform MTF in SceneCtrs.gameObj.transform)
            {
                if (MTF.tag != TagDefine.slider && MTF.tag != TagDefine.ground)
                {
                    MTF.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            foreach (Transform MTF in SceneCtrs.gameObj.transform)
            {
                if (MTF.name == "platform " + idx)
                {
                    MTF.gameObject.SetActive(true);
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Builds the player's role record from PrcController for the current id and places it at
    /// (posRate, posRate) truncated to int, one scaled unit on each axis.
    /// </summary>
    private void CreatePlayer()
    {
        p_role_info newRole = Singleton<PrcController>.GetInstance().GetNewRole(1, true, Singleton<SelfModel>.GetInstance().GetMyId());
        newRole.x = (int)(GmDefine.posRate);
        newRole.y = (int)(GmDefine.posRate);
        Singleton<CharaCtrs>.GetInstance().AddCharaInfo(newRole);
    }



    /// <summary>
    /// Positions are scaled by posRate and then truncated; with a posRate of 100, x 1.5 gives 150.
    /// </summary>
    private void CreateMonster(int monsterId, float x = 15, float y = 5)
    {
        MonsterdefVo monsterVo = MonsterdefModel.instance(null).GetVo(monsterId.ToString());
        p_role_info NewMonster = Singleton<PrcController>.GetInstance().GetNewMonster(monsterVo.weapon, 50);
        NewMonster.x = (int)(x * GmDefine.posRate);
        NewMonster.y = (int)(y * GmDefine.posRate);
        // Every monster spawned here gets the same fixed display name.
        NewMonster.name = "机器人";
        Singleton<CharaCtrs>.GetInstance().AddMonsterInfo(NewMonster, monsterVo.id);
    }

    /// <summary>
    /// Fills a packet object from PrcController with the item id, scaled position, direction and
    /// the item's configured count, then hands it to ItemCtrs.AddFlyItemInfo.
    /// </summary>
    private void CreatePicPacAge(short id, int x, int y, byte rote)
    {
        m__item__enter_scene__s2c m__item__enter_scene__s2c = Singleton<PrcController>.GetInstance().GetOnePackAge(); ;
        m__item__enter_scene__s2c.item.item_id = id;
        // Here posRate is truncated before multiplying, unlike CreateMonster: with posRate 2.5 and
        // x 3 this gives 6, where CreateMonster would give 7.
        m__item__enter_scene__s2c.item.x = x * (int)GmDefine.posRate;
        m__item__enter_scene__s2c.item.y = y * (int)GmDefine.posRate;
        m__item__enter_scene__s2c.dir = rote;
        ItemVo itemVo = ItemModel.instance(null).GetVo(m__item__enter_scene__s2c.item.item_id.ToString());
        m__item__enter_scene__s2c.item.num = (short)itemVo.number;
        Singleton<ItemCtrs>.GetInstance().AddFlyItemInfo(m__item__enter_scene__s2c);
    }

    /// <summary>
    /// Adds dt to the shared lastTime and reports true once it strictly exceeds cdTime. A cdTime of
    /// 0 is met on the first call with positive dt. Only EnterNextState or a reset rewinds it.
    /// </summary>
    private bool GetIsOverTime(float dt, float cdTime)
    {
        lastTime += dt;
        if (lastTime > cdTime)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tests the cached controlChara, which is not looked up again for playerId while it is still
    /// valid. The test is a box: x and y must each be within targetMin, and z is ignored. It
    /// returns false while the character is not loaded.
    /// </summary>
    private bool IsGoToPos(Vector3 pos, int playerId)
    {
        if (SetChara(playerId) == false)
        {
            return false;
        }
        Vector3 nowPos = new Vector3();
        nowPos = controlChara.baseObj.transform.position;
        // For a target at (10, 3) and the player at (10.3, 3.2) with targetMin 0.5, both gaps
        // pass. At (10.6, 3.0) the x gap fails.
        if (Mathf.Abs(pos.x - nowPos.x) < LearnDefine.targetMin && Mathf.Abs(pos.y - nowPos.y) < LearnDefine.targetMin)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Every step ends here. Resetting hasComplete makes the new step run its setup on the next
    /// tick, lastTime restarts its timer and isCreate restarts its item tracking. Any visible scene
    /// tip is hidden.
    /// </summary>
    private void EnterNextState(int state)
    {
        sceneState = state;
        hasComplete = false;
        lastTime = 0;
        isCreate = false;
        if (GuidView.Instance)
        {
            GuidView.Instance.SetSceneTips(string.Empty, new Vector3(0, 0, 0), false);
        }
    }

    /// <summary>
    /// Keeps the cached character while it, its object and its data are all present. Otherwise it
    /// looks the character up again by id and returns whether the result is usable.
    /// </summary>
    private bool SetChara(int id)
    {
        if (controlChara == null || controlChara.baseObj == null || controlChara.charaData == null)
        {
            controlChara = Singleton<CharaCtrs>.GetInstance().GetChara(id);
        }
        if (controlChara == null || controlChara.baseObj == null || controlChara.charaData == null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Adds a step's reward to SelfModel.getGuidExp, so the total accumulates over the tutorial.
    /// </summary>
    private void GetGuidExp(int num)
    {
        Singleton<SelfModel>.GetInstance().getGuidExp += num;
    }

    /// <summary>
    /// Sends the end info, ends the scene and resets with false, which unsubscribes update so no
    /// step runs afterwards.
    /// </summary>
    public void GameOver()
    {
        Singleton<GameController>.GetInstance().SendEndInfo();
        SceneCtrs.instace.EndScene();
        ResetAllLearnInfo(false);
        if (isBattle)
        {
            Singleton<PrcController>.GetInstance().ResetAllPrcInfo(false);
        }

    }
}

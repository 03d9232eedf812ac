/*
 * Drives one computer-controlled character: on a randomised tick it refreshes what the character
 * can see, picks a movement state and a battle state, and turns them into move, jump and skill
 * inputs on the PlayerChara. update lets 0 to 9 calls pass before each real step, then InitData
 * refreshes timers, the nearby character list, the attack reach and whether the character is
 * inside its active rectangle. ControState then drops targets whose data is gone, releases the
 * held state once stateCdTime passes, re-chooses states only while aiData.isInState is false, and
 * runs BeginState every step. All shared state sits in aiData, and disPos holds the active
 * rectangle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Control logic for the single PlayerChara passed to the constructor; aiData carries every timer,
/// target and state between calls, so the methods communicate mainly by reading and writing it.
/// </summary>
public class AiCtrs {
    private PlayerChara playerChara;
    public AiData aiData;
    /// <summary>
    /// basePosx/basePosy and targetPosx/targetPosy are scratch values that BeginState rewrites each
    /// step: the character's world position and the world point it steers toward.
    /// </summary>
    private float basePosx;
    private float basePosy;
    private float targetPosx;
    private float targetPosy;
    public AiCtrs _aiCtrs;
    /// <summary>
    /// Indexed by AiState values and read only by the debug print in update, so any moveState used
    /// must be below 11.
    /// </summary>
    public string[] aiStateName;
    /// <summary>
    /// Horizontal direction (-1, 0 or 1) last passed to moveRotate, reused as the direction when no
    /// path target is resolved.
    /// </summary>
    public int lastMoveState;
    /// <summary>
    /// Cache for GetNearChara: hasSearchChara is cleared in every InitData, so CharaCtrs is queried
    /// at most once per step through that method.
    /// </summary>
    public BaseChara searchChara;
    public bool hasSearchChara;
    /// <summary>
    /// Horizontal attack reach from GetAttackDis, refreshed every InitData and used both for tower
    /// search and for deciding to attack.
    /// </summary>
    public float distance;
    /// <summary>
    /// Sign of the 5-unit offset used by StartSearchPos when isClider is true: 1 moves right,
    /// anything else moves left.
    /// </summary>
    public int cliderRotate = 1;
    /// <summary>
    /// Replaced every InitData with the characters inside the sight box, so all level searches work
    /// on this step's view.
    /// </summary>
    public List<BaseChara> nearCharaList = new List<BaseChara>();
    /// <summary>
    /// checkCount and randomClick throttle update; randomClick is -1 when a new random wait must be
    /// drawn.
    /// </summary>
    private int checkCount;
    private int randomClick = -1;
    /// <summary>
    /// aiData and the active range are only built when charaData exists; the other methods read
    /// aiData with no null check.
    /// </summary>
    public AiCtrs(PlayerChara chara) {
        playerChara = chara;
        if (chara.charaData != null) {
            aiData = new AiData(chara.charaData.aiLv);
            ResetActiveRange();
        }
        // Only the states that can become moveState get names; the other slots stay null.
        aiStateName = new string[11];
        aiStateName[AiState.search] = "search";
        aiStateName[AiState.moveToChara] = "moveToChara";
        aiStateName[AiState.moveToItem] = "moveToItem";
        aiStateName[AiState.moveToTower] = "moveToTower";
        aiStateName[AiState.moveToBlood] = "moveToBlood";
        aiStateName[AiState.moveRunOut] = "moveRunOut";
        aiStateName[AiState.moveGunNum] = "moveGunNum";
        aiStateName[AiState.moveHitItem] = "moveHitItem";
        aiStateName[AiState.forceSearch] = "forceSearch";
    }
    ///重置actactiveRange
    private void ResetActiveRange() {
        // disPos layout is [0] min x, [1] max x, [2] min y, [3] max y. Entries 2 and 3 and
        // isInActiveRange = true are only set when a floor is found. Every reader checks
        // isInActiveRange or the list size first and does not touch indexes 2 and 3 otherwise.
        aiData.disPos.Clear();
        Vector3 pos = playerChara.baseObj.transform.position;
        // The x bounds are the spawn x plus or minus actioveRangeX; for a spawn at x 10 and a
        // range of 3 the rectangle spans 7 to 13.
        aiData.disPos.Add(pos.x - AiDefine.actioveRangeX);
        aiData.disPos.Add(pos.x + AiDefine.actioveRangeX);
        float posy = playerChara.baseObj.transform.position.y;
        // The y bounds come from whichever floor contains the current height, and the floor values
        // are divided by 1000 into world units, so a down of 2500 becomes 2.5.
        FloorVo floor = FloorModel.instance(null).GetFloorVoByPosy(posy);
        if (floor != null) {
            aiData.disPos.Add(floor.down / 1000f);
            aiData.disPos.Add(floor.up / 1000f);
            aiData.isInActiveRange = true;
        }
    }
    ///外部update
    public void update(float dt) {
        // The integer overload of Random.Range excludes its upper bound, so the wait is 0 to 9
        // calls: with 0 the step runs at once, with 9 it runs on the tenth call.
        if (randomClick < 0) {
            randomClick = UnityEngine.Random.Range(0, 10);
        }
        // Skipped calls only count; their dt is not accumulated, so every timer below advances by
        // the dt of the running call alone.
        if (checkCount < randomClick) {
            checkCount++;
            return;
        }
        // Clearing both counters makes the next call draw a fresh random wait.
        checkCount = 0;
        randomClick = -1;
        InitData(dt);
        if (aiData.targetObj != null && aiData.targetObj.baseData != null) {
            // Debug output: the state name, followed by either the target's key or the target
            // point.
            Singleton<KeyCtrs>.GetInstance().Print(aiStateName[aiData.moveState] + "target" + aiData.targetObj.baseData.key);
        } else {
            Singleton<KeyCtrs>.GetInstance().Print(aiStateName[aiData.moveState] + aiData.targetPos);
        }
        ControState(dt);
    }
    ///control有限状态机
    private void ControState(float dt) {
        // While loading, InitData has already refreshed perception, but no state change or input
        // is issued.
        if (LoadingView.wait) {
            return;
        }
        // Runs before the state timer so that a vanished target releases the state and ChangeState
        // can choose again in this same step.
        JudegeChange();
        // stateLastTime grows until it exceeds stateCdTime, then ReLeaseState clears isInState
        // unless the state is locked.
        aiData.stateLastTime += dt;
        if (aiData.stateLastTime > aiData.stateCdTime) {
            ReLeaseState();
        }
        //state
        ChangeState(dt);
        //触发事件
        BeginState(dt);
    }
    ///数据初始化
    private void InitData(float dt) {
        // aiData is advanced first, so the timers it maintains are current before any decision
        // reads them.
        aiData.Update(dt);
        //附近目标
        hasSearchChara = false;
        // Sight values are config numbers scaled by configPercent into world units.
        float searchLengthx = aiData.aicontrolVo.sight_x / GmDefine.configPercent;
        float searchLengthy = aiData.aicontrolVo.sight_y / GmDefine.configPercent;
        nearCharaList = Singleton<CharaCtrs>.GetInstance().GetNearCharaList(playerChara.baseObj, searchLengthx, searchLengthy, true);
        //攻击距离
        distance = GetAttackDis();
        // More than three entries exist only when ResetActiveRange found a floor, so indexes 2 and
        // 3 are read only then.
        if (aiData.disPos.Count > 3 && this.playerChara.charaData != null && this.playerChara.baseObj != null) {
            Vector3 pos = playerChara.baseObj.transform.position;
            // Bounds are strict: with disPos [7, 13, 2.5, 5], a position at x 13 counts as
            // outside.
            if (pos.x > aiData.disPos[0] && pos.x < aiData.disPos[1] && pos.y > aiData.disPos[2] && pos.y < aiData.disPos[3]) {
                aiData.isInActiveRange = true;
            } else {
                aiData.isInActiveRange = false;
            }
        }
    }
    ///获取攻击距离
    private float GetAttackDis() {
        // The default reach is AiDefine.dao; only the three listed item ids change it, and any
        // other item keeps the default.
        float dis = AiDefine.dao;
        EquipData eq = playerChara._equipMgr._isEquipData;
        if (eq != null) {
            if (eq.itemId == 1101) {
                dis = AiDefine.gunDis;
            } else if (eq.itemId == 1201) {
                dis = AiDefine.dao;
            } else if (eq.itemId == 1301) {
                dis = AiDefine.chui;
            }
        }
        return dis;
    }
    ///获取附近角色
    private BaseChara GetNearChara() {
        // Returns the cached result for the rest of the step, even when that result was null.
        if (hasSearchChara) {
            return searchChara;
        }
        float searchLengthx = aiData.aicontrolVo.sight_x / GmDefine.configPercent;
        float searchLengthy = aiData.aicontrolVo.sight_y / GmDefine.configPercent;
        this.searchChara = Singleton<CharaCtrs>.GetInstance().GetNearRangeChara(playerChara.baseObj, searchLengthx, searchLengthy, true);
        hasSearchChara = true;
        return searchChara;
    }
    ///获取附近角色
    private BaseChara GetNearControlChara() {
        // Uses localPosition for both the character and the candidates, and compares candidate
        // positions against disPos when the active range is on.
        float posx = playerChara.baseObj.transform.localPosition.x;
        float posy = playerChara.baseObj.transform.localPosition.y;
        BaseChara nearChara = null;
        float getX = 100f;
        // Characters of type charaAi are skipped, and a candidate needs a vertical gap of at most
        // 100. Each match overwrites nearChara, so the last qualifying entry in list order wins,
        // not the nearest one.
        for (int i = 0; i < nearCharaList.Count; i++) {
            if (nearCharaList[i].charaData.charaType != SceneObjDefine.charaAi) {
                Vector3 getPos = nearCharaList[i].baseObj.transform.localPosition;
                float y = Mathf.Abs(posy - getPos.y);
                float x = Mathf.Abs(posx - getPos.x);
                if (y <= getX) {
                    if (aiData.isInActiveRange) {
                        if (getPos.x > aiData.disPos[0] && getPos.x < aiData.disPos[1] && getPos.y > aiData.disPos[2] && getPos.y < aiData.disPos[3]) {
                            nearChara = nearCharaList[i];
                        }
                    } else {
                        nearChara = nearCharaList[i];
                    }
                }
            }
        }
        return nearChara;
    }
    ///有限状态机释放
    private void ReLeaseState() {
        // A locked state ignores both the timeout and a lost target.
        if (aiData.isLockState) {
            return;
        }
        aiData.isInState = false;
        // Clearing stateLastTime restarts the hold timer for whatever ChangeState picks next.
        aiData.stateLastTime = 0f;
    }
    ///目标掉线删除
    private void JudegeChange() {
        // Only the states that chase an object are checked, and they expect targetObj to be set. A
        // null baseData means the target is gone, so the target is reset and the state released.
        if (aiData.moveState == AiState.moveToChara || aiData.moveState == AiState.moveToItem || aiData.moveState == AiState.moveToTower || aiData.moveState == AiState.moveToBlood || aiData.moveState == AiState.moveGunNum || aiData.moveState == AiState.moveHitItem) {
            if (aiData.targetObj.baseData == null) {
                aiData.ResetTargetObj();
                ReLeaseState();
            }
        }
    }
    ///外部调用检车状态变化
    private void ChangeState(float dt) {
        // Both choices run together once per held period, then isInState holds them until
        // ReLeaseState clears it.
        if (aiData.isInState) {
            return;
        }
        ChangeMoveState(dt);
        ChangeBattleState(dt);
        aiData.isInState = true;
    }
    ///改变行走状态
    private void ChangeMoveState(float dt) {
        // 状态优先级
        //哨兵 》 血包 》 逃跑 》 拿枪 》 踢石头 》 角色方 》 障碍 》 道具
        if (this.playerChara.charaData != null && JudgeForceSearch(dt)) {
            return;
        }
        // 移动到血瓶
        if (this.playerChara.charaData != null && JudgeBloodPac(dt)) {
            return;
        }
        // 逃跑
        if (this.playerChara.charaData != null && JudgeRunOut(dt)) {
            return;
        }
        // 团队比赛有枪优先度高
        if (Singleton<GameController>.GetInstance().IsTeamBattle() && this.playerChara.charaData != null && JudgeGetGunNum(dt)) {
            return;
        }
        if (this.playerChara.charaData != null && JudgeHitItem(dt)) {
            return;
        }
        // 在跟别的角色近战中，并且还在cd，就跳出
        if (aiData.moveState == AiState.moveToChara) {
            bool b1 = IsSameState(AiState.moveToChara, dt);
            if (b1) {
                return;
            }
        }
        // Overwrites the searchChara cache field with the nearest controllable candidate;
        // hasSearchChara is not set here.
        searchChara = GetNearControlChara();
        // 按级别从远到近搜索角色
        if (searchChara != null) {
            if (JudgeSearchChara(searchChara, dt) == true) {
                return;
            }
        }
        // 障碍物
        if (aiData.moveState == AiState.moveToTower) {
            bool b1 = IsSameState(AiState.moveToTower, dt);
            if (b1) {
                return;
            }
        }
        BaseTowerObj nearTwoerObj = null;
        // Towers are searched within attack reach in x and sight in y, bounded by the active
        // rectangle, or by a 0 to 10000 box when the character is outside its range.
        if (aiData.isInActiveRange) {
            nearTwoerObj = Singleton<TowerCtrs>.GetInstance().GetNearRangeTower(playerChara.baseObj, this.distance, aiData.aicontrolVo.sight_y / GmDefine.configPercent, true, aiData.disPos[0], aiData.disPos[1], aiData.disPos[2], aiData.disPos[3]);
        } else {
            nearTwoerObj = Singleton<TowerCtrs>.GetInstance().GetNearRangeTower(playerChara.baseObj, this.distance, aiData.aicontrolVo.sight_y / GmDefine.configPercent, true, 0, 10000, 0, 10000);
        }
        if (nearTwoerObj != null) {
            // towerMoveTime restarts at 0 so that IsSameState counts the new chase from its
            // beginning.
            aiData.moveState = AiState.moveToTower;
            aiData.targetObj = nearTwoerObj;
            aiData.towerMoveTime = 0;
            return;
        }
        // 道具
        if (aiData.moveState == AiState.moveToItem) {
            bool b1 = IsSameState(AiState.moveToItem, dt);
            if (b1) {
                return;
            }
        }
        // Energy items are searched in the full sight box, with the same rectangle rule as towers.
        BaseItem nearItem = null;
        if (aiData.isInActiveRange) {
            nearItem = Singleton<ItemCtrs>.GetInstance().GetNearRangeByType(playerChara.baseObj.transform.position, aiData.aicontrolVo.sight_x / GmDefine.configPercent, aiData.aicontrolVo.sight_y / GmDefine.configPercent, ItemDefine.itemEnergy, aiData.disPos[0], aiData.disPos[1], aiData.disPos[2], aiData.disPos[3]);
        } else {
            nearItem = Singleton<ItemCtrs>.GetInstance().GetNearRangeByType(playerChara.baseObj.transform.position, aiData.aicontrolVo.sight_x / GmDefine.configPercent, aiData.aicontrolVo.sight_y / GmDefine.configPercent, ItemDefine.itemEnergy, 0, 10000, 0, 10000);
        }
        if (nearItem != null) {
            aiData.moveState = AiState.moveToItem;
            aiData.targetObj = nearItem;
            aiData.itemMoveTime = 0;
            return;
        }
        // 找不到就随机移动
        aiData.moveState = AiState.search;
        StartSearchPos(dt);
    }
    ///改变战斗状态
    private void ChangeBattleState(float dt) {
        // 重置攻击
        if (aiData.attackLastTime < (aiData.aicontrolVo.finddelay / 1000f) && aiData.battleState == AiState.attack) {
            aiData.attackLastTime += dt;
            return;
        }
        // 先转换到后退
        aiData.battleState = AiState.run;
        if (aiData.moveState == AiState.moveToChara && aiData.targetObj != null) {
            // The as cast relies on targetObj matching the type that the move state implies; each
            // block handles one move state, so at most one of them applies.
            BaseChara nearChara = aiData.targetObj as BaseChara;
            if (Mathf.Abs(nearChara.baseObj.transform.position.x - this.playerChara.baseObj.transform.position.x) <= distance) {
                if (Mathf.Abs(nearChara.baseObj.transform.position.y - playerChara.baseObj.transform.position.y) <= aiData.aicontrolVo.height / GmDefine.configPercent) {
                    aiData.attackObj = nearChara;
                    aiData.battleState = AiState.attack;
                    aiData.attackLastTime = 0;
                }
            }
        }
        if (aiData.moveState == AiState.moveToTower && aiData.targetObj != null) {
            BaseTowerObj nearTwoerObj = aiData.targetObj as BaseTowerObj;
            if (Mathf.Abs(nearTwoerObj.baseObj.transform.position.x - this.playerChara.baseObj.transform.position.x) <= distance) {
                if (Mathf.Abs(nearTwoerObj.baseObj.transform.position.y - playerChara.baseObj.transform.position.y) <= aiData.aicontrolVo.height / GmDefine.configPercent) {
                    aiData.attackObj = nearTwoerObj;
                    aiData.battleState = AiState.attack;
                    aiData.attackLastTime = 0;
                }
            }
        }
        if (aiData.moveState == AiState.moveHitItem && aiData.targetObj != null) {
            BaseItem baseItem = aiData.targetObj as BaseItem;
            if (Mathf.Abs(baseItem.baseObj.transform.position.x - this.playerChara.baseObj.transform.position.x) <= distance) {
                if (Mathf.Abs(baseItem.baseObj.transform.position.y - playerChara.baseObj.transform.position.y) <= aiData.aicontrolVo.height / GmDefine.configPercent) {
                    aiData.attackObj = baseItem;
                    aiData.battleState = AiState.attack;
                    aiData.attackLastTime = 0;
                }
            }
        }
    }
    ///aistate触发各种操作
    private void BeginState(float dt) {
        ///目标点的逻辑取得
        if (aiData.moveState == AiState.search || aiData.moveState == AiState.moveRunOut || aiData.moveState == AiState.forceSearch) {
            targetPosx = aiData.targetPos.x;
            targetPosy = aiData.targetPos.y;
        } else if (aiData.moveState == AiState.moveToChara || aiData.moveState == AiState.moveToItem
                   || aiData.moveState == AiState.moveToTower || aiData.moveState == AiState.moveToBlood
                   || aiData.moveState == AiState.moveGunNum || aiData.moveState == AiState.moveHitItem) {
            targetPosx = aiData.targetObj.baseObj.transform.position.x;
            targetPosy = aiData.targetObj.baseObj.transform.position.y;
        }
        if (aiData.moveState == AiState.moveToTower) {
            // For towers the aim point is lowered by a third of the tower collider's height below
            // its centre.
            targetPosy -= aiData.targetObj.baseObj.GetComponent<BoxCollider>().bounds.size.y / 3f;
        }
        basePosx = playerChara.baseObj.transform.position.x;
        basePosy = playerChara.baseObj.transform.position.y;
        ///运动方向控制
        playerChara.moveRotate = 0;
        playerChara.moveUp = 0;
        playerChara.moveDown = 0;
        Vector2 pos = new Vector2(basePosx, basePosy);
        Vector2 pos2 = new Vector2(targetPosx, targetPosy);
        // GetStartPosInfo returns -2, -1 or an encoded cell index; the branches below turn each
        // case into a grid cell stored in pos2.
        int dis = Singleton<PlatMapModel>.GetInstance().GetStartPosInfo(pos, pos2);
        bool isSomePos = false;
        if (dis != -2) {
            isSomePos = true;
            if (dis != -1) {
                // The index packs row and column, with (int)(movex / disX + 1) cells per row. With
                // 50 cells per row, index 123 gives row 2 and column 23, so pos2 becomes (23, 2).
                int getx = dis / (int)(MoveBetween.movex / AstarDefine.disX + 1);
                int gety = dis - getx * (int)(MoveBetween.movex / AstarDefine.disX + 1);
                pos2 = new Vector2(gety, getx);
            } else {
                // 不在平台线上
                pos2.x = (int)(targetPosx / AstarDefine.disX);
                pos2.y = (int)(targetPosy / AstarDefine.disY);
            }
        } else {
            isSomePos = true;
            // 需要用其他方法
            pos2.x = (int)(targetPosx / AstarDefine.disX);
            pos2.y = (int)(targetPosy / AstarDefine.disY);
        }
        // May replace the target with a step off the current platform edge when the target lies
        // below.
        pos2 = GetCliderPosInfo(pos2);
        if (isSomePos) {
            // Both sides are truncated to whole units. A base x of 3.8 and a target column whose
            // world x is 3.2 both become 3, so moveRotate stays 0.
            if ((int)basePosx < (int)(pos2.x * AstarDefine.disX)) {
                playerChara.moveRotate = 1;
            } else if ((int)basePosx > (int)(pos2.x * AstarDefine.disX)) {
                playerChara.moveRotate = -1;
            }
        } else {
            playerChara.moveRotate = lastMoveState;
        }
        lastMoveState = playerChara.moveRotate;
        // py is the character's own grid row. A jump is only issued when Jcount is 1 and the
        // target row is higher, and only once jumpLastTime has climbed above 0; ResetJumpCd then
        // restarts that wait.
        int py = (int)(pos.y / AstarDefine.disY);
        if (playerChara.Jcount == 1 && py < pos2.y) {
            aiData.jumpLastTime += dt;
            if (aiData.jumpLastTime > 0) {
                playerChara.moveUp = 1;
                aiData.ResetJumpCd();
            }
        }
        // When attacking at close range (y gap under 0.5 and x gap under the reach), movement
        // stops if the character already faces the target. A y rotation between 0 and 180 degrees
        // counts as facing +x.
        if (aiData.battleState == AiState.attack) {
            if (aiData.moveState == AiState.moveToChara || aiData.moveState == AiState.moveToTower) {
                if (Mathf.Abs(basePosy - targetPosy) < 0.5f && Mathf.Abs(basePosx - targetPosx) < distance) {
                    if (basePosx < targetPosx && playerChara.baseObj.transform.eulerAngles.y > 0.0f && playerChara.baseObj.transform.eulerAngles.y < 180f) {
                        playerChara.moveRotate = 0;
                    } else if (basePosx > targetPosx && !(playerChara.baseObj.transform.eulerAngles.y > 0.0f && playerChara.baseObj.transform.eulerAngles.y < 180f)) {
                        playerChara.moveRotate = 0;
                    }
                }
            }
        }
        // 用盾去反击
        if (aiData.useShiledKillId != 0 && aiData.useShiledLastTime > AiDefine.useShiledCd) {
            BaseChara killChara = Singleton<CharaCtrs>.GetInstance().GetChara(aiData.useShiledKillId);
            playerChara.moveRotate = 1;
            if (killChara != null) {
                if (killChara.baseObj.transform.position.x < this.playerChara.baseObj.transform.position.x) {
                    playerChara.moveRotate = -1;
                }
            }
            aiData.useShiledStart = true;
            aiData.useShiledKillId = 0;
        }
        // While the touched object is a slider-type tower, jump is held every step.
        if (playerChara.sliderObj != null) {
            BaseTowerObj nearTwoerObj = Singleton<SceneMgr>.GetInstance().GetObjByObject(SceneObjDefine.towerDefine, playerChara.sliderObj) as BaseTowerObj;
            if (nearTwoerObj != null && nearTwoerObj.towerData != null && nearTwoerObj.towerData.monsterVo != null) {
                if (nearTwoerObj.towerData.monsterVo.type == MonsterTypeDefine.sliderType) {
                    //存在障碍物就持续更新
                    playerChara.moveUp = 1;
                }
            }
        }
        // All overrides above feed a single SetMove call, so the last value written to each input
        // is the one applied.
        playerChara.SetMove(playerChara.moveRotate, playerChara.moveDown, playerChara.moveUp);
        if (aiData.battleState == AiState.attack) {
            UseSkill();
        }
        // The shield skill is fired after SetMove, so the facing chosen above is already applied.
        if (aiData.useShiledStart) {
            aiData.useShiledStart = false;
            playerChara.UseSkillTwo();
        }
        //用枪射击
        if (aiData.battleState == AiState.attack) {
            // While attacking, the gun skill is also fired when the target is at least 8 units
            // away in x.
            if (Mathf.Abs(targetPosx - playerChara.baseObj.transform.position.x) >= 8f) {
                playerChara.UseSkill1(true);
            }
        }
        // 逃跑开枪
        if (aiData.moveState == AiState.moveRunOut && aiData.isUseSkill1) {
            playerChara.UseSkill1(true);
        }
    }
    ///根据目标点，平台宽窄针对性控制
    private Vector2 GetCliderPosInfo(Vector2 pos) {
        // getPos is a grid cell (column, row). It is only changed when the character is grounded
        // and more than one unit above the target row, that is, when the target is lower.
        Vector2 getPos = pos;
        if (playerChara == null || playerChara.charaData == null || playerChara.baseObj == null) {
            return getPos;
        }
        Vector3 pPos = playerChara.baseObj.transform.position;
        GameObject nowObj = playerChara.nowObj;
        if (playerChara.m_InGrounded && pPos.y > getPos.y * AstarDefine.disY + 1f) {
            // The column is converted to world x, replaced by a point one unit past the character
            // toward a platform edge, and converted back at the end.
            getPos.x *= AstarDefine.disX;
            if (nowObj != null) {
                // The edges of the platform the character stands on are its BoxCollider's x extent
                // around the platform's centre.
                float nMinx = -nowObj.GetComponent<BoxCollider>().bounds.size.x / 2f + nowObj.transform.position.x;
                float nMaxx = nowObj.GetComponent<BoxCollider>().bounds.size.x / 2f + nowObj.transform.position.x;
                if (aiData.isInActiveRange) {
                    // If the active range's left bound lies inside the platform, the character
                    // steps right; if the right bound does, it steps left; otherwise it steps
                    // toward the nearer edge.
                    if (aiData.disPos[0] > nMinx) {
                        getPos.x = pPos.x + 1f;
                    } else if (aiData.disPos[1] < nMaxx) {
                        getPos.x = pPos.x - 1f;
                    } else if (aiData.disPos[0] < nMinx && Mathf.Abs(pPos.x - nMinx) <= Mathf.Abs(pPos.x - nMaxx) && aiData.disPos[1] > nMaxx) {
                        getPos.x = pPos.x - 1f;
                    } else if (aiData.disPos[0] < nMinx && Mathf.Abs(pPos.x - nMinx) > Mathf.Abs(pPos.x - nMaxx) && aiData.disPos[1] > nMaxx) {
                        getPos.x = pPos.x + 1f;
                    }
                } else {
                    // Without an active range it steps toward the nearer edge: on a platform
                    // spanning x 4 to 10, a character at x 5 is nearer to 4, so it steps left.
                    if (Mathf.Abs(pPos.x - nMinx) <= Mathf.Abs(pPos.x - nMaxx)) {
                        getPos.x = pPos.x - 1f;
                    } else {
                        getPos.x = pPos.x + 1f;
                    }
                }
            } else {
                getPos.x = pPos.x - 1f;
            }
            getPos.x /= AstarDefine.disX;
            // The row becomes the character's own row, not truncated, so the jump test in
            // BeginState does not fire for a target below.
            getPos.y = pPos.y / AstarDefine.disY;
        }
        return getPos;
    }
    ///针对不同状态下cd时间内是否执行
    public bool IsSameState(int moveState, float dt) {
        // A target that has left the active rectangle ends the hold at once, whatever the state.
        if (aiData.targetObj != null && aiData.targetObj.baseData != null) {
            if (aiData.isInActiveRange) {
                Vector3 getPos = aiData.targetObj.baseObj.transform.position;
                if (!(getPos.x > aiData.disPos[0] && getPos.x < aiData.disPos[1] && getPos.y > aiData.disPos[2] && getPos.y < aiData.disPos[3])) {
                    return false;
                }
            }
        }
        //目标点处于靠近环商中
        if (moveState == AiState.moveToChara) {
            if (aiData.targetObj != null && aiData.targetObj.baseData != null) {
                bool b = TranSlate.isInBetweem(playerChara.baseObj.transform.position, aiData.targetObj.baseObj.transform.position, aiData.aicontrolVo.sight_x / GmDefine.configPercent, aiData.aicontrolVo.sight_y / GmDefine.configPercent);
                if (b) {
                    aiData.charaMoveTime += dt;
                    if (aiData.charaMoveTime < AiDefine.moveCdTime) {
                        return true;
                    }
                }
            }
        }
        // 接近障碍物的移动过程中
        if (moveState == AiState.moveToTower) {
            if (aiData.targetObj != null && aiData.targetObj.baseData != null) {
                bool b = TranSlate.isInBetweem(playerChara.baseObj.transform.position, aiData.targetObj.baseObj.transform.position, aiData.aicontrolVo.sight_x / GmDefine.configPercent, aiData.aicontrolVo.sight_y / GmDefine.configPercent);
                if (b) {
                    aiData.towerMoveTime += dt;
                    if (aiData.towerMoveTime < AiDefine.moveCdTime) {
                        return true;
                    }
                }
            }
        }
        // 目标点在道具
        if (moveState == AiState.moveToItem) {
            if (aiData.targetObj != null && aiData.targetObj.baseData != null) {
                bool b = TranSlate.isInBetweem(playerChara.baseObj.transform.position, aiData.targetObj.baseObj.transform.position, aiData.aicontrolVo.sight_x / GmDefine.configPercent, aiData.aicontrolVo.sight_y / GmDefine.configPercent);
                if (b) {
                    aiData.itemMoveTime += dt;
                    if (aiData.itemMoveTime < AiDefine.moveCdTime) {
                        return true;
                    }
                }
            }
        }
        // 目标点为随机跑动
        if (moveState == AiState.search) {
            aiData.searchMoveTime += dt;
            if (aiData.searchMoveTime < AiDefine.moveCdTime) {
                return true;
            }
        }
        return false;
    }
    ///是否处于cd判定
    private bool IsInCdJudge(int moveState, float dt) {
        //跑去拿血
        if (moveState == AiState.moveToBlood) {
            aiData.bloodChangeTime += dt;
            if (aiData.bloodChangeTime < AiDefine.checkBloodCdTime) {
                return true;
            }
        }
        //逃跑
        if (moveState == AiState.moveRunOut) {
            aiData.runOutTime += dt;
            if (aiData.runOutTime < AiDefine.checkRunCdTime) {
                return true;
            }
        }
        if (moveState == AiState.moveGunNum) {
            aiData.gunNumTime += dt;
            if (aiData.gunNumTime < AiDefine.checkGunNumTime) {
                return true;
            }
        }
        if (moveState == AiState.moveHitItem) {
            aiData.hitItemTime += dt;
            if (aiData.hitItemTime < AiDefine.checkHitItemTime) {
                return true;
            }
        }
        if (moveState == AiState.useItem) {
            aiData.useItemTime += dt;
            if (aiData.useItemTime < AiDefine.checkUseItemTime) {
                return true;
            }
        }
        if (moveState == AiState.forceSearch) {
            aiData.forceTime += dt;
            if (aiData.forceTime < AiDefine.checkforceTime) {
                return true;
            }
        }
        if (moveState == AiState.cliderTime) {
            aiData.cliderTime += dt;
            if (aiData.cliderTime < AiDefine.checkcliderTime) {
                return true;
            }
        }
        return false;
    }
    ///使用技能
    public void UseSkill() {
        // Expects an equipped item with gunVo; power-type guns call UseSkillByEquip with false,
        // and every other gun calls it with true.
        EquipData eq = playerChara._equipMgr.GetIsEquip();
        if (eq.gunVo.subtype == GunDefine.powerType) {
            playerChara.UseSkillByEquip(false);
        } else {
            playerChara.UseSkillByEquip(true);
        }
    }
    ///使用物品
    public void UseItem(float dt) {
        EquipData eq = playerChara._equipMgr.GetEquipByType(GunDefine.itemGun);
        // The cooldown is checked before the equipment test, so the timer advances even when no
        // grenade is held.
        bool c1 = IsInCdJudge(AiState.useItem, dt);
        if (eq == null || eq.itemNum <= 0) {
            return;
        }
        if (c1) {
            return;
        }
        float r = UnityEngine.Random.Range(0f, 1f);
        // The chance is grenade / 10000; a grenade of 2500 gives 25%. A failed roll restarts the
        // cooldown.
        if (r >= aiData.aicontrolVo.grenade / 10000f) {
            aiData.useItemTime = 0f;
            return;
        }
        // The item is only used if GetNearChara finds someone in sight.
        searchChara = GetNearChara();
        if (searchChara != null) {
            playerChara.UseItem(true);
        }
    }
    ///判断血量 血量少于50%则随机找出一个血包跑过去
    public bool JudgeBloodPac(float dt) {
        // hp as a percentage of maxHp; an hp of 40 with a maxHp of 100 gives 40.
        float hpPercrent = this.playerChara.charaData.hp * 100f / this.playerChara.charaData.maxHp;
        bool c1 = IsInCdJudge(AiState.moveToBlood, dt);
        float searchLengthx = aiData.aicontrolVo.sight_x / GmDefine.configPercent;
        float searchLengthy = aiData.aicontrolVo.sight_y / GmDefine.configPercent;
        if (hpPercrent <= 50) {
            // 有目标的情况，由赶往变成赶往血包位置
            if (aiData.moveState == AiState.moveToBlood) {
                Vector2 getPos = new Vector2();
                getPos.x = playerChara.baseObj.transform.position.x;
                getPos.y = playerChara.baseObj.transform.position.y;
                BaseItem getItem = null;
                if (aiData.isInActiveRange) {
                    getItem = Singleton<ItemCtrs>.GetInstance().GetNearRangeByType(getPos, searchLengthx, searchLengthy, ItemDefine.itemBloodPin, aiData.disPos[0], aiData.disPos[1], aiData.disPos[2], aiData.disPos[3]);
                } else {
                    getItem = Singleton<ItemCtrs>.GetInstance().GetNearRangeByType(getPos, searchLengthx, searchLengthy, ItemDefine.itemBloodPin, 0, 10000, 0, 10000);
                }
                if (getItem != null) {
                    aiData.moveState = AiState.moveToBlood;
                    aiData.targetObj = getItem;
                    return true;
                }
            } else if (hpPercrent <= 50 && !c1) {
                float g = UnityEngine.Random.Range(0f, 1f);
                if (g >= aiData.aicontrolVo.pickblood / 10000f) {
                    aiData.bloodChangeTime = 0;
                    return false;
                }
                Vector2 getPos2 = new Vector2();
                getPos2.x = playerChara.baseObj.transform.position.x;
                getPos2.y = playerChara.baseObj.transform.position.y;
                BaseItem getItem2 = null;
                if (aiData.isInActiveRange) {
                    getItem2 = Singleton<ItemCtrs>.GetInstance().GetNearRangeByType(getPos2, searchLengthx, searchLengthy, ItemDefine.itemBloodPin, aiData.disPos[0], aiData.disPos[1], aiData.disPos[2], aiData.disPos[3]);
                } else {
                    getItem2 = Singleton<ItemCtrs>.GetInstance().GetNearRangeByType(getPos2, searchLengthx, searchLengthy, ItemDefine.itemBloodPin, 0, 10000, 0, 10000);
                }
                if (getItem2 != null) {
                    aiData.moveState = AiState.moveToBlood;
                    aiData.targetObj = getItem2;
                    return true;
                }
                // Finding no item restarts the cooldown, so the next attempt waits a full
                // checkBloodCdTime.
                aiData.bloodChangeTime = 0;
            }
        }
        return false;
    }
    ///判断逃跑 目前是只有赶往血瓶的上一个状态才能进入逃跑状态
    public bool JudgeRunOut(float dt) {
        // Flight is considered at 20% hp or less.
        float hpPercrent = this.playerChara.charaData.hp * 100f / this.playerChara.charaData.maxHp;
        bool c1 = IsInCdJudge(AiState.moveRunOut, dt);
        float searchLengthx = aiData.aicontrolVo.sight_x / GmDefine.configPercent;
        float searchLengthy = aiData.aicontrolVo.sight_y / GmDefine.configPercent;
        // 血量小于20就开始逃跑
        if (hpPercrent <= 20) {
            // 有目标的情况
            if (aiData.moveState == AiState.moveRunOut) {
                // A continuing flight recomputes its point every time: 5 units horizontally away
                // from the nearest character, at the current height. If no character is found it
                // returns false.
                BaseChara chara = GetNearChara();
                if (chara != null && chara.baseObj != null) {
                    if (chara.baseObj.transform.position.x < playerChara.baseObj.transform.position.x) {
                        aiData.targetPos = new Vector2(playerChara.baseObj.transform.position.x + 5, playerChara.baseObj.transform.position.y);
                    } else {
                        aiData.targetPos = new Vector2(playerChara.baseObj.transform.position.x - 5, playerChara.baseObj.transform.position.y);
                    }
                    aiData.moveState = AiState.moveRunOut;
                    // isUseSkill1 makes BeginState shoot while fleeing.
                    aiData.isUseSkill1 = true;
                    return true;
                }
            }
            // 进入逃跑的状态
            else if (hpPercrent <= 20 && !c1) {
                float r = UnityEngine.Random.Range(0f, 1f);
                if (r >= aiData.aicontrolVo.escape / 10000f) {
                    aiData.runOutTime = 0f;
                    return false;
                }
                // A flight is not started while any character in view is under 20% hp.
                bool b = IsNearAndBloodChara(20);
                // 附近有20%以下的血量，不予逃跑
                if (b) {
                    aiData.runOutTime = 0f;
                    return false;
                }
                BaseChara chara = GetNearChara();
                if (chara != null && chara.baseObj != null) {
                    if (chara.baseObj.transform.position.x < playerChara.baseObj.transform.position.x) {
                        aiData.targetPos = new Vector2(playerChara.baseObj.transform.position.x + 5, playerChara.baseObj.transform.position.y);
                    } else {
                        aiData.targetPos = new Vector2(playerChara.baseObj.transform.position.x - 5, playerChara.baseObj.transform.position.y);
                    }
                    aiData.moveState = AiState.moveRunOut;
                    aiData.isUseSkill1 = true;
                    return true;
                }
                aiData.runOutTime = 0;
            }
        }
        return false;
    }
    ///判断拿枪子弹
    public bool JudgeGetGunNum(float dt) {
        // Only runs when the big gun is missing or out of ammo.
        EquipData eq = playerChara._equipMgr.GetEquipByType(GunDefine.bigGun);
        bool c1 = IsInCdJudge(AiState.moveGunNum, dt);
        if (eq != null && eq.itemNum > 0) {
            return false;
        }
        // 有目标的情况
        if (aiData.moveState == AiState.moveGunNum) {
            Vector2 pos = new Vector2();
            pos.x = playerChara.baseObj.transform.position.x;
            pos.y = playerChara.baseObj.transform.position.y;
            // The ammo search uses a fixed 1000 by 1000 box and a 0 to 10000 bound, ignoring sight
            // and the active range.
            BaseItem moveItem = Singleton<ItemCtrs>.GetInstance().GetNearRangeByType(pos, 1000, 1000, ItemDefine.itemGunNum, 0, 10000, 0, 10000);
            if (moveItem != null) {
                //赶往道具地点
                aiData.moveState = AiState.moveGunNum;
                aiData.targetObj = moveItem;
                return true;
            }
        } else if (!c1) {
            // A new search waits for the gun cooldown and needs a pickbullet / 10000 roll.
            float r = UnityEngine.Random.Range(0f, 1f);
            if (r >= aiData.aicontrolVo.pickbullet / 10000f) {
                aiData.gunNumTime = 0;
                return false;
            }
            Vector2 pos2 = new Vector2();
            pos2.x = playerChara.baseObj.transform.position.x;
            pos2.y = playerChara.baseObj.transform.position.y;
            BaseItem moveItem = Singleton<ItemCtrs>.GetInstance().GetNearRangeByType(pos2, 1000, 1000, ItemDefine.itemGunNum, 0, 10000, 0, 10000);
            if (moveItem != null) {
                //赶往道具地点
                aiData.moveState = AiState.moveGunNum;
                aiData.targetObj = moveItem;
                return true;
            }
            aiData.gunNumTime = 0;
        }
        return false;
    }
    ///判断踢道具能力
    public bool JudgeHitItem(float dt) {
        return false;
    }
    ///判断哨岗时期需要切换目标点
    public bool JudgeForceSearch(float dt) {
        // While forceSearch is held and its cooldown runs, the 5-unit point in cliderRotate's
        // direction is refreshed every time.
        bool c1 = IsInCdJudge(AiState.forceSearch, dt);
        if (aiData.moveState == AiState.forceSearch && c1) {
            StartSearchPos(dt, false, true);
            return true;
        }
        // sliderObj is the object the character touches. A slider-type tower returns false here
        // because BeginState keeps jumping over it.
        if (playerChara.sliderObj != null) {
            BaseTowerObj nearTwoerObj = Singleton<SceneMgr>.GetInstance().GetObjByObject(SceneObjDefine.towerDefine, playerChara.sliderObj) as BaseTowerObj;
            if (nearTwoerObj != null && nearTwoerObj.towerData != null && nearTwoerObj.towerData.monsterVo != null) {
                if (nearTwoerObj.towerData.monsterVo.type == MonsterTypeDefine.sliderType) {
                    //存在障碍物就持续更新
                    return false;
                }
            }
            // Another touched object starts forceSearch once the cliderTime cooldown has expired.
            // Both timers restart, and the direction is set away from the object: -1 (left) when
            // the object lies to the right.
            bool c2 = IsInCdJudge(AiState.cliderTime, dt);
            //第一次设置障碍物
            if (!c2) {
                aiData.moveState = AiState.forceSearch;
                aiData.forceTime = 0f;
                aiData.cliderTime = 0f;
                cliderRotate = 1;
                if (playerChara.sliderObj.transform.position.x > playerChara.baseObj.transform.position.x) {
                    cliderRotate = -1;
                }
                StartSearchPos(dt, true, true);
                return true;
            }
        }
        return false;
    }
    ///判断搜索角色
    private bool JudgeSearchChara(BaseChara chara, float dt) {
        // Level bands are tried in the order escape, fight, avoid, hitback. The escape flight
        // direction is taken from the chara argument, whereas the avoid flight uses the found
        // character.
        BaseChara nearChara = GetEscapeLvChara();
        if (nearChara != null) {
            if (chara.baseObj.transform.position.x < playerChara.baseObj.transform.position.x) {
                aiData.targetPos = new Vector2(playerChara.baseObj.transform.position.x + 5, playerChara.baseObj.transform.position.y);
            } else {
                aiData.targetPos = new Vector2(playerChara.baseObj.transform.position.x - 5, playerChara.baseObj.transform.position.y);
            }
            aiData.moveState = AiState.moveRunOut;
            aiData.isUseSkill1 = false;
            return true;
        }
        nearChara = GetFightLvChara();
        if (nearChara != null) {
            aiData.moveState = AiState.moveToChara;
            aiData.targetObj = nearChara;
            aiData.charaMoveTime = 0f;
            return true;
        }
        nearChara = GetAvoidLvChara();
        if (nearChara != null) {
            if (nearChara.baseObj.transform.position.x < playerChara.baseObj.transform.position.x) {
                aiData.targetPos = new Vector2(playerChara.baseObj.transform.position.x + 5, playerChara.baseObj.transform.position.y);
            } else {
                aiData.targetPos = new Vector2(playerChara.baseObj.transform.position.x - 5, playerChara.baseObj.transform.position.y);
            }
            aiData.moveState = AiState.moveRunOut;
            aiData.isUseSkill1 = false;
            return true;
        }
        nearChara = GetHitLvChara();
        if (nearChara != null) {
            aiData.moveState = AiState.moveToChara;
            aiData.targetObj = nearChara;
            aiData.charaMoveTime = 0f;
            return true;
        }
        return false;
    }
    ///按级别规定搜索攻击再规定
    #region 寻找目标
    ///寻找逃避级别的目标
    private BaseChara GetEscapeLvChara() {
        // The band is the own level plus lv_escape[0] to lv_escape[1]. At level 5 with [3, 10],
        // levels 8 to 15 match, and the first match in list order is returned without an active
        // range check.
        int lv = this.playerChara.charaData.lv;
        int getMinAdd = aiData.aicontrolVo.lv_escape[0];
        int getMaxAdd = aiData.aicontrolVo.lv_escape[1];
        for (int i = 0; i < nearCharaList.Count; i++) {
            if (nearCharaList[i].charaData != null) {
                int charaLv = nearCharaList[i].charaData.lv;
                if (charaLv >= getMinAdd + lv && charaLv <= getMaxAdd + lv) {
                    return nearCharaList[i];
                }
            }
        }
        return null;
    }
    ///寻找战斗级别的目标 找最小的级别进行战斗
    private BaseChara GetFightLvChara() {
        BaseChara nearChara = null;
        int lv = this.playerChara.charaData.lv;
        int getMinAdd = aiData.aicontrolVo.lv_fight[0];
        int getMaxAdd = aiData.aicontrolVo.lv_fight[1];
        int maxLv = 1000;
        for (int i = 0; i < nearCharaList.Count; i++) {
            if (nearCharaList[i].charaData != null) {
                int charaLv = nearCharaList[i].charaData.lv;
                if (charaLv >= getMinAdd + lv && charaLv <= getMaxAdd + lv && charaLv < maxLv) {
                    if (aiData.isInActiveRange) {
                        Vector3 getPos = nearCharaList[i].baseObj.transform.position;
                        if (getPos.x > aiData.disPos[0] && getPos.x < aiData.disPos[1] && getPos.y > aiData.disPos[2] && getPos.y < aiData.disPos[3]) {
                            nearChara = nearCharaList[i];
                            maxLv = charaLv;
                        }
                    } else {
                        nearChara = nearCharaList[i];
                        maxLv = charaLv;
                    }
                }
            }
        }
        return nearChara;
    }
    ///寻找躲避级别的目标  找已经攻击过自己嘴硬的人
    private BaseChara GetAvoidLvChara() {
        BaseChara nearChara = null;
        int lv = this.playerChara.charaData.lv;
        int getMinAdd = aiData.aicontrolVo.lv_avoid[0];
        int getMaxAdd = aiData.aicontrolVo.lv_avoid[1];
        int maxLv = -1;
        for (int i = 0; i < aiData.hatredList.Count; i++) {
            if (aiData.hatredList[i].chara.charaData != null) {
                int charaLv = aiData.hatredList[i].chara.charaData.lv;
                if (charaLv > maxLv) {
                    if (aiData.isInActiveRange) {
                        Vector3 getPos = aiData.hatredList[i].chara.baseObj.transform.position;
                        if (getPos.x > aiData.disPos[0] && getPos.x < aiData.disPos[1] && getPos.y > aiData.disPos[2] && getPos.y < aiData.disPos[3]) {
                            nearChara = aiData.hatredList[i].chara;
                            maxLv = charaLv;
                        }
                    } else {
                        nearChara = aiData.hatredList[i].chara;
                        maxLv = charaLv;
                    }
                }
            }
        }
        // 说明获取不到仇人兵
        if (maxLv >= getMinAdd + lv && maxLv <= getMaxAdd + lv && maxLv != -1) {
            return nearChara;
        }
        return null;
    }
    ///寻找还击级别的目标
    private BaseChara GetHitLvChara() {
        BaseChara nearChara = null;
        BaseChara nearChara2 = null;
        int lv = this.playerChara.charaData.lv;
        int getMinAdd = aiData.aicontrolVo.lv_hitback[0];
        int getMaxAdd = aiData.aicontrolVo.lv_hitback[1];
        int maxLv = -1;
        int maxLv2 = 1000;
        for (int i = 0; i < aiData.hatredList.Count; i++) {
            if (aiData.hatredList[i].chara.charaData != null) {
                int charaLv = aiData.hatredList[i].chara.charaData.lv;
                if (charaLv > maxLv) {
                    if (aiData.isInActiveRange) {
                        Vector3 getPos = aiData.hatredList[i].chara.baseObj.transform.position;
                        if (getPos.x > aiData.disPos[0] && getPos.x < aiData.disPos[1] && getPos.y > aiData.disPos[2] && getPos.y < aiData.disPos[3]) {
                            nearChara = aiData.hatredList[i].chara;
                            maxLv = charaLv;
                        }
                    } else {
                        nearChara = aiData.hatredList[i].chara;
                        maxLv = charaLv;
                    }
                }
                if (charaLv < maxLv2) {
                    if (aiData.isInActiveRange) {
                        Vector3 getPos = aiData.hatredList[i].chara.baseObj.transform.position;
                        if (getPos.x > aiData.disPos[0] && getPos.x < aiData.disPos[1] && getPos.y > aiData.disPos[2] && getPos.y < aiData.disPos[3]) {
                            nearChara2 = aiData.hatredList[i].chara;
                            maxLv2 = charaLv;
                        }
                    } else {
                        nearChara2 = aiData.hatredList[i].chara;
                        maxLv2 = charaLv;
                    }
                }
            }
        }
        // 说明获取不到仇人兵
        if (maxLv >= getMinAdd + lv && maxLv <= getMaxAdd + lv && maxLv != -1) {
            return nearChara2;
        }
        return null;
    }
    #endregion
    ///创建搜索的目标点
    public void StartSearchPos(float dt, bool isChange = false, bool isClider = false) {
        // An existing wander point is kept while the search timer runs, unless isChange forces a
        // new one.
        if (aiData.moveState == AiState.search || aiData.moveState == AiState.forceSearch) {
            if (!isChange) {
                bool b = IsSameState(AiState.search, dt);
                if (b) {
                    return;
                }
            }
        }
        // Places the point 5 units from the current x in cliderRotate's direction, at the current
        // height.
        if (isClider) {
            Vector2 getPos = new Vector2();
            getPos.x = playerChara.baseObj.transform.position.x;
            getPos.y = playerChara.baseObj.transform.position.y;
            if (cliderRotate == 1) {
                getPos.x += 5;
            } else {
                getPos.x -= 5;
            }
            aiData.targetPos = getPos;
            aiData.searchMoveTime = 0f;
            return;
        }
        // In team battles, each side walks route waypoints whose values are divided by 1000. Side
        // 1 takes the first waypoint whose x is above its truncated x: with waypoint x values of
        // 10, 20, 30, 40 and 50, a character at x 23 goes to point_3. Beyond point_5 it stays on
        // point_5.
        if (Singleton<GameController>.GetInstance().IsTeamBattle() && aiData.routeVo != null) {
            float nowposx = this.playerChara.baseObj.transform.position.x;
            if (this.playerChara.charaData.zhenying == 1) {
                // 1只能从左往右
                if ((int)nowposx < (int)(aiData.routeVo.point_1[0] / 1000f)) {
                    aiData.targetPos = new Vector2(aiData.routeVo.point_1[0] / 1000f, aiData.routeVo.point_1[1] / 1000f);
                } else if ((int)nowposx >= (int)(aiData.routeVo.point_1[0] / 1000f) && (int)nowposx < (int)(aiData.routeVo.point_2[0] / 1000f)) {
                    aiData.targetPos = new Vector2(aiData.routeVo.point_2[0] / 1000f, aiData.routeVo.point_2[1] / 1000f);
                } else if ((int)nowposx >= (int)(aiData.routeVo.point_2[0] / 1000f) && (int)nowposx < (int)(aiData.routeVo.point_3[0] / 1000f)) {
                    aiData.targetPos = new Vector2(aiData.routeVo.point_3[0] / 1000f, aiData.routeVo.point_3[1] / 1000f);
                } else if ((int)nowposx >= (int)(aiData.routeVo.point_3[0] / 1000f) && (int)nowposx < (int)(aiData.routeVo.point_4[0] / 1000f)) {
                    aiData.targetPos = new Vector2(aiData.routeVo.point_4[0] / 1000f, aiData.routeVo.point_4[1] / 1000f);
                } else if ((int)nowposx >= (int)(aiData.routeVo.point_4[0] / 1000f) && (int)nowposx < (int)(aiData.routeVo.point_5[0] / 1000f)) {
                    aiData.targetPos = new Vector2(aiData.routeVo.point_5[0] / 1000f, aiData.routeVo.point_5[1] / 1000f);
                } else if ((int)nowposx >= (int)(aiData.routeVo.point_5[0] / 1000f)) {
                    aiData.targetPos = new Vector2(aiData.routeVo.point_5[0] / 1000f, aiData.routeVo.point_5[1] / 1000f);
                }
            } else if (this.playerChara.charaData.zhenying == 2) {
                // 只能从右走向左
                if ((int)nowposx > (int)(aiData.routeVo.point_1[0] / 1000f)) {
                    aiData.targetPos = new Vector2(aiData.routeVo.point_1[0] / 1000f, aiData.routeVo.point_1[1] / 1000f);
                } else if ((int)nowposx <= (int)(aiData.routeVo.point_1[0] / 1000f) && (int)nowposx > (int)(aiData.routeVo.point_2[0] / 1000f)) {
                    aiData.targetPos = new Vector2(aiData.routeVo.point_2[0] / 1000f, aiData.routeVo.point_2[1] / 1000f);
                } else if ((int)nowposx <= (int)(aiData.routeVo.point_2[0] / 1000f) && (int)nowposx > (int)(aiData.routeVo.point_3[0] / 1000f)) {
                    aiData.targetPos = new Vector2(aiData.routeVo.point_3[0] / 1000f, aiData.routeVo.point_3[1] / 1000f);
                } else if ((int)nowposx <= (int)(aiData.routeVo.point_3[0] / 1000f) && (int)nowposx > (int)(aiData.routeVo.point_4[0] / 1000f)) {
                    aiData.targetPos = new Vector2(aiData.routeVo.point_4[0] / 1000f, aiData.routeVo.point_4[1] / 1000f);
                } else if ((int)nowposx <= (int)(aiData.routeVo.point_4[0] / 1000f) && (int)nowposx > (int)(aiData.routeVo.point_5[0] / 1000f)) {
                    aiData.targetPos = new Vector2(aiData.routeVo.point_5[0] / 1000f, aiData.routeVo.point_5[1] / 1000f);
                } else if ((int)nowposx <= (int)(aiData.routeVo.point_5[0] / 1000f)) {
                    aiData.targetPos = new Vector2(aiData.routeVo.point_5[0] / 1000f, aiData.routeVo.point_5[1] / 1000f);
                }
            }
            aiData.searchMoveTime = 0;
            return;
        }
        // A random point within ±9 in x and ±4 in y of the active rectangle's centre, clamped to
        // the rectangle; outside the range it is ±9 and ±6 around the character, clamped to the
        // map limits.
        Vector2 pos = playerChara.baseObj.transform.position;
        int betweenx = 9;
        int betweeny = 6;
        if (aiData.isInActiveRange) {
            pos.x = (aiData.disPos[0] + aiData.disPos[1]) / 2;
            pos.y = (aiData.disPos[2] + aiData.disPos[3]) / 2;
            betweenx = 9;
            betweeny = 4;
            aiData.targetPos = GetPosBtweenRange(pos, betweenx, betweeny, aiData.disPos[0], aiData.disPos[1], aiData.disPos[2], aiData.disPos[3]);
        } else {
            aiData.targetPos = GetPosBtweenRange(pos, betweenx, betweeny, AiDefine.searchBtweenDis, MoveBetween.maxx - AiDefine.searchBtweenDis, 1f, MoveBetween.maxy);
        }
        aiData.searchMoveTime = 0f;
    }
    ///获取附近是否存在血量
    private bool IsNearAndBloodChara(int getPercent) {
        // True as soon as any character in view has an hp percentage strictly below getPercent.
        if (nearCharaList == null || nearCharaList.Count <= 0) {
            return false;
        }
        for (int i = 0; i < nearCharaList.Count; i++) {
            if (nearCharaList[i].charaData != null) {
                float hpPercrent = nearCharaList[i].charaData.hp * 100f / nearCharaList[i].charaData.maxHp;
                if (hpPercrent < getPercent) {
                    return true;
                }
            }
        }
        return false;
    }
    ///增加仇恨
    public void AddHatred(int killId) {
        // The attacker is always recorded as a hater. A shield counter is only scheduled when the
        // character is not fleeing, the shield / 10000 roll succeeds, and no counter is already
        // pending or firing.
        aiData.AddHatred(killId);
        if (aiData.moveState == AiState.moveRunOut) {
            // 逃跑的时候不用盾反
            return;
        }
        float r = UnityEngine.Random.Range(0f, 1f);
        if (r <= aiData.aicontrolVo.shield / 10000f) {
            if (aiData.useShiledKillId == 0 && !aiData.useShiledStart) {
                aiData.useShiledKillId = killId;
                // Restarting the timer delays the counter until BeginState sees it pass
                // useShiledCd.
                aiData.useShiledLastTime = 0f;
            }
        }
    }
    ///获取范围内的坐标
    public static Vector2 GetPosBtweenRange(Vector3 pos, float betweenX, float betweenY, float xMinRange, float xMaxRange, float yMinRange, float yMaxRange, bool isHalf = false) {
        // The x offset is uniform in ±betweenX; isHalf limits it to the side matching betweenX's
        // sign. For a pos.x of 10 with betweenX 9, the raw x lies in 1 to 19 and is then clamped,
        // for example to 7 to 13.
        float getX = UnityEngine.Random.Range(-betweenX, betweenX);
        if (isHalf) {
            if (betweenX > 0) {
                getX = UnityEngine.Random.Range(0f, betweenX);
            } else {
                getX = UnityEngine.Random.Range(betweenX, 0f);
            }
        }
        float getY = UnityEngine.Random.Range(-betweenY, betweenY);
        Vector2 getPos = new Vector2();
        getPos.x = pos.x + getX;
        getPos.y = pos.y + getY;
        //平台边界进行快速处理
        getPos.x = GetTrue(getPos.x, xMaxRange, xMinRange);
        getPos.y = GetTrue(getPos.y, yMaxRange, yMinRange);
        return getPos;
    }
    ///超过范围则按范围进行调整 修改范围
    public static float GetTrue(float num, float betweenMaxNum, float betweemMinNum) {
        // Clamps num between the bounds with the minimum tested first, so if min exceeds max the
        // minimum is returned for low values; GetTrue(15, 13, 7) gives 13.
        if (num < betweemMinNum) {
            return betweemMinNum;
        } else if (num > betweenMaxNum) {
            return betweenMaxNum;
        }
        return num;
    }

}

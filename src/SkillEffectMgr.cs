/*
 * Spawns, moves and resolves skill bullet effects for one character. CreateSkillEffect turns each
 * bullet entry of a skill's config into a pending SkillTempEffect. UpdateSkillEff is driven with a
 * frame delta: it releases pending entries once their birth delay passes, creating the visual
 * effect, an optional spark effect and a SkillEffData record. Each frame it moves live records,
 * tests them for overlaps and removes them when their life runs out or a hit rule ends them. Hits
 * on characters, items, towers and shields are reported to GameController only when the owner is
 * self-controlled, AI or a monster. Every list is walked backward so RemoveAt during a pass does
 * not skip entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkillEffectMgr {
    /// <summary>
    /// Live bullet records, each holding its effect key and its spark key (-1 when it has no
    /// spark); entries leave by timeout, by a hit rule in JudgeEffect or HitShieldEffect, or
    /// through the Remove methods.
    /// </summary>
    private List<SkillEffData> skillEffectList;
    /// <summary>
    /// Spark effects that follow the character and are removed by UpdateSkillSpark once their own
    /// timer passes sparkEffectCd.
    /// </summary>
    private List<SparkEffectData> skillSparkList;
    /// <summary>
    /// Bullets waiting for their birth delay; UpdateSkillTemp moves them out into live effects.
    /// </summary>
    public List<SkillTempEffect> skillTempList;
    public BaseChara baseChara;

    /// <summary>
    /// Overlap queries in JudgeEffect only see colliders on layer 9 or on the layer looked up by
    /// LayerDefine.lider.
    /// </summary>
    protected LayerMask m_WhatIsGround = (1 << 9) | (1 << LayerMask.NameToLayer(LayerDefine.lider));
    private Transform _shootFire;
    private Transform _shootlittleFire;
    private Transform _shootNoFire;

    private Transform _playerTra;
    private Transform effectParent;
    public Vector3 skillStartPos;

    /// <summary>
    /// The character object must have children named "gun", "gunlittle" and "gunNo", because
    /// .transform is read straight off each Find result; "effect" is looked up without that step.
    /// </summary>
    public SkillEffectMgr(BaseChara chara) {
        skillEffectList = new List<SkillEffData>();
        skillTempList = new List<SkillTempEffect>();
        skillSparkList = new List<SparkEffectData>();
        baseChara = chara;
        _playerTra = baseChara.baseObj.transform;
        _shootFire = _playerTra.Find("gun").transform;
        _shootlittleFire = _playerTra.Find("gunlittle").transform;
        _shootNoFire = _playerTra.Find("gunNo").transform;
        effectParent = baseChara.baseObj.transform.Find("effect");
    }

    /// <summary>
    /// An unknown skill id returns silently. Each per-bullet config array is indexed by j up to
    /// bullet_num, so every one needs at least bullet_num entries. Config times, sizes and offsets
    /// are divided by GmDefine.configPercent before use.
    /// </summary>
    public void CreateSkillEffect(int skillId, float direction, int powerPercent, int targetId = -1, float posx = 0, float posy = 0) {
        SkillVo vo = SkillModel.instance().GetVoBySkillId(skillId);
        if (vo == null) {
            return;
        }

        int timeAllNum = vo.bullet_num;
        for (int j = 0; j < timeAllNum; j++) {
            SkillTempEffect skillTemp = new SkillTempEffect();
            skillTemp.skillId = skillId;
            skillTemp.effectId = vo.effect_bullet[j];
            skillTemp.sparkEffectId = vo.effect_spark[j];
            skillTemp.sparkEffectCd = vo.effect_spark_duration[j] / GmDefine.configPercent;
            skillTemp.direction = direction;
            skillTemp.powerPercent = powerPercent;
            skillTemp.targetId = targetId;
            skillTemp.posx = posx;
            skillTemp.posy = posy;
            skillTemp.aoe = vo.is_aoe[j];
            skillTemp.bullet_collide = vo.bullet_collide[j];

            // One size value makes a circle with sizeX as radius; two values make a box with sizeX
            // as width and sizeY as height. The list needs at least one entry, because index 0 is
            // read in both branches.
            if (vo.bullet_size[j].Count <= 1) {
                skillTemp.sizeType = SkillVoDefine.sizeCircle;
                skillTemp.sizeX = vo.bullet_size[j][0] / GmDefine.configPercent;
            }
            else {
                skillTemp.sizeType = SkillVoDefine.sizeBox;
                skillTemp.sizeX = vo.bullet_size[j][0] / GmDefine.configPercent;
                skillTemp.sizeY = vo.bullet_size[j][1] / GmDefine.configPercent;
            }
            skillTemp.damageInterval = vo.damage_interval[j] / GmDefine.configPercent;
            // With isDelay set and the timer at zero, UpdateSkillTemp holds the bullet until
            // delayCd seconds have built up.
            skillTemp.isDelay = true;
            skillTemp.delayLastTime = 0;
            skillTemp.delayCd = vo.bullet_birth[j] / GmDefine.configPercent;
            float birthX = vo.bullet_position_x[j] / GmDefine.configPercent;
            float birthY = vo.bullet_position_y[j] / GmDefine.configPercent;
            // Both fields start equal, but CreateNormalEff later scales startPos by the level's
            // position percent, while selfStartPos keeps the config value.
            skillTemp.startPos = new Vector2(birthX, birthY);
            skillTemp.selfStartPos = new Vector2(birthX, birthY);
            skillTemp.startDirection = vo.bullet_direction[j];
            skillTemp.startSpeed = vo.bullet_speed[j];
            skillTemp.startLife = vo.bullet_life[j] / GmDefine.configPercent;
            skillTemp.bulletRemove = vo.bullet_remove[j];
            skillTemp.skillVo = vo;
            // Shield bullets start at level 1; for any other collide type this call does nothing.
            RefreshTempLvVo(skillTemp, 1);
            skillTempList.Add(skillTemp);
            // Each pass of this loop advances every pending entry by one frame delta, including
            // bullets added earlier in the same loop. A bullet with delayCd 0 is spawned at once,
            // since its timer becomes dt, which is not below 0.
            UpdateSkillTemp(Time.deltaTime);
        }
    }

    /// <summary>
    /// Applies only to shield-collide bullets and returns null otherwise. It records the owner's
    /// key in useRoleId, which AttackEffect uses to ignore shields of other roles by comparison
    /// with the bullet owner. It also records the max level and a level-up interval taken from the
    /// ShieldVo duration.
    /// </summary>
    private ShieldVo RefreshTempLvVo(SkillTempEffect skillTemp, int lv) {
        if (skillTemp.bullet_collide != SkillVoDefine.cliderShield) {
            return null;
        }
        skillTemp.level = lv;
        skillTemp.useRoleId = baseChara.charaData.key;

        ShieldVo svo = ShieldModel.instance().GetVoByLv(skillTemp.level);
        skillTemp.maxLevel = ShieldModel.instance().GetMaxLv();
        skillTemp.lvLastTime = 0;
        skillTemp.lvLastCd = svo.duration / GmDefine.configPercent;
        return svo;
    }

    /// <summary>
    /// Drops every pending bullet, then removes the live records whose bulletRemove is 1, the
    /// default of RemoveSkillByRemove.
    /// </summary>
    public void ClearSkillTemp() {
        skillTempList.Clear();
        RemoveSkillByRemove();
    }

    /// <summary>
    /// Goes backward because ready entries are removed during the loop. An entry leaves the list
    /// before SetSkillEffect runs, so if SetSkillEffect returns early the bullet is dropped.
    /// </summary>
    private void UpdateSkillTemp(float dt) {
        for (int i = skillTempList.Count - 1; i >= 0; i--) {
            if (skillTempList[i].isDelay) {
                skillTempList[i].delayLastTime += dt;
                if (skillTempList[i].delayLastTime < skillTempList[i].delayCd) {
                    continue;
                }
            }
            SkillTempEffect temp = skillTempList[i];
            skillTempList.RemoveAt(i);
            SetSkillEffect(temp);
        }
    }

    /// <summary>
    /// Builds the level-specific skill data from the owner's current level. If the character object
    /// is gone, the bullet is not created.
    /// </summary>
    public void SetSkillEffect(SkillTempEffect getTemp) {
        SkillData skillOut = new SkillData(getTemp.skillId, baseChara.charaData.lv);
        if (skillOut == null) {
            return;
        }
        if (baseChara.baseObj == null) {
            return;
        }
        CreateNormalEff(skillOut, getTemp);
    }

    /// <summary>
    /// Restarts every particle system under the equipment's "effect" child, but only for equipment
    /// whose gun type is not GunDefine.itemGun. Clear followed by Simulate(0, false, true) rewinds
    /// each system before Play.
    /// </summary>
    private void SetFire(SkillData skillOut) {
        EquipData equipData = baseChara._equipMgr.GetEquipByItemID(skillOut.bulletVo.equip_id);
        var equipObj = baseChara._equipMgr.equipObj;
        if (equipObj != null && equipObj.gameObject.activeSelf) {
            var effObj = equipObj.transform.Find("effect").gameObject;
            var ps = effObj.GetComponentsInChildren<ParticleSystem>();
            if (equipData != null && equipData.gunVo.type != GunDefine.itemGun) {
                for (int i = 0; i < ps.Length; i++) {
                    var p = ps[i];
                    p.Clear();
                    p.Simulate(0, false, true);
                    p.Play();
                }
            }
        }
    }

    /// <summary>
    /// Mutates the temp in place: offsets and sizes are scaled by the level's percent values, so
    /// later readers such as CreateSparkEffect and RefreshEffectPos see the scaled numbers. For
    /// example, startPos.x 2 with position 150 becomes 3.
    /// </summary>
    private void CreateNormalEff(SkillData skillOut, SkillTempEffect getTemp) {
        skillStartPos = new Vector3();
        skillOut.parentObj = SceneCtrs.effectObj;
        if (skillOut.typeStart == SkillDefine.typeShoot) {
        }
        //get shoot pos
        getTemp.startPos.x *= skillOut.bulletLvVo.position / 100f;
        getTemp.startPos.y *= skillOut.bulletLvVo.position / 100f;
        getTemp.sizeX *= skillOut.bulletLvVo.radius / 100f;
        getTemp.sizeY *= skillOut.bulletLvVo.radius / 100f;
        // The character's yaw replaces the requested direction. A yaw strictly between 0 and 180
        // adds the x offset, and any other yaw, including exactly 0, subtracts it. For example,
        // yaw 90 with offset 3 gives x+3, while yaw 270 gives x-3.
        skillStartPos = baseChara.baseObj.transform.position;
        skillStartPos.y += getTemp.startPos.y;
        getTemp.direction = baseChara.baseObj.transform.eulerAngles.y;
        if (getTemp.direction > 0 && getTemp.direction < 180) {
            skillStartPos.x += getTemp.startPos.x;
        }
        else {
            skillStartPos.x -= getTemp.startPos.x;
        }
        CreateEffect(skillOut, getTemp);
        // Other characters' shots only play a sound when they are within the audio range around
        // the local player.
        if (!baseChara.isSelfControl) {
            bool judge = Singleton<CharaCtrs>.GetInstance().isInSelfRange(baseChara.baseObj, AudioDefine.playerAudioLength, AudioDefine.playerAudioWidth);//判断是否需要播放音频
            if (!judge) {
                return;
            }
        }
        if (skillOut.bulletVo.trail != MoveType.circle) {//火焰喷射不能有音效
            SoundMgr.play(skillOut.bulletVo.sound_id + string.Empty, _shootFire.gameObject, false, Singleton<SetSoundModel>.GetInstance().effectSound);
        }
    }
    /// <summary>
    /// effAngle mirrors the config direction for the facing side: with startDirection 60, a
    /// right-facing yaw gives 60 and any other yaw gives 300. It is stored for movement and
    /// hit-side checks. effAngle2, which is startDirection minus 90, is only passed as the rotation
    /// when the effect is created.
    /// </summary>
    private void CreateEffect(SkillData skillOut, SkillTempEffect getTemp) {
        if (skillOut == null) {
            return;
        }
        int key;
        float effAngle = getTemp.direction;
        float effAngle2 = getTemp.startDirection - 90;
        if (getTemp.direction > 0 && getTemp.direction < 180) {
            effAngle = getTemp.startDirection;
        }
        else {
            effAngle = 360 - getTemp.startDirection;
        }
        // The effect must exist before GetSkillEffData, which fetches its BaseEffect by this key.
        key = Singleton<EffectCtrs>.GetInstance().CreateEffect(getTemp.effectId, skillOut.parentObj, skillStartPos, getTemp.direction, 0, false, 100000f, 0f, effAngle2);
        SkillEffData effectVo = GetSkillEffData(key, effAngle, skillOut, getTemp);
        // The spark key is kept on the record so RemoveSkillByRemove and RemoveSkillEffect can
        // remove the spark together with its bullet.
        int sparkKey = CreateSparkEffect(getTemp);
        effectVo.sparkKey = sparkKey;
        skillEffectList.Add(effectVo);
    }

    /// <summary>
    /// Returns -1 when the bullet has no spark (id of 0 or less). Otherwise it places the spark at
    /// the character plus the already-scaled startPos, mirrored with the same facing rule as
    /// CreateNormalEff, and scales it by the character's localScale.x.
    /// </summary>
    private int CreateSparkEffect(SkillTempEffect getTemp) {
        Vector3 vv;
        vv = new Vector3();
        vv.x = 0;
        vv.y = getTemp.selfStartPos.y;
        vv.z = getTemp.selfStartPos.x;
        if (!ToolDefine.isInGame) {
        }
        if (getTemp.sparkEffectId <= 0) {
            return -1;
        }
        Vector3 actionPos = baseChara.baseObj.transform.position;
        actionPos.y += getTemp.startPos.y;
        if (getTemp.direction > 0 && getTemp.direction < 180) {
            actionPos.x += getTemp.startPos.x;
        }
        else {
            actionPos.x -= getTemp.startPos.x;
        }

        int key = Singleton<EffectCtrs>.GetInstance().CreateEffect(getTemp.sparkEffectId, SceneCtrs.effectObj, actionPos, 0, 0, true, getTemp.sparkEffectCd, 0, 0);
        BaseEffect baseEffect = Singleton<EffectCtrs>.GetInstance().GetBaseEffect(key);

        float scale = baseChara.baseObj.transform.localScale.x;
        baseEffect.SetEffectScale(scale);

        
        SparkEffectData effectData = new SparkEffectData();
        effectData.key = key;
        effectData.sparkEffectTime = 0;
        effectData.sparkEffectCd = getTemp.sparkEffectCd;
        effectData.startPos = getTemp.startPos;
        effectData.baseEffect = baseEffect;
        skillSparkList.Add(effectData);
        return key;
    }

    /// <summary>
    /// Speed and lifetime are scaled by the level's percents: startSpeed 10 with move_speed 120
    /// gives 12, and startLife 2 with move_time 50 gives 1 second. The record is alive while
    /// lastTime stays below effectAllTime.
    /// </summary>
    private SkillEffData GetSkillEffData(int effectKey, float effAngle, SkillData skillOut, SkillTempEffect getTemp) {
        SkillEffData effectVo = new SkillEffData();
        effectVo.effectKey = effectKey;
        effectVo.effectId = getTemp.effectId;
        effectVo.skillId = skillOut.id;
        effectVo.effectAngle = effAngle;
        if (skillOut.bulletLvVo != null) {
            effectVo.effectSpeed = getTemp.startSpeed * skillOut.bulletLvVo.move_speed / 100f;
            effectVo.effectAllTime = getTemp.startLife * skillOut.bulletLvVo.move_time / 100f;
        } else {
            Debug.LogError("bulletLvVo---------缺乏数据");
        }
        effectVo.lastTime = 0;
        effectVo.movetype = skillOut.bulletVo.trail;
        if (effectVo.movetype == MoveType.circle) {
            effectVo.effectYSpeed = SkillEffectDefine.effectYSpeed;
        }

        
        effectVo.tempEffect = getTemp;

        effectVo.attack = skillOut.bulletVo.damage;
        effectVo.isAddPower = skillOut.isCanAddPower;
        effectVo.isPower = skillOut.isPower;
        effectVo.powerPercent = getTemp.powerPercent;
        
        effectVo.hitEffectId = skillOut.bulletVo.effect_hit;
        effectVo.isAttackLastTime = 0;
        effectVo.isAttackCd = skillOut.skillVo.cd / GmDefine.configPercent;

        effectVo.bulletScale = skillOut.bulletLvVo.radius/100f;
        effectVo.targetId = getTemp.targetId;
        BaseEffect baseEffect = Singleton<EffectCtrs>.GetInstance().GetBaseEffect(effectKey);
        effectVo.effectObj = baseEffect.baseObj;
        // The shield collider is set up before the effect is scaled; AddEffectClider divides its
        // sizes by the same radius scale.
        AddEffectClider(effectVo, baseEffect, skillOut.bulletLvVo.radius / 100f);
        baseEffect.SetEffectScale(skillOut.bulletLvVo.radius / 100f);

        AddEffectIcon(effectVo, skillOut.bulletLvVo.radius / 100f);
        effectVo.parentObj = skillOut.parentObj;
        return effectVo;
    }

    /// <summary>
    /// Divides the config sizes by the scale that was given to SetEffectScale for this effect. For
    /// example, sizeX 2 with radius 200 gives a scale of 2 and an icon value of 1.
    /// </summary>
    private void AddEffectIcon(SkillEffData effectVo, float scale) {
        float dealScaleX = effectVo.tempEffect.sizeX / scale;
        float dealScaleY = effectVo.tempEffect.sizeY / scale;
        SceneMgr.SetRangeIcon(dealScaleX, dealScaleY, new Vector3(0,0,0) , effectVo.effectObj.transform,effectVo.tempEffect.sizeType,true);
    }

    /// <summary>
    /// Runs only for shield-collide bullets. It refreshes the shield material, reuses or adds a
    /// BoxCollider, puts the object on the role layer and registers the record on the BaseEffect,
    /// so the isSkillEffect and skillEffectData checks in AttackEffect can find it.
    /// </summary>
    private void AddEffectClider(SkillEffData effectVo, BaseEffect baseEffect, float scale) {
        if (effectVo.tempEffect.bullet_collide != SkillVoDefine.cliderShield) {
            return;
        }
        ChangeShieldMa(effectVo);
        BoxCollider collider = effectVo.effectObj.GetComponent<BoxCollider>();
        if (collider == null) {
            collider = effectVo.effectObj.AddComponent<BoxCollider>();
        }
        //根据大小裁剪
        if (effectVo.tempEffect.sizeType == SkillVoDefine.sizeCircle) {
            // A circle uses its diameter, sizeX*2, for both y and z. A box uses sizeY for y and
            // sizeX for z. The x extent is fixed at 1, and every value is divided by the effect's
            // scale.
            collider.size = new Vector3(1f, effectVo.tempEffect.sizeX * 2 / scale, effectVo.tempEffect.sizeX * 2 / scale);
        }
        else {
            collider.size = new Vector3(1f, effectVo.tempEffect.sizeY / scale, effectVo.tempEffect.sizeX / scale);
        }
        effectVo.effectObj.layer = LayerDefine.roleInt;
        baseEffect.SetSkillEffect(true, effectVo);
    }
    /// <summary>
    /// Swaps the material on the "banqiu1" child to the shield material for the record's current
    /// level; it runs when the shield is created and again at each level-up.
    /// </summary>
    private void ChangeShieldMa(SkillEffData effectVo) {

        GameObject shieldObj = GoTool.getChildByName(effectVo.effectObj,"banqiu1");
        List<string> mtlNames = new List<string>();
        mtlNames.Add(UrlConst.getMaterialsUrl("shield" + effectVo.tempEffect.level));
        Singleton<LoadAtlas>.GetInstance().RefreshMaterial(shieldObj, mtlNames);
    }
    /// <summary>
    /// Per-frame driver. The order matters: pending bullets are released first, so records spawned
    /// this frame are already in the list when the backward loop starts at the new last index. They
    /// get their attack update and movement in the same frame.
    /// </summary>
    public void UpdateSkillEff(float dt) {
        UpdateSkillTemp(dt);
        UpdateSkillSpark(dt);
        for (int i = skillEffectList.Count - 1; i >= 0; i--) {
            skillEffectList[i].UpdateAttackInfo(dt);
            // lastTime is increased before EffectMove. EffectMove may remove entry i, which is
            // safe because the loop then goes on to i-1.
            if (skillEffectList[i].lastTime < skillEffectList[i].effectAllTime) {
                skillEffectList[i].lastTime += dt;
                EffectMove(i,dt);
            } else {
                // Expiry removes only the main effect; a spark, if any, is left to its own timer
                // in UpdateSkillSpark.
                Singleton<EffectCtrs>.GetInstance().RemoveEffect(skillEffectList[i].effectKey);
                skillEffectList[i].parentObj = null;
                skillEffectList[i].effectObj = null;
                skillEffectList.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Each frame, a spark is put back at the character's position plus its offset, mirrored by the
    /// character's current yaw. It is removed once its elapsed time is strictly greater than
    /// sparkEffectCd.
    /// </summary>
    private void UpdateSkillSpark(float dt) {
        for (int i = skillSparkList.Count - 1; i >= 0; i--) {
            skillSparkList[i].sparkEffectTime += dt;
            Vector3 pos = baseChara.baseObj.transform.position;
            pos.y += skillSparkList[i].startPos.y;
            if (baseChara.baseObj.transform.eulerAngles.y > 0 && baseChara.baseObj.transform.eulerAngles.y < 180) {
                pos.x += skillSparkList[i].startPos.x;
            }
            else {
                pos.x -= skillSparkList[i].startPos.x;
            }
            skillSparkList[i].baseEffect.baseObj.transform.localPosition = pos;

            if (skillSparkList[i].sparkEffectCd < skillSparkList[i].sparkEffectTime) {
                Singleton<EffectCtrs>.GetInstance().RemoveEffect(skillSparkList[i].key);
                skillSparkList.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Shield-trail effects are snapped back to the character every frame. Line bullets are tested
    /// for hits and then moved. Range bullets are re-anchored to the character and tested. Any
    /// other trail type only falls through to SkillEffectMove, which moves line types alone.
    /// </summary>
    public void EffectMove(int i, float dt) {
        if (skillEffectList[i].movetype == MoveType.shield) {
            RefreshEffectPos(i);
        }
        if (skillEffectList[i].tempEffect.bullet_collide == SkillVoDefine.cliderShield) {
            if (JudgeChangeNewEffect(i,dt)) {
                return;
            }
        }

        if (skillEffectList[i].movetype == MoveType.line) {
            if (JudgeLine(i)) {
                return;
            }
        } else if (skillEffectList[i].movetype == MoveType.range) {
            if (JudgeRange(i)) {
                return;
            }
        }
        SkillEffectMove(i,dt);
    }

    /// <summary>
    /// Always returns false, so a level-up never stops the rest of EffectMove. The interval used is
    /// the one read for level 1 in RefreshTempLvVo. For example, with lvLastCd 0.5 and maxLevel 3,
    /// the shield reaches level 2 just after 0.5 s and level 3 about 0.5 s later, then stays there.
    /// </summary>
    private bool JudgeChangeNewEffect(int i, float dt) {
        skillEffectList[i].tempEffect.lvLastTime += dt;
        if (skillEffectList[i].tempEffect.lvLastTime > skillEffectList[i].tempEffect.lvLastCd && skillEffectList[i].tempEffect.level < skillEffectList[i].tempEffect.maxLevel) {
            //重新计算等级
            skillEffectList[i].tempEffect.level++;
            ChangeShieldMa(skillEffectList[i]);
            skillEffectList[i].tempEffect.lvLastTime = 0;
        }
        return false;
    }

    private bool JudgeLine(int idx) {
        Vector3 pos = skillEffectList[idx].effectObj.transform.position;
        return JudgeEffect(idx, pos);
    }

    /// <summary>
    /// Re-anchors the effect to the character before the overlap test, so the test uses this
    /// frame's character position.
    /// </summary>
    private bool JudgeRange(int idx) {
        RefreshEffectPos(idx);
        Vector3 pos = skillEffectList[idx].effectObj.transform.position;
        return JudgeEffect(idx,pos);
    }

    /// <summary>
    /// Keeps the effect's own z, replacing only x and y with the character position plus the
    /// facing-mirrored offset.
    /// </summary>
    private void RefreshEffectPos(int idx) {
        Vector3 effectPos = baseChara.baseObj.transform.position;
        effectPos.y += skillEffectList[idx].tempEffect.startPos.y;
        if (baseChara.baseObj.transform.eulerAngles.y > 0 && baseChara.baseObj.transform.eulerAngles.y < 180) {
            effectPos.x += skillEffectList[idx].tempEffect.startPos.x;
        } else {
            effectPos.x -= skillEffectList[idx].tempEffect.startPos.x;
        }
        effectPos.z = skillEffectList[idx].effectObj.transform.position.z;
        skillEffectList[idx].effectObj.transform.position = effectPos;
    }
    /// <summary>
    /// Returns true when the record at idx was removed, so callers must not touch idx afterwards. A
    /// circle queries a sphere of radius sizeX. A box queries half-extents sizeX/2 and sizeY/2,
    /// with a depth of 1, without rotation.
    /// </summary>
    public bool JudgeEffect(int idx, Vector3 pos) {
        Collider[] items = null;
        if (skillEffectList[idx].tempEffect.sizeType == SkillVoDefine.sizeCircle) {
            items = Physics.OverlapSphere(pos, skillEffectList[idx].tempEffect.sizeX, m_WhatIsGround);
        } else {
            items = Physics.OverlapBox(pos, new Vector3(skillEffectList[idx].tempEffect.sizeX / 2, skillEffectList[idx].tempEffect.sizeY / 2, 1), Quaternion.identity, m_WhatIsGround);
        }
        bool isAttack = false;

        bool isAttackSlider = false;
        // First pass handles clashes with other roles' shields. rotate is 2 when this bullet's
        // angle is strictly between 0 and 180 and 1 otherwise. Any clash ends the bullet unless
        // its skill type is type3 or type4. When the owner reports hits, it also breaks its own
        // frozen state.
        for (int i = 0; i < items.Length; i++) {
            int rotate = 1;
            if (skillEffectList[idx].effectAngle > 0 && skillEffectList[idx].effectAngle < 180) {
                rotate = 2;
            }
            bool isColl = AttackEffect(skillEffectList[idx], items[i].gameObject, rotate);
            int skillType = skillEffectList[idx].tempEffect.skillVo.skill_type;
            if (isColl && skillType!= SkillVoDefine.type3  && skillType != SkillVoDefine.type4) {
                Singleton<EffectCtrs>.GetInstance().RemoveEffect(skillEffectList[idx].effectKey);
                skillEffectList.RemoveAt(idx);
                if (baseChara.isSelfControl || baseChara.charaData.charaType == SceneObjDefine.charaAi ||
                    baseChara.charaData.charaType == SceneObjDefine.charaMonster) {
                    baseChara.BreakAllfrozen();
                    baseChara.SetSendFrozen(false, 0);
                }

                return true;
            }
        }

        // Second pass damages targets. It skips sliders whose vertical extent does not contain the
        // bullet, the owner itself, and objects for which IsHasAttack returns true. A bullet with
        // aoe 0 stops after the first character hit, or after the first item, tower or slider hit.
        for (int i = 0; i < items.Length; i++) {
            if (isNoInSliderRange(items[i].gameObject, pos)) {
                continue;
            }
            if (items[i].gameObject != baseChara.baseObj) {
                if (skillEffectList[idx].IsHasAttack(items[i].gameObject)) {
                    continue;
                }
                int rotate = 1;
                if (skillEffectList[idx].effectAngle > 0 && skillEffectList[idx].effectAngle < 180) {
                    rotate = 2;
                }
                BaseChara chara = Singleton<SceneMgr>.GetInstance().GetObjByObject(SceneObjDefine.charaDefine, items[i].gameObject) as BaseChara;
                // Only living characters for which IsSameZhenYing returns false are hurt; any
                // other object is tried as an item, a tower or a slider.
                if (chara != null && chara.charaData != null && !chara.charaData.isDead && !baseChara.IsSameZhenYing(chara)) {
                    HurtChara(idx, chara.charaData.key, rotate);
                    isAttack = true;
                    if (skillEffectList[idx].tempEffect.aoe == 0) {
                        break;
                    }
                }
                else {
                    //attack item or tower
                    int colType = AttackItem(skillEffectList[idx], items[i].gameObject, rotate);
                    if (colType > 0) {
                        isAttack = true;
                        if (colType == SkillVoDefine.cliderSlider) {
                            isAttackSlider = true;
                        }
                    }
                    if (skillEffectList[idx].tempEffect.aoe==0 && colType>0) {
                        break;
                    }
                }
            }
        }

        // A boom bullet ends on any hit. An out-slider bullet ends only when it hits a slider.
        // Other collide types keep flying after hits.
        if ((isAttack && skillEffectList[idx].tempEffect.bullet_collide == SkillVoDefine.cliderBoom) 
            || (isAttackSlider && skillEffectList[idx].tempEffect.bullet_collide == SkillVoDefine.cliderOutSlider)) {
            Singleton<EffectCtrs>.GetInstance().RemoveEffect(skillEffectList[idx].effectKey);
            skillEffectList[idx].parentObj = null;
            skillEffectList[idx].effectObj = null;
            skillEffectList.RemoveAt(idx);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counts as a clash only when the overlapped object is a registered skill effect owned by
    /// another role and GetColliderType reports blocking. Skill types type3 and type4 skip the
    /// facing check, so any shield blocks them.
    /// </summary>
    private bool AttackEffect(SkillEffData skillEffData, GameObject itemObject, int rotate) {
        Vector3 pos = skillEffData.effectObj.transform.position;
        BaseEffect baseEffect = Singleton<SceneMgr>.GetInstance().GetObjByObject(SceneObjDefine.effectDefine, itemObject) as BaseEffect;
        if (baseEffect != null && baseEffect.isSkillEffect &&
            baseEffect.skillEffectData.tempEffect.useRoleId != baseChara.charaData.key && baseEffect.skillEffectData != null) {
            bool isRotate = true;
            if (skillEffData.tempEffect.skillVo.skill_type == SkillVoDefine.type4 || skillEffData.tempEffect.skillVo.skill_type==SkillVoDefine.type3) {
                isRotate = false;
            }
            int colliderType = GetColliderType(baseEffect.skillEffectData,rotate,isRotate);
            if (colliderType > 0) {
                GetHitEffect(pos,skillEffData);
                //attack
                BaseChara oChara = Singleton<CharaCtrs>.GetInstance().GetChara(baseEffect.skillEffectData.tempEffect.useRoleId);
                if (oChara != null) {
                    if (skillEffData.IsHasAttack(oChara.baseObj)) {
                        return false;
                    }
                }
                if (baseChara.isSelfControl || baseChara.charaData.charaType == SceneObjDefine.charaAi||
                    baseChara.charaData.charaType == SceneObjDefine.charaMonster) {
                    Singleton<GameController>.GetInstance().SendShieldEffect(baseChara.charaData.key, baseEffect.skillEffectData.tempEffect.useRoleId, skillEffData.skillId);
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// For circle trails the hit effect uses the bullet's position. For rayLine and pos trails it
    /// moves to the target, raised by half of the target's BoxCollider height; for example, a
    /// target at y 1 with a collider height of 2 gives y 2. Every non-circle trail is then shifted
    /// 0.5 toward the facing side.
    /// </summary>
    private void HurtChara(int idx, int targetId, int dir) {
        if (baseChara != null) {
            Vector3 hitPos = skillEffectList[idx].effectObj.transform.position;
            BaseChara otherChara = Singleton<SceneMgr>.GetInstance().GetObj(SceneObjDefine.charaDefine, targetId) as BaseChara;
            if (skillEffectList[idx].movetype == MoveType.circle) {

            }else {
                if (skillEffectList[idx].movetype == MoveType.rayLine || skillEffectList[idx].movetype == MoveType.pos) {
                    if (otherChara.baseObj != null) {
                        hitPos = otherChara.baseObj.transform.position;
                        hitPos.y = hitPos.y + otherChara.baseObj.GetComponent<BoxCollider>().bounds.size.y / 2;
                    }
                }
                if (skillEffectList[idx].effectAngle > 0 && skillEffectList[idx].effectAngle < 180) {
                    hitPos.x = hitPos.x + 0.5f;
                }
                else {
                    hitPos.x = hitPos.x - 0.5f;
                }
            }
            
            GetHitEffect(hitPos,skillEffectList[idx]);
            if (baseChara.isSelfControl || baseChara.charaData.charaType == SceneObjDefine.charaAi||
                    baseChara.charaData.charaType == SceneObjDefine.charaMonster) {//只有随机控制才发送请求--reason：客户端编写功能
                // The hit is reported only when isWudi is false on the target; the hit effect is
                // shown either way.
                if (!otherChara.charaData.isWudi) {
                    Singleton<GameController>.GetInstance().Hit(baseChara.charaData.key, targetId, skillEffectList[idx].skillId, dir, skillEffectList[idx].powerPercent);
                }
            }
        }
    }

    /// <summary>
    /// Returns SkillVoDefine.cliderItem, cliderTower or cliderSlider for what was hit, or 0 for
    /// nothing. JudgeEffect treats any non-zero value as a hit. For rayLine and pos trails, the
    /// hit-effect x is moved to the struck object's x.
    /// </summary>
    public int AttackItem(SkillEffData skillEffData, GameObject itemObject, int rotate) {//1辨别碰撞方向 0有效伤害
        BaseItem itembase = Singleton<SceneMgr>.GetInstance().GetObjByObject(SceneObjDefine.itemDefine, itemObject) as BaseItem;
        Vector3 pos = skillEffData.effectObj.transform.position;
        if (skillEffData.movetype == MoveType.rayLine || skillEffData.movetype == MoveType.pos) {
            if (itemObject != null) {
                pos.x = itemObject.transform.position.x;
            }
        }
        if (itembase != null && itembase.itemData != null) {
            GetHitEffect(itembase.baseObj.transform.position, skillEffData);
            if (baseChara.isSelfControl || baseChara.charaData.charaType == SceneObjDefine.charaAi||
                baseChara.charaData.charaType == SceneObjDefine.charaMonster) {//只有随机控制才发送请求--reason：客户端编写功能
                Singleton<GameController>.GetInstance().HitItem(baseChara.charaData.key, itembase.itemData.key, itembase.baseObj.transform.position);
            }
            return SkillVoDefine.cliderItem;
        }

        //获取
        BaseTowerObj towerbase = Singleton<SceneMgr>.GetInstance().GetObjByObject(SceneObjDefine.towerDefine, itemObject) as BaseTowerObj;
        // Only living towers for which IsSameZhenyingTower returns false count; the tower hit
        // carries the skill id and power percent.
        if (towerbase != null && towerbase.towerData != null && !baseChara.IsSameZhenyingTower(towerbase) && !towerbase.towerData.isDead) {
            Vector3 vv = towerbase.baseObj.transform.position;
            GetHitEffect(pos, skillEffData);
            if (baseChara.isSelfControl || baseChara.charaData.charaType == SceneObjDefine.charaAi ||
                baseChara.charaData.charaType == SceneObjDefine.charaMonster) {//只有随机控制才发送请求--reason：客户端编写功能
                Singleton<GameController>.GetInstance().HitTower(baseChara.charaData.key, towerbase.towerData.key,skillEffData.skillId, skillEffData.powerPercent, towerbase);
            }
            return SkillVoDefine.cliderTower;
        }

        // A slider only shows a hit effect and is never reported, but its return value lets
        // out-slider bullets end in JudgeEffect.
        if (itemObject.tag == TagDefine.slider) {
            GetHitEffect(pos, skillEffData);
            return SkillVoDefine.cliderSlider;
        }
        return 0;
    }

    /// <summary>
    /// Returns 1 (blocked) only for a shield record, when the facing check is skipped or the bullet
    /// faces away from the shield side. For example, a shield at angle 90 (side 2) blocks a bullet
    /// at 270 (rotate 1) but not one at 60 (rotate 2). Non-shield records always give 0.
    /// </summary>
    public int GetColliderType(SkillEffData data, int rotate,bool judgeRotate) {
        if (data.tempEffect.bullet_collide == SkillVoDefine.cliderShield) {
            int shieldRotate = 1;
            if (!judgeRotate) {
                return 1;
            }
            if (data.effectAngle > 0 && data.effectAngle < 180) {
                shieldRotate = 2;
            }
            if (rotate != shieldRotate) {
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Only line trails move here. The angle is measured from +y toward +x, so 90 degrees moves
    /// along +x and 0 moves along +y. At speed 12 with dt 0.02, the bullet moves 0.24 units.
    /// </summary>
    public void SkillEffectMove(int idx, float dt) {
        float angle = skillEffectList[idx].effectAngle;
        GameObject obj = skillEffectList[idx].effectObj;
        float speed = skillEffectList[idx].effectSpeed;
        int moveType = skillEffectList[idx].movetype;
        if (moveType == MoveType.line) {
            Vector3 vector;
            vector = new Vector3();
            angle = Mathf.Deg2Rad * angle;
            vector.x = Mathf.Sin(angle);
            vector.y = Mathf.Cos(angle);
            obj.transform.localPosition = obj.transform.localPosition + vector * speed * dt;
        }
    }

    /// <summary>
    /// Returns the most recently added record with this skill id, or null when none exists.
    /// </summary>
    public SkillEffData GetSkillEffect(int skillId) {
        SkillEffData efData = null;
        for (int i = skillEffectList.Count - 1; i >= 0; i--) {
            if (skillEffectList[i].skillId == skillId) {
                return skillEffectList[i];
            }
        }
        return efData;
    }

    /// <summary>
    /// Restarts the lifetime of only the newest matching record, giving it its full effectAllTime
    /// again; older records with the same id are left alone.
    /// </summary>
    public void ResetSkillEffectCd(int skillId) {
        for (int i = skillEffectList.Count - 1; i >= 0; i--) {
            if (skillEffectList[i].skillId == skillId) {
                skillEffectList[i].lastTime = 0f;
                return;
            }
        }
    }


    /// <summary>
    /// A hitEffectId of 0 means the bullet has no hit effect.
    /// </summary>
    public void GetHitEffect(Vector3 pos, SkillEffData getEffectData) {
        if (getEffectData.hitEffectId == 0) {
            return;
        }
        Singleton<EffectCtrs>.GetInstance().CreateEffect(getEffectData.hitEffectId, SceneCtrs.effectObj, pos, 0f, 0, true, 3f);
    }

    /// <summary>
    /// For slider-tagged objects, returns true when pos.y is at or beyond the top or bottom edge of
    /// the BoxCollider bounds, centered on the transform's y. For example, a slider at y 5 with
    /// height 2 covers 4 to 6, so pos.y 6 returns true and 5.5 returns false. Objects without the
    /// slider tag always give false, and a slider needs a BoxCollider.
    /// </summary>
    public bool isNoInSliderRange(GameObject obj, Vector3 pos) {
        if (obj.tag == TagDefine.slider) {
            float sizep = obj.transform.position.y + obj.GetComponent<BoxCollider>().bounds.size.y / 2;
            if (pos.y >= sizep) {
                return true;
            }
            float sizen = obj.transform.position.y - obj.GetComponent<BoxCollider>().bounds.size.y / 2;
            if (pos.y <= sizen) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Acts on every live shield-collide record. It plays a hit animation at the shield with the
    /// shield's rotation and scale, and picks the effect id from whether hitType is 0.
    /// </summary>
    public void HitShieldEffect(int skillId, int hitType) {
        for (int i = skillEffectList.Count - 1; i >= 0; i--) {
            if (skillEffectList[i].tempEffect.bullet_collide == SkillVoDefine.cliderShield) {
                    Vector3 pos = skillEffectList[i].effectObj.transform.position;
                    int effectId = 10013;
                    if (hitType == 0) {
                        effectId = 10014;
                    }
                    else {
                        effectId = 10013;
                    }
                    Vector3 posEff = skillEffectList[i].effectObj.transform.position;
                    float effAngle = skillEffectList[i].tempEffect.startDirection - 90;
                    int key = Singleton<EffectCtrs>.GetInstance().CreateEffect(effectId, SceneCtrs.effectObj, posEff, skillEffectList[i].tempEffect.direction, 0, true, 3f, 0f, effAngle);
                    BaseEffect baseEffect = Singleton<EffectCtrs>.GetInstance().GetBaseEffect(key);
                    baseEffect.StartAnimator("effect");
                    baseEffect.SetEffectScale(skillEffectList[i].bulletScale);
                    // Tip words show only for a non-zero hitType and depend on shield level: 1, 2
                    // and 3 each have their own word, and other levels show none.
                    if (skillEffectList[i].tempEffect.level == 1 && hitType != 0) {
                        AddInfoViewTips(WordName.perfectUrl, pos);
                    } else if (skillEffectList[i].tempEffect.level == 2 && hitType != 0) {
                        AddInfoViewTips(WordName.accurateUrl, pos);
                    } else if (skillEffectList[i].tempEffect.level == 3 && hitType != 0) {
                        AddInfoViewTips(WordName.blockUrl, pos);
                    }
                // The shield's main effect is removed after the feedback has been spawned from its
                // position.
                Singleton<EffectCtrs>.GetInstance().RemoveEffect(skillEffectList[i].effectKey);
                skillEffectList.RemoveAt(i);
            }
        }
    }
    /// <summary>
    /// Removes every record whose bulletRemove equals type, along with its main and spark effects.
    /// </summary>
    public void RemoveSkillByRemove(int type=1) {
        for (int i = skillEffectList.Count - 1; i >= 0; i--) {
            if (skillEffectList[i].tempEffect.bulletRemove == type) {
                Singleton<EffectCtrs>.GetInstance().RemoveEffect(skillEffectList[i].sparkKey);
                Singleton<EffectCtrs>.GetInstance().RemoveEffect(skillEffectList[i].effectKey);
                skillEffectList[i].parentObj = null;
                skillEffectList[i].effectObj = null;
                skillEffectList.RemoveAt(i);
            }
        }
    }
    /// <summary>
    /// Removes every record with this skill id, but only their main effects; any sparks are left to
    /// expire on their own timers.
    /// </summary>
    public void RemoveSkillEffectById(int skillId) {
        for (int i = skillEffectList.Count - 1; i >= 0; i--) {
            if (skillEffectList[i].skillId == skillId) {
                Singleton<EffectCtrs>.GetInstance().RemoveEffect(skillEffectList[i].effectKey);
                skillEffectList[i].parentObj = null;
                skillEffectList[i].effectObj = null;
                skillEffectList.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Removes every live record with both its effect and spark keys; pending bullets in
    /// skillTempList are not touched.
    /// </summary>
    public void RemoveSkillEffect() {
        for (int i = skillEffectList.Count - 1; i >= 0; i--) {
            Singleton<EffectCtrs>.GetInstance().RemoveEffect(skillEffectList[i].effectKey);
            Singleton<EffectCtrs>.GetInstance().RemoveEffect(skillEffectList[i].sparkKey);
            skillEffectList[i].parentObj = null;
            skillEffectList[i].effectObj = null;
            skillEffectList.RemoveAt(i);
        }
    }

    private void AddInfoViewTips(string name, Vector3 pos) {
        InfoView.SetWord(name, pos);
    }
}

/*
 * Manages a character's guns: the owned EquipData list, the equipped gun, reloads, a short switch
 * lock, charge-up guns with a beam, and one temporary pickup slot shown in the fight UI. AddEquip
 * keeps one entry per item and one per gun type. SetIsEquip picks a gun; when the pick differs
 * from the current gun, AddEquipByUrl hands the old model back to SceneMgr, switches state and
 * requests the new model asynchronously. CreatCallBack then attaches that model under the "wepon"
 * child. UpdateCd must run each tick with a frame delta; it drives reloads, the switch lock,
 * charging and the temp slot's expiry. FightView refreshes and the reload bar apply only to the
 * self-controlled character.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 装备控制类
/// </summary>
public class EquipCtrs
{
   private List<EquipData> _equipList;
   public BaseChara baseChara;

   public Transform equipLock;
   public EquipData _isEquipData;
   public GameObject equipObj;

   /// <summary>
   /// Seconds since SetEquipLockCd; while isLockEquip is set, SetIsEquip returns without changing
   /// guns.
   /// </summary>
   public float changEquipTime = 0f;//切枪完成的时间
   public bool isLockEquip = false;//是否锁住了切枪

   public EquipData _ispowerEquip = null;
   public bool _isPower = false;//是否是能量枪

   public List<EquipData> _equipTempList;

   private Ray _lineRay;//方向
   private RaycastHit _lineHit;//碰撞点 
   /// <summary>
   /// Mask for the beam overlap test in LineOut2: a fixed mask value OR'd with the bit of the
   /// LayerDefine.lider layer.
   /// </summary>
   protected LayerMask m_WhatIsGround = 512 | 1 << LayerMask.NameToLayer(LayerDefine.lider);    //地面层，用于射线碰撞 

   public EquipCtrs(BaseChara chara)
    {
      baseChara = chara;
      _equipList = new List<EquipData>();
      _equipTempList = new List<EquipData>();

      // The equipped gun's model is parented to this transform in CreatCallBack.
      equipLock = GoTool.getChildByName(baseChara.baseObj, "wepon").transform;
   }

   #region 道具

   public void AddEquip(EquipData equipData)
   {
      // The incoming data is configured and its skills are registered before the list is searched,
      // even when it only refreshes an owned item.
      equipData.SetChangeVo(baseChara);
      baseChara.AddSkillByEquip(equipData.gunVo);

      // A matching itemId is refreshed in place so reload progress carries over; otherwise other
      // entries of the same gun type are removed. Scanning from the end returns at the first
      // match, so only same-type entries after the match are removed by then.
      for (int i = _equipList.Count -1; i >=0; i--)
      {
          if (equipData.itemId == _equipList[i].itemId)
          {
              RefreshEquipData(i, equipData);
              return;
          }
         else
         {
            if (_equipList[i].gunVo.type == equipData.gunVo.type)
            {
               _equipList[i] = null;
               _equipList.RemoveAt(i);
            }
         }
      }
      
      _equipList.Add(equipData);
      
      ChangeEquip();
   }

   /// <summary>
   /// Replaces the entry but copies clipHasNum, clipLastTime and isClip from the old one, so
   /// re-picking the same item keeps the loaded rounds and any reload in progress. _isEquipData is
   /// repointed when it referenced the replaced object.
   /// </summary>
   public void RefreshEquipData(int idx, EquipData equipData)
   {
      EquipData oldData = _equipList[idx];
      int nowClipNum = _equipList[idx].clipHasNum;
      float nowTime = _equipList[idx].clipLastTime;
      bool nowNeedClip = _equipList[idx].isClip;

      _equipList[idx] = equipData;
      _equipList[idx].clipHasNum = nowClipNum;
      _equipList[idx].clipLastTime = nowTime;
      _equipList[idx].isClip = nowNeedClip;

      if (_isEquipData == oldData)
      {
         _isEquipData = _equipList[idx];
      }
   }

   /// <summary>
   /// 临时保存数据
   /// </summary>
   /// <param name="equipData"></param>
   public void AddTempEquipList(EquipData equipData)
   {
      // Only one temporary entry is held; a new one replaces the previous one.
      ClearTempEquip();
      _equipTempList.Add(equipData);
      RefreshChangeEquipView();
   }

   /// <summary>
   /// 清除临时数据
   /// </summary>
   public void ClearTempEquip()
   {
      _equipTempList.Clear();
   }

   /// <summary>
   /// 临时数据第一条
   /// </summary>
   /// <returns></returns>
   public EquipData GetTempEquip()
   {
      if (_equipTempList.Count <= 0)
      {
         return null;
      }
      return _equipTempList[0];
   }

   private void UpdateEquipTempCd(float dt)
   {
      // Each entry ages through UpdateChangeTime. With an equipChangeCd of 4, the view refreshes
      // once when changeLastTime passes 2 (changeTrans guards the repeat) and again when the entry
      // is dropped after 4.
      for (int i = _equipTempList.Count - 1; i >= 0; i--)
      {
         _equipTempList[i].UpdateChangeTime(dt);
         if (_equipTempList[i].changeLastTime > ItemDefine.equipChangeCd)
         {
            _equipTempList.RemoveAt(i);
            RefreshChangeEquipView();
         }
         else if(_equipTempList[i].changeLastTime > ItemDefine.equipChangeCd/ 2f && _equipTempList[i].changeTrans == false)
         {
            _equipTempList[i].changeTrans = true;
            RefreshChangeEquipView();
         }

      }
   }

   public void ChangeEquip()
   {
   }

   public EquipData GetEquipByItemID(int itemId)
   {
     
      for (int i = _equipList.Count - 1; i >= 0; i--)
      {
         if(_equipList[i].itemId == itemId)
         {
            return _equipList[i];
         }
      }
      return null;
   }

   public EquipData GetEquipByType(int type)
   {
      for (int i = _equipList.Count - 1; i >= 0; i--)
      {
         if (_equipList[i].gunVo.type == type)
         {
            return _equipList[i];
         }
      }
      return null;
   }

   public EquipData GetIsEquip()
   {
      if(_isEquipData == null)
      {
         return null;
      }
      return _isEquipData;
   }

   public void RefreshEquipData(EquipData data)
   {
      _isEquipData = data;
      if (baseChara != null && baseChara._specSkillCtrs!=null)
      {
         baseChara._specSkillCtrs.ResetSpeSkillByEquip(_isEquipData);
      }

      RefreshShootView();
   }

   public void SetIsEquip(bool isFirst = true, int type = 0)
   {
      if (isLockEquip)
      {
         return;
      }
      EquipData selectEquip = null;
      // Scanning from the end, the first non-item entry is taken. A later one replaces it if it is
      // a non-item with ammo and either has a higher gunVo.type or the current pick has no ammo.
      // For [type 1 with 5 rounds, type 2 with 0], type 2 is taken first, then replaced by type 1.
      // The first pick is not checked for ammo.
      if (isFirst)
      {
         for (int i = _equipList.Count - 1; i >= 0; i--)
         {
            if (selectEquip == null)
            {
                if (!_equipList[i].isItem)
                    selectEquip = _equipList[i];
            }
            else
            {

               if (selectEquip.gunVo.type < _equipList[i].gunVo.type || selectEquip.itemNum <= 0)
               {
                    if (!_equipList[i].isItem)
                        if (_equipList[i].itemNum > 0)
                           selectEquip = _equipList[i];

               }
            }
         }
      }
      else
      {
         // The backward scan keeps overwriting, so with several entries of the requested type the
         // one nearest the front wins.
         for (int i = _equipList.Count - 1; i >= 0; i--)
         {
            if (_equipList[i].gunVo.type == type)
            {
               selectEquip = _equipList[i];
            }
         }

         //没有
         if(selectEquip == null)
         {
            // Falls back to the automatic choice when no gun of the requested type is owned.
            SetIsEquip(true, 0);
            return;
         }
      }

      if (selectEquip != null)
      {
         // A different item goes through AddEquipByUrl, which calls RefreshEquipData itself.
         // Re-selecting the current item only refreshes state and the shoot view, without
         // reloading the model.
         if (_isEquipData == null || selectEquip.itemId != _isEquipData.itemId)
         {
            AddEquipByUrl(selectEquip.url, selectEquip);
            return;
         }
      }

      //相同跳过
      if (selectEquip != null)
      {
         RefreshEquipData(selectEquip);
      }
   }

   /// <summary>
   /// Returns 3 with no ammo, 2 while reloading and 1 when ready; ammo is tested first, so an empty
   /// gun that is also reloading reports 3.
   /// </summary>
   public int IsCanUse(EquipData equipData)
   {
      if (equipData.itemNum <= 0)
      {
         return 3;
      }

      if(equipData.isClip)
      {
         return 2;
      }

      return 1;
   }

   /// <summary>
   /// Skill ids are a bullet id times ten plus a digit: skill 1201 gives bullet 120, and
   /// GetNormalSkillIdByBullet(120) gives 1201.
   /// </summary>
   public int GetBulletIdBySkillId(int skillId)
   {
      int id = skillId / 10;
      return id;
   }

   public int GetNormalSkillIdByBullet(int bulletId)
   {
      int id = bulletId * 10 + 1;
      return id;
   }

   public void UseGunClip(int skillId)
   {
      // Only the first gun matching the bullet, scanning from the end, is charged for the shot.
      for (int i = _equipList.Count - 1; i >= 0; i--)
      {
         if (_equipList[i].gunVo.bullet_id == GetBulletIdBySkillId(skillId))
         {
            // itemNum is reduced only in the 1 to 8000 range; larger counts are left unchanged
            // here.
            if(_equipList[i].itemNum > 0 && _equipList[i].itemNum <= 8000)
            {
               _equipList[i].itemNum--;
            }
            if(_equipList[i].clipHasNum>0)
            {
               _equipList[i].clipHasNum--;
            }

            // An emptied clip with rounds left starts a reload; running out of rounds triggers an
            // automatic SetIsEquip.
            if(_equipList[i].clipHasNum <=0 && _equipList[i].itemNum > 0)
            {
               _equipList[i].isClip = true;
            }
            else if(_equipList[i].itemNum <= 0)
            {
               SetIsEquip();
            }

            return;
         }
      }
   }

   public void RefreshClip(int bulletId, bool needRefre = false)
   {
      for (int i = _equipList.Count -1; i >=0; i--)
      {
         if (_equipList[i].gunVo.bullet_id == bulletId)
         {
            // Starts a reload when the clip is empty, or when needRefre forces one, but only while
            // ammo remains; blades get no reload bar.
            if (_equipList[i].clipHasNum <= 0 || needRefre)
            {
               if (_equipList[i].itemNum > 0)
               {
                  _equipList[i].isClip = true;
                  if (_equipList[i].gunVo.type != GunDefine.blade)
                  {
                     RefreInfoViewClip(true);
                  }
               }
            }
            return;
         }
      }
   }

   public void RefreshClipByEquip()
   {
      // Requires an equipped gun. A reload starts only if the clip has a gap smaller than the
      // rounds outside it. With clip 30, 10 loaded and itemNum 50, the gap of 20 is below 40, so a
      // reload starts. With itemNum 25, 20 is not below 15, so nothing happens.
      EquipData equipData = GetIsEquip();
      if (equipData.isClip || equipData.gunVo.type == GunDefine.blade || equipData.itemNum <= 0)
      {
         return;
      }
      int clipLack = equipData.gunVo.clip - equipData.clipHasNum;
      if (clipLack > 0 && clipLack < equipData.itemNum - equipData.clipHasNum)
      {
         equipData.isClip = true;
         RefreshClip(equipData.gunVo.bullet_id,true);
      }
   }

   public void UpdateCd(float dt)
   {
      UpdateClipCd(dt);
      UpdateLockCd(dt);
      UpdatePowerTime(dt);
      UpdateEquipTempCd(dt);
   }

   void UpdateClipCd(float dt)
   {
      for (int i = _equipList.Count -1; i >=0; i--)
      {
         // Non-reloading entries keep clipLastTime at 0, so each reload is timed from its first
         // tick.
         if (_equipList[i].isClip)
         {
            _equipList[i].clipLastTime += dt;

            if (_equipList[i].gunVo.type != GunDefine.blade)
            {
               // The bar drawn by RefreInfoViewClip shows the equipped gun's progress, whichever
               // gun is reloading.
               RefreInfoViewClip(true);
            }

            // Reload time is gunVo.reload / configPercent plus clipCdChange.
            float cdTime = _equipList[i].gunVo.reload / GmDefine.configPercent + _equipList[i].clipCdChange;
            if (_equipList[i].clipLastTime >= cdTime)
            {
               _equipList[i].isClip = false;
               _equipList[i].clipLastTime = 0;
               // itemNum counts all remaining rounds, including the loaded ones, so the clip
               // refills to the smaller of gunVo.clip and itemNum: clip 30 with 12 rounds left
               // refills to 12.
               if (_equipList[i].gunVo.clip >= _equipList[i].itemNum)
               {
                  _equipList[i].clipHasNum = _equipList[i].itemNum;
               }
               else
               {
                  _equipList[i].clipHasNum = _equipList[i].gunVo.clip;
               }

               RefreInfoViewClip(false);
            }
         }
         else
         {
            _equipList[i].clipLastTime = 0;
         }
      }
   }

   public void UpdateLockCd(float dt)
   {
      // changEquipTime stops growing past GunDefine.lockTimeCd, and the lock is released on the
      // first tick after that.
      if (changEquipTime > GunDefine.lockTimeCd)
      {
         if (isLockEquip)
         {
            isLockEquip = false;
         }
      }
      else
      {
         changEquipTime += dt;
      }
   }

   public void SetEquipLockCd()
   {
      changEquipTime = 0f;
      isLockEquip = true;
   }

   void AddEquipByUrl(string objUrl,EquipData data)
   {
      // Runs while _isEquipData still points at the old gun, because AddTempObj returns the old
      // model under that gun's url. Only afterwards does RefreshEquipData switch to the new data.
      AddTempObj();

      if (equipLock == null)
      {
         return;
      }
      if(_isEquipData != null && data != null)
      {
          

            // When switching from another gun, the new gun's bullet skills get lastTime set to
            // change_cd / configPercent, except for guns of type 1.
            List<SkillData> skillDatas = baseChara._skillMgr.GetSkillByBulletId(data.gunVo.bullet_id);
            for (int i = 0; i < skillDatas.Count; i++)
            {
                if (skillDatas[i] != null)
                {
                    if (data.gunVo.type != 1)
                        skillDatas[i].lastTime = skillDatas[i].bulletVo.change_cd / GmDefine.configPercent;

                }
                }


      }

      RefreshEquipData(data);
      RefreInfoViewClip(false);
      ResetPowerData();
            // The model loads asynchronously; CreatCallBack places it using whatever _isEquipData
            // holds when loading completes.
            ObjInfo.OnLoadComplete callback = (obj) => { CreatCallBack(obj);  return; };
        ObjInfo info = new ObjInfo(objUrl, callback);
        Singleton<SceneMgr>.GetInstance().GetResObject(info);
        }

    public void AddTempObj()
    {
        if (equipObj != null)
        {
            Singleton<SceneMgr>.GetInstance().AddHasObject(equipObj, _isEquipData.url);
            equipObj = null;
        }


    }
    void CreatCallBack(GameObject obj)
   {
      equipObj = obj;
      if (equipObj == null)
      {
         return;
      }
      SetEquipObjVis(true);
      HideAnimator(equipObj);

      Vector3 rot;
      rot = new Vector3();
      rot.x = 0;
      rot.y = 0;
      rot.z = 0;
      Quaternion rotIden = Quaternion.Euler(rot);

      Vector3 pos;
      pos = new Vector3();
      // The worldPosx/y/z values of the equipped data are applied as a local offset under
      // equipLock, with zero rotation and scale 0.8.
      equipObj.transform.parent = equipLock;
      pos.x = _isEquipData.worldPosx;
      pos.y = _isEquipData.worldPosy;
      pos.z = _isEquipData.worldPosz;
      equipObj.transform.localPosition = pos;
      equipObj.transform.localRotation = rotIden;

      equipObj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

      equipObj.name = _isEquipData.typeName + _isEquipData.key;
   }

   void HideAnimator(GameObject obj)
   {
      // Passing true includes inactive children, so an Animator child named "special" is hidden
      // even when it is inactive.
      foreach (var item in obj.transform.GetComponentsInChildren<Transform>(true))
      {
         if (item.GetComponent<Animator>() && item.name == "special")
         {
            item.gameObject.SetActive(false);
         }
      }
   }

   void RefreInfoViewClip(bool isReClip)
   {
      if (InfoView.Instance != null )
      {
         if (_isEquipData == null)
         {
            return;
         }
         if (_isEquipData.gunVo.type == GunDefine.blade)
         {
            return;
         }

         // A dead self-controlled character gets a full bar with isReClip false instead of reload
         // progress.
         if (baseChara != null && baseChara.isSelfControl)
         {
                if (baseChara.charaData.isDead)
                {
                    InfoView.Instance.SetClipReInfo(1f, false, "更换弹夹中");

                    return;
                }

                float cdTime = _isEquipData.gunVo.reload / GmDefine.configPercent + _isEquipData.clipCdChange;
            // Fraction of the reload still left: with a reload time of 2 and clipLastTime 0.5,
            // part is 0.75.
            float part = (cdTime - _isEquipData.clipLastTime) / cdTime;
            InfoView.Instance.SetClipReInfo(part, isReClip,"更换弹夹中");
         }
      }
   }

   void RefreshChangeEquipView()
   {
      if (baseChara.isSelfControl) 
      {
            FightView.RefreshChangeEquipView();
      }
   }

   void RefreshShootView()
   {
      if (baseChara.isSelfControl)
        {
            GunVo tempGunVo = _isEquipData.gunVo;
          FightView.RefreshShootView(tempGunVo);
      }
   }

   public void UpdatePowerTime(float dt)
   {
      
      // Requires InfoView.Instance and equipObj while charging. Charge grows until gunVo.charge /
      // configPercent, and the last step can push part slightly above 1.
      if(_isPower && _ispowerEquip != null)
      {
         float chargeTime = _ispowerEquip.gunVo.charge / GmDefine.configPercent;
         if(_ispowerEquip.powerLastTime < chargeTime)
         {
            _ispowerEquip.powerLastTime += dt;
         }
         float part = _ispowerEquip.powerLastTime / chargeTime;
         InfoView.Instance.SetClipReInfo(part,true, "蓄能中");

         // Once charged, the "line" child is shown, the "xuli" particles are cleared and hidden,
         // and LineOut2 resizes the beam on every tick while charging stays active.
         if(part >= 1f)
         {
            Transform line = equipObj.transform.Find("line");
            if (line != null)
            {
               if (!line.gameObject.activeSelf)
               {
                     line.gameObject.SetActive(true);
               }
            }

            Transform xuli = equipObj.transform.Find("xuli");
            if (xuli != null)
            {
               if (xuli.gameObject.activeSelf)
               {
                     var listXuli = equipObj.transform.Find("xuli").GetComponentsInChildren<ParticleSystem>();
                      foreach (var item in listXuli)
                     {
                        item.Clear();
                        item.Stop();  
                     }

                        xuli.gameObject.SetActive(false);
               }

            }

            LineOut2(line);
         }
      }
   }

   /// <summary>
   /// 射线子弹
   /// </summary>
   /// <param name="line"></param>
   void LineOut2(Transform line)
   {
      // Finds the nearest blocking collider in front of the muzzle and sets the beam length to
      // reach it.
      Transform fireObj = equipObj.transform.Find("Muzzle");
      int skillId = GetNormalSkillIdByBullet(_ispowerEquip.gunVo.bullet_id);
      BulletVo bulletVo = BulletModel.instance().GetVo(skillId + "");

      float _hitLength = 0f;
      float _hitPinus = 0.5f;

      Vector3 newRaycastPosition = fireObj.position;
      // Full range comes from the normal-shot bullet config. A range of 10 gives a box 10 wide,
      // 0.2 tall and 2 deep, centred 5 units ahead of the muzzle.
      _hitLength = bulletVo.move_speed * bulletVo.move_time / GmDefine.configPercent;
      // A y rotation strictly between 0 and 180 counts as facing +x; any other value counts as
      // facing -x.
      if (baseChara.baseObj.transform.eulerAngles.y > 0)
      {
         if (baseChara.baseObj.transform.eulerAngles.y < 180)
         {
            newRaycastPosition.x += _hitLength/2F;
         }

         else
         {
            newRaycastPosition.x -= _hitLength/2F;
         }
      }
      else
      {
            newRaycastPosition.x -= _hitLength/2F;
      }
            var colls = Physics.OverlapBox(newRaycastPosition, new Vector3(_hitLength / 2, 0.1f, 1f), Quaternion.identity, m_WhatIsGround);

            int lineIdx = -1;
      for (int i = 0; i < colls.Length; i++)
      {
         //斜坡
            if (colls[i].gameObject.tag == TagDefine.slider)
            {
                // Slider-tagged colliders block only when the muzzle height lies strictly inside
                // their vertical bounds.
                var height = colls[i].gameObject.transform.position.y + colls[i].gameObject.GetComponent<BoxCollider>().bounds.size.y / 2;
                if(newRaycastPosition.y >= height)
                {
                    continue;
                }
                var height2 = colls[i].gameObject.transform.position.y - colls[i].gameObject.GetComponent<BoxCollider>().bounds.size.y / 2;
                if (newRaycastPosition.y <= height2)
                {
                    continue;
                }
            }

         // Skips the character's own body, same-side or dead characters and same-side or dead
         // towers; anything else on the mask blocks the beam.
         if(colls[i].gameObject != baseChara.baseObj)
         {
            //其他角色
            BaseChara otherChara = Singleton<SceneMgr>.GetInstance().GetObjByObject(SceneObjDefine.charaDefine, colls[i].gameObject) as BaseChara;
            if (otherChara != null)
            {
               if(baseChara.IsSameZhenYing(otherChara) || otherChara.charaData.isDead)
               {
                  continue;
               }
            }

            //是塔
            BaseTowerObj otherEnemy = Singleton<SceneMgr>.GetInstance().GetObjByObject(SceneObjDefine.towerDefine, colls[i].gameObject) as BaseTowerObj;
            if (otherEnemy != null && otherEnemy.towerData != null)
            {
               //友方
               if (baseChara.IsSameZhenyingTower(otherEnemy) || otherEnemy.towerData.isDead)
               {
                  continue;
               }
            }

            if (lineIdx == -1)
            {
               lineIdx = i;
            }
            else
            {
                        // Nearness is measured along x from the character's position, not from the
                        // muzzle.
                        float distancei = Mathf.Abs(colls[lineIdx].gameObject.transform.position.x - baseChara.baseObj.transform.position.x);
                        float distanced = Mathf.Abs(colls[i].gameObject.transform.position.x - baseChara.baseObj.transform.position.x);
               if (distanced < distancei)
               {
                  lineIdx = i;
               }
            }
         }


      }
      if (lineIdx >= 0)
      {
         // Beam reaches the hit object's centre in x, plus 0.5.
         _hitLength = Mathf.Abs(fireObj.position.x - colls[lineIdx].gameObject.transform.position.x) + _hitPinus;
      }
      else
      {
         _hitLength = bulletVo.move_speed * bulletVo.move_time / GmDefine.configPercent;
      }

      if (line.GetComponent<LineRenderer>())
      {
         // Sets the renderer's second point along local z, so the beam follows the model's forward
         // axis.
         line.GetComponent<LineRenderer>().SetPosition(1, new Vector3(0, 0, _hitLength));
      }
   }

   public bool GetIsPower(EquipData equipData)
   {
      // Power-subtype guns need equipObj. The charge particles restart only when no charge is
      // active.
      if(equipData.gunVo.subtype == GunDefine.powerType)
      {
         if (!_isPower)
         {
            Transform xuli = equipObj.transform.Find("xuli");
            if (xuli != null)
            {
               if (!xuli.gameObject.activeSelf)
               {
                  xuli.gameObject.SetActive(true);
               }
               var listXuli = equipObj.transform.Find("xuli").GetComponentsInChildren<ParticleSystem>();
               foreach (var item in listXuli)
               {
                  item.Clear();
                  item.Simulate(0, false);
                  item.Play();
               }
            }
         }

         // The charge timer restarts only when charging begins or moves to another item, so
         // repeated calls for the same gun keep the accumulated charge.
         if (!_isPower || _ispowerEquip.itemId != equipData.itemId)
         {
            _ispowerEquip = equipData;
            _isPower = true;
            equipData.ResetPowerTime();
         }
         return true;
      }
      ResetPowerData();
      return false;
   }

   public void ResetPowerData()
   {
      // The bar is reset only if a charge was active; the particles and beam on the current model
      // are always turned off.
      if(_isPower && _ispowerEquip !=null)
      {
         InfoView.Instance.SetClipReInfo(1f,false, "更换弹夹中");
      }
      _isPower = false;
      _ispowerEquip = null;

      if (equipObj != null)
      {
         Transform xuli = equipObj.transform.Find("xuli");
         if (xuli != null)
         {
            var listXuli = equipObj.transform.Find("xuli").GetComponentsInChildren<ParticleSystem>();
            foreach (var item in listXuli)
            {
               item.Clear();
               item.Stop();
            }

            if (xuli.gameObject.activeSelf)
            {
               xuli.gameObject.SetActive(false);
            }
         }

         Transform line = equipObj.transform.Find("line");
         if (line != null)
         {
            line.gameObject.SetActive(false);
         }
      }
   }

   public void SetEquipObjVis(bool vis)
   {
        vis = false;
      if(equipObj != null && equipObj.gameObject.activeSelf != vis)
      {
         equipObj.gameObject.SetActive(vis);
      }
   }

   public void ResetData()
   {
      ResetPowerData();
      InfoView.Instance.SetClipReInfo(1f, false, "更换弹夹中");
   }

   #endregion
}

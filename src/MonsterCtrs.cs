/*
 * Runs a hatred-based AI for a monster-controlled PlayerChara. Attacked adds hatred per attacker
 * id, and update, called each tick with a frame delta, turns an attacker above the threshold into
 * a target, faces it and fires the equipped gun. Only monsters whose config type is
 * MonsterDefine.styAttMon run any logic. The acceptance window, decay delay and periodic damping
 * are timers on MonsterData that start once some attacker crosses the threshold. monsterData is
 * created only when the character has charaData, and update uses it directly.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 怪物控制类
/// </summary>
public class MonsterCtrs
{
   private PlayerChara playerChara;
   private MonsterData monsterData;

    public bool isUsingSkill;
   public MonsterCtrs(PlayerChara chara)
   {
      playerChara = chara;
      if (chara.charaData != null)
      {
         monsterData = new MonsterData(chara.charaData.type2);
      }
   }

   public void update(float dt)
   {
      ControState(dt);
   }

   private void ControState(float dt)
   {
      if(monsterData.monsterVo.type == MonsterDefine.styAttMon)
      {
         SetStyAttMonster(dt);
      }
   }

   private void SetStyAttMonster(float dt)
   {
      SetHatreChangeState();

      if (monsterData.startAcceptTime)
      {
         SetHatreAccept(dt);
         SetHatreReduce(dt);
         StartHatreReduce(dt);
      }

      AttackByHatred();
   }

   private void SetHatreChangeState()
   {
      // Recomputed from idle every tick. When several entries exceed monsterVo.hatred, the last
      // one in the dictionary's key order becomes the target, not necessarily the largest.
      monsterData.state = MonsterDefine.idleState;

      int[] keys = new int[monsterData.hatredList.Count];
      monsterData.hatredList.Keys.CopyTo(keys, 0);

      foreach (var item in keys)
      {
          if (monsterData.hatredList[item] > monsterData.monsterVo.hatred)
         {
            monsterData.state = MonsterDefine.attackState;
            monsterData.hatredId = item;
            monsterData.hatred = monsterData.hatredList[item];
         }
      }

   }

   private void SetHatreAccept(float dt)
   {
      // Hits are accepted for the first hatred_time / configPercent seconds. After that they are
      // refused until the timer exceeds (hatred_cd + hatred_time) / 1000f. The timer then resets
      // and stops until Attacked restarts it.
      monsterData.hatreAcceptTime += dt;
      
      if(monsterData.hatreAcceptTime > monsterData.monsterVo.hatred_time / GmDefine.configPercent)
      {
         monsterData.hatreAccept = false;
         if (monsterData.hatreAcceptTime > (monsterData.monsterVo.hatred_cd + monsterData.monsterVo.hatred_time) / 1000f)
         {
            monsterData.hatreAcceptTime = 0f;
            monsterData.hatreAccept = true;
            monsterData.startAcceptTime = false;
         }
      }
      else
      {
         monsterData.hatreAccept = true;
      }
   }

   private void SetHatreReduce(float dt)
   {
      // Attacked zeroes hatreReduceTime, so reduction starts only after
      // MonsterDefine.hatreReducdCd without a hit.
      monsterData.hatreReduceTime += dt;
      
      if(monsterData.hatreReduceTime > MonsterDefine.hatreReducdCd)
      {
         monsterData.hatreReduce = true;
      }
      else
      {
         monsterData.hatreReduce = false;
      }
   }

   private void StartHatreReduce(float dt)
   {
      if (!monsterData.hatreReduce)
      {
         return;
      }
      monsterData.hatreStartReduTime += dt;
      // Every hatreStartReducdCd seconds all entries drop by hatred_damping, provided the hatred
      // captured at target selection is positive.
      if (monsterData.hatreStartReduTime > MonsterDefine.hatreStartReducdCd && monsterData.hatred > 0)
      {
         monsterData.hatreStartReduTime = 0f;
         SetHatred(-monsterData.monsterVo.hatred_damping);
      }
   }

   private void SetHatred(int change, int id = 0,bool all = true)
   {
      // Keys are copied because entries are removed mid-loop. Entries that fall below 0 are
      // deleted, while 0 stays: damping of 5 on {1:12, 2:3} leaves {1:7}. The single-id branch
      // creates a missing id at 0 before adding.
      if (all)
      {
         int[] keys = new int[monsterData.hatredList.Count];
         monsterData.hatredList.Keys.CopyTo(keys, 0);
         foreach (var item in keys)
         {
            monsterData.hatredList[item] += change;
            if(monsterData.hatredList[item] < 0)
            {
               monsterData.hatredList.Remove(item);
            }
         }
      }
      else
      {
         if (!monsterData.hatredList.ContainsKey(id))
         {
            monsterData.hatredList.Add(id, 0);
         }
         monsterData.hatredList[id] += change;
      }


   }

   private void AttackByHatred()
   {
      if(monsterData.state == MonsterDefine.attackState)
      {
         BaseChara baseChara = Singleton<CharaCtrs>.GetInstance().GetChara(monsterData.hatredId);
         if (baseChara == null || baseChara.charaData == null || baseChara.charaData.isDead)
         {
            return;
         }

         // Faces -1 when the target is at or left of the monster, otherwise 1.
         if(baseChara.baseObj.transform.position.x <= playerChara.baseObj.transform.position.x)
         {
            playerChara.ChangeFlip(-1);
         }
         else
         {
            playerChara.ChangeFlip(1);
         }

         UseSkill();
      }
   }

   private bool IsToHatred()
   {
      int[] keys = new int[monsterData.hatredList.Count];
      monsterData.hatredList.Keys.CopyTo(keys, 0);

      foreach (var item in keys)
      {
         if (monsterData.hatredList[item] > monsterData.monsterVo.hatred)
         {
            return true;
         }
      }
      return false;
   }

   public void Attacked(int id,int change)
   {
      // Hatred from hits is recorded only while the acceptance window is open.
      if (monsterData.hatreAccept)
      {
         SetHatred(change, id, false);
      }

      // The window timers start once any attacker exceeds the threshold.
      if (IsToHatred())
      {
         monsterData.startAcceptTime = true;
      }

      monsterData.hatreReduceTime = 0f;
   }

   public void UseSkill()
   {
      bool isCanUse = IsCanUseSkill();
      if (!isCanUse)
      {
         return;
      }

      isUsingSkill = true;
      EquipData equip = playerChara._equipMgr.GetIsEquip();
      if (equip.gunVo.subtype == GunDefine.powerType)
      {
         playerChara.UseSkillByEquip(false);
      }
      else
      {
         playerChara.UseSkillByEquip();
      }
   }

   private bool IsCanUseSkill()
   {
      // The MonsterDefine.firstMonsterId monster attacks only while the character's hit count is
      // below 3.
      if (monsterData.monsterVo.id == MonsterDefine.firstMonsterId)
      {
         if (playerChara.charaData.hit < 3)
         {
            return true;
         }
         else
         {
            return false;
         }
      }

      return true;
   }

}

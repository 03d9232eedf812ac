/*
 * Tracks one character's timed buffs, their visual effects, special buffs and a cooldown list that
 * starts when a buff ends. AddBuff either refreshes the active entry with the same id or appends a
 * new BuffData and spawns its effect through EffectCtrs. UpdateBuff, called with a frame delta,
 * ages each buff. When a buff's lastTime reaches its cdTime, its effect is removed, a BuffNextCd
 * entry is queued and the buff is dropped. Special buffs are a separate id-keyed dictionary, each
 * entry with its own long-lived effect. All effects are parented under the character's "effect"
 * child, which the constructor looks up once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// buff控制类
/// </summary>
public class BuffCtrs
{
   /// <summary>
   /// Active timed buffs; AddBuff keeps at most one entry per buffId and refreshes the existing
   /// entry rather than appending a duplicate.
   /// </summary>
   private List<BuffData> buffList;
   private Dictionary<int, SpeBuffData> speBuffList; //特殊buff
   /// <summary>
   /// Filled when a timed buff ends and its configured cdtime is positive. UpdateCd drops each
   /// entry once LastTime reaches cdTime, and IsBuffNextCd reports whether one still exists for an
   /// id.
   /// </summary>
   private List<BuffNextCd> buffNextCdTimes;//下次buff时间CD
   private BaseChara baseChara;

   private Transform effectParent;

   public BuffCtrs(BaseChara chara)
   {
      buffList = new List<BuffData>();
      speBuffList = new Dictionary<int, SpeBuffData>();
      buffNextCdTimes = new List<BuffNextCd>();
      baseChara = chara;
      // The effect methods use effectParent.gameObject, so the character object is expected to
      // have a child named "effect".
      effectParent = baseChara.baseObj.transform.Find("effect");
   }

   public void ClearBuffList()
   {
      // Only drops the entries: unlike RemoveAllBuff, no effect is removed, isWudi is not reset
      // and no cooldown is queued.
      for (int i = buffList.Count - 1; i >= 0; i--)
      {
         buffList.RemoveAt(i);
      }
      
      speBuffList.Clear();
      buffNextCdTimes.Clear();
   }

   public void AddBuff(int id,int killerId = -1,int skillId = 1202)
   {
      BuffData buffData = new BuffData();
      buffData.SetVo(id, killerId, skillId);
      // If a buff with the same id is already active, the new BuffData is discarded. With
      // CanGetNext the existing entry is re-initialised through GetNewBuffInfo; otherwise the call
      // does nothing. In neither case is a second effect spawned.
      for (int i = buffList.Count-1; i >= 0; i--)
      {
         if (buffList[i].buffId == buffData.buffId)
         {
             
                  if (buffData.CanGetNext)
                  {

                     GetNewBuffInfo(i, killerId, skillId);
                     return;
                  }
                  else
                  {
                     return;

                  }
            
             
         }
        
      }
      buffList.Add(buffData);

      #region 获得buff之后的效果

      GetBuffEffect(buffData);

      #endregion
   }

   public void AddSpeBuff(int id,int effectId)
   {
      // A duplicate id is ignored, so the first effectId registered for an id stays until
      // RemoveSpeBuff.
      if (speBuffList.ContainsKey(id))
      {
         return;
      }

      SpeBuffData speBuffData = new SpeBuffData();
      speBuffData.buffId = id;
      speBuffData.effectId = effectId;

      // The effect is spawned before the entry is stored; GetSpeBuffEffect writes the effect key
      // onto the data, and RemoveSpeEffect later uses that key.
      GetSpeBuffEffect(speBuffData);
      speBuffList.Add(id, speBuffData);
   }

   public bool IsHasSpeId(int id)
   {
      if (speBuffList.ContainsKey(id))
      {
         return true;
      }

      return false;
   }

   public void GetSpeBuffEffect(SpeBuffData speBuffData)
   {
      var effectIndex = Singleton<EffectCtrs>.GetInstance().CreateEffect(speBuffData.effectId, effectParent.gameObject, new Vector3(0, 0, 0), 90f, 0, false,100000f);
      BaseEffect effectBase = Singleton<EffectCtrs>.GetInstance().GetBaseEffect(effectIndex);

      // Reads the character's x scale at spawn time for SetChildrenScale; nothing in this class
      // reapplies it if the scale changes later.
      float parentX = baseChara.baseObj.transform.localScale.x;
      effectBase.SetChildrenScale(parentX);

      effectBase.baseObj.transform.localPosition = new Vector3(-0.1f, 0f, 0f);

      speBuffData.effectKey = effectIndex;
   }

   public void RemoveSpeEffect(SpeBuffData speBuffData)
   {
      Singleton<EffectCtrs>.GetInstance().RemoveEffect(speBuffData.effectKey);
   }

   public void RemoveSpeBuff(int id)
   {
      if (speBuffList.ContainsKey(id))
      {
         RemoveSpeEffect(speBuffList[id]);
      }
      // Dictionary.Remove on an absent key returns false, so an unknown id does nothing.
      speBuffList.Remove(id);
   }

   /// <summary>
   /// Re-applies config through SetVo but carries getSameNum over and increments it. For yunxuan
   /// buffs, the cdTime left by SetVo is multiplied by the new count: a cdTime of 2 with getSameNum
   /// going from 1 to 2 becomes 4.
   /// </summary>
   public void GetNewBuffInfo(int i,int killerId = -1,int skillId = 1202)
   {
      int nowGetSameNum = buffList[i].getSameNum;
      buffList[i].SetVo(buffList[i].buffId, killerId, skillId);
      buffList[i].getSameNum = nowGetSameNum + 1;
      if (buffList[i].buffVo.type == BuffDefine.yunxuan)
      {
         buffList[i].cdTime = buffList[i].cdTime * buffList[i].getSameNum;
      }
   }

   public void GetBuffEffect(BuffData buffData)
   {
      if(baseChara == null || baseChara.charaData == null)
      {
         return;
      }

      // isWudi is set before the baseObj check, so the flag takes effect even when no visual
      // effect can be spawned; RemoveBuffEffect clears it in the same order.
      if(buffData.buffVo.type == BuffDefine.wudiType)
      {
         baseChara.charaData.isWudi = true;
      }
      
      if(baseChara.baseObj == null)
      {
         return;
      }
      var effectIndex = Singleton<EffectCtrs>.GetInstance().CreateEffect(buffData.buffVo.effect, effectParent.gameObject, new Vector3(0, 0, 0), 90f, 0, false, 100000f);
      BaseEffect effectBase = Singleton<EffectCtrs>.GetInstance().GetBaseEffect(effectIndex);

      float parentX = baseChara.baseObj.transform.localScale.x;
      effectBase.SetChildrenScale(parentX);

      effectBase.baseObj.transform.localPosition = new Vector3(-0.1f, 0f, 0f);

      buffData.effectKey = effectIndex;
   }

   public void RemoveBuffEffect(BuffData buffData)
   {
      if (baseChara == null || baseChara.charaData == null)
      {
         return;
      }

      if (buffData.buffVo.type == BuffDefine.wudiType)
      {
         baseChara.charaData.isWudi = false;
      }

      if (baseChara.baseObj == null)
      {
         return;
      }

      Singleton<EffectCtrs>.GetInstance().RemoveEffect(buffData.effectKey);
   }

   public void RemoveBuff(int id)
   {
      // Handles every entry with the id, doing the same teardown as expiry in UpdateCd: clear the
      // effect, queue the cooldown, remove the entry.
      for (int i = buffList.Count -1; i >= 0; i--)
      {
         if(buffList[i].buffId == id)
         {
            RemoveBuffEffect(buffList[i]);
            AddBuffNextCd(buffList[i]);
             
                  buffList.RemoveAt(i);
             
         }
      }
   }

   public BuffData GetBuffById(int id)
   {
      for (int i = buffList.Count -1; i >=0; i--)
      {
         if (buffList[i].buffId == id)
         {
            return buffList[i];
         }
      }
      return null;
   }

   public void UpdateBuff(float dt)
   {
      UpdateCd(dt);
   }

   void UpdateCd(float dt)
   {
      // Backward loop so RemoveAt does not skip entries. Expiry is tested before lastTime
      // advances: with cdTime 1, dt 0.4 and lastTime starting at 0, it reads 0.4, 0.8, 1.2, and
      // the buff is removed on the fourth call.
      for (int i = buffList.Count -1; i >= 0; i--)
      {
         float cdTime = buffList[i].cdTime;
         if (buffList[i].lastTime >= cdTime)
         {
            RemoveBuffEffect(buffList[i]);

            AddBuffNextCd(buffList[i]);
             
                  buffList.RemoveAt(i);
             
         }
         else
         {

            buffList[i].lastTime += dt;
            buffList[i].SetLastCdTime(dt);

         }
          
      }

      //buffnext
      for (int i = buffNextCdTimes.Count -1; i >=0; i--)
      {
         if (buffNextCdTimes[i].LastTime >= buffNextCdTimes[i].cdTime)
         {
            buffNextCdTimes.RemoveAt(i);
         }
         else
         {
            buffNextCdTimes[i].LastTime += dt;
         }
      }
   }

   public void AddBuffNextCd(BuffData buffData)
   {
      if(buffData == null || buffData.buffVo.cdtime <= 0)
      {
         return;
      }

      BuffNextCd buffNextCd = new BuffNextCd();
      buffNextCd.buffId = buffData.buffId;
      buffNextCd.LastTime = 0f;
      // Divides the configured cdtime by GmDefine.configPercent, the same scale used for other
      // configured times in these files.
      buffNextCd.cdTime = buffData.buffVo.cdtime / GmDefine.configPercent;

      buffNextCdTimes.Add(buffNextCd);

   }

   public bool IsBuffNextCd(int id)
   {
      for (int i = buffNextCdTimes.Count - 1; i >= 0; i--)
      {
         if (id == buffNextCdTimes[i].buffId)
         {
            return true;
         }
      }
      return false;
   }

   public List<BuffData> GetBuffByType(int type)
   {
      List<BuffData> datas = new List<BuffData>();
      for (int i = buffList.Count - 1; i >= 0; i--)
      {
         if(buffList[i].buffVo.type == type)
         {
            datas.Add(buffList[i]);
         }
      }
      return datas;
   }

   public void RemoveAllBuff()
   {
      for (int i = buffList.Count - 1; i >= 0; i--)
      {
         RemoveBuffEffect(buffList[i]);
         AddBuffNextCd(buffList[i]);

         buffList.RemoveAt(i);
      }

      // Keys are copied to an array first because RemoveSpeBuff removes from the dictionary, which
      // would break an enumeration over Keys.
      int[] arrays = new int[speBuffList.Count];
      speBuffList.Keys.CopyTo(arrays, 0);
      for (int i = 0; i < arrays.Length; i++)
      {
         RemoveSpeBuff(arrays[i]);
      }
   }
}

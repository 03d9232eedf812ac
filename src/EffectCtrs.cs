/*
 * A singleton that creates, looks up and removes effects by integer key. CreateEffect fills an
 * EffectData and registers it with the scene manager. It then fetches the resulting object to set
 * its rotation and sorting order and to restart its particles. Removal either schedules the
 * effect's own timed removal or resets its scale and unregisters it at once.
 */
using UnityEngine;

/// <summary>
/// 特效管理
/// </summary>
public class EffectCtrs : Singleton<EffectCtrs>
{
	/// <summary>
	/// Incremented before each use, so the first key is 1 and keys are never reused.
	/// </summary>
	private int effectKey;

	public EffectCtrs ()
	{
	}

	/**创建一个特效 位置在世界坐标系*/

	public int CreateEffect (int effectId, GameObject parentObj,Vector3 pos ,float rotateY , int effectType = 0, bool detroyBySelf = false
		, float effectAllTime = 100000,float roteZ = 0, float roteX = 0)
	{
        EffectData effectData = new EffectData ();

		effectKey++;
		effectData.key = effectKey;
		effectData.keyType = SceneObjDefine.effectDefine;
		effectData.typeName = SceneObjDefine.effectName;

		effectData.url = UrlConst.getEffectsUrl (effectId + "");
		effectData.effectType = effectType;
		effectData.detroyBySelf = detroyBySelf;
		effectData.effectAllTime = effectAllTime;
		effectData.parentObj = parentObj;
		effectData.worldPosx = pos.x;
		effectData.worldPosy = pos.y;
		effectData.worldPosz = pos.z;

		effectData.worldRotateY = rotateY;


		SceneMgr.GetInstance().AddObj(effectData.keyType,effectData);
        // The lines below dereference this object, so creation relies on GetEffect finding it
        // right after AddObj.
        GameObject _effObj = GetEffect(effectKey);

        //设置特效的旋转 存在粒子特效方向不同的问题
        Vector3 roteVector;
		roteVector = new Vector3 ();
		roteVector.x = roteX;
		// Keeps the object's current local y rotation; x and z come from roteX and roteZ, and
		// rotateY is only stored in the data.
		roteVector.y = _effObj.transform.localRotation.eulerAngles.y;
		roteVector.z = roteZ;

		Quaternion qenene = Quaternion.Euler (roteVector);

		_effObj.transform.localRotation = qenene;

		Renderer[] subs = _effObj.GetComponentsInChildren<Renderer>();
		foreach (Renderer sprite in subs)
		{
		    sprite.sortingOrder = SceneObjSort.effectSort;
		}

		ParticleSystem[] supClles = _effObj.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem supcll in supClles)
		{
			// Clear followed by Simulate at time 0 with restart restarts each system from its
			// beginning before Play.
			supcll.Clear ();
			supcll.Simulate (0,false,true);
			supcll.Play ();
		}


		return effectKey;

	}
	//获取特效
	public GameObject GetEffect (int effectKey)
	{
		BaseObj target = SceneMgr.GetInstance ().GetObj (SceneObjDefine.effectDefine, effectKey);
		if (target == null) {
			return null;
		}
		return target.baseObj;
	}

	public BaseEffect GetBaseEffect(int effectKey)
	{
		// Null for an absent key or for an object that is not a BaseEffect.
		BaseEffect target = SceneMgr.GetInstance().GetObj(SceneObjDefine.effectDefine, effectKey) as BaseEffect;
		if (target == null)
		{
			return null;
		}
		return target;
	}

	/**
	* 移除特效并销毁
	*/
	public void RemoveEffect(int effectKey , bool waitDestroy = false , float waitTime = 0.5f)
	{
		BaseEffect target = SceneMgr.GetInstance().GetObj(SceneObjDefine.effectDefine, effectKey) as BaseEffect;
		if (target == null)
		{
			return;
		}

		// With waitDestroy the effect stays registered until its own tick calls back here with
		// false; otherwise scale is reset before unregistering.
		if (waitDestroy) {
			target.SetEffectWaitDestroy (waitTime);
		} else {
			target.ResetScale ();
			SceneMgr.GetInstance ().RemoveObj (SceneObjDefine.effectDefine, effectKey);
		}
	}

    public void GetResEffect() {
    }

    public void AddResEffect(string fpath , int num) {
    }



}

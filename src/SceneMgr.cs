/*
 * Keeps every live scene object indexed by type code and key, builds the matching subclass for
 * each added data, and pools GameObjects by resource path. AddObj builds at once, while doAddObj
 * and the per-frame update spread queued adds over frames. Keys recorded by RemoveObj make pending
 * queued adds of those keys be dropped. Objects get their GameObject through GetResObject and hand
 * it back through AddHasObject when cleared, and clearAll and ResetSceneObj tear the scene down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SceneMgr : Singleton<SceneMgr>
{
	/// <summary>
	/// Type code to key to object; each key appears once per type.
	/// </summary>
	private Dictionary<int, Dictionary<int, BaseObj>> _gameObjs;
	/// <summary>
	/// Pool of inactive GameObjects per resource path.
	/// </summary>
	private Dictionary<string, List<GameObject>> _hasObjectList;
	private Dictionary<string,ObjectLast> _LastObjectInfos;

	private Dictionary<int, string> objName;

	/// <summary>
	/// Keys removed per type; checked by doAddObj and emptied by clearAll.
	/// </summary>
	private Dictionary<int, List<int>> removeDic=new Dictionary<int, List<int>>();

	public SceneMgr() : base()
	{
		// The singleton subscribes its update once, on construction.
		GlobalTimer timer = GlobalTimer.GetInstance();
		timer.update = timer.update + new GlobalTimer.UpdateCallBack(update);

		_gameObjs = new Dictionary<int, Dictionary<int, BaseObj>>();

		_hasObjectList = new Dictionary<string, List<GameObject>>();

		_LastObjectInfos=new Dictionary<string, ObjectLast>();

		objName=new Dictionary<int, string>();

		InitObjName();
	}

	private Queue<AddTempObj> tempObj=new Queue<AddTempObj>();

	/// <summary>
	/// Adds made by doAddObj since the last update; reset every frame.
	/// </summary>
	private static int count;
	private static int maxCount=10;
	private void InitObjName()
	{
		objName[SceneObjDefine.charaDefine] = SceneObjDefine.charaName;
		objName[SceneObjDefine.itemDefine] = SceneObjDefine.itemName;
		objName[SceneObjDefine.effectDefine] = SceneObjDefine.effectName;
		objName[SceneObjDefine.platDefine] = SceneObjDefine.platName;
		objName[SceneObjDefine.towerDefine] = SceneObjDefine.towerName;
	}

	private void update(float dt)
	{
		// Up to maxCount entries are dequeued per frame, e.g. with 25 waiting it takes three
		// frames (10, 10, 5).
		count=0;
		for (int i = 0; i < maxCount; i++)
		{
			if (tempObj.Count > 0)
			{
				doAddObj(tempObj.Dequeue());
			}
		}
	}

	/// <summary>
	/// 添加对象显示
	/// </summary>
	public void AddObj(int type, BaseData data)
	{
		AddObjectInfo(type, data);
	}

	public void doAddObj(AddTempObj obj)
	{
		// A key removed since it was queued, and not added again through AddObjectInfo, is dropped
		// here.
		if (removeDic.ContainsKey(obj.type) && removeDic[obj.type].Contains(obj.data.key))
		{
			return;
		}
		int type = obj.type;
		BaseData data = obj.data;
		// Past the per-frame budget, non-effect adds go back to the queue once; effects are always
		// built at once.
		if (count > maxCount && type!=SceneObjDefine.effectDefine)
		{
			if (!tempObj.Contains(obj))
			{
				tempObj.Enqueue(obj);
			}
			return;
		}
		count++;
		AddObjectInfo(type, data);
	}

	private void AddObjectInfo(int type, BaseData data)
	{
		if (_gameObjs.ContainsKey(type) == false)
		{
			Dictionary<int, BaseObj> dicObj = new Dictionary<int, BaseObj>();
			_gameObjs.Add(type, dicObj);
		}

		// Clears any existing object with the same key first, so Dictionary.Add below never throws
		// on a duplicate. That call records the key in removeDic, so the key is taken out of it
		// again here, letting later adds of that key through.
		RemoveObj(type, data.key);
		removeDic[type].RemoveAll(k => k == data.key);

		// Characters are split by charaType into AI, monster or player objects; any other
		// charaType yields a player.
		if (type == SceneObjDefine.charaDefine)
		{
			CharaData _CharaInfo = data as CharaData;

			if (_CharaInfo.charaType == SceneObjDefine.charaAi)
			{
				AiChara aiChara = new AiChara();
				aiChara.InitAllData(_CharaInfo);
				_gameObjs[type].Add(_CharaInfo.key,aiChara);
			}
			else if (_CharaInfo.charaType == SceneObjDefine.charaMonster)
			{
				MonsterChara monster = new MonsterChara();
				monster.InitAllData(_CharaInfo);
				_gameObjs[type].Add(_CharaInfo.key, monster);
			}
			else
			{
				PlayerChara _PlayerChara = new PlayerChara();
				_PlayerChara.InitAllData(_CharaInfo);
				_gameObjs[type].Add(_CharaInfo.key, _PlayerChara);
			}
		}
		if (type == SceneObjDefine.itemDefine)
		{
			ItemData _ItemInfo = data as ItemData;
			BaseItem _ItemObj=new BaseItem(_ItemInfo);

			_gameObjs[type].Add(_ItemInfo.key, _ItemObj);
		}
		if (type == SceneObjDefine.effectDefine)
		{
			EffectData _EffectInfo = data as EffectData;
			BaseEffect _EffObj=new BaseEffect(_EffectInfo);

			_gameObjs[type].Add(_EffectInfo.key, _EffObj);
		}

		if (type == SceneObjDefine.platDefine)
		{
			PlatData _PlatInfo = data as PlatData;
			BasePlatObj _PlatObj=new BasePlatObj(_PlatInfo);

			_gameObjs[type].Add(_PlatInfo.key, _PlatObj);

			// Platforms are also registered with PlatCtrs, which clearAll resets.
			PlatCtrs.GetInstance().AddPlatByType(_PlatInfo, _PlatObj);
		}

		if (type == SceneObjDefine.towerDefine)
		{
			TowerData _TowerInfo = data as TowerData;
			BaseTowerObj _TowerObj=new BaseTowerObj(_TowerInfo);

			_gameObjs[type].Add(_TowerInfo.key, _TowerObj);
		}
	}
	
	/// <summary>
	/// 添加对象显示
	/// </summary>
	public void AddObjList(int type, List<BaseData> dataList)
	{
		// Each entry goes through AddObj, so the whole list is built immediately rather than
		// queued.
		for (int i = 0; i < dataList.Count; i++)
		{
			AddObj(type, dataList[i]);
		}
	}

	public void IsPauseUpdate(bool state=true,bool all=true) 
	{
		if (all)
		{
			foreach (Dictionary<int, BaseObj> item in _gameObjs.Values)
			{
				foreach (BaseObj dicitem in item.Values)
				{
					// While the flag is set, each object's OnUpdate and OnlateUpdate return early.
					dicitem.pauseUpdate=state;
				}
			}
		}

	}

	/// <summary>
	/// 删除对象（动画或者逻辑）
	/// </summary>
	public void RemoveObj(int type, int id)
	{
		if (!removeDic.ContainsKey(type))
		{
			removeDic[type] = new List<int>();
		}
		// The key is recorded even if no object exists, so a queued add for it is dropped later.
		removeDic[type].Add(id);
		if (_gameObjs.ContainsKey(type) == false)
		{
			return;
		}

		if (_gameObjs[type].ContainsKey(id))
		{
			// ClearObj runs before removal, returning the GameObject to the pool.
			_gameObjs[type][id].ClearObj();

			_gameObjs[type].Remove(id);
		}
	}

	/// <summary>
	/// 获得对象
	/// </summary>
	public BaseObj GetObj(int type, int id)
	{
		if (_gameObjs.ContainsKey(type) == false)
		{
			return null;
		}

		if (_gameObjs[type].ContainsKey(id) == false)
		{
			return null;
		}

		return _gameObjs[type][id];
	}

	public Dictionary<int, BaseObj> GetList(int type)
	{
		if (_gameObjs.ContainsKey(type) == false)
		{
			return null;
		}
		return _gameObjs[type];
	}

	public BaseObj GetObjByObject(int type, GameObject obj)
	{
		if (_gameObjs.ContainsKey(type) == false)
		{
			return null;
		}
		// TryParse leaves key at 0 on failure, so an unparsable name can still match a stored key
		// 0.
		int key = 0;
		if (objName.ContainsKey(type))
		{
			// Objects are named with a type name plus their key, so stripping the type's name
			// leaves the key digits.
			string keyStr = obj.name.Replace(objName[type], string.Empty);
			int.TryParse(keyStr,out key);
			if (_gameObjs[type].ContainsKey(key))
			{
				return _gameObjs[type][key];
			}
		}
		return null;

	}

	/// <summary>
	/// 从资源池里取对象
	/// </summary>
	public void GetResObject(ObjInfo objInfo)
	{
		GameObject getObj = null;

		// Creating the list here means the Count check below always finds the path.
		if (!_hasObjectList.ContainsKey(objInfo.path))
		{
			_hasObjectList[objInfo.path]=new List<GameObject>();
		}

		// An empty pool loads the asset, instantiates a copy inside the load callback, and then
		// calls back the requester.
		if (_hasObjectList[objInfo.path].Count <= 0)
		{
			LoaderInfo.OnLoadComplete complateCall = delegate(LoaderInfo info)
				{
					getObj = (GameObject)Object.Instantiate(info.asset);

					AddResLastInfo(getObj, info.data.ToString());

					objInfo._loadComplete(getObj);
				};
			ResMgr.Load(new LoaderInfo(objInfo.path, complateCall, objInfo.path));
			

		}
		else
		{
			// Otherwise the oldest pooled object is taken from the front and reactivated before
			// the callback.
			getObj = _hasObjectList[objInfo.path][0];

			_hasObjectList[objInfo.path].RemoveAt(0);

			RefreshObject(getObj, objInfo.path);
			objInfo._loadComplete(getObj);
		}
	}

	public void AddResLastInfo(GameObject addObject, string url) {
	}

	public void RefreshObject(GameObject addObject, string url)
	{
		addObject.SetActive(true);
	}

	/// <summary>
	/// 增加未使用的资源
	/// </summary>
	public void AddHasObject(GameObject addObject, string url)
	{
		if (!_hasObjectList.ContainsKey(url))
		{
			_hasObjectList[url] = new List<GameObject>();
		}
		
		// Parked far off, under SceneCtrs.tempObj and inactive, until GetResObject hands it out
		// again.
		addObject.transform.localPosition = new Vector3(1000, 1000, 0);

		addObject.transform.parent = SceneCtrs.tempObj.transform;

		addObject.SetActive(false);

		_hasObjectList[url].Add(addObject);
	}

	public void RemoveHasObjectUrl(string url)
	{
		if (!_hasObjectList.ContainsKey(url))
		{
			return;
		}
		int count = _hasObjectList[url].Count;
		// Destroys every pooled object for the URL but keeps its now empty list.
		for (int i = count - 1; i >= 0; i--)
		{
			if (_hasObjectList[url][i] != null)
			{
				Object.Destroy(_hasObjectList[url][i]);
			}
		}
		_hasObjectList[url].Clear();
	}

	public void RemoveHasObjectUrl()
	{
		if (_hasObjectList.Count <= 0)
		{
			return;
		}

		
		string[] keyList = new string[_hasObjectList.Count];
		_hasObjectList.Keys.CopyTo(keyList, 0);

		foreach (string limit in keyList)
		{
			for (int i = _hasObjectList[limit].Count - 1; i >= 0; i--)
			{
				if (_hasObjectList[limit][i] != null)
				{
					Object.DestroyImmediate(_hasObjectList[limit][i]);
				}
			}
			_hasObjectList[limit].Clear();
		}


	}
	public void clearAll(bool endGame=true)
	{
		// Clearing removal records and the queue first keeps pending adds from carrying into the
		// next scene.
		removeDic.Clear();
		tempObj.Clear();

		PlatCtrs.GetInstance().ClearAll();
		foreach (Dictionary<int, BaseObj> item in _gameObjs.Values)
		{
			foreach (BaseObj dicitem in item.Values)
			{
				dicitem.ClearObj();
			}
			item.Clear();
		}
		// The pool is destroyed and the touch stick hidden only when the game ends; otherwise
		// pooled objects stay for reuse.
		if (endGame)
		{
			RemoveHasObjectUrl();
			Singleton<TouchStickCtrs>.GetInstance().HideTouch();
		}
	}
	/// <summary>
	/// Debug frame of a pickup or hit range (a circle's sizeX is its radius): the child "rangeIcon"
	/// of parent, sized and placed each call, made only while SceneCtrs.isTest is on.
	/// </summary>
	public static void SetRangeIcon(float sizeX, float sizeY, Vector3 pos, Transform parent, int sizeType = 0, bool isLocal = false)
	{
		if (!SceneCtrs.instace || !SceneCtrs.instace.isTest)
		{
			return;
		}
		Transform icon = parent.Find("rangeIcon");
		if (icon == null)
		{
			icon = new GameObject().transform;
			icon.name = "rangeIcon";
			icon.SetParent(parent);
		}
		if (sizeType == SkillVoDefine.sizeCircle)
		{
			// A circle's radius becomes its diameter, e.g. sizeX 1.5 gives a 3 by 3 icon.
			sizeX = sizeY = sizeX * 2;
		}
		icon.localScale = new Vector3(sizeX, sizeY, 1);
		if (isLocal)
		{
			icon.localPosition = pos;
		}
		else
		{
			icon.position = pos;
		}
	}

	public void ResetSceneObj()
	{
		// Every type but platforms is cleared, so platform objects stay in place.
		int[] keyList = new int[_gameObjs.Count];
		_gameObjs.Keys.CopyTo(keyList, 0);
		for (int j = 0; j < keyList.Length; j++)
		{
			if (keyList[j] == SceneObjDefine.platDefine)
			{
				continue;
			}
			foreach (BaseObj item in _gameObjs[keyList[j]].Values)
			{
				item.ClearObj();
			}
			_gameObjs[keyList[j]].Clear();
		}
	}
}

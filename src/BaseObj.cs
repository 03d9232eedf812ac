/*
 * Base for scene objects that get a pooled or newly loaded GameObject by URL, place it from their
 * BaseData, then tick through GlobalTimer. AddObjByUrl asks SceneMgr for the object, and
 * CreatCallBack positions it, names it and registers the update hooks. Those hooks forward to the
 * virtual OnTick and FixTick only while the object is not paused and both baseObj and baseData are
 * set. ClearObj hands the GameObject back to SceneMgr's pool, unregisters the hooks and lets
 * subclasses clear their state.
 */
using UnityEngine;

public class BaseObj
{
	public delegate void CreateObjectBack();

	public CreateObjectBack createBack;

	public GameObject baseObj;
	public BaseData baseData;

	public bool pauseUpdate;
	public int minimapKey=-1;

	public BaseObj()
	{

	}

	public void AddObjByUrl(string objUrl, CreateObjectBack callBack=null)
	{
		createBack = callBack;

		// Once a GameObject is attached, further calls only replace createBack.
		if (baseObj==null)
		{
			ObjInfo.OnLoadComplete complateCall = delegate(GameObject obj)
				{
					CreatCallBack(obj);
				};

			ObjInfo _ObjInfo=new ObjInfo(objUrl, complateCall);

			SceneMgr.GetInstance().GetResObject(_ObjInfo);
		}
	}

	protected void CreatCallBack(GameObject obj)
	{
		baseObj = obj;

		Vector3 pos = new Vector3();
		if (baseData == null)
		{
			return;
		}
		pos.x = baseData.worldPosx;
		pos.y = baseData.worldPosy;
		pos.z = baseData.worldPosz;

		Vector3 angle = new Vector3();
		angle.x = 0;
		angle.y = baseData.worldRotateY;
		angle.z = 0;
		Quaternion rotation = Quaternion.Euler(angle);

		if (baseData.parentObj != null)
		{
			baseObj.transform.parent = baseData.parentObj.transform;
		}
		baseObj.transform.localPosition = pos;
		baseObj.transform.localRotation = rotation;

		Vector3 scale = new Vector3();
		// Absolute values undo any mirroring a pooled object carried, e.g. a scale of (-1, 1, 1)
		// becomes (1, 1, 1).
		scale.x = Mathf.Abs(baseObj.transform.localScale.x);
		scale.y = Mathf.Abs(baseObj.transform.localScale.y);
		scale.z = Mathf.Abs(baseObj.transform.localScale.z);
		baseObj.transform.localScale = scale;

		// SceneMgr.GetObjByObject parses the key back out of this name.
		baseObj.name = baseData.typeName + baseData.key;

		if (createBack != null)
		{
			// With a callback the object is left inactive; without one it stays as the pool or the
			// load delivered it.
			baseObj.SetActive(false);
			createBack();
		}

		// Removing before adding keeps a repeated callback from registering the hooks twice.
		setUpdate(false);
		setUpdate(true);
	}

	protected void OnUpdate(float dt)
	{
		if (pauseUpdate)
		{
			return;
		}
		if (baseObj==null)
		{
			return;
		}
		if (baseData == null)
		{
			return;
		}
		OnTick(dt);
	}

	protected void OnlateUpdate(float dt)
	{
		if (pauseUpdate)
		{
			return;
		}
		if (baseObj == null)
		{
			return;
		}
		if (baseData == null)
		{
			return;
		}
		FixTick(dt);
	}

	protected virtual void OnTick(float dt)
	{

	}

	protected virtual void FixTick(float dt)
	{

	}

	protected virtual void ClearData()
	{
	}

	/// <summary>
	/// 后去这个对象到资源池保存，默认是没使用的
	/// </summary>
	protected virtual void AddHasObj()
	{
		SceneMgr.GetInstance().AddHasObject(baseObj, baseData.url);
	}

	public void ClearObj()
	{
		// Only an object with both its GameObject and its data is pooled, because the pool key is
		// baseData.url.
		bool pooled = baseObj != null && baseData != null;
		if (pooled)
		{
			AddHasObj();
		}
		// Data is dropped before ClearData runs, so overrides see baseData as null.
		baseData = null;
		if (minimapKey!=-1)
		{
			MiniMapModel.GetInstance().RemoveMiniMap(minimapKey);
		}

		ClearData();
		
		setUpdate(false);
		if (pooled)
		{
			baseObj = null;
		}
	}
	public void setUpdate(bool bo)
	{
		if (bo)
		{
			GlobalTimer timer = GlobalTimer.GetInstance();
			timer.update = timer.update + new GlobalTimer.UpdateCallBack(OnUpdate);

			GlobalTimer timer1 = GlobalTimer.GetInstance();
			timer1.lateUpdate = timer1.lateUpdate + new GlobalTimer.UpdateCallBack(OnlateUpdate);
		}
		else
		{
			GlobalTimer timer = GlobalTimer.GetInstance();
			timer.update = timer.update - new GlobalTimer.UpdateCallBack(OnUpdate);

			GlobalTimer timer1 = GlobalTimer.GetInstance();
			timer1.lateUpdate = timer1.lateUpdate - new GlobalTimer.UpdateCallBack(OnlateUpdate);
		}
	}
}

public class ObjInfo
{
	public delegate void OnLoadComplete(GameObject obj=null);

	public string path = null;

	public GameObject obj;
	public OnLoadComplete _loadComplete;

	public ObjInfo(string path,OnLoadComplete complateCall)
	{
		this.path = path;
		this._loadComplete = complateCall;
	}
}

public class ObjectLast
{
	
}

/*
 * Builds and drives one level platform from its PlatData: ordinary platforms load a single prefab,
 * while the slider type builds an empty parent with a box collider and loads one step prefab per
 * slot, placing each step as its load finishes. Once loaded, a platform gets tags, an active
 * state, minimap markers and a list of child objects, and is registered with PlatMapModel. Each
 * FixTick moves a platform back and forth between birthPos and destinaPos while isMoving is set,
 * and turns its children on or off by camera range. Move commands can arrive before the prefab has
 * loaded, so the first later tick applies the stored position.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 平台基类
/// </summary>
public class BasePlatObj : BaseObj
{
	/// <summary>
	/// Cast from the constructor argument; every method after construction reads it without a null
	/// check, except InitPlat and AddHideObj.
	/// </summary>
	public PlatData platData;

	/// <summary>
	/// Set by SetPlatMoveBySc when baseObj does not exist yet; StartMove then snaps to nowPos on
	/// its first tick and clears it.
	/// </summary>
	private bool _getNewPos = false;

	//电梯走向
	public int moveRotate = 0;
	//当前位置
	public Vector3 nowPos;
	//目标位置
	public Vector3 goPos;
	//方向
	public int dir = 0;


	//当前电梯的子电梯个数
	private int sliderNum = 0;
	//当前电梯的总子电梯
	private int sliderMaxNum = 0;
	//存储电梯obj
	List<GameObject> getObjList = new List<GameObject>();
	//存储小地图key
	List<int> miniMapKeyList = new List<int>();

	//存储子模型
	List<GameObject> _hideObj = new List<GameObject>();


	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="addData">Add data.</param>
	public BasePlatObj(BaseData addData)
    {

        // Both casts point at the same object; later code reads platData.platVo, so the argument
        // is expected to be a PlatData.
        platData = addData as PlatData;
        baseData = addData as BaseData;

        moveRotate = 0;
        dir = 0;

        sliderNum = 0;
        sliderMaxNum = 0;

        miniMapKeyList = new List<int>();

        getObjList = new List<GameObject>();

        _hideObj = new List<GameObject>();
        // Slider platforms never call AddObjByUrl, so InitObjData, AddHideObj and AddMiniMap never
        // run for them; their markers come from AddSliderMiniMap instead.
        if (platData.platVo.type == PlatDefine.sliderType)
        {
            CreateSlider();
            return;
        }

        //刷新资源
        RefreshUrl();
        // InitObjData runs as the load callback, so everything it sets up exists only after the
        // prefab has loaded.
        this.AddObjByUrl(platData.url, InitObjData);
    }

	/// <summary>
	/// 刷新url
	/// </summary>
	private void RefreshUrl()
	{
		//红蓝单基地需要
		if (platData.platVo.type == PlatDefine.redSearchType ||
		    platData.platVo.type == PlatDefine.blueSearchType)
		{
			// A parm1 equal to the local player's zhenying picks the blue prefab, any other value
			// the red one, so the same data looks different to each side.
			if (platData.platVo.parm1 == Singleton<SelfModel>.GetInstance().PlayerData.zhenying)
			{
                platData.url = UrlConst.getPrefabUrl("plat"+ PlatDefine.blueSearchType);
			}
			else
			{
                platData.url = UrlConst.getPrefabUrl("plat"+ PlatDefine.redSearchType);
			}
		}
	}

	/// <summary>
	/// 初始化OBJ对象
	/// </summary>
	private void InitObjData()
	{
        baseObj.SetActive(true);
		InitPlat();
		// AddMiniMap reads baseObj's position, so it must run after the object exists.
		AddMiniMap();
		AddHideObj();
        Singleton<PlatMapModel>.GetInstance().AddPlatMapInfo(this);
	}

    /// <summary>
    /// 增加小地图
    /// </summary>
    private void AddMiniMap()
	{
		// Walls get no minimap marker.
		if (platData.platVo.type == PlatDefine.leftWall ||
			platData.platVo.type == PlatDefine.rightWall)
		{
			return;
		}


		string url = "plat"+platData.platVo.type;

		// Uses the same choice as RefreshUrl, so the marker image matches the loaded prefab.
		if (platData.platVo.type == PlatDefine.redSearchType ||
			platData.platVo.type == PlatDefine.blueSearchType)
		{
			if (platData.platVo.parm1 == Singleton<SelfModel>.GetInstance().PlayerData.zhenying)
			{
                url = "plat"+ PlatDefine.blueSearchType;
			}
			else
			{
                url = "plat"+ PlatDefine.redSearchType;
			}
		}




		minimapKey = Singleton<MiniMapModel>.GetInstance().AddMiniMap(SceneObjDefine.platDefine, 
			url, this.baseObj.transform.position.x, this.baseObj.transform.position.y,
			new Vector3(255, 255, 255));
	}


	/// <summary>
	/// 创建电梯
	/// </summary>
	private void CreateSlider()
	{
		Vector3 data = platData.birthPos;
		Vector3 destinationData = platData.destinaPos;

		sliderMaxNum = 0;
		// Counts step slots from birth height up to destination height plus a 0.1 margin. Example:
		// birth y 0, destination y 2, step 1 gives passes at y 0, 1 and 2, so three steps. A
		// destination more than 0.1 below birth gives zero steps.
		while (data.y <= destinationData.y + 0.1f)
		{
			data.y += PlatDefine.sliderDisY;
			sliderMaxNum++;
		}

		// The parent must exist before the load requests, since each callback parents its step to
		// baseObj.
		CreateSliderParObj();


        for (int i = 0; i < sliderMaxNum; i++)
        {

            ObjInfo.OnLoadComplete comCall = delegate(GameObject obj)
            {
                CreateSliderCallBack(obj);
            };

            ObjInfo info = new ObjInfo(platData.url, comCall);
            
			// Loads may finish in any order; each callback takes the next sliderNum, so steps are
			// placed in order of arrival, not request order.
			Singleton<SceneMgr>.GetInstance().GetResObject(info);
		}
	}

    /// <summary>
    /// 创建电梯父obj
    /// </summary>
	private void CreateSliderParObj()
	{
		GameObject test = new GameObject();
		// The lines below use baseObj, so CreatCallBack must leave the new object as baseObj.
		CreatCallBack(test);
		float posy = (platData.birthPos.y + platData.destinaPos.y) / 2;
        float posz = (platData.birthPos.z + platData.destinaPos.z) / 2;
		// The parent sits halfway between birth and destination in y and z, and GetSliderPos
		// centres the steps around it.
		baseObj.transform.localPosition = new Vector3(baseObj.transform.localPosition.x, posy,posz);


		baseObj.AddComponent<BoxCollider>();
		// Collider height covers the whole span plus one step, e.g. span 2 with step 1 gives
		// height 3, matching three steps centred on the parent.
		float num = PlatDefine.sliderDisY + Mathf.Abs(platData.destinaPos.y - platData.birthPos.y);
        baseObj.GetComponent<BoxCollider>().size = new Vector3(1.7f, num,10);
		baseObj.tag = TagDefine.slider;
		baseObj.layer = LayerDefine.liderInt;

        Singleton<PlatMapModel>.GetInstance().AddPlatMapInfo(this);
	}

    /// <summary>
    /// 子电梯初始化回调
    /// </summary>
    /// <param name="testObj">Test object.</param>
    private void CreateSliderCallBack(GameObject testObj)
    {
        // Incremented before use, so the first finished step is number 1 and the last is
        // sliderMaxNum.
        sliderNum ++;



        Vector3 rotationEuler = new Vector3();
        rotationEuler.x = 0;
        rotationEuler.y = 0;
        rotationEuler.z = 0;
        Quaternion getActorRotation = Quaternion.Euler(rotationEuler);


        Vector3 getPos = Vector3.zero;
        getPos.y = GetSliderPos(PlatDefine.sliderDisY);
        // The z offset has the opposite sign of the y offset, so higher steps sit further toward
        // negative z.
        getPos.z = -GetSliderPos(PlatDefine.sliderDisZ);

        GameObject sceneObj = testObj;
        sceneObj.transform.parent = baseObj.transform;
        sceneObj.transform.localPosition = getPos;
        sceneObj.transform.localRotation = getActorRotation;
        sceneObj.name = "sliderlittle" + sliderNum;
        // Kept so AddHasObj can hand each step back to SceneMgr.
        getObjList.Add(sceneObj);

		AddSliderMiniMap(getPos);

    }

	private void AddSliderMiniMap(Vector3 pos)
	{
		string url = "plat" + platData.platVo.type;
		Vector2 localPos = new Vector2();
		localPos.x = this.baseObj.transform.position.x;
		// The marker uses the parent's world height plus the step's local offset, which is correct
		// only while the parent is unrotated and unscaled.
		localPos.y = baseObj.transform.position.y + pos.y;
		int key = Singleton<MiniMapModel>.GetInstance().AddMiniMap(SceneObjDefine.platDefine, url, localPos.x, localPos.y, new Vector3(255, 255, 255));
		miniMapKeyList.Add(key);
	}

    /// <summary>
    /// 获取slider的位置
    /// </summary>
    /// <returns>The slider position.</returns>
    /// <param name="dis">Dis.</param>
    private float GetSliderPos(float dis)
    {
        float num = (sliderMaxNum + 1f) / 2f;
        // Gives (sliderNum − (sliderMaxNum+1)/2) × dis. With three steps the centre is 2, so steps
        // 1, 2, 3 get −dis, 0 and +dis.
        float nowAllDis = -(num - sliderNum) * dis;

        return nowAllDis;
    }

    /// <summary>
    /// 平台初始化
    /// </summary>
    private void InitPlat()
    {
        if (platData == null)
        {
            return;
        }

    
        if (platData.platVo.isground == 1)
        {
            baseObj.tag = TagDefine.ground;
        }

        // Checked after isground, so a button type ends up tagged jumpboard even when isground is
        // 1.
        if (platData.platVo.type == PlatDefine.btnType)
        {
            baseObj.tag = TagDefine.jumpboard;
        }

        // Applies any SetPlatOpen call made before loading; this can undo the SetActive(true) in
        // InitObjData.
        baseObj.SetActive(platData.isOpen);
    }

	/// <summary>
	/// 更新
	/// </summary>
	/// <param name="dt">Dt.</param>
	protected override void FixTick(float dt)
	{
		StartMove(dt);
		OnHideTick(dt);
	}

	private void StartMove(float dt)
	{
		if (platData.isMoving == false || baseObj == null)
		{
			return;
		}
		if (_getNewPos)
		{
			baseObj.transform.position = nowPos;
			_getNewPos = false;
		}
		// parm1 is used as the speed in units per second, since it is multiplied by the frame
		// time.
		float speed = platData.platVo.parm1;
		Vector3 nowGetPos = baseObj.transform.position;
        if (platData.platVo.type == PlatDefine.moveXType)
		{
			// nowPos holds the start of the current leg; comparing it with goPos gives the
			// direction of travel for the whole leg.
			if (nowPos.x < goPos.x)
			{
				if (baseObj.transform.position.x >= goPos.x)
				{
					SetGoTarget();
				}
				else
				{
					nowGetPos.x += speed * dt;
					moveRotate = 1;
				}
			}
			else
			{
				if (baseObj.transform.position.x <= goPos.x)
				{
					SetGoTarget();
				}
				else
				{
					nowGetPos.x -= speed * dt;
					moveRotate = -1;
				}
			}
		}
		else
		{
			if (nowPos.y < goPos.y)
			{
				if (baseObj.transform.position.y >= goPos.y)
				{
					SetGoTarget();
				}
				else
				{
					nowGetPos.y += speed * dt;
					moveRotate = 1;
				}
			}
			else
			{
				if (baseObj.transform.position.y <= goPos.y)
				{
					SetGoTarget();
				}
				else
				{
					nowGetPos.y -= speed * dt;
					moveRotate = -1;
				}
			}
		}
		
        baseObj.transform.position = nowGetPos;

		// Keeps the platform's minimap marker in step with its position every moving tick.
		Singleton<MiniMapModel>.GetInstance().SetMiniPos(minimapKey, nowGetPos.x,nowGetPos.y);

    }

	private void SetGoTarget()
	{
		// Set back to true inside SetPlatMoveBySc, so movement stops only when moveState is
		// neither startState nor endState.
		platData.isMoving = false;


       
        moveRotate = 0;

        // Alternates the legs: from startState the next leg starts at destinaPos and heads to
        // birthPos, from endState it starts at birthPos and heads to destinaPos.
        if (platData.moveState == PlatDefine.startState)//第一个状态
        {
			platData.moveState = PlatDefine.endState;
			SetPlatMoveBySc(platData.destinaPos.x, platData.destinaPos.y, PlatDefine.moveStartState);//设置目标点
        }
        else if (platData.moveState == PlatDefine.endState)
        {
            platData.moveState = PlatDefine.startState;
			SetPlatMoveBySc(platData.birthPos.x, platData.birthPos.y, PlatDefine.moveTargetState);//设置目标点
        }
		
	}

	/// <summary>
	/// 隐藏副本体
	/// </summary>
	/// <param name="dt">Dt.</param>
	private void OnHideTick(float dt)
	{
		if (baseObj == null)
		{
			return;
		}

		// The camera range is widened by 3 on each axis so children turn on slightly before they
		// come into view.
		bool isGet = Singleton<CharaCtrs>.GetInstance().IsInCamRange(baseObj,
			AudioDefine.playerAudioLength + 3f, AudioDefine.playerAudioWidth + 3f);

		if (isGet)
		{
			HideAllObj(true);
		}
		else
		{
			HideAllObj(false);
		}
	}

	private void HideAllObj(bool isHide)
	{
		// The argument is the active state to apply; SetActive is called only on a change, which
		// avoids redundant calls every tick.
		for (int i = 0; i < _hideObj.Count; i ++)
		{
			if (_hideObj[i].gameObject.activeSelf != isHide)
			{
				_hideObj[i].gameObject.SetActive(isHide);
			}
		}
	}

	/// <summary>
	/// 增加需要控制的模型
	/// </summary>
	private void AddHideObj()
	{
		if (platData == null)
		{
			return;
		}

		if (platData.platVo.type == PlatDefine.leftWall ||
		    platData.platVo.type == PlatDefine.rightWall)
		{
			return;
		}

        // Passing true includes inactive children; the root is skipped so the platform itself is
        // never switched by range.
        Transform[] list = baseObj.transform.GetComponentsInChildren<Transform>(true);

		for (int i = 0; i < list.Length; i ++)
		{
			if (list[i].gameObject == baseObj)
			{
				continue;
			}
			// All children start active, so HideAllObj's change check begins from a known state.
			list[i].gameObject.SetActive(true);
			_hideObj.Add(list[i].gameObject);
		}
	}

    /// <summary>
    /// 设置移动的目标点
    /// </summary>
    /// <param name="posx">Posx.</param>
    /// <param name="posy">Posy.</param>
    /// <param name="dir">Dir.</param>
    public void SetPlatMoveBySc(float posx, float posy, int dir)
    {
		nowPos.x = posx;
		nowPos.y = posy;


        // z always comes from startPos, whatever plane the server uses.
        nowPos.z = platData.startPos.z;

		this.dir = dir;
		if (baseObj != null)
		{
			baseObj.transform.position = nowPos;
		}
		else
		{
			// Without a loaded object the position cannot be set now, so StartMove applies it
			// later.
			_getNewPos = true;
		}
		// A dir other than the two move states leaves goPos as it was.
		if (dir == PlatDefine.moveStartState)
		{
			goPos = platData.birthPos;
		}
		else if (dir == PlatDefine.moveTargetState)
		{
			goPos = platData.destinaPos;
		}

        platData.isMoving = true;
       
        
       
    }

    /// <summary>
    /// 设置平台开关
    /// </summary>
    /// <param name="open">If set to <c>true</c> open.</param>
    public void SetPlatOpen(bool open)
    {
        // Stored even when unloaded so InitPlat can apply it after loading.
        platData.isOpen = open;
		if (baseObj == null)
        {
            return;
        }
        baseObj.SetActive(open);
    }

    /// <summary>
    /// 设置平台颜色
    /// </summary>
    /// <param name="newColor">New fColor.</param>
	public void SetPlatColor(Vector3 newColor)
	{
		if (baseObj == null)
		{
			return;
		}



		Transform[] list;
		list = baseObj.transform.GetComponentsInChildren<Transform>(true);
		// Includes inactive children and sets alpha to 1; the x, y and z components become red,
		// green and blue.
		foreach (Transform bone in list)
		{




			if (bone.GetComponent<SpriteRenderer>())
			{
				bone.GetComponent<SpriteRenderer>().color = 
					new Color(newColor.x, newColor.y, newColor.z, 1);
			}
		}   
	}

	public void SetArrowPlatColor(Vector3 newColor)
	{
		if (baseObj == null)
		{
			return;
		}

		Transform[] list;
		list = baseObj.transform.GetComponentsInChildren<Transform>(true);
		foreach (Transform bone in list)
		{




			// Only children named exactly "arrow" are recoloured.
			if (bone.GetComponent<SpriteRenderer>() &&
			    (bone.name == "arrow"))
			{
				bone.GetComponent<SpriteRenderer>().color =
					new Color(newColor.x, newColor.y, newColor.z, 1);
			}
		}   
	}

	protected override void AddHasObj()
	{
        //电梯分开存储并销毁，注意调用连锁
		if (platData.platVo.type == PlatDefine.sliderType)
		{
			// The parent was made with new GameObject rather than loaded from the step url, so
			// only the steps go back to SceneMgr and the parent is destroyed.
			for (int i = getObjList.Count - 1;i >= 0 ;i--)
			{
				Singleton<SceneMgr>.GetInstance().AddHasObject(getObjList[i],this.baseData.url);
			}
			GameObject.Destroy(baseObj);
		}
		else
		{
			base.AddHasObj();
		}
	}



}
